/*
 * Helpers for the phase-confirmation and label-printing steps of the editor. Three scanners read a
 * semicolon-separated simulation file from a 1-based starting line. They walk the following "30",
 * "40" and "50" records to count cuts, count transverse pieces or pick up a piece ID. CercaPezzo2D
 * looks up a piece's size and code in the 2D execution records. The label printers combine that
 * data with the BeamMainForm1._edt.AG_aPezzi list, choose a layout template and a command file,
 * have BeamMainForm1.RigeneraFileComandiStampa rewrite the command file, and then run the print
 * batch file hidden. Every print path shares the same template-folder fallback, and
 * CercaFileComandiStampa reads the batch file to find which command file it copies.
 */
using System;
using System.IO;
using System.Threading;

using System.Diagnostics;

using System.Windows.Forms;
using System.ComponentModel;





using Tao.Platform.Windows;
using Tao.OpenGl;


using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using System.Drawing.Drawing2D;



namespace BeamBoard
{	
	public partial class Editor : System.Windows.Forms.UserControl
  {
		#region conferma_fase
    /// <summary>
    /// Scans the simulation file from line nRigaSimul2D, which must be a "30" record, up to the
    /// next "50" record. It counts the "30" records into nTagli, starting line included, and the
    /// "40" records into nTagliFiniti. Returns true only when some "40" record in that range has a
    /// one-character field 15 and more "40" than "30" records were seen. Example: start "30"
    /// (nTagli=1), then "40" with field 15 "5" and "40" with "123" gives nTagliFiniti=2 &gt; 1 with
    /// bPretaglio set, so the result is true.
    /// </summary>
    public bool CercaScaricoPretaglio2D(string fileName, int nRigaSimul2D, out bool bPretaglio, out int nTagli, out int nTagliFiniti)
    {
      // Out parameters are set first so that every exit, including the catch, leaves them defined.
      bPretaglio = false;
      nTagli = 0;
      nTagliFiniti = 0;
      
      string sDescr02 = "";
      // Resource string 44 is the message prefix shown before the file name when the file is
      // missing.
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out sDescr02);
      string smess = sDescr02;


      bool bScaricoCorrente = false;
      System.IO.FileStream stream = null;
			System.IO.StreamReader tr = null;
			string recordEnd;

      string sDxyre = "";

