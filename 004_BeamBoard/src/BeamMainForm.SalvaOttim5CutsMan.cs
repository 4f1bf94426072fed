/*
 * Checks the three optimizer grids (material, parts, extra parts) and, when every check passes,
 * asks for a CSV path, retitles the form and passes the path to SalvaListaOttim. Each check stops
 * at the first bad cell: it focuses the cell, opens its editor, shows a localized message and
 * returns without saving. The cuts-manager buttons step the number in txtCutsManIndex through
 * VerificaFileMatrice, and AG_bCutsManIndexModifica is raised for the length of each step.
 * ResetCutsMan and the simulator resize handler change controls through Invoke. The resize handler
 * also shows or hides the simulator description labels and sizes the preview to fit.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using RalneVo.CadLibrary.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.ProgList.v2;


namespace BeamBoard
{
	/// <summary>
	/// Form principale dell' applicazione.
	/// </summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
  {
    /// <summary>
    /// Button salva nuovo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSalvaOttim5_Click(object sender, System.EventArgs e)
    {
      // Any exception in the checks or the save is caught below and written to the debug log with
      // its stack trace, so it never reaches the caller.
      try
      {
        // When AG_bDebug is set, the numbers 1 to 5 passed to ScriveDebug mark how far the handler
        // got.
        if (AG_bDebug)
        {
          Funzioni.ScriveDebug("BeamMainForm",1,0,"btnSalvaOttim5_Click","","",1,AG_sLingua,false);        
        }

        string sTmpStr = "";
        // Resource 68 is the description part of the save-dialog filter, and " (*.Csv)|*.Csv" is
        // appended to it further down.
        Funzioni.RisorsaStringa(68,AG_sLingua,out sTmpStr);

        // The filter text is copied here because sTmpStr is reused for every error message that
        // follows.
        string sFilter = sTmpStr;
        //CONTROLLO DEI DATI INSERITI
        //---------------------------
        //PANNELLI
        //--------
        for (int intCount=0; intCount < _optimize.grdMaterial.Rows.Count-1; intCount++)
        {
          // Both loops stop one short of Count, so the last row and the last column of the grid
          // are never checked.
          for (int intCount2=0; intCount2 < _optimize.grdMaterial.Columns.Count-1; intCount2++)
          {  
             // A cell whose committed Value is null skips every check, so blank cells pass.
             if (_optimize.grdMaterial.Rows[intCount].Cells[intCount2].Value != null)
             {
                // Material columns 1, 2, 3, 6, 7, 8 and 9 must be numbers. The parse reads
                // EditedFormattedValue, so text still being typed into a cell is checked as well.
                if (intCount2 == 1 || intCount2 == 2 || intCount2 == 3 ||
                    intCount2 == 6 || intCount2 == 7 || intCount2 == 8 ||
                    intCount2 == 9)
                {
                  double dValoreRile=0;
                  // double.TryParse uses the current culture, so the decimal separator must match
                  // the system settings.
                  if (double.TryParse(_optimize.grdMaterial.Rows[intCount].
                                    Cells[intCount2].EditedFormattedValue.
                                    ToString(),out dValoreRile)==false)
                  {
                    // The failing cell becomes current, and BeginEdit(true) opens it with its text
                    // selected so the user can retype it at once.
                    _optimize.grdMaterial.CurrentCell=_optimize.grdMaterial.
                                                      Rows[intCount].Cells[intCount2];
                    _optimize.grdMaterial.BeginEdit(true);
                    // Resource 249 is the "not a number" message that all three grids share.
                    Funzioni.RisorsaStringa(249,AG_sLingua,out sTmpStr);
                    MessageBox.Show(sTmpStr,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;  
                  }
                  // Columns 1 to 3 must be strictly positive. Uguale with tolerance 0.001 also
                  // rejects near-zero values, so 0.0004 fails just as -5 or 0 does.
                  if (intCount2 == 1 || intCount2 == 2 || intCount2 == 3)
                  {
                    // Resource 350 is the shared message for a value that is not positive.
                    if ((dValoreRile < 0.0) || (this.Funzioni.Uguale(dValoreRile,0.0,0.001)))
                    {
                      _optimize.grdMaterial.CurrentCell=_optimize.grdMaterial.
                                                        Rows[intCount].Cells[intCount2];
                      _optimize.grdMaterial.BeginEdit(true);
                      Funzioni.RisorsaStringa(350,AG_sLingua,out sTmpStr);
                      MessageBox.Show(sTmpStr,
                                      "BeamBoard",
                                      MessageBoxButtons.OK,MessageBoxIcon.Error);
                      return; 
                    }
                    else
                    {
                      // Column 3 also has an upper limit taken from AG_sAltezzaMaxPannelli. If
                      // that setting does not parse, there is no limit.
                      if (intCount2 == 3)
                      {
                        double dAltoMax=0;
                        if (double.TryParse(AG_sAltezzaMaxPannelli,out dAltoMax)==true)
                        {
                          // The value fails only when it is above the limit and Uguale does not
                          // treat it as equal within 0.001. With a limit of 2000, the value
                          // 2000.0005 passes and 2000.5 shows message 351.
                          if ((dValoreRile > dAltoMax) &&
                             (this.Funzioni.Uguale(dValoreRile,dAltoMax,0.001)==false))
                          {
                            _optimize.grdMaterial.CurrentCell=_optimize.grdMaterial.
                                                              Rows[intCount].Cells[intCount2];
                            _optimize.grdMaterial.BeginEdit(true);
                            Funzioni.RisorsaStringa(351,AG_sLingua,out sTmpStr);
                            MessageBox.Show(sTmpStr,
                                            "BeamBoard",
                                            MessageBoxButtons.OK,MessageBoxIcon.Error);
                            return;
                          }
                        }
                      }
                    }
                  }
                }
                // Material columns 4 and 5 must be whole numbers. int.TryParse rejects "2.5" and
                // also "3.0", both of which end in message 250.
                if (intCount2 == 4 || intCount2 == 5)
                {
                  int nValoreInt=0;
                  if (int.TryParse(_optimize.grdMaterial.Rows[intCount].
                                  Cells[intCount2].EditedFormattedValue.
                                  ToString(),out nValoreInt)== false)
                  {
                    _optimize.grdMaterial.CurrentCell=_optimize.grdMaterial.
                                                      Rows[intCount].
                                                      Cells[intCount2];
                    _optimize.grdMaterial.BeginEdit(true);
                    Funzioni.RisorsaStringa(250,AG_sLingua,out sTmpStr);
                    MessageBox.Show(sTmpStr,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;  
                  }                  
                }
             }
          }
        }
        //PEZZI 
        //-------
        for (int intCount=0; intCount < _optimize.grdPart.Rows.Count-1; intCount++)
        {
          // The parts grid uses the same rules with different columns and, as above, skips its
          // last row and last column.
          for (int intCount2=0; intCount2 < _optimize.grdPart.Columns.Count-1; intCount2++)
          {  
             // Null cells skip all of the checks that follow.
             if (_optimize.grdPart.Rows[intCount].Cells[intCount2].Value != null)
             {
                // Part columns 2, 3, 8, 11, 14 and 17 must be numbers, and only columns 2 and 3
                // must also be positive.
                if (intCount2 == 2 || intCount2 == 3 || intCount2 == 8 ||
                    intCount2 == 11 || intCount2 == 14 || intCount2 == 17)
                {
                  double dValoreRile=0;
                  if (double.TryParse(_optimize.grdPart.Rows[intCount].
                                    Cells[intCount2].EditedFormattedValue.
                                    ToString(),out dValoreRile)==false)
                  {
                    _optimize.grdPart.CurrentCell=_optimize.grdPart.
                                                  Rows[intCount].Cells[intCount2];
                    _optimize.grdPart.BeginEdit(true);
                    Funzioni.RisorsaStringa(249,AG_sLingua,out sTmpStr);
                    MessageBox.Show(sTmpStr,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;  
                  }
                  if (intCount2 == 2 || intCount2 == 3)
                  {
                    if ((dValoreRile < 0.0) ||
                       (this.Funzioni.Uguale(dValoreRile,0.0,0.001)))
                    {
                      _optimize.grdPart.CurrentCell=_optimize.grdPart.
                                                    Rows[intCount].Cells[intCount2];
                      _optimize.grdPart.BeginEdit(true);
                      Funzioni.RisorsaStringa(350,AG_sLingua,out sTmpStr);
                      MessageBox.Show(sTmpStr,
                                      "BeamBoard",
                                      MessageBoxButtons.OK,MessageBoxIcon.Error);
                      return; 
                    }
                  }
                }
                // Part columns 4 and 6 must be whole numbers.
                if (intCount2 == 4 || intCount2 == 6)
                {
                  int nValoreInt = 0;
                  if (int.TryParse(_optimize.grdPart.Rows[intCount].
                                  Cells[intCount2].EditedFormattedValue.
                                  ToString(),out nValoreInt)== false)
                  {
                    _optimize.grdPart.CurrentCell=_optimize.grdPart.
                                                  Rows[intCount].
                                                  Cells[intCount2];
                    _optimize.grdPart.BeginEdit(true);
                    Funzioni.RisorsaStringa(250,AG_sLingua,out sTmpStr);
                    MessageBox.Show(sTmpStr,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;  
                  } 
                  // Column 6 is also checked as a total. The sum starts with this row's edited
                  // value, then adds the committed column-6 values of the other part rows and of
                  // all extra-part rows. With AG_nMaxPezziArdis at 100, this row at 40 and two
                  // other rows at 30 and 35, the total reaches 105 and message 252 is shown.
                  if (intCount2 == 6 )
                  {
                    int nTmpInt = 0;
                    if (int.TryParse(_optimize.grdPart.Rows[intCount].
                                    Cells[intCount2].EditedFormattedValue.
                                    ToString(),out nTmpInt )== true)
                    {
                      for (int intCount3=0; intCount3 < _optimize.grdPart.Rows.Count-1; intCount3++)
                      {
                        // The current row is skipped so that its value, already counted from the
                        // editor, is not added twice. Other rows that do not parse are ignored.
                        if (intCount3 != intCount)
                          if (_optimize.grdPart.Rows[intCount3].Cells[6].Value != null)
                            {
                              int nValRiga = 0;
                              if (int.TryParse(Convert.ToString(_optimize.grdPart.Rows[intCount3].Cells[6].Value), out nValRiga))
                                nTmpInt += nValRiga;
                              // The break stops adding as soon as the limit is passed, because the
                              // outcome can no longer change.
                              if (nTmpInt > AG_nMaxPezziArdis)
                                break;
                            }
                      }
                      // Every extra-part row counts toward the same shared limit. This loop has no
                      // row to exclude because it reads a different grid.
                      for (int intCount4=0; intCount4 < _optimize.grdExtraPart.Rows.Count-1; intCount4++)
                      {                            
                        if (_optimize.grdExtraPart.Rows[intCount4].Cells[6].Value != null)
                          {
                            int nValRiga = 0;
                            if (int.TryParse(Convert.ToString(_optimize.grdExtraPart.Rows[intCount4].Cells[6].Value), out nValRiga))
                              nTmpInt += nValRiga;
                            if (nTmpInt > AG_nMaxPezziArdis)
                              break;                        
                          }
                      }
                      // The limit is checked again here because a break only leaves its own loop.
                      if (nTmpInt > AG_nMaxPezziArdis)
                      {
                        Funzioni.RisorsaStringa(252,AG_sLingua,out sTmpStr);
                        MessageBox.Show(sTmpStr,
                          "BeamBoard",
                          MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                      }
                    }
                  }
                }
                // Column 0, the code, may not be longer than _optimize.AG_nMaxCaratteriCodiceArdis
                // characters.
                if (intCount2 == 0)
                {
                  if (_optimize.grdPart.Rows[intCount].Cells[intCount2].
                      EditedFormattedValue.ToString().Length > 
                      _optimize.AG_nMaxCaratteriCodiceArdis)
                  {
                    _optimize.grdPart.CurrentCell=_optimize.grdPart.
                                                  Rows[intCount].Cells[intCount2];
                    _optimize.grdPart.BeginEdit(true);
                    Funzioni.RisorsaStringa(371,AG_sLingua,out sTmpStr);
                    // The limit number is appended to message 371 so the user can see how many
                    // characters are allowed.
                    sTmpStr += _optimize.AG_nMaxCaratteriCodiceArdis;
                    MessageBox.Show(sTmpStr,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;  
                  }                    
                }                
             }
          }
        }
        //PEZZI EXTRA
        //-----------
        for (int intCount=0; intCount < _optimize.grdExtraPart.Rows.Count-1; intCount++)
        {
          // The extra-parts grid repeats the part rules: the same numeric columns, the same
          // positive columns 2 and 3, the same whole-number columns 4 and 6, and the same code
          // length.
          for (int intCount2=0; intCount2 < _optimize.grdExtraPart.Columns.Count-1; intCount2++)
          {  
            if (_optimize.grdExtraPart.Rows[intCount].Cells[intCount2].Value != null)
            {
              if (intCount2 == 2 || intCount2 == 3 || intCount2 == 8 ||
                intCount2 == 11 || intCount2 == 14 || intCount2 == 17)
              {
                double dValoreRile=0;
                if (double.TryParse(_optimize.grdExtraPart.Rows[intCount].
                  Cells[intCount2].EditedFormattedValue.
                  ToString(),out dValoreRile)==false)
                {
                  _optimize.grdExtraPart.CurrentCell=_optimize.grdExtraPart.Rows[intCount].Cells[intCount2];
                  _optimize.grdExtraPart.BeginEdit(true);
                  Funzioni.RisorsaStringa(249,AG_sLingua,out sTmpStr);
                  MessageBox.Show(sTmpStr,
                    "BeamBoard",
                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                  return;  
                }
                if (intCount2 == 2 || intCount2 == 3)
                {
                  if ((dValoreRile < 0.0)||(this.Funzioni.Uguale(dValoreRile,0.0,0.001)))
                  {
                    _optimize.grdExtraPart.CurrentCell=_optimize.grdExtraPart.
                                                       Rows[intCount].Cells[intCount2];
                    _optimize.grdExtraPart.BeginEdit(true);
                    Funzioni.RisorsaStringa(350,AG_sLingua,out sTmpStr);
                    MessageBox.Show(sTmpStr,
                      "BeamBoard",
                      MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return; 
                  }
                }
              }
              if (intCount2 == 4 || intCount2 == 6)
              {
                int nValoreInt=0;
                if (int.TryParse(_optimize.grdExtraPart.Rows[intCount].
                  Cells[intCount2].EditedFormattedValue.
                  ToString(),out nValoreInt)==false)
                {
                  _optimize.grdExtraPart.CurrentCell=_optimize.grdExtraPart.Rows[intCount].Cells[intCount2];
                  _optimize.grdExtraPart.BeginEdit(true);
                  Funzioni.RisorsaStringa(250,AG_sLingua,out sTmpStr);
                  MessageBox.Show(sTmpStr,
                    "BeamBoard",
                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                  return;  
                } 
                // The quantity total here mirrors the one for parts. It counts this row's edited
                // value, the other extra-part rows, then all rows of the parts grid.
                if (intCount2 == 6 )
                {
                  int nTmpInt = 0;
                  if (int.TryParse(_optimize.grdExtraPart.Rows[intCount].
                    Cells[intCount2].EditedFormattedValue.
                    ToString(),out nTmpInt )== true)
                  {
                    for (int intCount3=0; intCount3 < _optimize.grdExtraPart.Rows.Count-1; intCount3++)
                    {
                      // The current row is skipped so that its edited value is not counted twice.
                      if (intCount3 != intCount)
                        if (_optimize.grdExtraPart.Rows[intCount3].Cells[6].Value != null)
                      {
                        int nValRiga = 0;
                        if (int.TryParse(Convert.ToString(_optimize.grdExtraPart.Rows[intCount3].Cells[6].Value), out nValRiga))
                          nTmpInt += nValRiga;
                        if (nTmpInt > AG_nMaxPezziArdis)
                          break;
                      }
                    }
                    // The parts grid values are read here with Convert.ToInt32 instead of
                    // TryParse. A column-6 value that is not an integer throws, the catch below
                    // logs it, and nothing is saved.
                    for (int intCount4=0; intCount4 < _optimize.grdPart.Rows.Count-1; intCount4++)
                    {
                      if (_optimize.grdPart.Rows[intCount4].Cells[6].Value != null)
                      {
                        nTmpInt += Convert.ToInt32(_optimize.grdPart.Rows[intCount4].Cells[6].Value);
                        if (nTmpInt > AG_nMaxPezziArdis)
                          break;                        
                      }
                    }
                    // This repeats the limit check because the break only leaves the inner loop.
                    if (nTmpInt > AG_nMaxPezziArdis)
                    {
                      Funzioni.RisorsaStringa(252,AG_sLingua,out sTmpStr);
                      MessageBox.Show(sTmpStr,
                        "BeamBoard",
                        MessageBoxButtons.OK,MessageBoxIcon.Error);
                      return;
                    }
                  }
                }
              }
              // As in the parts grid, the code in column 0 is limited to
              // AG_nMaxCaratteriCodiceArdis characters.
              if (intCount2 == 0)
              {
                if (_optimize.grdExtraPart.Rows[intCount].Cells[intCount2].
                    EditedFormattedValue.ToString().Length > 
                    _optimize.AG_nMaxCaratteriCodiceArdis)
                {
                  _optimize.grdExtraPart.CurrentCell=_optimize.grdExtraPart.
                                                     Rows[intCount].Cells[intCount2];
                  _optimize.grdExtraPart.BeginEdit(true);
                  Funzioni.RisorsaStringa(371,AG_sLingua,out sTmpStr);
                  sTmpStr += _optimize.AG_nMaxCaratteriCodiceArdis;
                  MessageBox.Show(sTmpStr,
                                  "BeamBoard",
                                  MessageBoxButtons.OK,MessageBoxIcon.Error);
                  return;  
                }                                  
              }
            }
          } 
        }
        //Controllo limite massimo di tipologie
        if ((_optimize.grdPart.Rows.Count + _optimize.grdExtraPart.Rows.Count)>AG_nMaxTipologiePezziArdis)
        {          
          // The number of part types is the sum of the raw row counts of both grids, including the
          // rows the checks skipped. For example, 60 + 42 = 102 rows is more than a limit of 100,
          // so message 338 is shown.
          Funzioni.RisorsaStringa(338, AG_sLingua,out sTmpStr);
          MessageBox.Show(sTmpStr,
                          "BeamBoard",
                          MessageBoxButtons.OK,MessageBoxIcon.Error);
          return;
        }

        if (AG_bDebug)
        {
          Funzioni.ScriveDebug("BeamMainForm",2,0,"btnSalvaOttim5_Click","","",1,AG_sLingua,false);        
        }
        // The filter ends up as "<description> (*.Csv)|*.Csv", which offers only .Csv files.
        sFilter = sFilter + " (*.Csv)|*.Csv"; 
        saveOttim.Filter = sFilter;
        saveOttim.InitialDirectory = AG_sDirPannelli;
        string sTitle = this.Text;
        // The suggested file name is the text after the first colon of the form title. For
        // "BeamBoard: Job1.Csv" it is "Job1.Csv". If the title has no colon, the dialog keeps
        // whatever FileName it already had.
        int nPostDoppioPunto = sTitle.IndexOf(":");
        if (nPostDoppioPunto >= 0)
        {
          saveOttim.FileName = sTitle.Substring(nPostDoppioPunto + 1).Trim();
        }   
        if (AG_bDebug)
        {
          Funzioni.ScriveDebug("BeamMainForm",3,0,"btnSalvaOttim5_Click","","",1,AG_sLingua,false);        
        }
        // Cancelling the dialog skips the save completely, but the checks above have already run.
        if (saveOttim.ShowDialog() == DialogResult.OK)
        {
          if (AG_bDebug)
          {
            Funzioni.ScriveDebug("BeamMainForm",4,0,"btnSalvaOttim5_Click","","",1,AG_sLingua,false);        
          }
          // The save button stays disabled while SalvaListaOttim runs.
          this.btnSalvaOttim5.Enabled = false;
          String sFileName = saveOttim.FileName;
          // Only the bare name, without folder or extension, goes into the new title.
          String sFileName2 = Path.GetFileNameWithoutExtension(sFileName);
          string sTitle2 = "BeamBoard";

          // The title prefix depends on Program.AG_bBeamBoardStandUp and Program.AG_nChiave. When
          // AG_nChiave is 2, resource 285 is added in parentheses after the prefix.
          if (Program.AG_bBeamBoardStandUp == true)
          {
            sTitle2 = "BeamBoardV";
          }
          if (Program.AG_nChiave == 2)
          {
            Funzioni.RisorsaStringa(285, AG_sLingua,out sTmpStr);
            sTitle2 = "BeamBoard (" + sTmpStr + ")";
            if (Program.AG_bBeamBoardStandUp == true)
            {
              sTitle2 = "BeamBoardV (" + sTmpStr + ")";
            }
          }
          // The title always ends in ".Csv", whatever extension the user typed. This is the same
          // "prefix: name" pattern that the colon search above reads back on the next save.
          sTitle2 = sTitle2 + ": " + sFileName2 + ".Csv";
          this.Text = sTitle2; 
          String sFileNameCsv = "";
          // The third argument is true. The CSV name returned through the ref parameter is not
          // used here.
          this.SalvaListaOttim(sFileName,ref sFileNameCsv,true);
          this.btnSalvaOttim5.Enabled = true;
        }
        if (AG_bDebug)
        {
          Funzioni.ScriveDebug("BeamMainForm",5,0,"btnSalvaOttim5_Click","","",1,AG_sLingua,false);        
        }
      }
      catch (Exception excp)
      {
        // Logged with a status argument of 0 instead of 1, and the message and stack trace are
        // appended to the method name.
        Funzioni.ScriveDebug("BeamMainForm",1,0,"btnSalvaOttim5_Click-" + excp.Message.ToString()+excp.StackTrace.ToString(),"","",0,AG_sLingua,false);        
      }
    }
    /// <summary>
    /// Button salva come
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSaveListAs_Click(object sender, System.EventArgs e)
    {
      
    }

    /// <summary>
    /// Button salva
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSaveList_Click(object sender, System.EventArgs e)
    {
      
    }
    
    /// <summary>
    /// Button Cuts Man avanti
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCutsManForward_Click(object sender, System.EventArgs e)
    {
      // The flag is raised for the whole step, so a click that arrives while it is set does
      // nothing.
      if (AG_bCutsManIndexModifica)
        return;
      AG_bCutsManIndexModifica = true;
      int nTmpInt = 0;
      // If the index text is not an integer, nothing happens. Otherwise the next index is passed
      // with mode 1, so "3" calls VerificaFileMatrice(4,1).
      if (int.TryParse(this.txtCutsManIndex.Text, out nTmpInt))
        VerificaFileMatrice(nTmpInt + 1,1);
      // The flag is lowered only after VerificaFileMatrice returns.
      AG_bCutsManIndexModifica = false;
    }

    /// <summary>
    /// Button Cuts Man indietro
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCutsManBack_Click(object sender, System.EventArgs e)
    {
      // This uses the same flag as the forward button, so the two steps cannot overlap.
      if (AG_bCutsManIndexModifica)
        return;
      AG_bCutsManIndexModifica = true;
      int nTmpInt = 0;
      // This steps back with mode 2, so "3" calls VerificaFileMatrice(2,2). No lower bound is
      // applied here: "0" passes -1.
      if (int.TryParse(this.txtCutsManIndex.Text,out nTmpInt))
        this.VerificaFileMatrice(nTmpInt-1,2);
      AG_bCutsManIndexModifica = false;
    }
    
    /// <summary>
    /// Reset
    /// </summary>
    public void ResetCutsMan()
    {
      try
      {
        // Each change goes through Invoke on its control, so ResetCutsMan can be called from a
        // thread other than the UI thread. It disables both step buttons and sets the index to 0.
        this.btnCutsManForward.Invoke(new delBtnCutsManForward(SetBtnCutsManForward),new object[]{false});
        this.btnCutsManBack.Invoke(new delBtnCutsManBack(SetBtnCutsManBack),new object[]{false});
        this.txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(SetTxtCutsManIndexValue),new object[]{0});        
      }
      catch (Exception lexc)
      {
        // An Invoke failure, for example on a control whose handle no longer exists, is only
        // logged.
        Funzioni.ScriveDebug("BeamMainForm",1,0,"ResetCutsMan-" + lexc.Message.ToString()+lexc.StackTrace.ToString(),"","",0,AG_sLingua,false);        
      }
    }
    
    /// <summary>
    /// Button Hold
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnHold5_Click(object sender, System.EventArgs e)
    {
      
    }

    /// <summary>
    /// Button End
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnEnd5_Click(object sender, System.EventArgs e)
    {
      
    }

    /// <summary>
    /// Evento che intercetta il ridimensionamento del pannello che contieni i pannelli di descrizione dei pannelli del simulatore e il simulatore stesso
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void splitSimulator_Panel2_SizeChanged(object sender, System.EventArgs e)
    {
      try
      {
        // The labels and preview are laid out only when the editor and simulator objects exist,
        // both have finished loading, and AG_bLancioSimul is false.
        if (this._edt != null && this._simul != null && this._loaded == true && this._loadedSimul == true && this.AG_bLancioSimul == false)
        {
          // The labels are shown when the first list's program list is in start, or when it has an
          // active row and the cuts index is a positive integer. Otherwise they are hidden.
          bool bLblSimul = false;
          if (this._listsManager != null)
          {
            if (this._listsManager.GetListByIndex(0) != null && this._listsManager.GetListByIndex(0).programList != null)
            {
              if (this._listsManager.GetListByIndex(0).programList.ListInStart == true)
                bLblSimul = true;
              else
              {
                int nTmpInt = 0;
                if (this._listsManager.GetListByIndex(0).programList.ActiveRow >= 0 && int.TryParse(this.txtCutsManIndex.Text,out nTmpInt) && nTmpInt > 0)
                  bLblSimul = true;
              }              
            }            
          }
          //Diventa visibile il bordo del pannello di descrizione del simulatore
          if (bLblSimul == true)
          {
            // Each change goes through Invoke because this method can also be reached from code
            // that runs off the UI thread.
            this._edt.lblSimulOper.Invoke(new delLblSimulOperVis(SetLblSimulOperVis), new object[]{true});
            this._edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(SetLblSimulPezzoVis), new object[]{true});
            this._edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(SetLblSimulPannelliVis), new object[]{true});
            this._edt.lblSimulDim.Invoke(new delLblSimulDimVis(SetLblSimulDimVis), new object[]{true});
            // Both branches move the simulation label to (0, 2000) before changing whether it is
            // visible.
            this._edt.lblSimulazione.Invoke(new delLblSimulazionePos(SetLblSimulazionePos), new object[]{0,2000});
            this._edt.lblSimulazione.Invoke(new delLblSimulazioneVis(SetLblSimulazioneVis), new object[]{true});
            // The preview fills Panel2 below the simulation label. With Panel2 at 800×600 and the
            // label 40 high, the preview sits at (0, 40) and is 800×560.
            this._edt.prev.Invoke(new delPrevPosDim(SetPrevPosDim), new object[]{0,this._edt.lblSimulazione.Height,splitSimulator.Panel2.Width,splitSimulator.Panel2.Height-this._edt.lblSimulazione.Height});
            // Both split panels are refreshed after the move so the new layout is redrawn.
            this.splitSimulator.Panel1.Invoke(new delSplitRefreshPanel1(SetSplitRefreshPanel1), new object[]{1});
            this.splitSimulator.Panel2.Invoke(new delSplitRefreshPanel2(SetSplitRefreshPanel2), new object[]{1});
          }
          else
          {
            this._edt.lblSimulOper.Invoke(new delLblSimulOperVis(SetLblSimulOperVis), new object[]{false});
            this._edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(SetLblSimulPezzoVis), new object[]{false});
            this._edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(SetLblSimulPannelliVis), new object[]{false});
            this._edt.lblSimulDim.Invoke(new delLblSimulDimVis(SetLblSimulDimVis), new object[]{false});
            this._edt.lblSimulazione.Invoke(new delLblSimulazionePos(SetLblSimulazionePos), new object[]{0,2000});
            this._edt.lblSimulazione.Invoke(new delLblSimulazioneVis(SetLblSimulazioneVis), new object[]{false});
            // With the labels hidden, the preview starts at the top. Its height is taken from
            // Panel1, not from Panel2.
            this._edt.prev.Invoke(new delPrevPosDim(SetPrevPosDim), new object[]{0,0,splitSimulator.Panel2.Width,splitSimulator.Panel1.Height});
            this.splitSimulator.Panel1.Invoke(new delSplitRefreshPanel1(SetSplitRefreshPanel1), new object[]{1});
            this.splitSimulator.Panel2.Invoke(new delSplitRefreshPanel2(SetSplitRefreshPanel2), new object[]{1});
          }
        }
        // The splitter distance is saved whenever AG_bSplitterSimul3D is set, whether or not the
        // layout above ran.
        if (AG_bSplitterSimul3D == true)
        {
          AG_nSplitterSimul3D = splitSimulator.SplitterDistance;
        }
      }
      catch (Exception excp)
      {
        // A failure during layout is only logged, and the panel keeps its last arrangement.
        Funzioni.ScriveDebug("BeamMainForm",1,0,"splitSimulator_Panel2_SizeChanged-" + excp.Message.ToString()+excp.StackTrace.ToString(),"","",0,AG_sLingua,false);        
      }
    }

    #region Dispose

    /// <summary>
    /// Elimina tutte le risorse in uso.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components is released only on an explicit Dispose. The base form's cleanup runs in both
      // cases.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
  }
}
