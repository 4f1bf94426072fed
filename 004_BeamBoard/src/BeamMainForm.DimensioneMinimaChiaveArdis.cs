/*
 * Computes the smallest numeric X or Y value among the pieces in the optimization's part and
 * extra-part grids, and on first use checks the Ardis licence. The two minimum methods run the
 * same scan over both grids with one running minimum, and differ only in which piece face excludes
 * which column; face rules apply only when the material grid has at most two rows. The licence
 * check builds a batch from a template, runs it, and reads the CodeMeter serial from its output.
 * It copies the .Def file holding that serial into the Ardis configuration folder and reads piece
 * limits from it, then restarts COWIN with a start command or, on failure, disables btnSalvaOttim.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;  // Includes
using System.Threading;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.ClassLibraries;
using Infragistics.Win.UltraWinGrid;
#endregion

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Variables
        #region Public

        /// <summary>
        /// Supplies the three grids the minimum methods read: grdMaterial, whose row 0, cell 5
        /// holds the origin code, and grdPart and grdExtraPart, whose cells 2 and 3 hold the X and
        /// Y values and cell 4 the face.
        /// </summary>
        public Optimize _optimize;

        /// <summary>
        /// AG_sDirArdis receives the copied STARTCSV.MCO command file; AG_sDirArdisConf receives
        /// the matched licence definition as 6275.Def and is the folder COWIN.EXE is started from.
        /// </summary>
        public string
        AG_sDirArdis,
           AG_sDirArdisConf; //Ardis 5 variables integration

        /// <summary>
        /// When true, both minimum methods make a ScriveDebug call at entry and at normal exit;
        /// exceptions are passed to ScriveDebug whatever its value.
        /// </summary>
        public bool AG_bDebug;
         #endregion
         #endregion
        #region Utility Functions

        /// <summary>
        /// Returns, through dMin, the smallest value in the X and Y columns of grdPart and
        /// grdExtraPart, leaving out cells that the row's face and the material origin exclude. The
        /// result is true only if at least one value below the 10000000 start value was accepted.
        /// Both columns feed the same minimum; this variant differs from
        /// TrovaDimensioneMinimaPezzoY only in which face drops which column.
        /// </summary>
        public bool TrovaDimensioneMinimaPezzoX(out double dMin)
    	{
    		//SE IL PEZZO HA DIMENSIONE X MINIMA ED È QUELLA UTILE PER ARDIS, MI RESTITUISCE TRUE
    		bool bRet = false;
        // Sentinel start value: a cell counts only if it is strictly below the current minimum, so
        // with no usable cell dMin stays 10000000 and the method returns false.
        dMin = 10000000;
		// An exception anywhere in the scan is caught below, which returns false while dMin keeps
		// the smallest value reached before the failure.
		try
		{
			if (AG_bDebug) { 
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "TrovaDimensioneMinimaPezzoX", "", "", 1, AG_sLingua, false);  //Aggiungo nel file di debug l'inizio del metodo TrovaDimensioneMinimaPezzoX
			}

			// The origin defaults to 0, which is also the result when the cell text is not an
			// integer. It is read only when grdMaterial has two rows or fewer, the same condition
			// under which the face rules below are applied.
			int nOriginePezzi = 0;
			if (_optimize.grdMaterial.Rows.Count <= 2) {
				int.TryParse(_optimize.grdMaterial.Rows[0].Cells[5].Value.ToString(), out nOriginePezzi);
        }

        // Both loops stop one short of their counts, so the last row and the last column are never
        // read. Column 3 is reached only when the grid has at least five columns.
        for (int i = 0; i < _optimize.grdPart.Rows.Count - 1; i++)
        {
            for (int j = 0; j < _optimize.grdPart.Columns.Count - 1; j++)
            {
                // Empty cells are skipped before any parsing; the face cell is read only for a
                // non-empty X or Y cell.
                if (null != _optimize.grdPart.Rows[i].Cells[j].Value)
                {
                    if (j == 2 || j == 3) //Se sto analizzando la colonna x o y
                    {
                        double dValoreSupp;

                        // Face filtering applies only with at most two material rows; with more
                        // rows every parsable X and Y value counts, whatever the face.
                        if (_optimize.grdMaterial.Rows.Count <= 2)
                        {
                            int nFaccia = 0;
                            // A face that is not an integer becomes 0, which matches none of the
                            // skip rules, so both columns then count.
                            int.TryParse(_optimize.grdPart.Rows[i].Cells[4].Value.ToString(), out nFaccia);
                            // Origins 0 and 3 share one rule: face 5 drops X and face 4 drops Y.
                            // An origin outside 0 to 3 drops nothing.
                            if (nOriginePezzi == 0 || nOriginePezzi == 3)
                            {
                                if (j == 2 && nFaccia == 5) //Faccia 5 --> Va ignorata la colonna X
                                {
                                    // The continue moves on to the next column of the same row, so
                                    // only this one cell is left out of the minimum.
                                    continue;
                                }
                                else if (j == 3 && nFaccia == 4) //Faccia 4 --> Va ignorata la colonna Y
                                {
                                    continue;
                                }
                            }
                            else if (nOriginePezzi == 1)
                            {
                                // With origin 1, faces 2 and 5 drop X and faces 1 and 4 drop Y.
                                // For example, a row with face 2, X 300 and Y 120 contributes only
                                // 120.
                                if (j == 2) //Colonna x
                                {
                                    if (nFaccia == 2) //Faccia 2 --> Va ignorata la colonna X
                                    {
                                        continue;
                                    }
                                    if (nFaccia == 5) //Faccia 5 --> Va ignorata la colonna X
                                    {
                                        continue;
                                    }
                                }
                                else if (j == 3) //Colonna y
                                {
                                    if (nFaccia == 1) //Faccia 1 --> Va ignorata la colonna Y
                                    {
                                        continue;
                                    }
                                    else if (nFaccia == 4) //Faccia 4 --> Va ignorata la colonna Y
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (nOriginePezzi == 2)
                            {
                                // Origin 2 mirrors origin 1: faces 1 and 4 drop X, and faces 2 and
                                // 5 drop Y.
                                if (j == 2) //Colonna x
                                {
                                    if (nFaccia == 1) //Faccia 1 --> Va ignorata la colonna X
                                    {
                                        continue;
                                    }
                                    if (nFaccia == 4) //Faccia 4 --> Va ignorata la colonna X
                                    {
                                        continue;
                                    }
                                }
                                else if (j == 3) //Colonna y
                                {
                                    if (nFaccia == 2) //Faccia 2 --> Va ignorata la colonna Y
                                    {
                                        continue;
                                    }
                                    if (nFaccia == 5) //Faccia 5 --> Va ignorata la colonna Y
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        // Text that does not parse as a double in the current culture is ignored.
                        // For example, accepted values 450, 120 and 300 leave dMin at 120, and
                        // bRet turns true at the first of them.
                        if (double.TryParse(_optimize.grdPart.Rows[i].Cells[j].Value.ToString(), out dValoreSupp))
                        {
                            if (dValoreSupp < dMin)
                            {
                                dMin = dValoreSupp;
                                bRet = true;
                            }
                        }
                    }
                }
            }
        }

        // The extra-parts grid goes through the same column, face and origin rules and keeps
        // lowering the same dMin, so the result is the minimum across both grids.
        for (int i = 0; i < _optimize.grdExtraPart.Rows.Count - 1; i++)
        {
            for (int j = 0; j < _optimize.grdExtraPart.Columns.Count - 1; j++)
            {
                if (null != _optimize.grdExtraPart.Rows[i].Cells[j].Value)
                {
                    if (j == 2 || j == 3) //Se sto analizzando la colonna x o y
                    {
                        double dValoreSupp;

                        // The face rules repeat those applied to grdPart above, including the
                        // fallback to no filtering when grdMaterial has more than two rows.
                        if (_optimize.grdMaterial.Rows.Count <= 2)
                        {
                            int nFaccia = 0;
                            int.TryParse(_optimize.grdExtraPart.Rows[i].Cells[4].Value.ToString(), out nFaccia);
                            if (nOriginePezzi == 0 || nOriginePezzi == 3)
                            {
                                if (j == 2 && nFaccia == 5) //Faccia 5
                                {
                                    continue;
                                }
                                else if (j == 3 && nFaccia == 4) //Faccia 4
                                {
                                    continue;
                                }
                            }
                            else if (nOriginePezzi == 1)
                            {
                                if (j == 2) //Colonna x
                                {
                                    if (nFaccia == 2)
                                    {
                                        continue;
                                    }
                                    else if (nFaccia == 5) //Faccia 5
                                    {
                                        continue;
                                    }
                                }
                                else if (j == 3) //Colonna y
                                {
                                    if (nFaccia == 1)
                                    {
                                        continue;
                                    }
                                    else if (nFaccia == 4) //Faccia 4
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (nOriginePezzi == 2)
                            {
                                if (j == 2) //Colonna x
                                {
                                    if (nFaccia == 1)
                                    {
                                        continue;
                                    }
                                    else if (nFaccia == 4) //Faccia 4
                                    {
                                        continue;
                                    }
                                }
                                else if (j == 3) //Colonna y
                                {
                                    if (nFaccia == 2)
                                    {
                                        continue;
                                    }
                                    else if (nFaccia == 5) //Faccia 5
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        if (double.TryParse(_optimize.grdExtraPart.Rows[i].Cells[j].Value.ToString(), out dValoreSupp))
                        {
                            if (dValoreSupp < dMin)
                            {
                                dMin = dValoreSupp;
                                bRet = true;
                            }
                        }
                    }
                }
            }
        }

        // The closing debug call is reached only when both scans finish without an exception.
        if (AG_bDebug)
        {
            Funzioni.ScriveDebug("BeamMainForm", 2, 0, "TrovaDimensioneMinimaPezzoX", "", "", 1, AG_sLingua, false); //Aggiungo nel file di debug la fine dell’applicazione del metodo TrovaDimensioneMinimaPezzoX  
        }
    }
        catch (Exception e)
        {
            // The exception message and stack trace are appended to the method name in this
            // ScriveDebug call, whether or not AG_bDebug is set.
            Funzioni.ScriveDebug("BeamMainForm", 1, 0, "TrovaDimensioneMinimaPezzoX-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            // A failure makes the return value false even if a minimum was found, although dMin
            // still holds it.
            bRet = false;
        }

        return bRet;
    }

        /// <summary>
        /// Runs the same scan as TrovaDimensioneMinimaPezzoX over the X and Y cells of both part
        /// grids, but with the face rules swapped between the two columns: a face that drops X
        /// there drops Y here, and the reverse. It returns true only when some value fell below
        /// 10000000.
        /// </summary>
        public bool TrovaDimensioneMinimaPezzoY(out double dMin) //Ho creato un metodo per trovare la dimensione minima del pezzo lungo y
        {
            bool bRet = false;
            // The start value and return rule match the X variant, so with no usable cell the
            // result is false and dMin is 10000000.
            dMin = 10000000;
            try
            {
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 1, 0, "TrovaDimensioneMinimaPezzoY", "", "", 1, AG_sLingua, false);  //Scrittura file debug
                }

                int nOriginePezzi = 0;
                // The origin is read from grdMaterial row 0, cell 5 only with at most two material
                // rows; otherwise it stays 0 and the face rules are not consulted.
                if (_optimize.grdMaterial.Rows.Count <= 2)
                {
                    int.TryParse(_optimize.grdMaterial.Rows[0].Cells[5].Value.ToString(), out nOriginePezzi);
                }
                
                // As in the X variant, the last row and last column of each grid are never
                // visited.
                for (int i = 0; i < _optimize.grdPart.Rows.Count - 1; i++)
                {
                    for (int j = 0; j < _optimize.grdPart.Columns.Count - 1; j++)
                    {
                        if (null != _optimize.grdPart.Rows[i].Cells[j].Value)
                        {
                            if (j == 2 || j == 3) //Colonna x o y
                            {
                                double dValoreSupp;

                                if (_optimize.grdMaterial.Rows.Count <= 2)
                                {
                                    int nFaccia = 0;
                                    int.TryParse(_optimize.grdPart.Rows[i].Cells[4].Value.ToString(), out nFaccia);
                                    // For origins 0 and 3, face 4 drops X and face 5 drops Y, the
                                    // opposite of the X variant.
                                    if (nOriginePezzi == 0 || nOriginePezzi == 3)
                                    {
                                        if (j == 2 && nFaccia == 4) //Faccia 4
                                        {
                                            continue;
                                        }
                                        else if (j == 3 && nFaccia == 5) //Faccia 5
                                        {
                                            continue;
                                        }
                                    }
                                    else if (nOriginePezzi == 1)
                                    {
                                        // With origin 1, faces 1 and 4 drop X and faces 2 and 5
                                        // drop Y. For example, face 5 with X 300 and Y 120
                                        // contributes only 300.
                                        if (j == 2) //Colonna x
                                        {
                                            if (nFaccia == 1) //Faccia 1
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 4) //Faccia 4
                                            {
                                                continue;
                                            }
                                        }
                                        else if (j == 3) //Colonna y
                                        {
                                            if (nFaccia == 2) //Faccia 2
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 5) //Faccia 5
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (nOriginePezzi == 2)
                                    {
                                        // Origin 2 mirrors origin 1 here: faces 2 and 5 drop X,
                                        // and faces 1 and 4 drop Y.
                                        if (j == 2) //Colonna x
                                        {
                                            if (nFaccia == 2)//Faccia 2
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 5) //Faccia 5
                                            {
                                                continue;
                                            }
                                        }
                                        else if (j == 3) //Colonna y
                                        {
                                            if (nFaccia == 1)//Faccia 1
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 4) //Faccia 4
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }

                                // An accepted value lowers the dMin that the extra-parts scan
                                // below continues from.
                                if (double.TryParse(_optimize.grdPart.Rows[i].Cells[j].Value.ToString(), out dValoreSupp))
                                {
                                    if (dValoreSupp < dMin)
                                    {
                                        dMin = dValoreSupp;
                                        bRet = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Extra parts follow identical rules, so the minimum spans both grids.
                for (int i = 0; i < _optimize.grdExtraPart.Rows.Count - 1; i++)
                {
                    for (int j = 0; j < _optimize.grdExtraPart.Columns.Count - 1; j++)
                    {
                        if (null != _optimize.grdExtraPart.Rows[i].Cells[j].Value)
                        {
                            if (j == 2 || j == 3) //Colonna x o y
                            {
                                double dValoreSupp;

                                if (_optimize.grdMaterial.Rows.Count <= 2)
                                {
                                    int nFaccia = 0;
                                    int.TryParse(_optimize.grdExtraPart.Rows[i].Cells[4].Value.ToString(), out nFaccia);
                                    if (nOriginePezzi == 0 || nOriginePezzi == 3)
                                    {
                                        if (j == 2 && nFaccia == 4) //Faccia 4
                                        {
                                            continue;
                                        }
                                        else if (j == 3 && nFaccia == 5) //Faccia 5
                                        {
                                            continue;
                                        }
                                    }
                                    else if (nOriginePezzi == 1)
                                    {
                                        if (j == 2) //Colonna x
                                        {
                                            if (nFaccia == 1) //Faccia 1
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 4) //Faccia 4
                                            {
                                                continue;
                                            }
                                        }
                                        else if (j == 3) //Colonna y
                                        {
                                            if (nFaccia == 2)//Faccia 2
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 5) //Faccia 5
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (nOriginePezzi == 2)
                                    {
                                        if (j == 2) //Colonna x
                                        {
                                            if (nFaccia == 2) //Faccia 2
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 5)
                                            {
                                                continue;
                                            }
                                        }
                                        else if (j == 3) //Colonna y
                                        {
                                            if (nFaccia == 1) //Faccia 1
                                            {
                                                continue;
                                            }
                                            else if (nFaccia == 4) //Faccia 4
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }

                                if (double.TryParse(_optimize.grdExtraPart.Rows[i].Cells[j].Value.ToString(), out dValoreSupp))
                                {
                                    if (dValoreSupp < dMin)
                                    {
                                        dMin = dValoreSupp;
                                        bRet = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached only when both scans complete without an exception.
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 2, 0, "TrovaDimensioneMinimaPezzoY", "", "", 1, AG_sLingua, false); //Aggiungo nel file di debug la fine dell’applicazione del metodo TrovaDimensioneMinimaPezzoY 
                }
            }
            catch (Exception e)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "TrovaDimensioneMinimaPezzoY-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                // An exception makes the result false, while dMin keeps whatever minimum was
                // reached.
                bRet = false;
            }
            return bRet;
        }
        #region Verifica chiave Ardis
        /// <summary>
        /// Does the licence work only while AG_bPrimaVoltaArdis is true; otherwise it returns true
        /// at once. On that first call it runs a batch that reports the CodeMeter serial and finds
        /// the 6275*.Def file containing that serial. It copies that file into AG_sDirArdisConf and
        /// reads the piece limits from it. It then kills running COWIN processes and, on success,
        /// starts COWIN.EXE with STARTCSV.MCO; on failure it disables btnSalvaOttim.
        /// </summary>
        private bool VerificaChiaveArdis()
        {
            bool bRet = false;

            try //Modifiche urgenti chiave Ardis per windows 10
            {
                // The flag is cleared further down whatever the outcome, unless an exception
                // escapes first, so later calls take the else branch and return true.
                if (AG_bPrimaVoltaArdis)
                {
                    // The CodeMeter runtime folder under Program Files, ending in a separator,
                    // becomes the %1 value of the batch, and its existence decides whether the
                    // batch is run at all.
                    string sPathProgFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    Funzioni.AggiungeSep(ref sPathProgFiles);
                    sPathProgFiles += "CodeMeter\\Runtime\\Bin";
                    Funzioni.AggiungeSep(ref sPathProgFiles);

                    // Without that folder the batch steps are skipped, bRet stays false, and the
                    // code below disables btnSalvaOttim.
                    if (Directory.Exists(sPathProgFiles))
                    {
                        //****** Creazione e personalizzazione file per DOS (Batch) ******

                        string sPercorsoBatchDefault = TpaIni.GetDirSystem();
                        // This template is read line by line below; if it is missing from the
                        // system directory, the StreamReader throws and the outer catch returns
                        // false.
                        Funzioni.AggiungeSep(ref sPercorsoBatchDefault);
                        sPercorsoBatchDefault += "ArdisLicense.Bat";

                        string sPercorsoBatchModificato = TpaIni.GetDirSystem();
                        Funzioni.AggiungeSep(ref sPercorsoBatchModificato);
                        // This working copy has its placeholders filled in, is run as the licence
                        // batch, and is deleted once the output has been processed.
                        sPercorsoBatchModificato += "ArdisLicense5.Bat";

                        string sPercorsoBatchExitFile = TpaIni.GetDirSystem();
                        Funzioni.AggiungeSep(ref sPercorsoBatchExitFile);
                        // The batch is told through %2 to write this output file, from which the
                        // serial number is read.
                        sPercorsoBatchExitFile += "ArdisLicense.Txt";

                        // Removing an earlier output first means the read loop below can only see
                        // a file written by this run.
                        if (File.Exists(sPercorsoBatchExitFile))
                        {
                            File.Delete(sPercorsoBatchExitFile);
                        }

                        string sDir = TpaIni.GetDirSystem();
                        Funzioni.AggiungeSep(ref sDir);

                        string sLinea = "";
                        string sLineaMod = "";
                        string sCMExitFile;

                        using (StreamReader sr = new StreamReader(sPercorsoBatchDefault)) //Lettura file default
                        {
                            using (StreamWriter sw = new StreamWriter(sPercorsoBatchModificato)) //Scrittura file Modificato
                            {
                                // Each template line is copied in order to the working batch,
                                // changed or not.
                                while ((sLinea = sr.ReadLine()) != null) //Scorriamo le righe
                                {
                                    sLineaMod = sLinea;

                                    int nPos;

                                    // Only the first %1 on a line is replaced by the CodeMeter
                                    // path. For example, 'cd %1' becomes 'cd <Program
                                    // Files>\CodeMeter\Runtime\Bin\'.
                                    nPos = sLinea.IndexOf("%1");
                                    if (nPos >= 0)
                                    {
                                        sLineaMod = sLinea.Substring(0, nPos) +
                                            sPathProgFiles +
                                            sLinea.Substring(nPos + ("%1").Length);
                                    }

                                    // %2 is searched in the already modified line and, like %1,
                                    // only its first occurrence is replaced.
                                    nPos = sLineaMod.IndexOf("%2");
                                    if (nPos >= 0) //Se ho trovato %2
                                    {
                                        sLineaMod = sLineaMod.Substring(0, nPos) +
                                            sPercorsoBatchExitFile +
                                            sLineaMod.Substring(nPos + ("%2").Length); //La sostituisco con il percorso generico
                                    }

                                    // Unlike %1 and %2, Replace substitutes every occurrence of %3
                                    // with the system directory.
                                    nPos = sLineaMod.IndexOf("%3");
                                    if (nPos >= 0) //Se ho trovato %3
                                    {
                                        sLineaMod = sLineaMod.Replace("%3", sDir); //La sostituisco con il percorso generico
                                    }

                                    sw.WriteLine(sLineaMod);
                                }
                            }
                        }

                        //****** Creazione e personalizzazione file di uscita ******

                        sDir = TpaIni.GetDirSystem();
                        Funzioni.AggiungeSep(ref sDir);
                        // The code waits for CodeMeter.Txt to appear before reading results, so it
                        // is deleted first; a file left from an earlier run would end the wait
                        // early.
                        sCMExitFile = sDir + "CodeMeter.Txt";

                        if (File.Exists(sCMExitFile))
                        {
                            File.Delete(sCMExitFile);
                        }

                        // The batch runs asynchronously, and nothing waits on the process itself,
                        // only on the files it creates.
                        Process.Start(new ProcessStartInfo(sPercorsoBatchModificato));

                        RitardoMs(250);

                        //Attendiamo il file
                        DateTime dtA = DateTime.Now;
                        // The loop polls every 150 ms and gives up once the elapsed span's Minutes
                        // part reaches 3. Reading then proceeds either way.
                        while (!File.Exists(sCMExitFile))
                        {
                            RitardoMs(150);

                            DateTime dtB = DateTime.Now;
                            TimeSpan tspSupp = dtB.Subtract(dtA);

                            if (tspSupp.Minutes >= 3) //passati 3 minuti
                            {
                                break;
                            }
                        }

                        RitardoMs(300);

                        // Marks the start of the 25-second window for reading the output file.
                        DateTime dtVerificaExit = DateTime.Now;
                        bool bAccessoFile = true;
                        // This loop repeats while the output file is missing or the last read
                        // threw, for example because the batch still held the file open. Any read
                        // that completes leaves by a break.
                        do
                        {
                            try
                            {
                                bAccessoFile = true;
                                if (File.Exists(sPercorsoBatchExitFile))
                                {
                                    string sSerialeCodeMeter = "";

                                    using (StreamReader sr = new StreamReader(sPercorsoBatchExitFile))
                                    {
                                        while ((sLinea = sr.ReadLine()) != null)
                                        {
                                            int nPos;
                                            // Takes the text after 'Serial Number ' up to the next
                                            // space; for example, 'Serial Number ABC 1' gives
                                            // 'ABC'. A line with no space after the number is
                                            // passed over, and the first usable match ends the
                                            // scan.
                                            nPos = sLinea.IndexOf("Serial Number ");
                                            if (nPos >= 0)
                                            {
                                                sLineaMod = sLinea.Substring(nPos + ("Serial Number ").Length);
                                                nPos = sLineaMod.IndexOf(" ");
                                                if (nPos >= 0)
                                                {
                                                    sSerialeCodeMeter = sLineaMod.Substring(0, nPos);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // An empty serial ends the retry loop with false instead of
                                    // trying again.
                                    if ("" != sSerialeCodeMeter)
                                    {
                                        string sFileTrovatoDef = "";

                                        // The .Def files are searched in the system directory, or
                                        // in its ArdisV subfolder when
                                        // Program.AG_bBeamBoardStandUp is set.
                                        sPathProgFiles = TpaIni.GetDirSystem();
                                        Funzioni.AggiungeSep(ref sPathProgFiles);
                                        if (Program.AG_bBeamBoardStandUp)
                                        {
                                            sPathProgFiles += "ArdisV"; //Ardis 5
                                            Funzioni.AggiungeSep(ref sPathProgFiles);
                                        }

                                        // Retrieve the list of files.
                                        DirectoryInfo dinf = new DirectoryInfo(@sPathProgFiles);
                                        // Only names starting with 6275 and ending in .Def are
                                        // examined, in the order GetFiles returns them.
                                        FileInfo[] Files = dinf.GetFiles("6275*.Def");
                                        // These flags record whether each limit key appeared from
                                        // the serial line onward, which decides whether the
                                        // 10000000 fallback applies.
                                        bool bMaxNumberTipologie = false;
                                        bool bMaxNumberPezzi = false;

                                        // List the files and check serial number
                                        foreach (FileInfo file in Files)
                                        {
                                            using (StreamReader sr = new StreamReader(@sPathProgFiles + file.Name))
                                            {

                                                while ((sLinea = sr.ReadLine()) != null)
                                                {
                                                    int nPos;
                                                    // Once a line contains the serial, the file is
                                                    // marked as found, and the STK_ keys are read from
                                                    // that line onward. Keys on earlier lines of the
                                                    // same file are ignored.
                                                    nPos = sLinea.IndexOf(sSerialeCodeMeter);
                                                    if (nPos >= 0)
                                                    {
                                                        sFileTrovatoDef = file.Name;
                                                    }
                                                    nPos = sLinea.IndexOf("STK_MAXNUMBER=");
                                                    if ("" != sFileTrovatoDef && nPos >= 0)
                                                    {
                                                        // Everything after the equals sign must parse as an
                                                        // integer. For example, 'STK_MAXNUMBER=500' sets the
                                                        // limit to 500. Trailing text makes TryParse fail
                                                        // and leaves the earlier value, but the flag below
                                                        // still marks the key as seen.
                                                        string sNumeroLic = sLinea.Substring(nPos + ("STK_MAXNUMBER=").Length);

                                                        int nSupp1;
                                                        if (int.TryParse(sNumeroLic, out nSupp1))
                                                        {
                                                            AG_nMaxTipologiePezziArdis = System.Convert.ToInt32(sNumeroLic);
                                                        }

                                                        bMaxNumberTipologie = true;
                                                    }

                                                    nPos = sLinea.IndexOf("STK_TOTNUMBER=");
                                                    if ("" != sFileTrovatoDef && nPos >= 0)
                                                    {
                                                        // The total piece limit is handled the same way,
                                                        // including a flag that is set even when the number
                                                        // does not parse.
                                                        string sNumeroLic = sLinea.Substring(nPos + ("STK_TOTNUMBER=").Length);

                                                        int nSupp2;
                                                        if (int.TryParse(sNumeroLic, out nSupp2))
                                                        {
                                                            AG_nMaxPezziArdis = System.Convert.ToInt32(sNumeroLic);
                                                        }

                                                        bMaxNumberPezzi = true;
                                                    }
                                                }
                                                // The whole matching file is read before the search
                                                // stops, so keys after the serial line are still
                                                // taken; the remaining files are not opened.
                                                if ("" != sFileTrovatoDef)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        //--- Gestione definizione di configurazione che determina i numeri massimi di pezzi in ingresso
                                        if ("" != sFileTrovatoDef)
                                        {
                                            // The matched file is copied into the configuration
                                            // folder under the fixed name 6275.Def. The old file
                                            // is deleted first because File.Copy without overwrite
                                            // throws when the target exists.
                                            string sDirArdisConf = AG_sDirArdisConf;

                                            Funzioni.AggiungeSep(ref sDirArdisConf);

                                            if (File.Exists(sDirArdisConf + "6275.Def"))
                                            {
                                                File.Delete(sDirArdisConf + "6275.Def");
                                            }

                                            File.Copy(sPathProgFiles + sFileTrovatoDef, sDirArdisConf + "6275.Def");

                                            // A limit whose key never appeared after the serial
                                            // falls back to 10000000.
                                            if (false == bMaxNumberTipologie)
                                            {
                                                AG_nMaxTipologiePezziArdis = 10000000;
                                            }

                                            if (false == bMaxNumberPezzi)
                                            {
                                                AG_nMaxPezziArdis = 10000000;
                                            }

                                            // Clearing the flag before the break also skips the
                                            // 25-second check and ends the retry loop with
                                            // success.
                                            AG_bPrimaVoltaArdis = false;

                                            bRet = true;

                                            break;
                                        }
                                        else
                                        {
                                            // No .Def file contains the serial, so the retry loop
                                            // ends with false.
                                            bRet = false;

                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bRet = false;

                                        break;
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A read or copy error marks the attempt failed, waits 150 ms, and
                                // passes the error to ScriveDebug before the loop tries again.
                                bAccessoFile = false;

                                Thread.Sleep(150);

                                Funzioni.ScriveDebug("BeamMainForm", 2, 0, "VerificaChiaveArdis-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                            }

                            // While the first run is still in progress, retrying stops with false
                            // once the elapsed span's Seconds part reaches 25.
                            if (AG_bPrimaVoltaArdis)
                            {
                                DateTime dtVerificaExit2 = DateTime.Now;
                                TimeSpan tspSupp = dtVerificaExit2.Subtract(dtVerificaExit);

                                if (tspSupp.Seconds >= 25)
                                {
                                    bRet = false;
                                    break;
                                }
                            }
                        } while (!bAccessoFile || !File.Exists(sPercorsoBatchExitFile));

                        // The working batch is removed after every outcome of the retry loop,
                        // since all of its exits lead here.
                        if (File.Exists(sPercorsoBatchModificato))
                        {
                            File.Delete(sPercorsoBatchModificato);
                        }
                    }

                    // Cleared even when the licence check failed, so later calls skip all of this
                    // and return true.
                    AG_bPrimaVoltaArdis = false;

                    // Every running COWIN process is killed, on success and on failure, before a
                    // new one may be started.
                    Process[] localByName = Process.GetProcessesByName("COWIN"); //Processo usato da Ardis Explorer 5

                    if (localByName.Length >= 1)
                    {
                        for (int i = localByName.Length - 1; i >= 0; i--)
                        {
                            localByName[i].Kill();
                        }
                    }

                    // Only after a successful check is STARTCSV.MCO copied from the system
                    // directory into AG_sDirArdis, replacing any earlier copy there.
                    if (bRet == true) //Ardis 5
                    {
                        //****** Creazione e personalizzazione file per DOS ******

                        string sPathCommand = TpaIni.GetDirSystem();
                        Funzioni.AggiungeSep(ref sPathCommand);
                        sPathCommand += "STARTCSV.MCO";

                        string sPathArdisCommand = AG_sDirArdis; //Ardis 5
                        Funzioni.AggiungeSep(ref sPathArdisCommand);
                        sPathArdisCommand += "STARTCSV.MCO";

                        // If the system-directory file is missing, a STARTCSV.MCO already present
                        // in AG_sDirArdis is still used below.
                        if (File.Exists(sPathCommand))
                        {
                            if (File.Exists(sPathArdisCommand))
                            {
                                File.Delete(sPathArdisCommand);
                            }

                            File.Copy(sPathCommand, sPathArdisCommand);
                        }

                        // Eseguo il file .MCO solo se sono riuscito a creearlo in precedenza.
                        if (File.Exists(sPathArdisCommand))
                        {
                            // COWIN.EXE from AG_sDirArdisConf is started without a window and
                            // without the shell, with the command file quoted after /START=. The
                            // call does not wait for the program to finish.
                            Process.Start(new ProcessStartInfo(Path.Combine(AG_sDirArdisConf, "COWIN.EXE"), "/START=\"" + sPathArdisCommand + "\"") { CreateNoWindow = true, UseShellExecute = false});

                            RitardoMs(250);
                        }
                             
                    }

                    else
                    {
                        ((DevComponents.DotNetBar.BaseItem)btnSalvaOttim).Enabled = false;
                    }
                }
                else
                {
                    // Once the first call has run, later calls report success without checking
                    // again.
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                // An exception outside the retry loop, for example from reading the template or
                // from Process.Start, returns whatever bRet held at that moment. If it came before
                // AG_bPrimaVoltaArdis was cleared, the next call runs the whole check again.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "VerificaChiaveArdis-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }

            return bRet;
        }
        #endregion
        #endregion
    }
}