			try
			{
				// The message does not stop execution: File.Open below then throws for the missing
				// file, and the catch logs it and returns false.
				if (System.IO.File.Exists(fileName) == false)
				{
					System.Windows.Forms.MessageBox.Show(smess + fileName, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				}
        int Step = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

				// A start line of zero or less skips all reading and returns false with the
				// counters at zero.
				if (nRigaSimul2D > 0)
				{
					// FileShare.ReadWrite lets the file be opened while another process still has
					// it open for writing.
					stream = System.IO.File.Open(fileName, System.IO.FileMode.Open,  System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
					tr = new System.IO.StreamReader(stream);
					// i is the 1-based number of the line just read, compared with nRigaSimul2D
					// below.
					int i = 1;

					while ((recordEnd = tr.ReadLine()) != null)
					{

            string[] splitter = recordEnd.Split(';');

            // This block runs only for lines after the start line, because bScaricoCorrente is set
            // after the block on the start line itself.
            if (bScaricoCorrente)
            {
              if (splitter[0] == "30")
              {
                nTagli = nTagli + 1;
              }
              else if (splitter[0] == "40")
              {
                string smycsv = "";
                // A "40" line with fewer than 16 fields throws here, which ends the scan through
                // the catch with false.
                sDxyre = splitter[15];
                if (sDxyre != "")
                {
                  smycsv = sDxyre;
                }
                // Padding to even length with a leading zero makes padded length 2 or less happen
                // only for a one-character ID, e.g. "7" becomes "07". An empty field has length 0,
                // stays unpadded and never sets the flag.
                if (smycsv.Length % 2 > 0)
                {
                  smycsv = smycsv.PadLeft(smycsv.Length + 1, '0');
                  if (smycsv.Length <= 2)
                  {
                    bPretaglio = true;
                  }
                }
                nTagliFiniti = nTagliFiniti + 1;
              }
              else if (splitter[0] == "50")
              {
                // A "50" record ends the group begun at the start line.
                break;
              }
            }
            // The group starts only if the requested line is a "30" record; otherwise
            // bScaricoCorrente stays false and the whole file is read with nothing counted.
            if ((i == nRigaSimul2D) && (splitter[0] == "30"))
            {
              nTagli = nTagli + 1;
              bScaricoCorrente = true;
            }

              i = i + 1;
            
					}
          // Both conditions are needed. A one-character ID alone is not enough if the finished
          // count does not exceed the cut count.
          if (bPretaglio)
          {
            if (nTagliFiniti > nTagli)
            {
              return true;
            }
          }
      }
			}
			catch(System.Exception ex)
			{
        BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"CercaScaricoPretaglio2D-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
				return false;
			}
      finally
      {
        // Reader and stream are closed in finally, so the file handle is released on the exception
        // paths as well.
        if (tr != null) tr.Close();
        if (stream != null) stream.Close();
      }
			return false;
		}

    /// <summary>
    /// Counts, into the caller's nTrasversale, the "40" records that follow start line
    /// nRigaSimul2D. The count adds to whatever value the caller passed in; it is not reset. Every
    /// path returns false, so the result reaches the caller only through the ref parameter.
    /// Counting stops at a "50" record, at a later "30" whose field 4 is 1, or at a "40" with a
    /// short odd-length ID.
    /// </summary>
    public bool CercaScaricoZetaStandUp(string fileName, int nRigaSimul2D, ref int nTrasversale)
    {
      string sDescr02 = "";
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out sDescr02);
      string smess = sDescr02;


      // nZeta keeps its previous value when a later "30" record has an empty field 4.
      int nZeta = 0;
      bool bScaricoCorrente = false;
      System.IO.FileStream stream = null;
      System.IO.StreamReader tr = null;
      string recordEnd;
      string sDxyre = "";

      try
      {
        if (System.IO.File.Exists(fileName) == false)
        {
          System.Windows.Forms.MessageBox.Show(smess + fileName, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
        }
        int Step = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

        // With nRigaSimul2D of zero or less the file is not read and nTrasversale is left
        // unchanged.
        if (nRigaSimul2D > 0)
        {
          stream = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
          tr = new System.IO.StreamReader(stream);
          int i = 1;
          while ((recordEnd = tr.ReadLine()) != null)
          {
            string[] splitter = recordEnd.Split(';');
            // Only lines after the start line reach this block, because bScaricoCorrente becomes
            // true at the end of the start line's iteration.
            if (bScaricoCorrente)
            {
              if (splitter[0] == "30")
              {
                sDxyre = splitter[4];
                if (sDxyre != "")
                {
                  // A non-numeric field 4 makes Convert.ToInt32 throw; the catch then returns
                  // false with nTrasversale holding whatever was counted so far.
                  nZeta = Convert.ToInt32(sDxyre);
                }
                if (nZeta == 1)
                {
                  break;
                }
              }
              else if (splitter[0] == "40")
              {
                string smycsv = "";
                sDxyre = splitter[15];
                if (sDxyre != "")
                {
                  smycsv = sDxyre;
                }
                // Odd-length IDs get a leading zero. Padded length under 6 means an original
                // length of 1, 3 or 5 ("123" becomes "0123") and stops the scan without counting
                // that record. Even-length IDs are never padded, so they are counted whatever
                // their length.
                if (smycsv.Length % 2 > 0)
                {
                  smycsv = smycsv.PadLeft(smycsv.Length + 1, '0');
                  if (smycsv.Length < 6)
                  {
                    break;
                  }
                }
                // Reached for even-length IDs and for odd-length IDs padded to 6 or more
                // characters, e.g. "12345" becomes "012345".
                nTrasversale = nTrasversale + 1;
              }
              else if (splitter[0] == "50")
              {
                break;
              }
            }
            // The start line must be a "30" record. Any other type ends the scan at once with
            // nothing counted.
            if (i == nRigaSimul2D)
            {
              if (splitter[0] != "30")
              {
                break;   //se ho letto scarico senza preceduto da carico
              }
              else
              {
                bScaricoCorrente = true;
              }
          }

            i = i + 1;
          }
        }
      }
      catch (System.Exception ex)
      {
        BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaScaricoZetaStandUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
        return false;
      }
      finally
      {
        if (tr != null) tr.Close();
        if (stream != null) stream.Close();
      }
      // Reached after normal completion; the count has already been written into nTrasversale.
      return false;
    }

    /// <summary>
    /// Finds the first "40" record after line nRigaSimul2D and returns its field 15 through sID,
    /// left-padded with '0' to even length ("7" becomes "07"). A "50" record met first, or end of
    /// file, leaves sID unchanged. Unlike the two scanners above, the start line may be any record
    /// type. The return value is false on every path, so callers read sID.
    /// </summary>
    public bool CercaCaricoStrisciaStandUp(string fileName, int nRigaSimul2D, ref string sID)
		{

      string sDescr02 = "";
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out sDescr02);
      string smess = sDescr02;


			bool bScaricoCorrente = false;
			System.IO.FileStream stream = null;
			System.IO.StreamReader tr = null;
			string recordEnd;

      string sDxyre = "";
     


			try
			{
				if (System.IO.File.Exists(fileName) == false)
				{
					System.Windows.Forms.MessageBox.Show(smess + fileName, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				}
        int Step = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

				if (nRigaSimul2D > 0)
				{
					stream = System.IO.File.Open(fileName, System.IO.FileMode.Open,  System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
					tr = new System.IO.StreamReader(stream);
					int i = 1;

					while ((recordEnd = tr.ReadLine()) != null)
					{

						string[] splitter = recordEnd.Split(';');

						// The start line itself is not examined here; collection begins with the
						// line after it.
						if (bScaricoCorrente)
						{
							if (splitter[0] == "40")
							{
                string smycsv = "";
                // A "40" line with fewer than 16 fields throws here and the method returns false
                // with sID unchanged.
                sDxyre = splitter[15];
                if (sDxyre != "")
                {
                  smycsv = sDxyre;
                }
                if (smycsv.Length % 2 > 0)
                {
                  smycsv = smycsv.PadLeft(smycsv.Length + 1, '0');
                }
                // An empty field 15 stays empty after padding, so sID is overwritten with an empty
                // string in that case.
                sID = smycsv;
								break;
							}
							else if (splitter[0] == "50")
							{
								break;
							}
						}
						// Lines after the start line cannot match again, so this flag is raised
						// once and never cleared.
						if (i == nRigaSimul2D)
						{
							bScaricoCorrente = true;
						}

						i = i + 1;
					}
				}
			}
			catch(System.Exception ex)
			{
				// Errors are logged to the debug log, and the method returns false.
				BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"CercaScaricoZetaStandUp-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
				return false;
			}
      finally
      {
        if (tr != null) tr.Close();
        if (stream != null) stream.Close();
      }
			return false;
    }

    /// <summary>
    /// Searches every MxRecord in _mxExec2D and each of its PieceOk pieces for the first piece
    /// whose _sID equals sPezzo. Its bounding-box width and height go into dQuotaX and dQuotaY.
    /// Returns true as soon as the piece is found, even when no label code is found. In that case
    /// sCodice keeps the caller's value. Returns false when no piece matches or when any exception
    /// is thrown.
    /// </summary>
    public bool CercaPezzo2D(string sPezzo, ref double dQuotaX, ref double dQuotaY, ref string sCodice)
    {
      try
      {

        //quote pezzo
        foreach (MxRecord mxrec in BeamMainForm1._edt.prev._mxExec2D)
        {
          foreach (Piece piec in mxrec.PieceOk)
          {
            if (sPezzo == piec._sID)
            {
              // Size is the extent of the piece's bounding box, e.g. XMin 100 and XMax 700 give
              // dQuotaX = 600.
              dQuotaX = piec.XMax - piec.XMin;
              dQuotaY = piec.YMax - piec.YMin;

              //codice pezzo
              if (mxrec.nEtichetta >= 1)
              {
                if (mxrec.AG_aLabel != null)
                {
                  for (int j = 0; j < mxrec.AG_aLabel.Count; j++)
                  {
                    stEtichetta etichetta;
                    etichetta = (stEtichetta)mxrec.AG_aLabel[j];

                    // The first label whose AG_sId matches the piece ID supplies the code; later
                    // duplicates are ignored.
                    if (etichetta.AG_sId == piec._sID)
                    {
                      sCodice = etichetta.AG_sCodice;
                      break;
                    }
                  }
                }
              }
              return true;
            }
          }
        }

        return false;

      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Prints the label for the 2D piece sID. The piece size and code come from CercaPezzo2D, and
    /// the label fields come from the first AG_aPezzi record with that code. If no record matches,
    /// the method falls back to the optimisation-list file for piece data. It does nothing when
    /// CercaPezzo2D fails, and it logs any exception instead of rethrowing it.
    /// </summary>
    public void StampaEtichetta(string sID, string sPannello, double dSpessore)
		{
      try
      {
        string sCodice = "";
        string sLunghezza = "";
        string sAltezza = "";
        string sSpessore = "";
        string sDescrizione = "";
        string sMateriale = "";
        string sSpesBordo1 = "";
        string sSpesBordo2 = "";
        string sSpesBordo3 = "";
        string sSpesBordo4 = "";
        string sProg = "";
        string sCliente = "";
        string sParam1 = "";
        string sParam2 = "";
        string sParam3 = "";
        string sParam4 = "";
        string sParam5 = "";
        string sParam6 = "";
        string sParam7 = "";
        string sParam8 = "";
        string sParam9 = "";
        string sParam10 = "";
        string sParam11 = "";
        string sParam12 = "";
        string sParam13 = "";
        string sParam14 = "";
        string sParam15 = "";
        double dX = 0;
        double dY = 0;

        // dX and dY from the 2D geometry are used only when the piece-list record has no usable
        // length or height.
        if (CercaPezzo2D(sID, ref dX, ref dY, ref sCodice))
        {
          string sDir = "";
          bool bTrovatoPezzo = false;


          if (BeamMainForm1._edt != null)
          {
            if (BeamMainForm1._edt.AG_aPezzi != null)
            {
              if (BeamMainForm1._edt.AG_aPezzi.Count >= 1)
              {
                {
                  for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                  {
                    stPezzo pezzorec;
                    pezzorec = (stPezzo)BeamMainForm1._edt.AG_aPezzi[i];

                    // Records with AG_nPezzo below 1 are skipped entirely and do not change sDir.
                    if (pezzorec.AG_nPezzo >= 1)
                    {
                      if (pezzorec.AG_sCodice == sCodice)
                      {
                        sMateriale = pezzorec.AG_sMateriale;
                        sDir = pezzorec.AG_sCsv;
                        // A stored length of "" or "0" is replaced by the 2D size, e.g. "0" with
                        // dX 600 gives "600". Any other text, such as "0.0", is kept as stored.
                        if ((pezzorec.AG_sLunghezza == "") || (pezzorec.AG_sLunghezza == "" + "0"))
                        {
                          sLunghezza = dX.ToString();
                        }
                        else
                        {
                          sLunghezza = pezzorec.AG_sLunghezza;
                        }
                        if ((pezzorec.AG_sAltezza == "") || (pezzorec.AG_sAltezza == "" + "0"))
                        {
                          sAltezza = dY.ToString();
                        }
                        else
                        {
                          sAltezza = pezzorec.AG_sAltezza;
                        }
                        sDescrizione = pezzorec.AG_sDescr;
                        // Edge slots are filled crosswise: record edge 1 goes into label slot 3,
                        // edge 2 into slot 4, edge 3 into slot 2 and edge 4 into slot 1. Each slot
                        // reads as thickness, " - ", then edge material.
                        sSpesBordo3 = pezzorec.AG_sSpesBordo1 + " - " + pezzorec.AG_sMatBordo1;
                        sSpesBordo4 = pezzorec.AG_sSpesBordo2 + " - " + pezzorec.AG_sMatBordo2;
                        sSpesBordo2 = pezzorec.AG_sSpesBordo3 + " - " + pezzorec.AG_sMatBordo3;
                        sSpesBordo1 = pezzorec.AG_sSpesBordo4 + " - " + pezzorec.AG_sMatBordo4;
                        // The label thickness is the caller's dSpessore, not a value from the
                        // piece record.
                        sSpessore = dSpessore.ToString();
                        sProg = pezzorec.AG_sProg;
                        sCliente = pezzorec.AG_sCliente;
                        sParam1 = pezzorec.AG_sParam1;
                        sParam2 = pezzorec.AG_sParam2;
                        sParam3 = pezzorec.AG_sParam3;
                        sParam4 = pezzorec.AG_sParam4;
                        sParam5 = pezzorec.AG_sParam5;
                        sParam6 = pezzorec.AG_sParam6;
                        sParam7 = pezzorec.AG_sParam7;
                        sParam8 = pezzorec.AG_sParam8;
                        sParam9 = pezzorec.AG_sParam9;
                        sParam10 = pezzorec.AG_sParam10;
                        sParam11 = pezzorec.AG_sParam11;
                        sParam12 = pezzorec.AG_sParam12;
                        sParam13 = pezzorec.AG_sParam13;
                        sParam14 = pezzorec.AG_sParam14;
                        sParam15 = pezzorec.AG_sParam15;

                        bTrovatoPezzo = true;
                        break;
                      }
                      // On records that do not match, sDir is overwritten too, so with no match it
                      // holds the AG_sCsv of the last record with AG_nPezzo of at least 1.
                      sDir = pezzorec.AG_sCsv;

                    }
                  }
                }
              }
            }
          }
          string sDirPannelli = BeamMainForm1.AG_sDirPannelli;
          Funzioni.AggiungeSep(ref sDirPannelli);

          // The record's CSV name is placed under the panels directory, so sDir is a full path for
          // the fallback lookup in the else branch.
          sDir = sDirPannelli + sDir;

          if (bTrovatoPezzo == true)
          {
            //RIGENERARE FILE DI COMANDI
            //solo se sono stati trovati tutti i dati

            //prendere il template file di layout

            string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
            Funzioni.AggiungeSep(ref sTemplateFileLay);
            sTemplateFileLay = sTemplateFileLay + "Print";
            if (Directory.Exists(sTemplateFileLay) == false)
            {
              sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Stampa";
            }
            Funzioni.AggiungeSep(ref sTemplateFileLay);

            // The layout template is Print_Layout.Txt, or STAMPA_CAMPIONE.TXT when that file is
            // missing.
            string sFileTempLay = sTemplateFileLay + "Print_Layout.Txt";
            if (File.Exists(sFileTempLay) == false)
            {
              sFileTempLay = sTemplateFileLay + "STAMPA_CAMPIONE.TXT";
            }

            // When neither layout file exists, the message names the expected Print_Layout.Txt
            // path under "Print" and nothing is printed.
            if (File.Exists(sFileTempLay) == false)
            {
              sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Print";
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Print_Layout.Txt";

              string sDescr02;
              Funzioni.RisorsaStringa(365, BeamMainForm1.AG_sLingua, out sDescr02);
              System.Windows.Forms.MessageBox.Show(sDescr02 + sTemplateFileLay, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
              return;
            }

            //cerco il file comandi stampa
            string sFileComandiStampa;
            sFileComandiStampa = "";
            // The command file is the source of the first COPY line in the batch file; otherwise
            // STAMPA.TXT in the template folder.
            if (CercaFileComandiStampa(ref sFileComandiStampa) == false)
            {
              sFileComandiStampa = sTemplateFileLay + "STAMPA.TXT";
            }

            {
              string smystr;
              // An empty smystr from the regeneration is treated as success and is the only case
              // in which the batch file is run.
              BeamMainForm1.RigeneraFileComandiStampa(sFileComandiStampa, sFileTempLay, sCodice, sLunghezza, sAltezza, sSpessore, sDescrizione, sMateriale, sSpesBordo1, sSpesBordo2, sSpesBordo3, sSpesBordo4, sProg, sCliente, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam12, sParam13, sParam14, sParam15, sPannello, ref AG_aPezzoEtichetta, out smystr);


              // The batch file is Print.Bat, or Stampa.Bat when Print.Bat is missing.
              string sFileBat = sTemplateFileLay + "Print.Bat";
              if (File.Exists(sFileBat) == false)
              {
                sFileBat = sTemplateFileLay + "Stampa.Bat";
              }

              if (smystr == "" && File.Exists(sFileBat))
              {
                ProcessStartInfo psi = new ProcessStartInfo(sFileBat);
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                // The batch file runs with no visible window, and its process is not awaited.
                System.Diagnostics.Process.Start(psi);

                // Pauses briefly after launching the batch file before the method continues.
                Thread.Sleep(150);

              }

            }
          }
          else
          {
            // Fallback when no piece record matched the code: piece data is read from the
            // optimisation-list file at sDir.
            string sDataFileListaOttim = "";
            if (sDir != "")
            {
              sDataFileListaOttim = sDir;
            }
            if (sDataFileListaOttim != "")
            {
              //dati del pezzo
              if (BeamMainForm1.CercaPezzoListaOttim(sDataFileListaOttim, sCodice, ref sLunghezza, ref sAltezza, ref sDescrizione, ref sSpesBordo1, ref sSpesBordo2, ref sSpesBordo3, ref sSpesBordo4, ref sProg, ref sCliente))
              {
                // Runs only when the piece lookup succeeded; the material lookup fills sSpessore,
                // which replaces the dSpessore value used in the other branch.
                if (BeamMainForm1.CercaMatListaOttim(sDataFileListaOttim, sMateriale, ref sSpessore))
                {
                  //RIGENERARE FILE DI COMANDI
                  //solo se sono stati trovati tutti i dati

                  //prendere il template file di layout
                  
                  string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                  Funzioni.AggiungeSep(ref sTemplateFileLay);
                  sTemplateFileLay = sTemplateFileLay + "Print";
                  if (Directory.Exists(sTemplateFileLay) == false)
                  {
                    sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                    Funzioni.AggiungeSep(ref sTemplateFileLay);
                    sTemplateFileLay = sTemplateFileLay + "Stampa";
                  }
                  Funzioni.AggiungeSep(ref sTemplateFileLay);

                  string sFileTempLay = sTemplateFileLay + "Print_Layout.Txt";
                  if (File.Exists(sFileTempLay) == false)
                  {
                    sFileTempLay = sTemplateFileLay + "STAMPA_CAMPIONE.TXT";
                  }
                  
                  if (File.Exists(sFileTempLay) == false)
                  {
                    sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                    Funzioni.AggiungeSep(ref sTemplateFileLay);
                    sTemplateFileLay = sTemplateFileLay + "Print";
                    Funzioni.AggiungeSep(ref sTemplateFileLay);
                    sTemplateFileLay = sTemplateFileLay + "Print_Layout.Txt";

                    string sDescr02;
                    Funzioni.RisorsaStringa(365, BeamMainForm1.AG_sLingua, out sDescr02);
                    System.Windows.Forms.MessageBox.Show(sDescr02 + sTemplateFileLay, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    return;
                  }

                  //cerco il file comandi stampa
                  string sFileComandiStampa;
                  sFileComandiStampa = "";
                  if (CercaFileComandiStampa(ref sFileComandiStampa) == false)
                  {
                    sFileComandiStampa = sTemplateFileLay + "STAMPA.TXT";
                  }

                  {
                    string smystr;
                    // Same regeneration and print sequence as the matched-record branch, with
                    // fields filled from the optimisation list.
                    BeamMainForm1.RigeneraFileComandiStampa(sFileComandiStampa, sFileTempLay, sCodice, sLunghezza, sAltezza, sSpessore, sDescrizione, sMateriale, sSpesBordo1, sSpesBordo2, sSpesBordo3, sSpesBordo4, sProg, sCliente, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam12, sParam13, sParam14, sParam15, sPannello, ref AG_aPezzoEtichetta, out	smystr);


                    string sFileBat = sTemplateFileLay + "Print.Bat";
                    if (File.Exists(sFileBat) == false)
                    {
                      sFileBat = sTemplateFileLay + "Stampa.Bat";
                    }

                    if (smystr == "" && File.Exists(sFileBat))
                    {
                      ProcessStartInfo psi = new ProcessStartInfo(sFileBat);
                      psi.CreateNoWindow = true;
                      psi.WindowStyle = ProcessWindowStyle.Hidden;
                      System.Diagnostics.Process.Start(psi);

                      Thread.Sleep(150);

                    }

                  }
                }
              }
            }
          }
        }
      }
      catch(System.Exception ex)
      {
        BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"StampaEtichetta-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
      }
		}

    /// <summary>
    /// Prints a label for the whole panel rather than for a piece. Size and thickness come from the
    /// editor's panel fields, and the material is the last non-empty AG_sMateriale in AG_aPezzi. It
    /// prints whenever BeamMainForm1._edt is not null, and the code, edge and parameter fields are
    /// left empty. It uses the separate panel layout templates and logs exceptions instead of
    /// rethrowing them.
    /// </summary>
    public void StampaEtichettaPannello(string sPannello)
    {
      try
      {
        string sCodice = "";
        string sLunghezza = "";
        string sAltezza = "";
        string sSpessore = "";
        string sDescrizione = "";
        string sMateriale = "";
        string sSpesBordo1 = "";
        string sSpesBordo2 = "";
        string sSpesBordo3 = "";
        string sSpesBordo4 = "";
        string sProg = "";
        string sCliente = "";
        string sParam1 = "";
        string sParam2 = "";
        string sParam3 = "";
        string sParam4 = "";
        string sParam5 = "";
        string sParam6 = "";
        string sParam7 = "";
        string sParam8 = "";
        string sParam9 = "";
        string sParam10 = "";
        string sParam11 = "";
        string sParam12 = "";
        string sParam13 = "";
        string sParam14 = "";
        string sParam15 = "";

          bool bTrovatoPannello = false;
          string sDir = "";

          if (BeamMainForm1._edt != null)
          {
            if (BeamMainForm1._edt.AG_aPezzi != null)
            {
              if (BeamMainForm1._edt.AG_aPezzi.Count >= 1)
              {
                for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                {
                  stPezzo pezzorec;
                  pezzorec = (stPezzo)BeamMainForm1._edt.AG_aPezzi[i];
                  // Every non-empty material overwrites the previous one, so the last such record
                  // in the list wins.
                  if (pezzorec.AG_sMateriale != "")
                  {
                    sMateriale = pezzorec.AG_sMateriale;
                  }
                }
              }
            }

            // The label length takes the panel width field and the label height takes the panel
            // length field.
            sLunghezza = AG_sLarghezzaPannello;
            sAltezza = AG_sLunghezzaPannello;
            sSpessore = AG_sSpessorePannello;

            bTrovatoPannello = true;
          }
          string sDirPannelli = BeamMainForm1.AG_sDirPannelli;
          Funzioni.AggiungeSep(ref sDirPannelli);

          // sDir stays empty before this line, so the result is just the panels directory and it
          // is not used later in this method.
          sDir = sDirPannelli + sDir;

          if (bTrovatoPannello == true)
          {
            //RIGENERARE FILE DI COMANDI
            //solo se sono stati trovati tutti i dati

            //prendere il template file di layout

            string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
            Funzioni.AggiungeSep(ref sTemplateFileLay);
            sTemplateFileLay = sTemplateFileLay + "Print";
            if (Directory.Exists(sTemplateFileLay) == false)
            {
              sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Stampa";
            }
            Funzioni.AggiungeSep(ref sTemplateFileLay);

            // Panel labels use Print_Layout_Panel.Txt, falling back to
            // STAMPA_CAMPIONE_PANNELLO.TXT.
            string sFileTempLay = sTemplateFileLay + "Print_Layout_Panel.Txt";
            if (File.Exists(sFileTempLay) == false)
            {
              sFileTempLay = sTemplateFileLay + "STAMPA_CAMPIONE_PANNELLO.TXT";
            }

            // The message names the expected Print_Layout_Panel.Txt path under "Print" and the
            // method returns without printing.
            if (File.Exists(sFileTempLay) == false)
            {
              sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Print";
              Funzioni.AggiungeSep(ref sTemplateFileLay);
              sTemplateFileLay = sTemplateFileLay + "Print_Layout_Panel.Txt";

              string sDescr02;
              Funzioni.RisorsaStringa(365, BeamMainForm1.AG_sLingua, out sDescr02);
              System.Windows.Forms.MessageBox.Show(sDescr02 + sTemplateFileLay, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
              return;
            }

            //cerco il file comandi stampa
            string sFileComandiStampa;
            sFileComandiStampa = "";
            if (CercaFileComandiStampa(ref sFileComandiStampa) == false)
            {
              sFileComandiStampa = sTemplateFileLay + "STAMPA.TXT";
            }

            {
              string smystr;
              BeamMainForm1.RigeneraFileComandiStampa(sFileComandiStampa, sFileTempLay, sCodice, sLunghezza, sAltezza, sSpessore, sDescrizione, sMateriale, sSpesBordo1, sSpesBordo2, sSpesBordo3, sSpesBordo4, sProg, sCliente, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam12, sParam13, sParam14, sParam15, sPannello, ref AG_aPezzoEtichetta, out	smystr);


              string sFileBat = sTemplateFileLay + "Print.Bat";
              if (File.Exists(sFileBat) == false)
              {
                sFileBat = sTemplateFileLay + "Stampa.Bat";
              }

              // As in the piece labels, the batch file is launched only when the regeneration
              // reported an empty message.
              if (smystr == "" && File.Exists(sFileBat))
              {
                ProcessStartInfo psi = new ProcessStartInfo(sFileBat);
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                System.Diagnostics.Process.Start(psi);

                Thread.Sleep(150);

              }
            }
          }
      }
      catch(System.Exception ex)
      {
        BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"StampaEtichettaPannello-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
      }
    }

    /// <summary>
    /// Finds the print batch file (Print.Bat, else Stampa.Bat) in the same template folder the
    /// printers use. It returns the first word after "COPY" on the first non-empty line that
    /// contains "COPY " and has a space after that word. Example: the line "copy C:\Lab\cmd.txt
    /// LPT1" gives "C:\Lab\cmd.txt". Returns false, with the ref argument unchanged, when there is
    /// no batch file, no such line, or an error.
    /// </summary>
    private bool CercaFileComandiStampa(ref string sFileComandiStampa55)
    {
      try
      {
        string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
        Funzioni.AggiungeSep(ref sTemplateFileLay);
        sTemplateFileLay = sTemplateFileLay + "Print";
        if (Directory.Exists(sTemplateFileLay) == false)
        {
          sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
          Funzioni.AggiungeSep(ref sTemplateFileLay);
          sTemplateFileLay = sTemplateFileLay + "Stampa";
        }
        Funzioni.AggiungeSep(ref sTemplateFileLay);

        string sFileBat = sTemplateFileLay + "Print.Bat";
        if (File.Exists(sFileBat) == false)
        {
          sFileBat = sTemplateFileLay + "Stampa.Bat";
        }
        if (File.Exists(sFileBat))
        {
          using (StreamReader objStreamComandi = new StreamReader(sFileBat))
          {
            string sStrBat;
            string sStrBatcopy = "";
            while ((sStrBat = objStreamComandi.ReadLine()) != null)
            {
              if (sStrBat != "")
              {
                sStrBatcopy = sStrBat;
                // Only the search is case-insensitive; the index is then applied to the original
                // line, so the returned path keeps its own casing.
                int nind = sStrBatcopy.ToUpperInvariant().IndexOf("COPY ");
                if (nind >= 0)
                {
                  // Skips the four letters of COPY and trims, so any number of spaces before the
                  // source path is accepted.
                  sStrBatcopy = sStrBatcopy.Substring(nind + "COPY".Length).Trim();
                  nind = sStrBatcopy.IndexOf(" ");
                  // A COPY line with no text after its source (no destination) has no space left,
                  // so it is skipped and the search goes on with later lines.
                  if (nind >= 0)
                  {
                    sFileComandiStampa55 = sStrBatcopy.Substring(0, nind);
                    return true;
                  }
                }
              }
            }
          }
        }

      }
      catch(System.Exception ex)
      {
        BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"CercaFileComandiStampa-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
      }
      return false;
    }

    

    #region Print_Label

    /// <summary>
    /// Prints a label from field values supplied by the caller. AG_aPezzi is used only to confirm
    /// the code exists, and to supply the CSV name and the fifteen extra parameters. Returns true
    /// only when the batch file was launched. A missing template, a non-empty regeneration message,
    /// a missing batch file, a failed lookup or an exception all give false.
    /// </summary>
    public bool StampaEtichetta5(string sCodice, double dSpessore, string sProg, string sLunghezza, string sAltezza, string sDescrizione, string sMateriale, string sSpesBordo1, string sMatBordo1, string sSpesBordo2, string sMatBordo2, string sSpesBordo3, string sMatBordo3, string sSpesBordo4, string sMatBordo4, string sCliente, string sPannello)
    {
      try
      {
        string sSpessore = "";

        string sSBordo1 = "";
        string sSBordo2 = "";
        string sSBordo3 = "";
        string sSBordo4 = "";

        string sParam1 = "";
        string sParam2 = "";
        string sParam3 = "";
        string sParam4 = "";
        string sParam5 = "";
        string sParam6 = "";
        string sParam7 = "";
        string sParam8 = "";
        string sParam9 = "";
        string sParam10 = "";
        string sParam11 = "";
        string sParam12 = "";
        string sParam13 = "";
        string sParam14 = "";
        string sParam15 = "";

        
        bool bTrovatoPezzo = false;
        string sDir = "";
        
        if (BeamMainForm1._edt != null)
        {
          if (BeamMainForm1._edt.AG_aPezzi != null)
          {
            if (BeamMainForm1._edt.AG_aPezzi.Count >= 1)
            {
              {
                for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                {
                  stPezzo pezzorec;
                  pezzorec = (stPezzo)BeamMainForm1._edt.AG_aPezzi[i];

                  // As in StampaEtichetta, records with AG_nPezzo below 1 are skipped, and the
                  // first record with the matching code is used.
                  if (pezzorec.AG_nPezzo >= 1)
                  {
                    if (pezzorec.AG_sCodice == sCodice)
                    {
                      sSpessore = dSpessore.ToString();

                      // Same crosswise edge mapping as StampaEtichetta: caller edge 1 goes to
                      // label slot 3, edge 2 to slot 4, edge 3 to slot 2 and edge 4 to slot 1.
                      sSBordo3 = sSpesBordo1 + " - " + sMatBordo1;
                      sSBordo4 = sSpesBordo2 + " - " + sMatBordo2;
                      sSBordo2 = sSpesBordo3 + " - " + sMatBordo3;
                      sSBordo1 = sSpesBordo4 + " - " + sMatBordo4;
                      
                      sDir = pezzorec.AG_sCsv;

                      sParam1 = pezzorec.AG_sParam1;
                      sParam2 = pezzorec.AG_sParam2;
                      sParam3 = pezzorec.AG_sParam3;
                      sParam4 = pezzorec.AG_sParam4;
                      sParam5 = pezzorec.AG_sParam5;
                      sParam6 = pezzorec.AG_sParam6;
                      sParam7 = pezzorec.AG_sParam7;
                      sParam8 = pezzorec.AG_sParam8;
                      sParam9 = pezzorec.AG_sParam9;
                      sParam10 = pezzorec.AG_sParam10;
                      sParam11 = pezzorec.AG_sParam11;
                      sParam12 = pezzorec.AG_sParam12;
                      sParam13 = pezzorec.AG_sParam13;
                      sParam14 = pezzorec.AG_sParam14;
                      sParam15 = pezzorec.AG_sParam15;
                      
                      bTrovatoPezzo = true;
                      break;
                    }
                    // Non-matching records also overwrite sDir, so with no match the
                    // optimisation-list path comes from the last valid record.
                    sDir = pezzorec.AG_sCsv;

                  }
                }
              }
            }
          }
        }
        string sDirPannelli = BeamMainForm1.AG_sDirPannelli;
        Funzioni.AggiungeSep(ref sDirPannelli);

        sDir = sDirPannelli + sDir;

        if (bTrovatoPezzo == true)
        {
          //RIGENERARE FILE DI COMANDI
          //solo se sono stati trovati tutti i dati

          //prendere il template file di layout

          string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
          Funzioni.AggiungeSep(ref sTemplateFileLay);
          sTemplateFileLay = sTemplateFileLay + "Print";
          if (Directory.Exists(sTemplateFileLay) == false)
          {
            sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
            Funzioni.AggiungeSep(ref sTemplateFileLay);
            sTemplateFileLay = sTemplateFileLay + "Stampa";
          }
          Funzioni.AggiungeSep(ref sTemplateFileLay);

          string sFileTempLay = sTemplateFileLay + "Print_Layout.Txt";
          if (File.Exists(sFileTempLay) == false)
          {
            sFileTempLay = sTemplateFileLay + "STAMPA_CAMPIONE.TXT";
          }

          if (File.Exists(sFileTempLay) == false)
          {
            sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
            Funzioni.AggiungeSep(ref sTemplateFileLay);
            sTemplateFileLay = sTemplateFileLay + "Print";
            Funzioni.AggiungeSep(ref sTemplateFileLay);
            sTemplateFileLay = sTemplateFileLay + "Print_Layout.Txt";

            string sDescr02 = "";
            Funzioni.RisorsaStringa(365, BeamMainForm1.AG_sLingua, out sDescr02);
            System.Windows.Forms.MessageBox.Show(sDescr02 + sTemplateFileLay, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            return false;
          }

          //cerco il file comandi stampa
          string sFileComandiStampa;
          sFileComandiStampa = "";
          if (CercaFileComandiStampa(ref sFileComandiStampa) == false)
          {
            sFileComandiStampa = sTemplateFileLay + "STAMPA.TXT";
          }

          {
            string smystr;
            // Passes the caller's length, height, description, material, program and customer text
            // unchanged; only thickness, edges and parameters were built here.
            BeamMainForm1.RigeneraFileComandiStampa(sFileComandiStampa, sFileTempLay, sCodice, sLunghezza, sAltezza, sSpessore, sDescrizione, sMateriale, sSBordo1, sSBordo2, sSBordo3, sSBordo4, sProg, sCliente, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam12, sParam13, sParam14, sParam15, sPannello, ref AG_aPezzoEtichetta, out	smystr);


            string sFileBat = sTemplateFileLay + "Print.Bat";
            if (File.Exists(sFileBat) == false)
            {
              sFileBat = sTemplateFileLay + "Stampa.Bat";
            }

            if (smystr == "" && File.Exists(sFileBat))
            {
              ProcessStartInfo psi = new ProcessStartInfo(sFileBat);
              psi.CreateNoWindow = true;
              psi.WindowStyle = ProcessWindowStyle.Hidden;
              System.Diagnostics.Process.Start(psi);

              Thread.Sleep(150);

              // True means the batch file was started, not that the label was actually printed.
              return true;
            }

          }
        }
        else
        {
          //cerco i dati in lista ottim
          string sDataFileListaOttim = "";
          // Fallback when the code is not in the piece list. The caller's length, height,
          // description, program and customer are overwritten by the optimisation-list values, and
          // the edge slots are refilled by that lookup.
          if (sDir != "")
          {
            sDataFileListaOttim = sDir;
          }
          if (sDataFileListaOttim != "")
          {
            //dati del pezzo
            if (BeamMainForm1.CercaPezzoListaOttim(sDataFileListaOttim, sCodice, ref sLunghezza, ref sAltezza, ref sDescrizione, ref sSBordo1, ref sSBordo2, ref sSBordo3, ref sSBordo4, ref sProg, ref sCliente))
            {
              if (BeamMainForm1.CercaMatListaOttim(sDataFileListaOttim, sMateriale, ref sSpessore))
              {
                //RIGENERARE FILE DI COMANDI
                //solo se sono stati trovati tutti i dati

                //prendere il template file di layout

                string sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                Funzioni.AggiungeSep(ref sTemplateFileLay);
                sTemplateFileLay = sTemplateFileLay + "Print";
                if (Directory.Exists(sTemplateFileLay) == false)
                {
                  sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                  Funzioni.AggiungeSep(ref sTemplateFileLay);
                  sTemplateFileLay = sTemplateFileLay + "Stampa";
                }
                Funzioni.AggiungeSep(ref sTemplateFileLay);

                string sFileTempLay = sTemplateFileLay + "Print_Layout.Txt";
                if (File.Exists(sFileTempLay) == false)
                {
                  sFileTempLay = sTemplateFileLay + "STAMPA_CAMPIONE.TXT";
                }

                if (File.Exists(sFileTempLay) == false)
                {
                  sTemplateFileLay = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                  Funzioni.AggiungeSep(ref sTemplateFileLay);
                  sTemplateFileLay = sTemplateFileLay + "Print";
                  Funzioni.AggiungeSep(ref sTemplateFileLay);
                  sTemplateFileLay = sTemplateFileLay + "Print_Layout.Txt";

                  string sDescr02 = "";
                  Funzioni.RisorsaStringa(365, BeamMainForm1.AG_sLingua, out sDescr02);
                  System.Windows.Forms.MessageBox.Show(sDescr02 + sTemplateFileLay, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                  return false;
                }

                //cerco il file comandi stampa
                string sFileComandiStampa;
                sFileComandiStampa = "";
                if (CercaFileComandiStampa(ref sFileComandiStampa) == false)
                {
                  sFileComandiStampa = sTemplateFileLay + "STAMPA.TXT";
                }

                {
                  string smystr;
                  // Parameters stay empty in this branch because no piece record supplied them.
                  BeamMainForm1.RigeneraFileComandiStampa(sFileComandiStampa, sFileTempLay, sCodice, sLunghezza, sAltezza, sSpessore, sDescrizione, sMateriale, sSBordo1, sSBordo2, sSBordo3, sSBordo4, sProg, sCliente, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam12, sParam13, sParam14, sParam15, sPannello, ref AG_aPezzoEtichetta, out smystr);


                  string sFileBat = sTemplateFileLay + "Print.Bat";
                  if (File.Exists(sFileBat) == false)
                  {
                    sFileBat = sTemplateFileLay + "Stampa.Bat";
                  }

                  if (smystr == "" && File.Exists(sFileBat))
                  {
                    ProcessStartInfo psi = new ProcessStartInfo(sFileBat);
                    psi.CreateNoWindow = true;
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    System.Diagnostics.Process.Start(psi);

                    Thread.Sleep(150);

                    return true;
                  }

                }
              }
            }
          }
        }
      }
      catch(System.Exception ex)
      {
        BeamMainForm1.Funzioni.ScriveDebug("Editor",1,0,"StampaEtichetta5-" + ex.Message.ToString()+ex.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
      }
      // Also reached when regeneration returned a message or no batch file exists, so false does
      // not always mean an error was logged.
      return false;


    }
    #endregion

    #endregion
  }
}
