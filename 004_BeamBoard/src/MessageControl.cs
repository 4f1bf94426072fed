/*
 * Shows one of three message lists in a read-only grid, chosen by three radio buttons. The lists
 * are the caller's own ArrayList objects, kept by reference, so clearing one here empties it for
 * every holder, and the clearErrors event reports which kind was cleared. Each radio change calls
 * reloadGrid, which rebuilds the table from the chosen list and recolors all rows. Double-clicking
 * a row opens a PDF named after that row's message number, in the configured language with an
 * English fallback.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RalneVo.ClassLibraries;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Net.Sockets;
using Infragistics.Win;
namespace BeamBoard
{
	/// <summary>
	/// Summary description for MessageControl.
	/// </summary>
    public class MessageControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Supplies the PDF directory, language suffix and path helper used when a row is
        /// double-clicked.
        /// </summary>
        public BeamBoard.BeamMainForm BeamMainForm1;

        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;

        public System.Windows.Forms.RadioButton messageRb;
        public System.Windows.Forms.RadioButton cycleRb;
        public System.Windows.Forms.RadioButton systemRb;

        private System.Windows.Forms.Button clear;
        private System.Windows.Forms.Button exit;
        
        /// <summary>
        /// Caller-owned lists of Message objects for the three kinds; reloadGrid reads them and
        /// clear_Click empties them in place.
        /// </summary>
        public ArrayList messList;
        public ArrayList cycleList;
        public ArrayList errorList;
        /// <summary>
        /// Backing table for the grid; its columns are created in the constructor in the same order
        /// as the row arrays built in reloadGrid.
        /// </summary>
        public System.Data.DataTable gridTable = new System.Data.DataTable();

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public event BeamBoard.clearErrors_EventHandler clearErrors;

        private System.Drawing.Color errorBackColor = System.Drawing.Color.Salmon;
        private System.Drawing.Color errorForeColor = System.Drawing.Color.Black;

        private System.Windows.Forms.Panel panel1;
        private RalneVo.ClassLibraries.TpaLanguage lang;



        public MessageControl(ArrayList messList, ArrayList cycleList, ArrayList errorList, RalneVo.ClassLibraries.TpaLanguage lang,BeamMainForm BeamMainForm5)
        {
            this.BeamMainForm1 =BeamMainForm5 ;

            InitializeComponent();

            // Column order here must match the object arrays in reloadGrid: time stamp, text,
            // number, task, module; cell index 2, the number, is what the double-click handler
            // reads.
            this.gridTable.Columns.Add(lang.GetMessage(4000));
            this.gridTable.Columns.Add(lang.GetMessage(4001));
            this.gridTable.Columns.Add(lang.GetMessage(4002));
            this.gridTable.Columns.Add(lang.GetMessage(4003));
            this.gridTable.Columns.Add(lang.GetMessage(4004));
            this.ultraGrid1.DataSource = gridTable;
            // Columns are looked up by their localized header text, so the same message ids must
            // be used here as above; the text column (4001) is left out of content auto-sizing.
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4000)].AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4002)].AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4003)].AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4004)].AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4000)].PerformAutoResize();
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4002)].PerformAutoResize();
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4003)].PerformAutoResize();
            this.ultraGrid1.DisplayLayout.Bands[0].Columns[lang.GetMessage(4004)].PerformAutoResize();
            // Every column is set to NoEdit, so cells can be activated but not changed.
            for (int col=0; col<this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count; col++)
            {
                this.ultraGrid1.DisplayLayout.Bands[0].Columns[col].CellActivation = Activation.NoEdit; 
            }
            // Stored by reference, not copied; the grid stays empty until reloadGrid runs, because
            // the constructor never calls it.
            this.messList = messList;
            this.cycleList = cycleList;
            this.errorList = errorList;
            

            this.lang = lang;
            messageRb.Text = lang.GetMessage(2000);
            cycleRb.Text = lang.GetMessage(2001);
            systemRb.Text = lang.GetMessage(2002);

            clear.Text = lang.GetMessage(3001);
            exit.Text = lang.GetMessage(3000);

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public void reloadGrid()
        {
            // The else branch covers systemRb and any state where neither of the first two buttons
            // is checked.
            if (messageRb.Checked)
            {
                // Each branch clears and refills the whole table, so repeated calls, such as the
                // two CheckedChanged events raised when the selection moves between buttons, give
                // the same rows.
                this.gridTable.Clear();
                foreach (Message mess in this.messList)
                {
                    this.gridTable.Rows.Add(new object[] {mess.TimeStamp,mess.Mess,mess.MessId,mess.Task,mess.Module});
                }
                // Colors apply to the whole band, so all rows of the current list share one pair;
                // messages and cycle errors take theirs from SynopticPage, system errors from this
                // control's fields.
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.BackColor = SynopticPage.MessageBackColor;
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.ForeColor = SynopticPage.MessageForeColor;
                this.ultraGrid1.Update();
            }
            else if (cycleRb.Checked)
            {
                this.gridTable.Clear();
                foreach (Message mess in this.cycleList)
                {
                    this.gridTable.Rows.Add(new object[] {mess.TimeStamp,mess.Mess,mess.MessId,mess.Task,mess.Module});
                }
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.BackColor = SynopticPage.CycleErrorBackColor;
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.ForeColor = SynopticPage.CycleErrorForeColor;
                this.ultraGrid1.Update();
            }
            else // system
            {
                this.gridTable.Clear();
                foreach (Message mess in this.errorList)
                {
                    this.gridTable.Rows.Add(new object[] {mess.TimeStamp,mess.Mess,mess.MessId,mess.Task,mess.Module});
                }
            
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.BackColor = this.errorBackColor;
                this.ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.ForeColor = this.errorForeColor;

                this.ultraGrid1.Update();
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.messageRb = new System.Windows.Forms.RadioButton();
            this.cycleRb = new System.Windows.Forms.RadioButton();
            this.systemRb = new System.Windows.Forms.RadioButton();
            this.clear = new System.Windows.Forms.Button();
            this.exit = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();


            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(600, 208);
            this.ultraGrid1.TabIndex = 0;
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            // 
            // messageRb
            // 
            this.messageRb.Checked = true;
            this.messageRb.Location = new System.Drawing.Point(16, 8);
            this.messageRb.Name = "messageRb";
            this.messageRb.Size = new System.Drawing.Size(104, 24);
            this.messageRb.TabIndex = 1;
            this.messageRb.TabStop = true;
            this.messageRb.Text = "radioButton1";
            this.messageRb.CheckedChanged += new System.EventHandler(this.messageRb_CheckedChanged);
            // 
            // cycleRb
            // 
            this.cycleRb.Location = new System.Drawing.Point(128, 8);
            this.cycleRb.Name = "cycleRb";
            this.cycleRb.Size = new System.Drawing.Size(104, 24);
            this.cycleRb.TabIndex = 2;
            this.cycleRb.Text = "radioButton2";
            this.cycleRb.CheckedChanged += new System.EventHandler(this.cycleRb_CheckedChanged);
            // 
            // systemRb
            // 
            this.systemRb.Location = new System.Drawing.Point(240, 8);
            this.systemRb.Name = "systemRb";
            this.systemRb.Size = new System.Drawing.Size(104, 24);
            this.systemRb.TabIndex = 3;
            this.systemRb.Text = "radioButton3";
            this.systemRb.CheckedChanged += new System.EventHandler(this.systemRb_CheckedChanged);
            // 
            // clear
            // 
            this.clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clear.Location = new System.Drawing.Point(416, 8);
            this.clear.Name = "clear";
            this.clear.Size = new System.Drawing.Size(75, 23);
            this.clear.TabIndex = 4;
            this.clear.Text = "button1";
            this.clear.Click += new System.EventHandler(this.clear_Click);
            // 
            // exit
            // 
            this.exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exit.Location = new System.Drawing.Point(504, 8);
            this.exit.Name = "exit";
            this.exit.Size = new System.Drawing.Size(75, 23);
            this.exit.TabIndex = 5;
            this.exit.Text = "button2";
            this.exit.Click += new System.EventHandler(this.exit_Click);
            // 
            // panel1

            this.panel1.Controls.Add(cycleRb);
            this.panel1.Controls.Add(clear);
            this.panel1.Controls.Add(exit);
            this.panel1.Controls.Add(messageRb);
            this.panel1.Controls.Add(systemRb);


            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 208);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 40);
            this.panel1.TabIndex = 6;

            // 
            // MessageControl
            // 
            
            this.Controls.Add(this.ultraGrid1);
            this.Controls.Add(panel1);

            this.Name = "MessageControl";
            this.Size = new System.Drawing.Size(600, 248);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            

        }
        #endregion

        /// <summary>
        /// All three radio handlers just reload; reloadGrid itself reads which button is checked.
        /// </summary>
        private void messageRb_CheckedChanged(object sender, System.EventArgs e)
        {
            this.reloadGrid();
        }

        private void clear_Click(object sender, System.EventArgs e)
        {
            // Records which kind was cleared so the event can report it after the grid is emptied.
            Message.MessTypeEnum type;
            if (messageRb.Checked)
            {
                // Clear empties the shared list in place, so the caller's list loses its entries
                // too.
                this.messList.Clear();
                type = Message.MessTypeEnum.Message;
            }
            else if (cycleRb.Checked)
            {
                this.cycleList.Clear();
                type = Message.MessTypeEnum.CycleError;
            }
            else
            {
                this.errorList.Clear();
                type = Message.MessTypeEnum.SystemError;
            }
            this.reloadGrid();

            // Raised only when a listener is attached, passing the cleared kind to each
            // subscriber.
            if (this.clearErrors != null) this.clearErrors(type);

        }

        private void exit_Click(object sender, System.EventArgs e)
        {
			// Closes the whole hosting form, not only this control.
			this.ParentForm.Close();
        }

        private void cycleRb_CheckedChanged(object sender, System.EventArgs e)
        {
            this.reloadGrid();
        }

        private void systemRb_CheckedChanged(object sender, System.EventArgs e)
        {
            this.reloadGrid();
        }

        private void ultraGrid1_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            // Returns without action if the clicked row index is beyond the grid's row count.
            int i = e.Row.Index;
            if (i >= this.ultraGrid1.Rows.Count) return;
            // Cell 2 holds MessId; the file name is directory + that number + "_" + AG_sLingua +
            // ".Pdf". For example, number 1203 with language DEU gives 1203_DEU.Pdf, falling back
            // to 1203_ENG.Pdf.
            string strErrore =this.ultraGrid1.Rows[i].Cells[2].Value.ToString();
            string nomeFilePdf = BeamMainForm1.AG_sDirErrorsPdf;
            // AggiungeSep adjusts the directory string in place through ref before the name is
            // appended.
            BeamMainForm1.Funzioni.AggiungeSep(ref nomeFilePdf);
            nomeFilePdf = nomeFilePdf+strErrore+"_"+BeamMainForm1.AG_sLingua+".Pdf";
            if (!File.Exists(nomeFilePdf))
            {
                nomeFilePdf = BeamMainForm1.AG_sDirErrorsPdf;
                BeamMainForm1.Funzioni.AggiungeSep(ref nomeFilePdf);
                nomeFilePdf = nomeFilePdf+strErrore+"_ENG.Pdf";
            }
            
            // If neither the localized nor the English file exists, the double-click does nothing.
            if (File.Exists(nomeFilePdf))
            {
                // The file is started with the Open verb and a hidden window requested; the UI
                // thread then pauses 250 ms.
                ProcessStartInfo startInfo = new ProcessStartInfo(nomeFilePdf);
                startInfo.Verb = "Open";
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden; 
                Process.Start(startInfo);
                Thread.Sleep(250);
            }
            
        }

    }
}
