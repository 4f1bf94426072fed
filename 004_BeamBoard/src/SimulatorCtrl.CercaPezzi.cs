/*
 * Reads the simulator's Txn file, semicolon-separated rows whose first field is a type code (20,
 * 30, 40, 50), and the cut records in _mxExec3D to find pieces, their sizes, and what is unloaded,
 * discarded or ejected around a given Txn row. The three Txn finders take the program name from
 * the #161= field of the active list row and open its Txn in the report directory.
 * CaricaMatricePezzo3D rebuilds the 3D stacks by calling CercaScaricoMatricePezzo3D once per row
 * and sizing pieces with CercaPezzo. AG_bSimul3D is a shared busy flag: that method holds it
 * during a run, and a finder clears it when no program is found, which ends the run.
 */
#define FRAME
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.IO;
using RalneVo.ClassLibraries;

namespace BeamBoard
{
	/// <summary>Implementa un controllo per la simulazione grafica in modalità di visualizzazione wire-frame
	/// Summary description for SimulatorCtrl.</summary>
	public partial class SimulatorCtrl : Control
	{
    /// <summary>Cerca la posizione X e la dimensione Y di un certo pezzo.</summary>
    private bool CercaPezzo( string sPezzo , ref double dQuotaX , ref double dQuotaY , int nRifiloCoda)
    {
      // Any exception, for example a code of up to two characters that Convert.ToInt32 cannot
      // parse, is logged in the catch and gives false; dQuotaX and dQuotaY are assigned only right
      // before a true return, so on failure they keep the caller's values.
      try
      {
        // Running 1-based count of stacked positions, advanced by each precut record's Rep.
        // Example: precut records with Rep 3 then Rep 2; code "04" fails 4 < 1+3 in the first, the
        // count becomes 4, then 4 < 4+2 holds in the second, so the search switches to that
        // record's first piece ID.
        int nPezziImpilati = 1;
        // Without the editor, its preview or the 3D record list nothing is searched and the method
        // returns false.
        if (BeamMainForm1._edt!=null && BeamMainForm1._edt.prev!=null &&
            BeamMainForm1._edt.prev._mxExec3D!=null)
        {
          #region Ciclo sulle posizioni del cutsman
          foreach (MxRecord mxPos in BeamMainForm1._edt.prev._mxExec3D)
          {
            // The position count and the remapping apply to precut records only; other records
            // just have their pieces searched below.
            if(mxPos.CutType == CuttingType.Pretaglio )
            {// si tratta di pretaglio

              // Only codes of up to two characters are read as a stack position; once replaced by
              // an ID longer than two characters, later precut records leave it alone while the
              // count keeps advancing.
              if (sPezzo.Length <= 2)
              {// verifica se a prescindere dal numero di riga del pezzo
                int nPiecePos = Convert.ToInt32( sPezzo ) ;
                if(nPiecePos < (nPezziImpilati + mxPos.Rep))
                {// l'ID pezzo da trovare corrisponde a quello contenuto in questa riga
                  // A matching precut record needs at least one entry in PieceOk, otherwise the
                  // index throws and the catch returns false.
                  sPezzo = mxPos.PieceOk[0]._sID ;
                }
              }
            	
              nPezziImpilati += mxPos.Rep;
            }
            // Every record is searched for an exact ID match and the first match wins; the size is
            // the bounding-box span, e.g. XMin 100 and XMax 700 give dQuotaX 600.
            foreach( Piece pezzo in mxPos.PieceOk )
            {         
              if( sPezzo == pezzo._sID )
              {
                dQuotaX = pezzo.XMax - pezzo.XMin;
                dQuotaY = pezzo.YMax - pezzo.YMin;
                return true ;
              }
            }
          }
          #endregion
          #region Ricerca nel caso in cui sia stato tagliato il rifilo laterale
          // Second pass only when the caller passes a positive nRifiloCoda and precut records
          // added repetitions; it accepts the first piece whose ID strictly starts with the code
          // and reports YMax itself, not the Y span, as dQuotaY. CaricaMatricePezzo3D passes 0, so
          // its calls skip this pass.
          if( nRifiloCoda > 0 && nPezziImpilati > 1 )
          {
            foreach (MxRecord mxPos in BeamMainForm1._edt.prev._mxExec3D)
            {
              foreach( Piece pezzo in mxPos.PieceOk )
              {         
                if( sPezzo.Length < pezzo._sID.Length &&
                    sPezzo == pezzo._sID.Substring( 0 , sPezzo.Length) )
                {
                  dQuotaX = pezzo.XMax - pezzo.XMin;
                  dQuotaY = pezzo.YMax ;
                  return true ;
                }
              }
            }
          }
          #endregion
        }
      }
      catch (Exception exc)
      {
        // The message and stack trace are logged under the method's name in the current language;
        // the false result makes CaricaMatricePezzo3D skip the piece.
        Funzioni.ScriveDebug("CercaPezzo", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
      	return false;
      }
      return false ;
    }

    /// <summary>
    /// Removes the 3D object of every piece listed in the current _mxExec3D, named "Piece_" plus
    /// its ID, then waits the minimum 3D command delay once for the whole batch. Returns true
    /// whenever the editor chain exists, false when it is missing or a removal throws. It reads the
    /// names from _mxExec3D, so it has to run before that list is replaced.
    /// </summary>
    public bool CancellaPezzi()
    {
      try
      {
        if (BeamMainForm1._edt!=null && BeamMainForm1._edt.prev!=null &&
            BeamMainForm1._edt.prev._mxExec3D!=null)
        {
          #region Ciclo sulle posizioni del cutsman
          foreach (MxRecord mxPos in BeamMainForm1._edt.prev._mxExec3D)
          {
            #region Ciclo sui pezzi di questa posizione
            foreach( Piece pezzo in mxPos.PieceOk )
            {         
              // The prefix has to match the one used when the objects were added, as in the
              // "Piece_" names built by CaricaMatricePezzo3D.
              RemovePiece( "Piece_" + pezzo._sID );
            }
            #endregion
          }
          #endregion
          BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin) ;
          return true ;
        }
      }
      catch (Exception exc)
      {
        Funzioni.ScriveDebug("CancellaPezzi", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
      	return false;
      }
      return false ;
    }

    /// <summary>
    /// Tells whether, after the cut command at Txn row nRigaSimul3D and up to the next ejection
    /// row, more cuts end (type 40) than are commanded (type 30) with at least one ending code
    /// being a precut. Example: a type 30 target makes nTagli 1; two type 40 rows with codes "3"
    /// and "5", padded to "03" and "05", make nTagliFiniti 2 and set bPretaglio, so the result is
    /// true.
    /// </summary>
    public bool CercaScaricoPretaglio3D( int nRigaSimul3D , int nRigaCutsMan , out bool bPretaglio ,
      out int nTagli , out int nTagliFiniti )
    {
      // Out parameters are set first because every return, the early one and the catch included,
      // requires them assigned.
      bPretaglio = false ;

      nTagli = 0 ;
      nTagliFiniti = 0 ;
      string sMessaggio ;
      // Resource string 44 in the current language is the text placed before the path in the
      // message shown when the Txn file does not exist.
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua , out sMessaggio ) ;
      string sMessaggioTxnAssente = sMessaggio ;
      bool bRipresa = false ;
      FileStream fs = null ;
      StreamReader sr = null ;
      string sFileNameTxn = "" ;
      string sRigaTxn = "" ;
      string sDatoTxn;
      bool bListaInStart = false;

      try
      {
        string sP1;
        string sProgramma = "";

        if (BeamMainForm1._listsManager != null)
        {
          ListUserCtrl UserCtrl = BeamMainForm1._listsManager.GetActiveList();
          if (UserCtrl != null && UserCtrl.programList != null)
          {
            // On resume (list started with a positive execution row) the program comes from the
            // executing row; otherwise, for manual cuts (nRigaCutsMan > 0), from the active row.
            if (UserCtrl.programList.ListInStart && UserCtrl.programList.ExecutionRow > 0)
            {// ripresa
              bListaInStart = true;
              long lPos = UserCtrl.programList.ExecutionRow;
              string sRowData = "";
              UserCtrl.programList.GetRow(lPos, ref sRowData);
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                // The first ';'-separated field containing "#161=" gives the program name as its
                // text after the first five characters, e.g. "#161=P12.cnc" gives "P12.cnc".
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            else if (nRigaCutsMan > 0)
            {// lecture sottocarro
              int nRigaCorrente = UserCtrl.ActiveRow;
              string sRowData = "";
              RalneVo.ProgList.v2.RowData rowData = UserCtrl.programList.GetActiveRow();
              if (rowData != null) { sRowData = rowData.GetRowData(); }
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            // With no name found, or when neither resuming nor in manual cuts, the shared
            // AG_bSimul3D flag is cleared before returning false, which ends any 3D run that
            // checks that flag.
            if (sProgramma == "" || (!UserCtrl.programList.ListInStart && nRigaCutsMan == 0))
            {// non è possibile risalire al nome del programma associato con la lista in avviamento
              this.AG_bSimul3D = false;
              return false;
            }
          }
        }

        sP1 = TpaIni.GetDirReport() ;
        Funzioni.AggiungeSep( ref sP1 ) ;
        // The Txn name keeps only the program's file name without extension, so "P12.cnc" becomes
        // "P12.Txn" in the report directory.
        sFileNameTxn = sP1 + System.IO.Path.GetFileNameWithoutExtension(sProgramma)+ ".Txn";
        if ( ! System.IO.File.Exists( sFileNameTxn ) )
        {
          MessageBox.Show( sMessaggioTxnAssente + sFileNameTxn,"BeamBoard", MessageBoxButtons.OK , MessageBoxIcon.Error);
        }

        DateTime dtOraRealeTxn ;
        dtOraRealeTxn = DateTime.Now ;
        Int32 nTagliaPezzini = Convert.ToInt32( BeamMainForm1.AG_sStepSimulazione ) ;
        // Rows count from 1; zero or negative means no position and the method returns false
        // without opening the file.
        if( nRigaSimul3D>0 )
        {
          // Read-only with FileShare.ReadWrite, so the file can be read while another writer keeps
          // it open; if the file is missing the open throws and the catch returns false.
          fs = new FileStream(sFileNameTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) ;
          sr = new StreamReader( fs );
          Int32 nContaRowsTxn = 1 ;
          // The file is scanned only while the lists page or the 3D simulation page is shown, or
          // on resume; otherwise both counts stay zero.
          if( BeamMainForm1._edt.AG_bPaginaListe || BeamMainForm1._edt.AG_bPaginaSimul3D || bListaInStart )
          {
            while( ( sRigaTxn = sr.ReadLine() ) != null ) 
            {// cerca la posizione del pezzo
             
              string [] sCampiTxn = sRigaTxn.Split( new char[] { ';' } );
              // Rows after the target are handled before the target test below, so the target row
              // itself is never treated as a later row.
              if( bRipresa )
              {// righe successive alla posizione corrente del simulatore
                if( sCampiTxn[0] == "30" )
                {// comando di taglio 

                  nTagli++ ;
                }
                else if( sCampiTxn[0] == "40" )
                {// fine taglio
                  string sPezzo = "" ;
                  sDatoTxn = sCampiTxn[15];
                  if (sDatoTxn != "")
                  {
                    sPezzo = sDatoTxn;
                  }

                  // Odd-length codes get one leading zero, e.g. "3" becomes "03" and "123" becomes
                  // "0123"; a padded code of at most two characters is a precut. Even-length
                  // codes, empty included, are kept as they are and never set bPretaglio.
                  if( ( sPezzo.Length % 2 ) > 0 )
                  {
                    sPezzo = sPezzo.PadLeft( ( sPezzo.Length +1 ), '0' ) ;
                    if (sPezzo.Length <= 2)
                    {
                      bPretaglio = true;
                    }
                  }

                  nTagliFiniti++;
                }
                else if( sCampiTxn[0] == "50" )
                {
                  // The first ejection row after the target ends the count.
                  break ;
                }
              }

              // Counting starts only when the target row is a cut command; that cut is included in
              // nTagli. With any other type at the target, the result stays false.
              if( nContaRowsTxn == nRigaSimul3D )
              {
                if( sCampiTxn[0] == "30" )
                {// comando di taglio 
                 // simulatore sottocarro in avanzamento -> computazione quote di prelievo                  
                  nTagli++ ;
                  bRipresa = true ;
                }
              }
              nContaRowsTxn++ ;
            }
            // True needs a precut among the ended cuts and more ended cuts than commands, the
            // target's own cut included.
            if( bPretaglio && nTagliFiniti>nTagli )
            {
              return true ;
            }
          }
        }
      }
      catch (Exception exc)
      {
        Funzioni.ScriveDebug("CercaScaricoPretaglio3D", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
        return ( false );
      }
      finally
      {
        // The null checks cover the returns taken before the file is opened.
        if (sr != null)
          sr.Close();
        if (fs != null)
          fs.Close();
      }
      return ( false );//default
    }

    /// <summary>
    /// After the cut command at Txn row nRigaSimul3D, keeps the code of the latest cut end (type
    /// 40) before an ejection row (type 50); after the ejection, the first preselection row (type
    /// 20) whose padded code equals it is appended to aPezziEliminati as an stCatastePos with
    /// length from field 17 and height from field 19, and true is returned. Example: 40 with "7"
    /// gives "07", then 50, then 20 with "7" matches. Without a match the file is read to its end
    /// and false is returned.
    /// </summary>
    public bool CercaPezzoDaPrelevare( int nRigaSimul3D , int nRigaCutsMan ,
      ref ArrayList aPezziEliminati )
    {
      string sMessaggio ;
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua , out sMessaggio ) ;
      string sMessaggioTxnAssente = sMessaggio ;
      bool bRipresa = false ;
      FileStream fs = null ;
      StreamReader sr = null ;
      string sFileNameTxn = "" ;
      string sRigaTxn = "" ;
      string sDatoTxn;
      bool bListaInStart = false;

      try
      {
        string sP1;
        string sProgramma = "";

        if (BeamMainForm1._listsManager != null)
        {
          ListUserCtrl UserCtrl = BeamMainForm1._listsManager.GetActiveList();
          if (UserCtrl != null && UserCtrl.programList != null)
          {
            if (UserCtrl.programList.ListInStart && UserCtrl.programList.ExecutionRow > 0)
            {// ripresa
              bListaInStart = true;
              long lPos = UserCtrl.programList.ExecutionRow;
              string sRowData = "";
              UserCtrl.programList.GetRow(lPos, ref sRowData);
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            else if (nRigaCutsMan > 0)
            {// lecture sottocarro
              int nRigaCorrente = UserCtrl.ActiveRow;
              string sRowData = "";
              RalneVo.ProgList.v2.RowData rowData = UserCtrl.programList.GetActiveRow();
              if (rowData != null) { sRowData = rowData.GetRowData(); }
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            if (sProgramma == "" || (!UserCtrl.programList.ListInStart && nRigaCutsMan == 0))
            {// non è possibile risalire al nome del programma associato con la lista in avviamento
              this.AG_bSimul3D = false;
              return false;
            }
          }
        }
        sP1 = TpaIni.GetDirReport();
        Funzioni.AggiungeSep( ref sP1 ) ;
        sFileNameTxn = sP1 + System.IO.Path.GetFileNameWithoutExtension(sProgramma)+ ".Txn";
        if ( ! System.IO.File.Exists( sFileNameTxn ) )
        {
          MessageBox.Show( sMessaggioTxnAssente + sFileNameTxn,"BeamBoard", MessageBoxButtons.OK , MessageBoxIcon.Error);
        }

        DateTime dtOraRealeTxn ;
        dtOraRealeTxn = DateTime.Now ;
        Int32 nTagliaPezzini = Convert.ToInt32( BeamMainForm1.AG_sStepSimulazione ) ;
        if( nRigaSimul3D>0 )
        {
          fs = new FileStream(sFileNameTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) ;
          sr = new StreamReader( fs );
          Int32 nContaRowsTxn = 1 ;
          if( BeamMainForm1._edt.AG_bPaginaListe || BeamMainForm1._edt.AG_bPaginaSimul3D || bListaInStart )
          {
            Int32 nTagli = 0 ;
            Int32 nFinito = 0 ;
            string sPezzo = "" ;
            bool bNelGruppo = false;
            while( ( sRigaTxn = sr.ReadLine() ) != null )
            {// cerca la posizione del pezzo
             
              string[] sCampiTxn = sRigaTxn.Split( new char[] { ';' } );
              if( bRipresa )
              {// righe successive alla posizione corrente del simulatore
                // The type 20 test comes first in the chain, so a 20 row before the ejection
                // matches none of the branches, and a 40 row after it is ignored, keeping sPezzo
                // fixed at the last code before the ejection.
                if( sCampiTxn[0] =="20" && bNelGruppo )
                {// step di avvicinamento matrici
                  string sPezzoPreselezione = "";
                  string sPezzoSotto = "";
                  string sPezzoSopra = "";
                  sDatoTxn = sCampiTxn[15];
                  if (sDatoTxn != "")
                  {
                    sPezzoPreselezione = sDatoTxn;
                  }
                  // Padded the same way as the cut-end code, so both sides of the comparison below
                  // have the same form.
                  if((sPezzoPreselezione.Length % 2)>0)
                  {
                    sPezzoPreselezione = sPezzoPreselezione.PadLeft( ( sPezzoPreselezione.Length +1 ),'0' ) ;
                  }

                  sDatoTxn = sCampiTxn[17];
                  if (sDatoTxn != "")
                  {
                    sPezzoSotto = sDatoTxn;
                  }
                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {
                    sPezzoSopra = sDatoTxn;
                  }

                  if( sPezzoPreselezione == sPezzo )
                  {
                    stCatastePos CatastePos = new stCatastePos();
                    CatastePos.Resetta();
                    CatastePos.AG_sPezzo = sPezzoPreselezione;
                    CatastePos.AG_dLung = Convert.ToDouble(sPezzoSotto);
                    CatastePos.AG_dAlt = Convert.ToDouble(sPezzoSopra);
                    // The list is created on demand, so the caller may pass null; existing entries
                    // are kept and the new one is appended.
                    if (aPezziEliminati == null)
                    {
                      aPezziEliminati = new ArrayList();
                    }
                    aPezziEliminati.Add(CatastePos);
                    return ( true );
                  }
                }
                else if( sCampiTxn[0] == "30" )
                {// comando di taglio
                  nTagli++ ;
                }
                else if( sCampiTxn[0] == "40" && ! bNelGruppo )
                {// fine taglio
                  string sMatriceSotto = "";
                  sDatoTxn = sCampiTxn[15];
                  if (sDatoTxn != "")
                  {
                    sMatriceSotto = sDatoTxn;
                  }

                  if((sMatriceSotto.Length % 2)>0)
                  {
                    sMatriceSotto = sMatriceSotto.PadLeft( ( sMatriceSotto.Length +1 ),'0' ) ;
                  }
                  // Overwritten at every cut end before the ejection, even by an empty or
                  // even-length code, so the comparison uses the last one.
                  sPezzo = sMatriceSotto;
                  nFinito++;
                }
                else if( sCampiTxn[0] == "50" )
                {
                  // From here on only preselection rows are compared; further ejection rows change
                  // nothing.
                  bNelGruppo = true;
                }
              }

              if( nContaRowsTxn == nRigaSimul3D )
              {
                if( sCampiTxn[0] == "30" )
                {// comando di taglio 
                 // simulatore sottocarro in avanzamento -> computazione quote di prelievo                  
                  nTagli++ ;
                  bRipresa = true ;
                }
              }
              nContaRowsTxn++ ;
            }
          }
        }
      }
      catch (Exception exc)
      {
        Funzioni.ScriveDebug("CercaScaricoPretaglio3D", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
        return ( false );
      }
      finally
      {
        if (sr != null)
          sr.Close();
        if (fs != null)
          fs.Close();
      }
      return ( false );//default
    }

    /// <summary>
    /// Scans the Txn file once: rows before nRigaSimul3D rebuild the preselection state (type 20
    /// rows into aPezziPrelevati, cleared at each ejection), the target row sets bCatastaIniziale
    /// and bSolcoCorrente, and later rows are read up to the first cut end (type 40) with an
    /// odd-length code, which is appended to aPezziScaricati or aPezziEliminati. A second loop then
    /// takes the run of type 40 and 50 rows right after it, stopping at the next cut or any other
    /// type.
    /// </summary>
    public void CercaScaricoMatricePezzo3D( bool bAvanti , int nRigaSimul3D , int nRigaCutsMan ,
      ref string sIDPezzo , ref string sIDPezzo2 , ref int nPezzoFinito ,
      ref double dInfoPrelievoDimX5 , ref double dInfoPrelievoDimY5 ,
      ref bool bEspulsione , ref bool bEliminaTaglio , ref double dQuotaEspulsione ,
      ref double dTaglioDimYRifilo , ref bool bCatastaIniziale , ref bool bPretaglio ,
      ref bool bSolcoFinestra5 , ref bool bAlmenoUnAltroTaglio , ref bool bRifilo ,
      ref ArrayList aPezziPrelevati ,
      ref ArrayList aPezziScaricati,
      ref ArrayList aPezziEliminati , ref double dTaglio )
    {
      string sMessaggio ;
      Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua , out sMessaggio ) ;
      string sMessaggioTxnAssente = sMessaggio ;
      // bSolcoFinestra5 is reset on every call and bPretaglio only once reading starts;
      // bEspulsione, bEliminaTaglio and bAlmenoUnAltroTaglio are only ever set to true here, so
      // the caller must pass them false.
      bSolcoFinestra5 = false ;

      // Keeps the last option read from a type 30 row, so a cut row with an empty field 4 inherits
      // the previous option.
      int nOpz = 0 ;
      double dTaglioDimX = 0 ;
      bool bSolcoCorrente = false ;
      // Counts cuts with a zero trim in field 18 since the last ejection row; a non-zero count at
      // the target makes bCatastaIniziale false.
      int nCatasteSenzaRifilo = 0 ;
      // Kept across type 20 rows, so one with an empty field 3 reuses the previous row number;
      // Convert.ToInt32 throws on it if no row number has been read yet.
      string sRigaPreselezione = "" ;
      string sPezzoSx = "" ;
      // Length and height of the discarded part stay strings across cut-end rows and are converted
      // only when an stCatastePos is built, so an empty field reuses the previous value.
      string sCatastaLung = "" ;
      string sCatastaAlt = "" ;

      bool bRipresa = false ;
      FileStream fs = null ;
      StreamReader sr = null ;
      string sFileNameTxn = "" ;
      string sRigaTxn = "" ;
      string sDatoTxn;
      bool bListaInStart = false;

      try
      {
        string sP1;
        string sProgramma = "";

        if (BeamMainForm1._listsManager != null)
        {
          ListUserCtrl UserCtrl = BeamMainForm1._listsManager.GetActiveList();
          if (UserCtrl != null && UserCtrl.programList != null)
          {
            if (UserCtrl.programList.ListInStart && UserCtrl.programList.ExecutionRow > 0)
            {// ripresa
              bListaInStart = true;
              long lPos = UserCtrl.programList.ExecutionRow;
              string sRowData = "";
              UserCtrl.programList.GetRow(lPos, ref sRowData);
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            else if (nRigaCutsMan > 0)
            {// lecture sottocarro
              int nRigaCorrente = UserCtrl.ActiveRow;
              string sRowData = "";
              RalneVo.ProgList.v2.RowData rowData = UserCtrl.programList.GetActiveRow();
              if (rowData != null) { sRowData = rowData.GetRowData(); }
              string[] sCampiProgramma = sRowData.Split(new char[] { ';' });
              for (int j = 0; j < sCampiProgramma.Length; j++)
              {
                if (sCampiProgramma[j].IndexOf("#161=") >= 0)
                {
                  sProgramma = sCampiProgramma[j].Substring("#161=".Length);
                  break;
                }
              }
            }
            // Clearing AG_bSimul3D here is what makes CaricaMatricePezzo3D leave its row loop and
            // return before touching the stacks.
            if (sProgramma == "" || (!UserCtrl.programList.ListInStart && nRigaCutsMan == 0))
            {// non è possibile risalire al nome del programma associato con la lista in avviamento
              this.AG_bSimul3D = false;
              return;
            }
          }
        }


        sP1 = TpaIni.GetDirReport() ;
        Funzioni.AggiungeSep( ref sP1 ) ;
        sFileNameTxn = sP1 + System.IO.Path.GetFileNameWithoutExtension(sProgramma)+ ".Txn";
        if ( ! System.IO.File.Exists( sFileNameTxn ) )
        {
          MessageBox.Show( sMessaggioTxnAssente + sFileNameTxn,"BeamBoard", MessageBoxButtons.OK , MessageBoxIcon.Error);
        }

        DateTime dtOraRealeTxn ;
        dtOraRealeTxn = DateTime.Now ;
        Int32 nTagliaPezzini = Convert.ToInt32( BeamMainForm1.AG_sStepSimulazione ) ;
        if( nRigaSimul3D>0 )
        {
          fs = new FileStream(sFileNameTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) ;
          sr = new StreamReader( fs );
          Int32 nContaRowsTxn = 1 ;
          if( BeamMainForm1._edt.AG_bPaginaListe || BeamMainForm1._edt.AG_bPaginaSimul3D || bListaInStart )
          {
            bPretaglio = false ;
            while( ( sRigaTxn = sr.ReadLine() ) != null )
            {// cerca la posizione del pezzo
             
              string [] sCampiTxn = sRigaTxn.Split( new char[] { ';' } );
              // Each row meets these blocks in order: after-target rows first, then earlier rows,
              // then the target test; so the target row is handled only by the last block, which
              // sets bRipresa whatever its type.
              if( bRipresa )
              {// righe successive alla posizione corrente del simulatore
                if (sCampiTxn[0] == "30")
                {// comando di taglio
                  sDatoTxn = sCampiTxn[4];
                  if (sDatoTxn != "")
                  {// lettura opzione
                    nOpz = Convert.ToInt32(sDatoTxn);
                  }
                  // Option 1 or 2 on a later cut, when the target cut also had option 1 or 2, sets
                  // bSolcoFinestra5.
                  if (nOpz == 1 || nOpz == 2)
                  {
                    if (bSolcoCorrente)
                    {
                      bSolcoFinestra5 = true;
                    }
                  }
                  // Any cut command before the first unloading sets bAlmenoUnAltroTaglio, which
                  // keeps the bRifilo case from also adding the discarded part to aPezziScaricati.
                  bAlmenoUnAltroTaglio = true ;
                }

                if( sCampiTxn[0] == "40" )
                {// fine taglio
                  // Field 1 goes to nPezzoFinito, field 15 holds the piece code, and field 2 is 0
                  // for a cut piece while any other value takes the discarded branch.
                  sDatoTxn = sCampiTxn[1];
                  if (sDatoTxn != "")
                  {// lettura numero di pezzi
                    nPezzoFinito = Convert.ToInt32(sDatoTxn);
                  }
                  sDatoTxn = sCampiTxn[15];
                  string sMatriceSotto = "";
                  if (sDatoTxn != "")
                  {
                    sMatriceSotto = sDatoTxn;
                  }
                  int nOpzMatrice = 0;
                  sDatoTxn = sCampiTxn[2];
                  if (sDatoTxn != "")
                  {// lettura opzione rifilo/pezzo
                    nOpzMatrice = Convert.ToInt32(sDatoTxn);
                  }
                  if (nOpzMatrice == 1)
                  {// pezzo eliminato
                    bEliminaTaglio = true;
                  }

                  sDatoTxn = sCampiTxn[17];
                  if (sDatoTxn != "")
                  {// lungh. della parte scartata
                    sCatastaLung = sDatoTxn;
                  }
                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {// altz. della parte scartata
                    sCatastaAlt = sDatoTxn;
                  }
                  // dTaglio takes the discarded height whenever one has been read so far, also on
                  // a cut-piece row.
                  if (sCatastaAlt != "")
                  {// l'impilato è stato tagliato dalla stessa lama che gestisce il
                   // magazzino impilati
                    dTaglio = Convert.ToDouble(sCatastaAlt);
                  }

                  // Only an odd-length code is acted on; an even-length one, empty included, adds
                  // nothing and reading goes on. Example: code "5" with field 1 "3" becomes
                  // sIDPezzo2 "05", marks a precut and is added to aPezziScaricati as finished 3.
                  if (nOpzMatrice == 0)
                  {// pezzo tagliato
                    if ((sMatriceSotto.Length % 2) > 0)
                    {
                      sIDPezzo2 = sMatriceSotto;
                      sIDPezzo2 = sIDPezzo2.PadLeft((sIDPezzo2.Length + 1), '0');
                      if (sIDPezzo2.Length <= 2)
                      {
                        bPretaglio = true;
                      }
                      stPezzoTagliato PezzoTagliato = new stPezzoTagliato();
                      PezzoTagliato.Resetta();
                      PezzoTagliato.AG_sPezzo = sIDPezzo2;
                      PezzoTagliato.AG_nFinito = nPezzoFinito;
                      if (aPezziScaricati == null) { aPezziScaricati = new ArrayList(); }
                      aPezziScaricati.Add(PezzoTagliato);
                      // The break leaves the reader at the next row, where the second loop below
                      // carries on.
                      break ;
                    }
                  }
                  else if ((sMatriceSotto.Length % 2) > 0)
                  {
                    string sPezzo = sMatriceSotto;
                    sPezzo = sPezzo.PadLeft((sPezzo.Length + 1), '0');
                    if (bRifilo)
                    {// nel caso in cui venga prelevato per essere riposto, il nome
                     // del pezzo diventa rifilo
                      sIDPezzo2 = sPezzo;
                    }
                    if (sPezzo.Length <= 2)
                    {
                      bPretaglio = true;
                    }
                    stCatastePos CatastePos = new stCatastePos();
                    CatastePos.Resetta();
                    CatastePos.AG_sPezzo = sPezzo;
                    CatastePos.AG_dLung = Convert.ToDouble(sCatastaLung);
                    CatastePos.AG_dAlt = Convert.ToDouble(sCatastaAlt);
                    if (aPezziEliminati == null) { aPezziEliminati = new ArrayList(); }
                    aPezziEliminati.Add(CatastePos);

                    // il rifilo laterale è stato prelevato, così da poterlo riporre coda avanti
                    // in posizione di megacatasta. Il comando di prelievo non contiene in questo
                    // caso le dimensioni del tagliato.
                    if( bRifilo && ! bAlmenoUnAltroTaglio )
                    {

                      stPezzoTagliato PezzoTagliato = new stPezzoTagliato();
                      PezzoTagliato.Resetta() ;
                      PezzoTagliato.AG_sPezzo = sPezzo;
                      PezzoTagliato.AG_nFinito = nPezzoFinito;
                      if (aPezziScaricati == null) { aPezziScaricati = new ArrayList(); }
                      aPezziScaricati.Add(PezzoTagliato);
                    }
                    break ;
                  }
                } 
              }
              else if( nContaRowsTxn != nRigaSimul3D )
              {// righe precedenti la posizione corrente del simulatore
                if (sCampiTxn[0] == "20")
                {// comando di preselezione pezzi
                  // Each field is taken only when non-empty, so sIDPezzo, sPezzoSx and both
                  // dimensions carry over from earlier type 20 rows; a carried sIDPezzo is already
                  // even and is not padded again.
                  sDatoTxn = sCampiTxn[3];
                  if (sDatoTxn != "")
                  {
                    sRigaPreselezione = sDatoTxn;// contiene il n. della riga di preselezione
                  }

                  sDatoTxn = sCampiTxn[15];
                  if (sDatoTxn != "")
                  {
                    sIDPezzo = sDatoTxn;// contiene la matrice posta sotto il pezzo
                  }
                  if ((sIDPezzo.Length % 2) > 0)
                  {
                    sIDPezzo = sIDPezzo.PadLeft((sIDPezzo.Length + 1), '0');
                  }

                  sDatoTxn = sCampiTxn[16];
                  if (sDatoTxn != "")
                  {
                    sPezzoSx = sDatoTxn;
                  }

                  sDatoTxn = sCampiTxn[17];
                  if (sDatoTxn != "")
                  {
                    dInfoPrelievoDimX5 = Convert.ToDouble(sDatoTxn); // dimensione x del pezzo preselezionato
                  }

                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {
                    dInfoPrelievoDimY5 = Convert.ToDouble(sDatoTxn); // dimensione y del pezzo prelevato/disposto
                  }

                  // One entry per preselection row with its code, row number and sPezzoSx; since
                  // an ejection row clears the list, it holds the preselections made after the
                  // last ejection.
                  stPezzoTagliato PezzoPrelevato = new stPezzoTagliato();
                  PezzoPrelevato.Resetta();
                  PezzoPrelevato.AG_sPezzo = sIDPezzo;
                  PezzoPrelevato.AG_nFila = Convert.ToInt32(sRigaPreselezione);
                  PezzoPrelevato.AG_sPezzoSx = sPezzoSx;
                  if (aPezziPrelevati == null) { aPezziPrelevati = new ArrayList(); }
                  aPezziPrelevati.Add(PezzoPrelevato);
                }

                if (sCampiTxn[0] == "30")
                {// comando di taglio
                  sDatoTxn = sCampiTxn[4];
                  if (sDatoTxn != "")
                  {// lettura opzione
                    nOpz = Convert.ToInt32(sDatoTxn);
                  }
                  sDatoTxn = sCampiTxn[18];
                  if (sDatoTxn != "")
                  {
                    dTaglioDimYRifilo = Convert.ToDouble(sDatoTxn);
                  }
                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {
                    dTaglioDimX = Convert.ToDouble(sDatoTxn);
                    // Only options other than 1 and 2 copy field 19 into dInfoPrelievoDimY5,
                    // replacing the value a preselection row set.
                    if (nOpz != 1 && nOpz != 2)
                    {
                      dInfoPrelievoDimY5 = dTaglioDimX;
                    }
                  }
                  // Field 18 is compared with Funzioni.Uguale against 0.0 with tolerance 0.001; an
                  // empty field 18 keeps the trim of an earlier cut for this test.
                  if( Funzioni.Uguale( dTaglioDimYRifilo , 0.0 , 0.001 ) )
                  {// taglio senza rifilo
                    nCatasteSenzaRifilo++ ;
                  }
                }

                if (sCampiTxn[0] == "50")
                {// espulsione
                  if (aPezziPrelevati != null)
                  {
                    aPezziPrelevati.Clear();
                  }
                  nCatasteSenzaRifilo = 0 ;
                }
              }

              // bCatastaIniziale ends true only when no zero-trim cut came since the last ejection
              // and the target trim is zero, e.g. a target trim of 12.5 gives false. bRipresa is
              // set for any target type, so later-row handling starts on the next row.
              if( nContaRowsTxn == nRigaSimul3D )
              {// posizione scarico pezzi -> lettura dimQxTaglio
               // primo taglio del programma pretaglio
                if( sCampiTxn[0] == "30" )
                {
                  sDatoTxn = sCampiTxn[18];
                  if (sDatoTxn != "")
                  {// lettura dim x del taglio, verifica se è una finestra
                    dTaglioDimYRifilo = Convert.ToDouble(sDatoTxn);
                  }
                  bCatastaIniziale = true ;
                  if( nCatasteSenzaRifilo > 0 )
                  {
                    bCatastaIniziale = false ;
                  }
                  else if( ! Funzioni.Uguale( dTaglioDimYRifilo , 0.0 , 0.001 ) )
                  {// esiste rifilo, non è prima catasta
                    bCatastaIniziale = false ;
                  }

                  sDatoTxn = sCampiTxn[4];
                  if (sDatoTxn != "")
                  {// lettura opzione
                    nOpz = Convert.ToInt32(sDatoTxn);
                  }
                  if (nOpz == 1 || nOpz == 2)
                  {
                    bSolcoCorrente = true;
                  }
                }

                bRipresa = true ;
              }
              nContaRowsTxn++ ;
            } // while

            // Runs only once the target row was reached; the reader resumes after the row where
            // the first loop stopped, or returns null at once if that loop read to the end.
            if( bRipresa )
            {// è stata trovata la posizione corrente di scarico pezzi -> lettura prossimo prelievo
              sRigaTxn = "" ;
              string sMatriceSotto = "";

              while( ( sRigaTxn = sr.ReadLine() ) != null )
              {// cerca la posizione del pezzo
                string [] sCampiTxn = sRigaTxn.Split( new char[] { ';' } );
                if( sCampiTxn[0] == "40" )
                {// fine taglio
                  sDatoTxn = sCampiTxn[1];
                  // After a precut has been unloaded, nPezzoFinito keeps the count read before.
                  if (sDatoTxn != "" && ! bPretaglio)
                  {// lettura numero di pezzi
                    nPezzoFinito = Convert.ToInt32( sDatoTxn );
                  }

                  sDatoTxn = sCampiTxn[15];
                  // Declared outside this loop, so an empty field 15 reuses the previous code;
                  // that code is already padded to even length and is not added again.
                  if (sDatoTxn != "")
                  {
                    sMatriceSotto = sDatoTxn;
                  }
                  
                  int nOpzMatrice = 0;
                  sDatoTxn = sCampiTxn[2];
                  if (sDatoTxn != "")
                  {// lettura opzione rifilo/pezzo
                    nOpzMatrice = Convert.ToInt32( sDatoTxn );
                  }
                  if( nOpzMatrice == 1 )
                  {// pezzo eliminato
                    bEliminaTaglio = true ;
                  }

                  sDatoTxn = sCampiTxn[17];
                  if (sDatoTxn != "")
                  {// lungh. della parte scartata
                    sCatastaLung = sDatoTxn;
                  }

                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {// altz. della parte scartata
                    sCatastaAlt = sDatoTxn;
                  }

                  if (nOpzMatrice == 0)
                  {// pezzo tagliato
                    if ((sMatriceSotto.Length % 2) > 0)
                    {
                      sMatriceSotto = sMatriceSotto.PadLeft((sMatriceSotto.Length + 1), '0');
                      stPezzoTagliato PezzoTagliato = new stPezzoTagliato();
                      PezzoTagliato.Resetta();
                      PezzoTagliato.AG_sPezzo = sMatriceSotto;
                      PezzoTagliato.AG_nFinito = nPezzoFinito;
                      if (aPezziScaricati == null) { aPezziScaricati = new ArrayList(); }
                      aPezziScaricati.Add(PezzoTagliato);
                    }
                  }
                  else
                  {
                    if ((sMatriceSotto.Length % 2) > 0)
                    {
                      sMatriceSotto = sMatriceSotto.PadLeft((sMatriceSotto.Length + 1), '0');
                      stCatastePos CatastePos = new stCatastePos();
                      CatastePos.Resetta();
                      CatastePos.AG_sPezzo = sMatriceSotto;
                      CatastePos.AG_dLung = Convert.ToDouble(sCatastaLung);
                      CatastePos.AG_dAlt = Convert.ToDouble(sCatastaAlt);
                      if (aPezziEliminati == null) { aPezziEliminati = new ArrayList(); }
                      aPezziEliminati.Add(CatastePos);
                      // il rifilo laterale è stato prelevato, così da poterlo riporre coda avanti
                      // in posizione di megacatasta. Il comando di prelievo non contiene in questo
                      // caso le dimensioni del tagliato.
                      if( bRifilo && ! bAlmenoUnAltroTaglio )
                      {
                        stPezzoTagliato PezzoTagliato = new stPezzoTagliato();
                        PezzoTagliato.Resetta();
                        PezzoTagliato.AG_sPezzo = sMatriceSotto;
                        PezzoTagliato.AG_nFinito = nPezzoFinito;
                        if (aPezziScaricati == null) { aPezziScaricati = new ArrayList(); }
                        aPezziScaricati.Add(PezzoTagliato);
                      }
                    }
                  }
                  // Outside precuts, sIDPezzo2 follows the code of the last cut-piece row in the
                  // run, padded or not.
                  if( ! bPretaglio && nOpzMatrice == 0 )
                  {
                    sIDPezzo2 = sMatriceSotto ;
                  }
                }
                else if( sCampiTxn[0] == "50" )
                {// espulsione
                  // An ejection row inside the run stores field 19 as dQuotaEspulsione and sets
                  // bEspulsione, which CaricaMatricePezzo3D uses to take the panel off the table.
                  sDatoTxn = sCampiTxn[19];
                  if (sDatoTxn != "")
                  {
                    dQuotaEspulsione = Convert.ToDouble( sDatoTxn ); // dimensione y del pezzo revisionato
                  }
                  bEspulsione = true ;
                }
                else if (sCampiTxn[0] == "30")
                {// comando di taglio
                  // The next cut command ends the run and sets bAlmenoUnAltroTaglio; any row type
                  // other than 40, 50 or 30 ends it too.
                  bAlmenoUnAltroTaglio = true ;
                  break ;
                }
                else
                {
                  break ;
                }
              }
            }
          }
        } // if (nRigaSimul3D>0)
      }
      catch (Exception exc)
      {
        Funzioni.ScriveDebug("CercaScaricoMatricePezzo3D", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
        return ;
      }
      finally
      {
        if (sr != null)
          sr.Close();
        if (fs != null)
          fs.Close();
      }
    }
    /// <summary>Porta la scena 3D alla riga AG_nRigaSimulazione del Txn (oltre 5000: la riga AG_nRigaSimulazione - 5000
    /// già mostrata) del programma in esecuzione, o, con nRigaCutsMan &gt; 0 (tagli manuali), di quello della riga attiva
    /// della lista. Alla riga 1, o al primo passo dei tagli manuali, il carico intero sul piano; poi, avanti o indietro,
    /// in catasta i pezzi scaricati prima del taglio che segue la riga, via dalla catasta quelli scaricati dopo, e il
    /// pannello fuori dal piano se espulso dopo l'ultimo di quegli scarichi.</summary>
    public void CaricaMatricePezzo3D( int nRigaCutsMan , byte bAvantiIndietro , int nRigaIndietroOk )
    {
      // AG_bSimul3D doubles as a re-entry guard: a call during an active run returns at once, and
      // since this return comes before the try, the finally does not clear the active run's flag.
      if( AG_bSimul3D || BeamMainForm1 == null || BeamMainForm1._edt == null || BeamMainForm1._edt.prev == null )
        return ;
      AG_bSimul3D = true ;
      // Adds the whole load as Piece_01, sized by the panel length and width, with height
      // AG_dCaricoSpessore times AG_nRipetizioniPezzo and the last three arguments, used as X, Y
      // and Z in the stack code below, at zero; e.g. thickness 18 and 3 repetitions give 54.
      void CaricaPannello()
      {// il carico (pannello per ripetizioni) intero sul piano
        AddPiece( "Telaio.pezzo" , BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1" , "Piece_01" , "0" ,
          BeamMainForm1._edt.AG_sLunghezzaPannello , BeamMainForm1._edt.AG_sLarghezzaPannello ,
          ( AG_dCaricoSpessore * AG_nRipetizioniPezzo ).ToString() , "1" , "0" , "0" , "0" ) ;
        BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin ) ;
      }
      // Fresh locals on each call keep state from leaking between rows; only the unloaded list and
      // the ejection flag come back, with null turned into an empty list. With bRifilo false,
      // discarded trims are never added to the list, and each call reopens and rescans the whole
      // Txn file.
      ArrayList Scaricati( int nRiga , ref bool bEspulsione )
      {// i pezzi del primo scarico dopo la riga nRiga, anche oltre altri tagli, e se poi il pannello è espulso
        string sIDPezzo = "" , sIDPezzo2 = "" ;
        int nPezzoFinito = 0 ;
        double dInfoPrelievoDimX5 = 0 , dInfoPrelievoDimY5 = 0 , dQuotaEspulsione = 0 , dTaglioDimYRifilo = 0 , dTaglio = 0 ;
        bool bEliminaTaglio = false , bCatastaIniziale = false , bPretaglio = false ;
        bool bSolcoFinestra5 = false , bAlmenoUnAltroTaglio = false , bRifilo = false ;
        ArrayList aPrelevati = null , aScaricati = null , aEliminati = null ;
        CercaScaricoMatricePezzo3D( bAvantiIndietro != 2 , nRiga , nRigaCutsMan , ref sIDPezzo , ref sIDPezzo2 ,
          ref nPezzoFinito , ref dInfoPrelievoDimX5 , ref dInfoPrelievoDimY5 , ref bEspulsione , ref bEliminaTaglio ,
          ref dQuotaEspulsione , ref dTaglioDimYRifilo , ref bCatastaIniziale , ref bPretaglio , ref bSolcoFinestra5 ,
          ref bAlmenoUnAltroTaglio , ref bRifilo , ref aPrelevati , ref aScaricati , ref aEliminati , ref dTaglio ) ;
        return aScaricati ?? new ArrayList() ;
      }
      try
      {
        // Values above 5000 mark a row already shown; both forms name the same Txn row, e.g. 5012
        // and 12 both give 12.
        int nRigaSimul3D = AG_nRigaSimulazione > 5000 ? AG_nRigaSimulazione - 5000 : AG_nRigaSimulazione ;
        if( AG_aCatastaStrisce == null ) AG_aCatastaStrisce = new ArrayList() ;
        if( AG_aCatastaElementi == null ) AG_aCatastaElementi = new ArrayList() ;

        // A new load starts at row 1 or below, or on the first manual-cut step when no previous
        // simulation row is recorded.
        if( nRigaSimul3D <= 1 || ( nRigaCutsMan > 0 && AG_nRigaSimulazionePrecedente == 0 ) )
        {// nuovo carico: via i pezzi del pannello precedente e le sue cataste, i pezzi del programma per le loro dimensioni
          // Has to run before _mxExec3D is refilled below, because it finds the old piece names in
          // that list.
          CancellaPezzi() ;
          foreach( ArrayList aCatasta in new ArrayList[] { AG_aCatastaStrisce , AG_aCatastaElementi } )
          {
            foreach( stCatastePos stPos in aCatasta )
              RemovePiece( stPos.AG_sPezzo ) ;
            aCatasta.Clear() ;
          }
          RemovePiece( "Piece_01" ) ;
          BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin ) ;
          // _mxExec3D is refilled with the records of _mxExec, so CercaPezzo sizes pieces from the
          // current program.
          BeamMainForm1._edt.prev._mxExec3D.Clear() ;
          foreach( MxRecord item in BeamMainForm1._edt.prev._mxExec )
            BeamMainForm1._edt.prev._mxExec3D.Add( item ) ;

          AG_dCaricoSpessore = Convert.ToDouble( BeamMainForm1._edt.AG_sSpessorePannello ) ;
          // TryParse leaves 0 for an empty or invalid value, and Math.Max raises it to one
          // repetition, so the load height is never zero for a positive thickness.
          int.TryParse( BeamMainForm1._edt.AG_sRipetizioniPann , out AG_nRipetizioniPezzo ) ; // Rep="": una ripetizione
          AG_nRipetizioniPezzo = Math.Max( 1 , AG_nRipetizioniPezzo ) ;
          CaricaPannello() ;
          AG_bPannelloEspulso = false ;
        }

        string sFileTxn = TpaIni.GetDirReport() ;
        Funzioni.AggiungeSep( ref sFileTxn ) ;
        // The file name here comes from AG_sPannelloListe, while the finders called below resolve
        // theirs from the active list row.
        sFileTxn += Path.GetFileNameWithoutExtension( BeamMainForm1.AG_sPannelloListe ) + ".Txn" ;
        // Row 0 or below still resets the scene above but places nothing; a missing Txn file
        // leaves the scene as it stands.
        if( nRigaSimul3D <= 0 || ! File.Exists( sFileTxn ) )
          return ;
        // il taglio (o carico) che segue la riga: i pezzi scaricati prima vanno in catasta, quelli scaricati dopo no
        int nRigaTaglio = nRigaSimul3D + 1 ;
        // nRigaTaglio is passed by reference and may be moved; its final value is the boundary
        // between what is already stacked and what is still to come.
        BeamMainForm1._edt.CalcolaRigaMatricePezzo( sFileTxn , ref nRigaTaglio , 1 , false ) ;
        bool bEspulsione = false , bEspulso = false ;
        ArrayList aOltre = new ArrayList() , aPezzi = new ArrayList() ;
        // The pieces of the first unloading after the boundary row are still to come, so their
        // codes are excluded from the stacks.
        foreach( stPezzoTagliato Pezzo in Scaricati( nRigaTaglio , ref bEspulsione ) )
          aOltre.Add( Pezzo.AG_sPezzo ) ;
        // Each row before the boundary adds the codes of its first following unloading that are
        // not in aOltre, without duplicates. Example: rows 1-4 lead to 03, rows 5-7 to 04, rows
        // 8-9 to 05 and the boundary to 05, so aPezzi is 03, 04. bEspulso ends as the ejection
        // flag of the last row that contributed such a code.
        for( int nRiga = 1 ; nRiga < nRigaTaglio && AG_bSimul3D ; nRiga++ )
        {
          bEspulsione = false ;
          foreach( stPezzoTagliato Pezzo in Scaricati( nRiga , ref bEspulsione ) )
            if( ! aOltre.Contains( Pezzo.AG_sPezzo ) )
            {
              if( ! aPezzi.Contains( Pezzo.AG_sPezzo ) ) aPezzi.Add( Pezzo.AG_sPezzo ) ;
              bEspulso = bEspulsione ;
            }
        }
        // A finder clears AG_bSimul3D when it finds no program name; then nothing is stacked.
        if( ! AG_bSimul3D )
          return ; // nessun programma in esecuzione

        // Backward iteration keeps RemoveAt from skipping the entry after a removed one; an entry
        // whose name without "Piece_" is not in aPezzi was unloaded after the boundary, so
        // stepping back removes it.
        foreach( ArrayList aCatasta in new ArrayList[] { AG_aCatastaStrisce , AG_aCatastaElementi } )
          for( int i = aCatasta.Count - 1 ; i >= 0 ; i-- )
            if( ! aPezzi.Contains( ( (stCatastePos) aCatasta[i] ).AG_sPezzo.Substring( "Piece_".Length ) ) )
            {// indietro: il pezzo scaricato dopo la riga torna via dalla catasta
              RemovePiece( ( (stCatastePos) aCatasta[i] ).AG_sPezzo ) ;
              aCatasta.RemoveAt( i ) ;
              BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin ) ;
            }
        foreach( string sPezzo in aPezzi )
        {
          // pretagli (codice di 2 cifre) nella catasta strisce, gli altri in quella elementi
          ArrayList aCatasta = sPezzo.Length <= 2 ? AG_aCatastaStrisce : AG_aCatastaElementi ;
          string sNome = "Piece_" + sPezzo ;
          int nPos = -1 ;
          // Any matching entry means the piece is already stacked and it is not added twice.
          for( int i = 0 ; i < aCatasta.Count ; i++ )
            if( ( (stCatastePos) aCatasta[i] ).AG_sPezzo == sNome ) nPos = i ;
          if( nPos >= 0 )
            continue ; // già in catasta

          double dLung = 0 , dAlt = 0 ;
          // A code CercaPezzo cannot find in _mxExec3D is skipped and takes no stack slot.
          if( ! CercaPezzo( sPezzo , ref dLung , ref dAlt , 0 ) )
            continue ;
          bool bStriscia = aCatasta == AG_aCatastaStrisce ;
          stCatastePos stPos = new stCatastePos() ;
          stPos.Resetta() ;
          stPos.AG_sPezzo = sNome ;
          stPos.AG_dQuotaX = bStriscia ? BeamMainForm1.AG_dCatastaStrisceX : BeamMainForm1.AG_dCatastaElementiX ;
          stPos.AG_dQuotaY = bStriscia ? BeamMainForm1.AG_dCatastaStrisceY : BeamMainForm1.AG_dCatastaElementiY ;
          // Z is the height of the entries already on this stack, e.g. two entries with thickness
          // 18 and 3 repetitions give 108.
          stPos.AG_dQuotaZ = aCatasta.Count * AG_dCaricoSpessore * AG_nRipetizioniPezzo ;
          stPos.AG_dLung = dLung ;
          stPos.AG_dAlt = dAlt ;
          stPos.AG_nCatasta = 1 ;

          // in catasta come la rimette CmdUp: il lato più corto lungo X
          RemovePiece( sNome ) ;
          // The stack X and Y are far edges: Y is lowered by the piece's Y extent, and a strip
          // laid unrotated also has X lowered by its length.
          double dX = bStriscia ? stPos.AG_dQuotaX - dLung : stPos.AG_dQuotaX ;
          // The shorter side goes along X: dLung 600 and dAlt 200 give a 200 by 600 object at
          // (QuotaX, QuotaY - 600); dLung 200 and dAlt 600 give 200 by 600 at X QuotaX - 200 for a
          // strip or QuotaX for an element, and Y QuotaY - 600. Equal sides take the second form.
          if( dAlt < dLung )
            AddPiece( "Telaio.pezzo" , BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1" , sNome , "0" ,
              dAlt.ToString() , dLung.ToString() , ( AG_dCaricoSpessore * AG_nRipetizioniPezzo ).ToString() , "1" ,
              stPos.AG_dQuotaX.ToString() , ( stPos.AG_dQuotaY - dLung ).ToString() , stPos.AG_dQuotaZ.ToString() ) ;
          else
            AddPiece( "Telaio.pezzo" , BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1" , sNome , "0" ,
              dLung.ToString() , dAlt.ToString() , ( AG_dCaricoSpessore * AG_nRipetizioniPezzo ).ToString() , "1" ,
              dX.ToString() , ( stPos.AG_dQuotaY - dAlt ).ToString() , stPos.AG_dQuotaZ.ToString() ) ;
          // Appending after Z is computed puts the next piece one load height higher.
          aCatasta.Add( stPos ) ;
          BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin ) ;
        }

        // The panel object is removed only on the change to ejected and re-added only on the
        // change back, so repeated calls at one row do not reload it; AG_bPannelloEspulso carries
        // that state between calls.
        if( bEspulso && ! AG_bPannelloEspulso )
        {// il resto del pannello esce dal piano
          RemovePiece( "Piece_01" ) ;
          BeamMainForm1.RitardoMs( BeamMainForm1.AG_nRitardoCmdGpl3DMin ) ;
        }
        else if( ! bEspulso && AG_bPannelloEspulso )
          CaricaPannello() ; // indietro: il resto del pannello torna sul piano
        AG_bPannelloEspulso = bEspulso ;
      }
      catch (Exception exc)
      {
        // After a failure the stacks hold only the pieces placed before it.
        Funzioni.ScriveDebug("CaricaMatricePezzo3D", 1,0, exc.Message + exc.StackTrace, "","", 0, BeamMainForm1.AG_sLingua , false) ;
      }
      finally
      {
        // Cleared on every path through the try, so the next call is not refused by the guard at
        // the top.
        AG_bSimul3D = false ;
      }
    }
  } // Fine
}
