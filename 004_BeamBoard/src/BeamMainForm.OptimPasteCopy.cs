/*
 * Copies selected rows of three optimisation grids (material, part and extra part) and pastes them
 * back as new rows whose first-column code gets a trailing underscore. The copy handler keeps the
 * focused grid's clipboard content in that grid's DataObject field. The paste handler reads its
 * text back from that field, not from the system clipboard, so a paste needs an earlier copy from
 * the same grid. Part and extra-part pastes check estimated totals against limits, then copy
 * matching parameter entries and call the matching Allinea method.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;

using System.Drawing.Printing;


///////////////////////////////////////////////////////////////////////////////////////////       
namespace BeamBoard
{
  ///////////////////////////////////////////////////////////////////////////////////////////       
  public partial class BeamMainForm : Office2007RibbonForm
  {
    /// <summary>
    /// paste rows from clipboard
    /// row are insert after last row selected
    /// </summary>
    private void btnOptimPaste_Click(object sender, EventArgs e)
    {
        // Any exception in any branch ends the paste with its message in a plain message box. Rows
        // already inserted before the failure stay in the grid, because nothing is undone.
        try {
            string sMsg = "";

            Funzioni.RisorsaStringa(293, AG_sLingua, out sMsg);
            // Only the grid that has focus receives the paste. When none of the three grids has
            // focus, the handler does nothing.
            if (_optimize.grdMaterial.Focused == true)
            {
                // This field is assigned only by the copy handler, so pasting into the material
                // grid before any material copy does nothing.
                if (doCBOptimMaterial != null)
                {
                    // GetText returns the text form of the copied cells: tab-separated fields,
                    // with lines separated by CR LF. Trim strips the trailing line break, so the
                    // last line never ends in CR LF and always reaches the tail handling after the
                    // loop.
                    string sContentBuff = doCBOptimMaterial.GetText().Trim();

                    if (sContentBuff != "")
                    {
                        // nLastRow is the index after which new rows go. It defaults to Count - 2,
                        // and the last selected row overrides that. The clamp below caps it at
                        // Count - 2, so inserts always land above the grid's last row. Example:
                        // Count = 6 with row 5 selected gives 5, clamped to 4, so the first insert
                        // goes to index 5 and pushes the old last row to 6.
                        int nLastRow = _optimize.grdMaterial.Rows.Count - 2;
                        if (_optimize.grdMaterial.Rows.GetLastRow(DataGridViewElementStates.Selected) >= 0)
                            nLastRow = _optimize.grdMaterial.Rows.GetLastRow(DataGridViewElementStates.Selected);
                        if (nLastRow >= (_optimize.grdMaterial.Rows.Count - 1))
                            nLastRow = _optimize.grdMaterial.Rows.Count - 2;
                        // Text containing at least one CR LF is consumed from the front, one line
                        // at a time. Text without one is a single record, handled in the else
                        // branch.
                        int nPosCrLb = sContentBuff.IndexOf("\r\n");
                        if (nPosCrLb >= 0)
                        {
                            while (nPosCrLb >= 0)
                            {
                                // A record is the text before the next CR LF, split on tabs. Field
                                // 0 is the code, and fields 1 onward map onto cells 1 onward by
                                // position.
                                string[] aStrRec = sContentBuff.Substring(0, nPosCrLb).Split('\t');

                                // A line with a blank code is skipped without inserting anything,
                                // and the anchor row does not move.
                                if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                {
                                    //New material
                                    bool bExisted = false;
                                    // The duplicate test compares against code + "_". It therefore
                                    // matches copies made by earlier pastes and rows inserted
                                    // earlier in this same paste, but never the source row itself.
                                    // Pasting a line for A twice in one go inserts A_ once and
                                    // rejects the second line.
                                    for (int nIndex = _optimize.grdMaterial.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        if (_optimize.grdMaterial.Rows[nIndex].Cells[0].Value != null && _optimize.grdMaterial.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                        {
                                            bExisted = true;
                                            break;
                                        }
                                    }
                                    // The buffer has to be advanced here because continue skips
                                    // the advance at the bottom of the loop. Without it the same
                                    // line would be read again forever. Each rejected line shows
                                    // its own error box.
                                    if (bExisted == true)
                                    {
                                        sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                        nPosCrLb = sContentBuff.IndexOf("\r\n");
                                        Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        continue;
                                    }

                                    // Insert pushes the row at that index down, so the new row
                                    // sits directly beneath the anchor.
                                    _optimize.grdMaterial.Rows.Insert(nLastRow + 1);
                                    // Copies get the underscore suffix, so copying A_ and pasting
                                    // it again yields A__.
                                    _optimize.grdMaterial.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_"; 

                                    // Fields beyond the grid's cell count are dropped. Cells with
                                    // no matching field keep the new row's default value.
                                    for (int nIndex = 1; nIndex < _optimize.grdMaterial.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                    {
                                        if (nIndex < aStrRec.Length)
                                            _optimize.grdMaterial.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                    }

                                    // Moving the anchor onto the new row keeps the pasted lines in
                                    // their clipboard order.
                                    nLastRow += 1;                               
                                }

                                // Drop the record plus its two-character CR LF. IndexOf returns -1
                                // once only the final line is left, which ends the loop.
                                sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                nPosCrLb = sContentBuff.IndexOf("\r\n");
                            }

                            // The final line gets the same blank, duplicate and insert handling as
                            // the loop body. The anchor is not advanced because nothing follows
                            // it.
                            if (sContentBuff != "")
                            {
                                string[] aStrRec = sContentBuff.Split('\t');

                                if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                {
                                    bool bExisted = false;
                                    for (int nIndex = _optimize.grdMaterial.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        if (_optimize.grdMaterial.Rows[nIndex].Cells[0].Value != null && _optimize.grdMaterial.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                        {
                                            bExisted = true;
                                            break;
                                        }
                                    }
                                    if (bExisted == true)
                                    {
                                        Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        _optimize.grdMaterial.Rows.Insert(nLastRow + 1);
                                        _optimize.grdMaterial.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                        for (int nIndex = 1; nIndex < _optimize.grdMaterial.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                        {
                                            if (nIndex < aStrRec.Length)
                                                _optimize.grdMaterial.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Single-line paste: same blank check, duplicate check and insert as
                            // above. Materials are not checked against any limit.
                            string[] aStrRec = sContentBuff.Split('\t');

                            if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                            {
                                //New material
                                bool bExisted = false;
                                for (int nIndex = _optimize.grdMaterial.Rows.Count - 1; nIndex >= 0; nIndex--)
                                {
                                    if (_optimize.grdMaterial.Rows[nIndex].Cells[0].Value != null && _optimize.grdMaterial.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                    {
                                        bExisted = true;
                                        break;
                                    }
                                }
                                if (bExisted == true)
                                {
                                    Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                    MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    _optimize.grdMaterial.Rows.Insert(nLastRow + 1);
                                    _optimize.grdMaterial.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                    for (int nIndex = 1; nIndex < _optimize.grdMaterial.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                    {
                                        if (nIndex < aStrRec.Length)
                                            _optimize.grdMaterial.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (_optimize.grdPart.Focused == true)
            {
                // A part paste first estimates the totals the grids would reach and refuses the
                // whole paste if either limit would be exceeded. Only after that are rows
                // inserted.
                if (doCBOptimPart != null)
                {
                    string sContentBuff = doCBOptimPart.GetText().Trim();

                    if (sContentBuff != "")
                    {
                        // After Trim, splitting on LF yields one entry per pasted line. This array
                        // is used only for the estimate; the insertion below re-reads sContentBuff
                        // by CR LF.
                        string[] aStrRows = sContentBuff.Split('\n');
                        int nPiecesNumber;

                        //Count quantity
                        int nCountQty = 0;
                        // Estimated code count: the rows of each grid less one, plus one per
                        // pasted line. Example: 4 part rows, 2 extra-part rows and 3 pasted lines
                        // give 3 + 1 + 3 = 7.
                        int nQtyCode = _optimize.grdPart.Rows.Count - 1 + _optimize.grdExtraPart.Rows.Count - 1 + aStrRows.Length;
                        // For each pasted line with a code, add column 6 of every part row whose
                        // code equals it exactly, that is, the pieces the new copies will bring. A
                        // column 6 that does not parse as an integer adds nothing. A code pasted
                        // twice is counted twice.
                        for (int nRow = 0; nRow < aStrRows.Length; nRow++)
                        {
                            string[] aStrRec = aStrRows[nRow].Split('\t');
                            if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                            {
                                //Sum pieces
                                for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                {
                                    if (_optimize.grdPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                    {
                                        if (_optimize.grdPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0])
                                        {
                                            nCountQty += nPiecesNumber;
                                        }
                                    }
                                }
                            }
                        }
                            
                        //Sum pieces
                        for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                        {
                            if (_optimize.grdPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                nCountQty += nPiecesNumber;
                        }

                        //Sum pieces extra
                        for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                        {
                            if (_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                nCountQty += nPiecesNumber;
                        }

                        //Estimated code number above limits
                        if (nQtyCode > AG_nMaxTipologiePezziArdis)
                        {
                            Funzioni.RisorsaStringa(338, AG_sLingua, out sMsg);
                            MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (nCountQty > AG_nMaxPezziArdis)
                        {
                            Funzioni.RisorsaStringa(252, AG_sLingua, out sMsg);
                            MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // From here the insertion follows the material paste step for step.
                            // For each inserted row, a parameter entry is also copied when one
                            // exists.
                            int nLastRow = _optimize.grdPart.Rows.Count - 2;
                            if (_optimize.grdPart.Rows.GetLastRow(DataGridViewElementStates.Selected) >= 0)
                                nLastRow = _optimize.grdPart.Rows.GetLastRow(DataGridViewElementStates.Selected);
                            if (nLastRow >= _optimize.grdPart.Rows.Count - 1)
                                nLastRow = _optimize.grdPart.Rows.Count - 2;
                            int nPosCrLb = sContentBuff.IndexOf("\r\n");
                            if (nPosCrLb >= 0)
                            {
                                while (nPosCrLb >= 0)
                                {
                                    string[] aStrRec = sContentBuff.Substring(0, nPosCrLb).Split('\t');

                                    if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                    {
                                        //New Part
                                        bool bExisted = false;
                                        // Same duplicate rule as for materials: only an existing
                                        // row holding code + "_" blocks the line.
                                        for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                        {
                                            if (_optimize.grdPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                            {
                                                bExisted = true;
                                                break;
                                            }
                                        }
                                        if (bExisted == true)
                                        {
                                            // As with materials, the buffer is advanced before
                                            // continue, or the loop would never leave this line.
                                            sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                            nPosCrLb = sContentBuff.IndexOf("\r\n");
                                            Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                            MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            continue;
                                        }

                                        _optimize.grdPart.Rows.Insert(nLastRow + 1);
                                        _optimize.grdPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                        for (int nIndex = 1; nIndex < _optimize.grdPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                        {
                                            if (nIndex < aStrRec.Length)
                                                _optimize.grdPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                        }

                                        //New param part 
                                        bool bExistParam = false;
                                        // Search AG_aPartParam for the entry of the source code,
                                        // without the underscore. The first match wins, and
                                        // stPieceParamBuff keeps that entry.
                                        stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                        for (int nIndex = 0; nIndex < _optimize.AG_aPartParam.Count; nIndex++)
                                        {
                                            stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aPartParam[nIndex];
                                            if (stPieceParamBuff.sCodice == aStrRec[0])
                                            {
                                                bExistParam = true;

                                                break;
                                            }
                                        }

                                        // When an entry is found, it is renamed to the underscored
                                        // code and inserted at nLastRow + 1, the same index as the
                                        // new grid row. A code with no entry adds nothing to the
                                        // list.
                                        if (bExistParam == true)
                                        {
                                            stPieceParamBuff.sCodice = aStrRec[0] + "_";
                                            _optimize.AG_aPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                        }

                                        // The anchor moves only for inserted rows. Duplicates and
                                        // blank lines leave it where it is.
                                        nLastRow += 1;
                                    }

                                    sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                    nPosCrLb = sContentBuff.IndexOf("\r\n");
                                }

                                // The final line, without CR LF, gets the duplicate check, the
                                // insert and the parameter copy in the same way as the loop.
                                if (sContentBuff != "")
                                {
                                    string[] aStrRec = sContentBuff.Split('\t');

                                    if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                    {
                                        //Exist part
                                        bool bExisted = false;
                                        for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                        {
                                            if (_optimize.grdPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                            {
                                                bExisted = true;
                                                break;
                                            }
                                        }
                                        if (bExisted == true)
                                        {
                                            Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                            MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            _optimize.grdPart.Rows.Insert(nLastRow + 1);
                                            _optimize.grdPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                            for (int nIndex = 1; nIndex < _optimize.grdPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                            {
                                                if (nIndex < aStrRec.Length)
                                                    _optimize.grdPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                            }

                                            //New param part
                                            bool bExistParam = false;
                                            // Same lookup as in the loop: the first entry whose
                                            // code equals the source code is copied under the
                                            // underscored code.
                                            stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                            for (int nIndex = 0; nIndex < _optimize.AG_aPartParam.Count; nIndex++)
                                            {
                                                stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aPartParam[nIndex];
                                                if (stPieceParamBuff.sCodice == aStrRec[0])
                                                {
                                                    bExistParam = true;

                                                    break;
                                                }
                                            }
  
                                            if (bExistParam == true)
                                            {
                                                stPieceParamBuff.sCodice = aStrRec[0] + "_";
           
                                                _optimize.AG_aPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A single-line part paste runs its own limit check here, after
                                // the estimate above has already passed. The existing-copy test is
                                // folded into the same scan.
                                string[] aStrRec = sContentBuff.Split('\t');

                                if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                {
                                    //Exist code
                                    bool bExisted = false;
                                    // Both totals restart from scratch. nQtyCode begins at the
                                    // existing rows only and gains one for each part row matching
                                    // the source code, one per copy this paste makes.
                                    nCountQty = 0;
                                    nQtyCode = _optimize.grdPart.Rows.Count - 1 + _optimize.grdExtraPart.Rows.Count - 1;
                                    //Sum pieces
                                    for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        // The scan runs from the bottom and stops at the first row
                                        // already holding code + "_". Rows above that row are then
                                        // not summed.
                                        if (_optimize.grdPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                        {
                                            bExisted = true;
                                            break;
                                        }
                                        // Each parsed quantity is added once, and a row matching
                                        // the pasted code is added again for its copy. Example: A
                                        // = 5 and B = 3, pasting A gives 5 + 5 + 3 = 13, and
                                        // nQtyCode rises by one.
                                        if (_optimize.grdPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                        {
                                            nCountQty += nPiecesNumber;
                                            if (_optimize.grdPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0])
                                            {
                                                nCountQty += nPiecesNumber;
                                                nQtyCode += 1;
                                            }
                                        }
                                    }

                                    //Sum pieces
                                    for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        if (_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                            nCountQty += nPiecesNumber;
                                    }

                                    //Estimated code number and limits
                                    if (nQtyCode > AG_nMaxTipologiePezziArdis)
                                    {
                                        Funzioni.RisorsaStringa(338, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else if (nCountQty > AG_nMaxPezziArdis)
                                    {
                                        Funzioni.RisorsaStringa(252, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else if (bExisted == true)
                                    {
                                        Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        // The row goes directly beneath the anchor, like every
                                        // other part insert.
                                        _optimize.grdPart.Rows.Insert(nLastRow + 1);
                                        _optimize.grdPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                        for (int nIndex = 1; nIndex < _optimize.grdPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                        {
                                            if (nIndex < aStrRec.Length)
                                                _optimize.grdPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                        }

                                        //New param part
                                        bool bExistParam = false;
                                        // The parameter entry of the source code is copied under
                                        // the underscored code, at the same index as the new row.
                                        stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                        for (int nIndex = 0; nIndex < _optimize.AG_aPartParam.Count; nIndex++)
                                        {
                                            stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aPartParam[nIndex];
                                            if (stPieceParamBuff.sCodice == aStrRec[0])
                                            {
                                                bExistParam = true;
                                                break;
                                            }
                                        }
                                        if (bExistParam == true)
                                        {
                                            stPieceParamBuff.sCodice = aStrRec[0] + "_";
                                            _optimize.AG_aPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                        }
                                    }
                                }
                            }

                            // AllineaParamPart runs once after every part paste that passed the
                            // first estimate, even when every line was rejected.
                            _optimize.AllineaParamPart();
                        }
                    }
                }
            }
            else if (_optimize.grdExtraPart.Focused == true)
            {
                // An extra-part paste mirrors the part paste with the grids swapped. Source
                // quantities, duplicates and the insert use grdExtraPart, parameters go to
                // AG_aExtraPartParam, and both grids still share the two limits.
                if (doCBOptimExtraPart != null)
                {
                    string sContentBuff = doCBOptimExtraPart.GetText().Trim();

                    if (sContentBuff != "")
                    {
                        // One entry per pasted line, used only for the estimate below.
                        string[] aStrRows = sContentBuff.Split('\n');
                        int nPiecesNumber;

                        //Count quantity
                        int nCountQty = 0;
                        // Same code estimate as for parts: each grid's rows less one, plus one per
                        // pasted line.
                        int nQtyCode = _optimize.grdPart.Rows.Count - 1 + _optimize.grdExtraPart.Rows.Count - 1 + aStrRows.Length;
                        // The pasted sources' quantities come from column 6 of extra-part rows
                        // whose code matches exactly.
                        for (int nRow = 0; nRow < aStrRows.Length; nRow++)
                        {
                            string[] aStrRec = aStrRows[nRow].Split('\t');
                            if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                            {
                                //Sum pieces
                                for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                {
                                    if (_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                    {
                                        if (_optimize.grdExtraPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdExtraPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0])
                                        {
                                            nCountQty += nPiecesNumber;
                                        }
                                    }
                                }
                            }
                        }

                        //Sum pieces
                        for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                        {
                            if (_optimize.grdPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                nCountQty += nPiecesNumber;
                        }

                        //Sum pieces extra
                        for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                        {
                            if (_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                nCountQty += nPiecesNumber;
                        }

                        // Estimated rows above the limits
                        if (nQtyCode > AG_nMaxTipologiePezziArdis)
                        {
                            Funzioni.RisorsaStringa(338, AG_sLingua, out sMsg);
                            MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (nCountQty > AG_nMaxPezziArdis)
                        {
                            Funzioni.RisorsaStringa(252, AG_sLingua, out sMsg);
                            MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Anchor rule as for the other grids: the last selected row, capped at
                            // Count - 2 of the extra-part grid.
                            int nLastRow = _optimize.grdExtraPart.Rows.Count - 2;
                            if (_optimize.grdExtraPart.Rows.GetLastRow(DataGridViewElementStates.Selected) >= 0)
                                nLastRow = _optimize.grdExtraPart.Rows.GetLastRow(DataGridViewElementStates.Selected);
                            if (nLastRow >= _optimize.grdExtraPart.Rows.Count - 1)
                                nLastRow = _optimize.grdExtraPart.Rows.Count - 2;
                            int nPosCrLb = sContentBuff.IndexOf("\r\n");
                            if (nPosCrLb >= 0)
                            {
                                while (nPosCrLb >= 0)
                                {
                                    string[] aStrRec = sContentBuff.Substring(0, nPosCrLb).Split('\t');

                                    if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                    {
                                        //new part
                                        bool bExisted = false;
                                        // The duplicate test looks only in the extra-part grid. A
                                        // part row named code + "_" does not block the line.
                                        for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                        {
                                            if (_optimize.grdExtraPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdExtraPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                            {
                                                bExisted = true;
                                                break;
                                            }
                                        }
                                        if (bExisted == true)
                                        {
                                            // The buffer is advanced here because continue skips
                                            // the advance at the bottom of the loop.
                                            sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                            nPosCrLb = sContentBuff.IndexOf("\r\n");
                                            Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                            MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            continue;
                                        }

                                        _optimize.grdExtraPart.Rows.Insert(nLastRow + 1);
                                        _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                        for (int nIndex = 1; nIndex < _optimize.grdExtraPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                        {
                                            if (nIndex < aStrRec.Length)
                                                _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                        }

                                        //New param
                                        bool bExistParam = false;
                                        // The parameter entry is looked up in AG_aExtraPartParam,
                                        // and the first entry with the source code wins.
                                        stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                        for (int nIndex = 0; nIndex < _optimize.AG_aExtraPartParam.Count; nIndex++)
                                        {
                                            stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aExtraPartParam[nIndex];
                                            if (stPieceParamBuff.sCodice == aStrRec[0])
                                            {
                                                bExistParam = true;

                                                break;
                                            }
                                        }
                                        // A found entry is renamed to the underscored code and
                                        // inserted at the new row's index. With no entry, the list
                                        // is unchanged.
                                        if (bExistParam == true)
                                        {
                                            stPieceParamBuff.sCodice = aStrRec[0] + "_";          
                                            _optimize.AG_aExtraPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                        }

                                        // Only inserted rows move the anchor.
                                        nLastRow += 1;
                                    }

                                    sContentBuff = sContentBuff.Substring(nPosCrLb + "\r\n".Length);
                                    nPosCrLb = sContentBuff.IndexOf("\r\n");
                                }

                                // The final line without CR LF gets the same duplicate check,
                                // insert and parameter copy.
                                if (sContentBuff != "")
                                {
                                    string[] aStrRec = sContentBuff.Split('\t');

                                    if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                    {
                                        //Existing part 
                                        bool bExisted = false;
                                        for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                        {
                                            if (_optimize.grdExtraPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdExtraPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                            {
                                                bExisted = true;
                                                break;
                                            }
                                        }
                                        if (bExisted == true)
                                        {
                                            Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                            MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            _optimize.grdExtraPart.Rows.Insert(nLastRow + 1);
                                            _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                            for (int nIndex = 1; nIndex < _optimize.grdExtraPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                            {
                                                if (nIndex < aStrRec.Length)
                                                    _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                            }

                                            bool bExistParam = false;
                                            stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                            for (int nIndex = 0; nIndex < _optimize.AG_aExtraPartParam.Count; nIndex++)
                                            {
                                                stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aExtraPartParam[nIndex];
                                                if (stPieceParamBuff.sCodice == aStrRec[0])
                                                {
                                                    bExistParam = true;

                                                    break;
                                                }
                                            }
                                            if (bExistParam == true)
                                            {
                                                stPieceParamBuff.sCodice = aStrRec[0] + "_";
                                                _optimize.AG_aExtraPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Single-line extra-part paste: totals are rebuilt here, and the
                                // limits are checked again before inserting.
                                string[] aStrRec = sContentBuff.Split('\t');

                                if ((aStrRec.Length >= 1) && (aStrRec[0].Trim() != ""))
                                {
                                    //Exist key
                                    bool bExisted = false;
                                    // Both totals restart from the existing rows. Each extra-part
                                    // row matching the source code adds one code and its quantity
                                    // a second time.
                                    nCountQty = 0;
                                    nQtyCode = _optimize.grdPart.Rows.Count - 1 + _optimize.grdExtraPart.Rows.Count - 1;
                                    // Extra-part rows are scanned from the bottom. The scan stops
                                    // at the first existing copy, so rows above it are not summed.
                                    for (int nIndex = _optimize.grdExtraPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        if (_optimize.grdExtraPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdExtraPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0] + "_")
                                        {
                                            bExisted = true;
                                            break;
                                        }
                                        if (_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdExtraPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                        {
                                            nCountQty += nPiecesNumber;
                                            if (_optimize.grdExtraPart.Rows[nIndex].Cells[0].Value != null && _optimize.grdExtraPart.Rows[nIndex].Cells[0].Value.ToString() == aStrRec[0])
                                            {
                                                nCountQty += nPiecesNumber;
                                                nQtyCode += 1;
                                            }
                                        }
                                    }
                                    // Part quantities are always added in full; the break above
                                    // cuts short only the extra-part scan.
                                    for (int nIndex = _optimize.grdPart.Rows.Count - 1; nIndex >= 0; nIndex--)
                                    {
                                        if (_optimize.grdPart.Rows[nIndex].Cells[6].Value != null && Int32.TryParse(_optimize.grdPart.Rows[nIndex].Cells[6].Value.ToString(), out nPiecesNumber))
                                            nCountQty += nPiecesNumber;
                                    }

                                    //Estimated number above the limits
                                    if (nQtyCode > AG_nMaxTipologiePezziArdis)
                                    {
                                        Funzioni.RisorsaStringa(338, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else if (nCountQty > AG_nMaxPezziArdis)
                                    {
                                        Funzioni.RisorsaStringa(252, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else if (bExisted == true)
                                    {
                                        Funzioni.RisorsaStringa(248, AG_sLingua, out sMsg);
                                        MessageBox.Show(sMsg + ": " + aStrRec[0] + "_", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        // Insert directly beneath the anchor, then fill the cells
                                        // by position.
                                        _optimize.grdExtraPart.Rows.Insert(nLastRow + 1);
                                        _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[0].Value = aStrRec[0] + "_";

                                        for (int nIndex = 1; nIndex < _optimize.grdExtraPart.Rows[nLastRow + 1].Cells.Count; nIndex++)
                                        {
                                            if (nIndex < aStrRec.Length)
                                                _optimize.grdExtraPart.Rows[nLastRow + 1].Cells[nIndex].Value = aStrRec[nIndex];
                                        }

                                        //New param
                                        bool bExistParam = false;
                                        // The parameter copy works as in the multi-line path,
                                        // using the first entry with the source code.
                                        stPiecesParamXml stPieceParamBuff = new stPiecesParamXml();
                                        for (int nIndex = 0; nIndex < _optimize.AG_aExtraPartParam.Count; nIndex++)
                                        {
                                            stPieceParamBuff = (stPiecesParamXml)_optimize.AG_aExtraPartParam[nIndex];
                                            if (stPieceParamBuff.sCodice == aStrRec[0])
                                            {
                                                bExistParam = true;
                                                break;
                                            }
                                        }
                                        if (bExistParam == true)
                                        {
                                            stPieceParamBuff.sCodice = aStrRec[0] + "_";
                                            _optimize.AG_aExtraPartParam.Insert(nLastRow + 1, stPieceParamBuff);
                                        }
                                    }
                                }

                               
                            }

                            // AllineaParamExtraPart runs once after every extra-part paste that
                            // passed the first estimate, whether or not a row was inserted.
                            _optimize.AllineaParamExtraPart();
                        }
                    }
                }
            }
        }
        catch (Exception MyEx)
        {
            MessageBox.Show(MyEx.Message);
        }
    }

    /// <summary>
    /// copy material, part and extra part
    /// </summary>
    private void btnOptimCopy_Click(object sender, EventArgs e)
    {
        try
        {
            // Resource 293 is the message shown when the focused grid has no selected row.
            string sMsg = "";

            Funzioni.RisorsaStringa(293, AG_sLingua, out sMsg);
            // Only the focused grid is copied. Its selection replaces that grid's stored
            // DataObject, which the next paste into the same grid reads.
            if (_optimize.grdMaterial.Focused == true)
            {
                // SelectedRows counts only whole selected rows. Cells selected without their row
                // count as no selection, and the copy stops with the message.
                if (_optimize.grdMaterial.SelectedRows.Count < 1)
                {
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (doCBOptimMaterial == null)
                    doCBOptimMaterial = new DataObject();
                // GetClipboardContent builds a data object holding the selected cells in several
                // formats. The paste handler later reads its text form from this field.
                doCBOptimMaterial = _optimize.grdMaterial.GetClipboardContent();
                // The system clipboard receives only the CSV form. The paste handler never reads
                // it back, so pasting here depends on the stored field alone.
                Clipboard.SetDataObject(doCBOptimMaterial.GetData(DataFormats.CommaSeparatedValue));
            }
            else if (_optimize.grdPart.Focused == true)
            {
                // Same selection check for the part grid.
                if (_optimize.grdPart.SelectedRows.Count < 1)
                {
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (doCBOptimPart == null)
                    doCBOptimPart = new DataObject();
                // The part selection replaces the stored part content, which the part paste
                // handler reads.
                doCBOptimPart = _optimize.grdPart.GetClipboardContent();
                Clipboard.SetDataObject(doCBOptimPart.GetData(DataFormats.CommaSeparatedValue));
            }
            else if (_optimize.grdExtraPart.Focused == true)
            {
                // Same selection check for the extra-part grid.
                if (_optimize.grdExtraPart.SelectedRows.Count < 1)
                {
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (doCBOptimExtraPart == null)
                    doCBOptimExtraPart = new DataObject();
                // The extra-part selection replaces the stored content used by the extra-part
                // paste.
                doCBOptimExtraPart = _optimize.grdExtraPart.GetClipboardContent();
                Clipboard.SetDataObject(doCBOptimExtraPart.GetData(DataFormats.CommaSeparatedValue));
            }
        }
        catch (Exception MyEx)
        {
            MessageBox.Show(MyEx.Message);
        }
    }

    private void btnOpenList_Click(object sender, EventArgs e)
    {      
    }
  }
}
