/*
 * Closes the panel open in the editor. If the editor holds unsaved changes, it offers to save them
 * through btnSave_Click. It then resets the editor's panel and cut data, restores the bare window
 * title, and returns the laser and simulation buttons to their idle state. The window title is
 * where the current file name lives, so dropping its ": name" part here makes a later save fall
 * back to the default name "Pannello.Xml".
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using Tao.OpenGl;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic;
using DevComponents.DotNetBar;
using RalneVo.OptiCutterBase;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Opening and Closing
        private void btnClose_Click(Object sender, EventArgs e)
		{
			string Appo = "" ;

            Funzioni.RisorsaStringa(58, AG_sLingua, out Appo) ;
			Funzioni.RisorsaStringa(60, AG_sLingua, out Appo) ;
			string MsgText = Appo ;


            // The file name is whatever follows the first ": " in the title. For "BeamBoard:
            // A.xml" the separator sits at index 9, so Substring(11) yields "A.xml". Without a
            // separator the default "Pannello.Xml" is shown in the question instead.
            if (_edt.AG_bModificaEditor == true)
            {
                string PrgName = "" ;

                int Pos = this.Text.IndexOf(": ");
                if (Pos >= 0)
                {
                    PrgName = this.Text.Substring(Pos + ": ".Length);
                }
                else
                {
                    PrgName = "Pannello.Xml";
                }

                if (MessageBox.Show(this, MsgText + "\"" + PrgName + "\" ?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                }
            }
			
			// The reset runs whatever the user answered, so choosing No discards the pending
			// changes.
			_edt.ResetPannelloTagli();
			_edt.ResetPannello();
            _edt.AG_bModificaEditor = false;
			string Title = "BeamBoard";
			if (Program.AG_bBeamBoardStandUp == true)
			{
				Title = "BeamBoardV";
			}


            if (Program.AG_nChiave == 2)        // SE IL CNC E' SCOLLEGATO
            {
                Funzioni.RisorsaStringa(285, AG_sLingua, out Appo); // "(scollegato)"
                Title = "BeamBoard (" + Appo + ")";
                if (Program.AG_bBeamBoardStandUp == true)
                {
                    Title = "BeamBoardV (" + Appo + ")";
                }
            }


            this.Text = Title;
			AG_sPannelloEditor = "";
			AG_bPannelloEditor = false;
			// The laser button stays usable only when AG_sPresenzaLaser is "1" and
			// AG_sTagliRipetuti is anything but "2".
			if (AG_sPresenzaLaser == "1")
			{
                if (AG_sTagliRipetuti != "2")
                {
                    btnLaser.Enabled = true;
                }
                else
                {
                    btnLaser.Enabled = false;
                }
			}
			else
			{
				btnLaser.Enabled = false;
			}
			btnSimul5.Enabled = false;
			btnSimul5Pause.Enabled = false;
			btnSimul5Stop.Enabled = false;
			
			btnSimul5.Checked = false;
			btnSimul5Pause.Checked = false;
			btnSimul5Stop.Checked = false;
			
			// Unchecking the buttons alone does not stop the preview; its simulation flag is
			// cleared here as well.
			_edt.prev._Simulazione = false;
		}
        #endregion

    }
}
