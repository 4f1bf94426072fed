using System.ComponentModel;
using System.Windows.Forms;

namespace Optimizer
{
    partial class MxPezzoOutForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinGrid.UltraGrid mxpezzo_ug;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">true per eliminare le risorse gestite; altrimenti false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.mxpezzo_ug = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.mxpezzo_ug)).BeginInit();
            this.SuspendLayout();
            // 
            // mxpezzo_ug
            // 
            this.mxpezzo_ug.DisplayLayout.AddNewBox.Prompt = "Add ...";
            this.mxpezzo_ug.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.mxpezzo_ug.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mxpezzo_ug.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mxpezzo_ug.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mxpezzo_ug.DisplayLayout.Override.NullText = "";
            this.mxpezzo_ug.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mxpezzo_ug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mxpezzo_ug.Location = new System.Drawing.Point(0, 0);
            this.mxpezzo_ug.Name = "mxpezzo_ug";
            this.mxpezzo_ug.Size = new System.Drawing.Size(1088, 273);
            this.mxpezzo_ug.TabIndex = 0;
            this.mxpezzo_ug.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.mxpezzo_ug_ClickCellButton);
            // 
            // MxPezzoOutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1088, 273);
            this.Controls.Add(this.mxpezzo_ug);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MxPezzoOutForm";
            this.ShowInTaskbar = false;
            this.Text = "MxPezzoOut";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MxPezzoOutForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.mxpezzo_ug)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
       
    }
    
}
