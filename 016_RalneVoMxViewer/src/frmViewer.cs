/*
 * Shows a semicolon-separated matrix file in a SourceGrid table inside an MDI child window. Column
 * captions and tool-mask settings come from an XML configuration document. The caller builds the
 * form with the configuration and file path, then calls LoadMatrixFile, which writes the header
 * row, sets up shared cell views and fills one grid row per file line. This must happen before the
 * form is shown, because the Load handler colours row headers by the operation code in column 1,
 * adds bit-list tooltips to columns configured with MaskUt 2 and sizes the window from the row
 * heights. Closing any viewer raises a static event carrying the file's full name.
 */
namespace RalneVo.MxViewer
{
   using System;
   using System.Drawing;
   using System.IO;
   using System.Text;
   using System.Windows.Forms;
   using System.Xml;
   using DevAge.Drawing.VisualElements;
   using SourceGrid.Cells.Controllers;
   using SourceGrid.Cells.Views;
   using SourceGrid.Cells;
   using SourceGrid;

   /// <summary>
   /// Each instance shows one matrix file; the XML configuration is passed in by the caller and is
   /// only read here.
   /// </summary>
   public class frmViewer : Form
   {

      #region EVENTI , COSTANTI & VARIABILI

      #region COSTANTI
      

      // Lista di codici comando;
      public const int CODOP_HEADER        = 1;
      /// <summary>
      /// Operation codes are compared with the numeric value in grid column 1, which holds the
      /// first field of each file line; FormattaSettori gives a coloured row header to codes 10, 30
      /// and 50 only.
      /// </summary>
      public const int CODOP_PRELIEVO      = 10;
      public const int CODOP_INFO_PRELIEVO = 20;
      public const int CODOP_TAGLIO        = 30;
      public const int CODOP_INFO_SCARICO  = 40;
      public const int CODOP_ESPULSIONE    = 50;
      public const int CODOP_FINEPEZZO     = 32000;

      // Creo dei formati per le righe di tipo utensili che abbiano attivazioni 
      // e bit alti e renderle selezionabili
      private SourceGrid.Cells.Views.ColumnHeader _boldColHeader = new SourceGrid.Cells.Views.ColumnHeader();
      /// <summary>
      /// Each of these view objects is shared by every cell it is assigned to, so a font set on one
      /// in DefinisciCelle changes all of those cells at once.
      /// </summary>
      private SourceGrid.Cells.Views.RowHeader _bolRowdHeader = new SourceGrid.Cells.Views.RowHeader();
      private SourceGrid.Cells.Views.Cell _viewCell = new SourceGrid.Cells.Views.Cell();
       #endregion

      #region EVENTI
      
      // definizione della delegate
      public delegate void CloseFormEventHandler(string fullFileName);

      // definizione dell'evento
      public static event CloseFormEventHandler formIsClosing;
      #endregion

      #region VARIABILI

      // File Mx in esecuzione
      private FileInfo _myFile = null;


      // Contenuto file XML di configurazione estratto da MxViewer
      XmlDocument _xmlCfgDoc = null;

      // Numero di utensili IN MASCHERA (32/64)
      int _maxNumUtInMask = 0 ;

      // numero prima colonna maskUt presente nella mascherella XML
      int _firstColMaskUt = 0 ;

      // Numero assegnato al primo forato
      int _numPrimoForat = 1;

      // Griglia di visualizzazione
      private SourceGrid.Grid grid;

      // Componenti della form
      private System.ComponentModel.IContainer components = null;

      #endregion

      #endregion

      #region COSTRUTTORE E METODI

      /// <summary>
      /// Only stores its inputs; no file or XML is read until LoadMatrixFile is called.
      /// </summary>
      public frmViewer(XmlDocument XmlCfgDoc, string FullPathFileToOpen)
        {
            InitializeComponent();
            _xmlCfgDoc = XmlCfgDoc;
            _myFile    = new FileInfo(FullPathFileToOpen);
        }

        /// <summary>
        /// Returns false when the file is missing or a read error occurs, after a message box has
        /// been shown. The configuration step runs first because it creates row 0 and sets the
        /// column count the other two steps depend on.
        /// </summary>
        public bool LoadMatrixFile()
        {
            // Carico le griglia dal file di configurazione o da file predefinito
            // poi va a caricare l'header del settore con le colonne che hanno il
            // caption come gli sono state definite nel file 
            this.CaricaConfigurazione();
            this.DefinisciCelle () ;
            return this.CompilaRighe();
        }


