/*
 * Holds the live state of one machine axis and mirrors its read position onto a single on-screen
 * control. The constructor chosen fixes that control. The Label overload makes QuotaR write
 * formatted text, and the LCDAxe overload sets _digital so QuotaR sets a numeric value instead.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace BeamBoard
{
    // Modo dell'asse letto dall'ipc in AxisData.modo
    public static class AxisMD
    {
        public const int NORM = 1;
    }

    public class AxisData
    {
        /// <summary>
        /// True only when built with an LCDAxe; label then stays null, so QuotaR must not touch it.
        /// </summary>
        private Boolean _digital;

        public RalneVo.DBConf.v2.Axis axis;
        public Double quotaT;
        public Double quotaR;

        public Double QuotaR
        {
            set
            {
                if (_digital) lcdLabel.Value = value;
                else label.Text = String.Format(_formatPuntoDec, "{0} {1:0.000}", axis.Name, value);
                quotaR = value;
            }
        }

        public Double ea;
        public Single vel;
        public int stato;
        public int modo;
        public Boolean enabled;

        public Label label;
        public LCDAxe lcdLabel;

        public Form plancetta;               // plancetta originale visualizzata in debug
        public UserControl plancetta2;       // distributore visualizzato in esercizio a partire dalla plancetta originale

        private static NumberFormatInfo _formatPuntoDec;

        static AxisData() { _formatPuntoDec = new NumberFormatInfo(); }

        public AxisData(RalneVo.DBConf.v2.Axis axe, Label lbl)
        {
            this.axis = axe;
            this.label = lbl;
            // Tag links the control back to this object, so code holding only the control can
            // reach its axis.
            lbl.Tag = this;
        }

        public AxisData(RalneVo.DBConf.v2.Axis axe, LCDAxe lbl)
        {
            this.axis = axe;
            this.lcdLabel = lbl;
            lbl.Tag = this;
            _digital = true;
            lbl.Caption = axe.Name;
            lbl.Decimals = axe.Decimals;
        }
    }
}