      /// <summary>
      /// Runs when the form is first shown, so LoadMatrixFile must already have filled the grid.
      /// The width is taken from MdiParent, so the form has to be an MDI child.
      /// </summary>
      private void frmViewer_Load(object sender, EventArgs e)
      {
         this.Text = _myFile.FullName + "   (MxEsecutiva)" ;

         this.FormattaSettori();
         // Sizing after formatting lets the row heights reflect the final cells, and GetHeight
         // depends on those heights.
         grid.AutoSizeCells();

         #region Posizionamento e calcolo dimensioni della form
         this.Left = 0;
         this.Width = this.MdiParent.Width - 12;
         this.Height = this.GetHeight();
         #endregion;
      }
      #region metodi di caricamento

      private void CaricaConfigurazione()
      {
         int numCol = 0;
         string nameCol = string.Empty ;

         // Adds row 0 above the designer's initial rows to hold the column captions.
         grid.Rows.Insert(0);

         // Leggo parametro nel file Virtuale i utensili in maschera
         // e carico la prima riga della matrice con i relativi nomi
         XmlNode mainNode = _xmlCfgDoc.SelectSingleNode("/MAIN/SETTINGS");
         // Attributes are read by position: the first gives the number of tools per mask column,
         // and the optional second gives the number of the first tool, which otherwise stays 1.
         _maxNumUtInMask = int.Parse(mainNode.Attributes[0].Value);

         if (mainNode.Attributes.Count > 1)
            _numPrimoForat = int.Parse(mainNode.Attributes[1].Value);

         XmlNodeList nodeList = _xmlCfgDoc.SelectNodes("/MAIN/COLHEADER/COLUMN");
         grid.ColumnsCount = nodeList.Count;
         
         for (int i = 0; i < nodeList.Count; i++)
         {
            // Records the index of the first COLUMN node with MaskUt 1, which is the origin when
            // tool numbers are computed from mask values.
            if (nodeList[i].Attributes["MaskUt"].InnerText == "1"
              && _firstColMaskUt == 0)
               _firstColMaskUt = i;

            // The caption goes to the column given by NUM, not to the node's position; if a node
            // lacks NUM or NAME, the value from the previous node is reused.
            XmlNodeList ndl = nodeList[i].ChildNodes;
            foreach (XmlNode node in ndl)
            {
                if (node.Name == "NUM")
                    numCol = int.Parse(node.InnerText);
                else if (node.Name == "NAME")
                    nameCol = node.InnerText;
            }
            grid[0, numCol] = new SourceGrid.Cells.Header(nameCol);
         }
      }
      /// <summary>
      /// Must run after CaricaConfigurazione, because it expects a header cell at every column of
      /// row 0.
      /// </summary>
      private void DefinisciCelle()
        {

            // creo l'header font to bold;
            _boldColHeader.Font = new System.Drawing.Font(grid.Font, FontStyle.Bold);

            // Applica il formato alle intestazioni di tutte le colonne.
            for (int i = 0; i < grid.ColumnsCount; i++)
                grid[0, i].View = _boldColHeader;

            // Columns 0 and 1, the row number and the operation code, stay visible while scrolling
            // horizontally; row 0 stays visible while scrolling vertically.
            grid.FixedColumns = 2;        // Setta le prime 2 colonne non scrollabile            
            grid.AutoSizeCells();
            grid.FixedRows = 1;


            // The row-header and data-cell views get their bold font here, before CompilaRighe
            // assigns them to cells.
            _bolRowdHeader.Font = new System.Drawing.Font(grid.Font, FontStyle.Bold);
            _viewCell.Font = new System.Drawing.Font(grid.Font, FontStyle.Bold);
            
        }
        private bool CompilaRighe()
        {

            FileStream fs = null;
            StreamReader sr = null;
            string s = string.Empty;
            int row = 1;

            if (!_myFile.Exists)
            {
                MessageBox.Show("File inesistente", "Mx Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                // FileShare.ReadWrite allows the file to be opened even while another process has
                // it open for writing.
                fs = File.Open(_myFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);

                // Lettura del singolo rigo
                while (!sr.EndOfStream)
                {
                    // A row is inserted for every line, but row only advances when the line
                    // produced cells. The next insert at the same index pushes the unused row
                    // down, so unused rows always end up after the filled ones.
                    grid.Rows.Insert(row);
                    if (CompilaSingolaRiga(sr.ReadLine().Split(';'), row))
                        row++;
                }

                // Trimming to row drops those unused rows and the rows left from the designer's
                // initial count, leaving the header plus one row per filled line.
                grid.RowsCount = row;
            }
            catch (Exception)
            {
                // Any exception while reading, including one raised while filling the grid, is
                // reported and turns into false; the finally block still closes the reader and the
                // stream.
                MessageBox.Show("Errore nel caricamento del file ", "Mx Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }

            return true;
        }

        /// <summary>
        /// Field k of the line goes to column k+1, and the loop stops before the last field, so
        /// that field gets no cell. For "10;A;B", column 1 gets "10" and column 2 gets "A". A line
        /// with no ';' fills nothing and returns false.
        /// </summary>
        private bool CompilaSingolaRiga(string[] Dati, int NumRiga)
        {
            // assegno un valore di default perchè altrimenti i metodi di 
            // gestione delle colonne non lavorano
            bool retVal = false;
            // Column 0 shows the grid row number, not the line number in the file, because lines
            // that produce no cells do not advance it.
            grid[NumRiga, 0] = new SourceGrid.Cells.RowHeader(NumRiga);
            grid[NumRiga, 0].View = _bolRowdHeader;

            for (int i = 1; i < Dati.Length; i++)
            {
                grid[NumRiga, i] = new SourceGrid.Cells.Cell();
                grid[NumRiga, i].View = _viewCell;
                
                grid[NumRiga, i].Value = Dati[i - 1];
                retVal = true;
            }

            return retVal;

        }

        #endregion

        #region metodi di formattaggio

        private void FormattaSettori()
        {
           int numCodOp = 0;

         // Here configuration columns are matched to grid columns by node position, not by NUM.
         XmlNodeList nodeList = _xmlCfgDoc.SelectNodes("/MAIN/COLHEADER/COLUMN");

           // inizializza i backGround de i font delle rows Header
           DevAge.Drawing.VisualElements.RowHeader RHBackColorHeader = new DevAge.Drawing.VisualElements.RowHeader();
           DevAge.Drawing.VisualElements.RowHeader RHBackColorUt = new DevAge.Drawing.VisualElements.RowHeader();
           DevAge.Drawing.VisualElements.RowHeader RHBackColorError = new DevAge.Drawing.VisualElements.RowHeader();

           RHBackColorHeader.BackColor = Color.Green;
           RHBackColorUt.BackColor     = Color.Yellow;
           RHBackColorError.BackColor  = Color.Red;

           // imposto due formati per le rows Header
           SourceGrid.Cells.Views.RowHeader rhV11 = new SourceGrid.Cells.Views.RowHeader();
           rhV11.Font = new Font(grid.Font, FontStyle.Bold);
           rhV11.Background = RHBackColorHeader;

           SourceGrid.Cells.Views.RowHeader rhV12 = new SourceGrid.Cells.Views.RowHeader();
           rhV12.Font = new Font(grid.Font, FontStyle.Bold);
           rhV12.Background = RHBackColorUt;

           SourceGrid.Cells.Views.RowHeader rhV13 = new SourceGrid.Cells.Views.RowHeader();
           rhV13.Font = new Font(grid.Font, FontStyle.Bold);
           rhV13.Background = RHBackColorError;

           // aggiungo un ToolTipText detail
           SourceGrid.Cells.Controllers.ToolTipText ToolTipController1 = new SourceGrid.Cells.Controllers.ToolTipText();
           ToolTipController1.ToolTipIcon = ToolTipIcon.Info;
           ToolTipController1.ToolTipTitle = "Utensili Attivati:";
           ToolTipController1.IsBalloon = true;

           // Tooltip controller added to cells in MaskUt 2 columns, whose tooltip text lists the
           // set bits.
           SourceGrid.Cells.Controllers.ToolTipText ToolTipController2 = new SourceGrid.Cells.Controllers.ToolTipText();
           ToolTipController2.ToolTipIcon = ToolTipIcon.Info;
           ToolTipController2.ToolTipTitle = "Bit attivi:";
           ToolTipController2.IsBalloon = true;

         // parto dalla riga 1
         for (int numRow = 1; numRow < grid.RowsCount; numRow++)
         {
            // prima di formattare cerco le colonne che hanno MaskUt == 2 per 
            // decodificare i bit attivi ed attivare pure la tooltip
            for (int numCol = 0; numCol < nodeList.Count; numCol++)
            {
               // The null check skips columns this row did not fill, such as those past its last
               // field.
               if (nodeList[numCol].Attributes["MaskUt"].InnerText == "2" && grid[numRow, numCol] != null)
               {
                  grid[numRow, numCol].ToolTipText = this.GetBitAltiFromMaskBin(numRow, numCol);
                  grid[numRow, numCol].AddController(ToolTipController2);
               }
            }

            // eseguo SelectCase sul FirstCell per selezionare la tipologia di RowSettore
            numCodOp = System.Convert.ToInt32(grid[numRow, 1].Value);

            switch (numCodOp)
            {
               case CODOP_ESPULSIONE:
                  grid[numRow, 0].View = rhV13;
                  break;
               case CODOP_PRELIEVO:
                  grid[numRow, 0].View = rhV11;
                  break;
               case CODOP_TAGLIO:
                  grid[numRow, 0].View = rhV12;
                  break;
            }
         }
      }
        /// <summary>
        /// Lists tool numbers for the set bits of a mask cell. For a column headed T1 whose cell 17
        /// columns to the right is "0", the cell value is returned as the single selection.
        /// Otherwise each mask column covers _maxNumUtInMask tools counted from _firstColMaskUt,
        /// and bits are read from the lowest upward. Example: with 32 tools per mask, first mask
        /// column 5, column 6, value 5 (binary 101) and first tool 1, the base is 32; bit 1 gives
        /// 33 and bit 3 gives 35. Any exception is swallowed and the text built so far is returned.
        /// </summary>
        private string GetUtensiliFromMaskBin(int numRow, int numCol)
        {
            StringBuilder MyStr = new StringBuilder();
            try
            {
                // Se sono sulla colonna T1 e la colonna di controllo vale 0 restituisco il valore
                if (string.Equals(grid[0, numCol].Value.ToString(), "T1") &&
                    string.Equals(grid[numRow, numCol + 17].Value.ToString(), "0"))
                {
                    return MyStr.Append("Selected: ").AppendLine(grid[numRow, numCol].Value.ToString()).ToString();
                }

                int tool = (numCol - _firstColMaskUt) * _maxNumUtInMask;

                uint iVal = System.Convert.ToUInt32(grid[numRow, numCol].Value);
                string strDec = Convert.ToString(iVal, 2);
                int iStrLen = strDec.Length - 1;
                while (iStrLen >= 0)
                {
                    tool++;
                    if (strDec[iStrLen] == '1')
                    {
                       MyStr.Append("Selected: ").AppendLine((tool + _numPrimoForat - 1).ToString());
                    }
                    iStrLen--;
                }
                return MyStr.ToString();
            }
            catch { }
            finally { }
            return MyStr.ToString();
        }
        /// <summary>
        /// Lists set bits numbered from 1 at the least significant end. For example, 6 is "110",
        /// giving "Bit: 2" and "Bit: 3", while 0 gives an empty string. A non-numeric value makes
        /// Convert.ToUInt32 throw out of this method.
        /// </summary>
        private string GetBitAltiFromMaskBin(int numRow, int numCol)
        {
            StringBuilder MyStr      = new StringBuilder();
            int bitNumber            = 0;

            uint iVal                = System.Convert.ToUInt32(grid[numRow, numCol].Value);
            string strDec            = Convert.ToString(iVal, 2);
            int iStrLen              = strDec.Length - 1;
            while (iStrLen >= 0)
            {
                bitNumber++;
                if (strDec[iStrLen] == '1')
                {
                    MyStr.Append("Bit: ").AppendLine(bitNumber.ToString());
                }
                iStrLen--;
            }
            return MyStr.ToString();
        }
        #endregion

        /// <summary>
        /// Sums all row heights, then adds the header row height a second time plus 41. For
        /// example, ten rows of 20 give 200 + 20 + 41 = 261.
        /// </summary>
        private int GetHeight()
        {
            int rowHeight = 0;
            foreach (Grid.GridRow row in grid.Rows)
            {
                rowHeight += row.Height;
            }

            return rowHeight + grid.Rows[0].Height + 41;
        }
      #endregion

        /// <summary>
        /// The static event is invoked without a null check, so a handler must be attached before
        /// any viewer closes; subscribers receive the full file name to tell viewers apart.
        /// </summary>
        private void frmViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            formIsClosing(_myFile.FullName);
        }

        #region Codice generato da Progettazione Windows Form

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer's 57 columns and 30 rows are replaced later: CaricaConfigurazione resets
        /// the column count and CompilaRighe trims the rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewer));
            this.grid = new SourceGrid.Grid();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AutoSize = true;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.ColumnsCount = 57;
            this.grid.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.RowsCount = 30;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(936, 430);
            this.grid.TabIndex = 3;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // frmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(936, 430);
            this.Controls.Add(this.grid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmViewer";
            this.Text = "..Nome File...";
            this.Load += new System.EventHandler(this.frmViewer_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewer_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

   }
}
