/*
 * Builds and loads optimization lists for the ribbon main form, and handles the start-menu and
 * ribbon buttons around them. SalvaListaOttimPinze reads the material, part, technology and
 * extra-part grids of the _optimize panel and writes them as semicolon-separated text. The
 * material sizes are reduced by the gripper allowances, and part sizes by flagged amounts.
 * btnApreOttim_Click picks a CSV and passes it to ApreOttimizzazione, which resets the per-piece
 * parameter lists, loads the file and sets the window title and parameter buttons. The remaining
 * handlers clear the lists, switch ribbon tabs, enable forcing buttons and gather importable XML
 * or CSV lists into a picker dialog.
 */
namespace BeamBoard {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Resources;
    using System.Diagnostics;
    using System.Windows.Forms;
    using RalneVo;
    using Microsoft.Win32;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using Tao.OpenGl;
    using System.Media;
    using System.Xml;

    using DevComponents.DotNetBar;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;

	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class BeamMainForm : Office2007RibbonForm
	{
		/// <summary>
		/// Writes the current optimization grids to sListaOttim as "Material", "Part", "Tech" and
		/// "Extra" lines, with a blank line at the end. Length and width are reduced by
		/// dIngombroPinzeX and dIngombroPinzeY. sPretaglio comes back holding the Cutting cell of
		/// the last material row written, and stays as passed in if no material row is written. Any
		/// exception is logged through ScriveDebug and is not rethrown, so callers cannot tell a
		/// failed write from a good one.
		/// </summary>
		void SalvaListaOttimPinze(string sListaOttim , double dIngombroPinzeX , double dIngombroPinzeY , ref string sPretaglio)
		{
			// Declared outside the try so the catch block can close a writer that is still open
			// when an exception occurs.
			StreamWriter output = null;
			try
			{
				// An existing file is deleted before writing starts. If an exception occurs
				// partway, the file is left holding only the lines written so far.
				if (File.Exists(sListaOttim))
				{
					File.Delete(sListaOttim);
				}
				output    = File.CreateText(sListaOttim);
				string separatore = ";";
				string	Material = "";
				string  LenghtMat = "";
				string  WidthMat = "";
				string	ThickMat = "";
				string	MatCode = "";
				string	MatDesc = "";
				string	Cutting = "";
				string	FlipLeft = "";
				string	FlipRight = "";
				string	Axis2Distance = "";

				// Every material row except the last is written; a grid with zero or one row
				// writes no Material line. The fields are reset on each pass, so an empty cell
				// gives an empty field instead of the value from the previous row.
				for(int i=0;i<this._optimize.grdMaterial.Rows.Count-1;i++)
				{
					Material = "";
					LenghtMat = "";
					WidthMat = "";
					ThickMat = "";
					MatCode = "";
					MatDesc = "";
					Cutting = "";
					FlipLeft = "";
					FlipRight = "";
					Axis2Distance = "";
					
					if(this._optimize.grdMaterial.Rows[i].Cells[0].Value!=null)
						Material = this._optimize.grdMaterial.Rows[i].Cells[0].Value.ToString();						
					// Length minus the X gripper allowance, rounded to AG_nDecimaliDouble places.
					// For example, 3000 with an allowance of 120.5 and 2 decimals gives 2879.5. A
					// cell that is not numeric throws, which ends the whole write in the catch.
					if(this._optimize.grdMaterial.Rows[i].Cells[1].Value!=null)
						LenghtMat = Math.Round(Convert.ToDouble(this._optimize.grdMaterial.Rows[i].Cells[1].Value.ToString()) - dIngombroPinzeX, AG_nDecimaliDouble).ToString();
					// Same reduction for the width using the Y allowance, e.g. 1250 - 60 = 1190.
					if(this._optimize.grdMaterial.Rows[i].Cells[2].Value!=null)
						WidthMat = Math.Round(Convert.ToDouble(this._optimize.grdMaterial.Rows[i].Cells[2].Value.ToString()) - dIngombroPinzeY, AG_nDecimaliDouble).ToString();
					if(this._optimize.grdMaterial.Rows[i].Cells[3].Value!=null)
						ThickMat = this._optimize.grdMaterial.Rows[i].Cells[3].Value.ToString();						
					if(this._optimize.grdMaterial.Rows[i].Cells[4].Value!=null)
						MatCode = this._optimize.grdMaterial.Rows[i].Cells[4].Value.ToString();						
					if(this._optimize.grdMaterial.Rows[i].Cells[5].Value!=null)
						MatDesc = this._optimize.grdMaterial.Rows[i].Cells[5].Value.ToString();						
					if(this._optimize.grdMaterial.Rows[i].Cells[6].Value!=null)
						Cutting = this._optimize.grdMaterial.Rows[i].Cells[6].Value.ToString();						
					if(this._optimize.grdMaterial.Rows[i].Cells[7].Value!=null)
						FlipLeft = this._optimize.grdMaterial.Rows[i].Cells[7].Value.ToString();				
					if(this._optimize.grdMaterial.Rows[i].Cells[8].Value!=null)
						FlipRight = this._optimize.grdMaterial.Rows[i].Cells[8].Value.ToString();				
					if(this._optimize.grdMaterial.Rows[i].Cells[9].Value!=null)
						Axis2Distance = this._optimize.grdMaterial.Rows[i].Cells[9].Value.ToString();													
					
					// Overwritten on each row, so after the loop the ref parameter holds only the
					// last row's Cutting value.
					sPretaglio = Cutting;
					// The reduced length, not the raw cell, is written again as the Axis1Distance
					// field.
					string	Axis1Distance = LenghtMat;
					// The same form-level value is appended to every Material line.
					string  sMinLenghtTrim = this.AG_sIngombroMinimoStrisciaY;					
					// Thirteen fields after the "Material" tag, in this fixed order. A reader of
					// the file depends on the positions, so adding or moving a field shifts every
					// field after it.
					output.WriteLine("Material" + separatore + Material + separatore + LenghtMat + separatore + WidthMat + separatore 
						+ ThickMat + separatore + MatCode + separatore + MatDesc + separatore + Cutting + separatore 
						+ FlipLeft + separatore + FlipRight + separatore + Axis2Distance + separatore + Axis1Distance 
						+ separatore + sMinLenghtTrim);
				}

				// Writes one "Part" line per grid row except the last. The locals are declared
				// inside the loop, so each row starts from empty strings.
				for(int i=0;i<this._optimize.grdPart.Rows.Count-1;i++)
				{					
					string	PartCode = "";
					string	PartLengthRefX = "";
					string	PartLengthRefY = "";
					string  PartDimX = "";
					string	PartQty = "";
					string	PartDesc = "";
					string	PartSplit = "";
					string	PartSplitMinLen = "";
					string	P1DimX = "";
					string	P1MaxLen = "";
					string	P1RefType = "";
					string	P1RillLen = "";							
					string	P2DimX = "";
					string	P2MaxLen = "";
					string	P2RefType = "";
					string	P2RillLen = "";
					string	PartComPrefix = "";
					string	PartLen = "";
					string	PartWidth = "";				
					string	PartGesNumber = "";
					string	EL_sParam1 = "";
					string	EL_sParam2 = "";
					string	EL_sParam3 = "";
					string	EL_sParam4 = "";
					string	EL_sParam5 = "";
					string	EL_sParam6 = "";
					string	EL_sParam7 = "";
					string	EL_sParam8 = "";
					string	EL_sParam9 = "";
					string	EL_sParam10 = "";
					string	EL_sParam11 = "";
					string	EL_sParam12 = "";
					string	EL_sParam13 = "";
					string	EL_sParam14 = "";
					string	EL_sParam15 = "";

					// Cells 7 to 18 are read before the reference lengths because the subtraction
					// steps below use them as flags and amounts.
					if(this._optimize.grdPart.Rows[i].Cells[7].Value!=null)
						PartDimX = this._optimize.grdPart.Rows[i].Cells[7].Value.ToString();
					if(this._optimize.grdPart.Rows[i].Cells[8].Value!=null)
						PartSplitMinLen = this._optimize.grdPart.Rows[i].Cells[8].Value.ToString();
					if(this._optimize.grdPart.Rows[i].Cells[9].Value!=null)
						P1DimX = this._optimize.grdPart.Rows[i].Cells[9].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[10].Value!=null)
						PartDesc = this._optimize.grdPart.Rows[i].Cells[10].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[11].Value!=null)
						PartSplit = this._optimize.grdPart.Rows[i].Cells[11].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[12].Value!=null)
						P1MaxLen = this._optimize.grdPart.Rows[i].Cells[12].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[13].Value!=null)
						P1RefType = this._optimize.grdPart.Rows[i].Cells[13].Value.ToString();				
					if(this._optimize.grdPart.Rows[i].Cells[14].Value!=null)
						P1RillLen = this._optimize.grdPart.Rows[i].Cells[14].Value.ToString();																
					if(this._optimize.grdPart.Rows[i].Cells[15].Value!=null)
						P2DimX = this._optimize.grdPart.Rows[i].Cells[15].Value.ToString();
					if(this._optimize.grdPart.Rows[i].Cells[16].Value!=null)
						P2MaxLen = this._optimize.grdPart.Rows[i].Cells[16].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[17].Value!=null)
						P2RefType = this._optimize.grdPart.Rows[i].Cells[17].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[18].Value!=null)
						P2RillLen = this._optimize.grdPart.Rows[i].Cells[18].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[0].Value!=null)
						PartCode = this._optimize.grdPart.Rows[i].Cells[0].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[2].Value!=null)
						PartLengthRefX = this._optimize.grdPart.Rows[i].Cells[2].Value.ToString();	
					double dWidthRill;
					if(P2DimX == true.ToString() && double.TryParse(P1RillLen, out dWidthRill))
						PartLengthRefX = (Convert.ToDouble(PartLengthRefX) - dWidthRill).ToString();
					if(P2RillLen == true.ToString() && double.TryParse(P2RefType, out dWidthRill))
						PartLengthRefX = (Convert.ToDouble(PartLengthRefX) - dWidthRill).ToString();
					if(this._optimize.grdPart.Rows[i].Cells[3].Value!=null)
						PartLengthRefY = this._optimize.grdPart.Rows[i].Cells[3].Value.ToString();	
					// Same rule for the Y reference length: flag cell 9 with amount cell 8, and
					// flag cell 12 with amount cell 11.
					if(P1DimX == true.ToString() && double.TryParse(PartSplitMinLen, out dWidthRill))
						PartLengthRefY = (Convert.ToDouble(PartLengthRefY) - dWidthRill).ToString();
					if(P1MaxLen == true.ToString() && double.TryParse(PartSplit, out dWidthRill))
						PartLengthRefY = (Convert.ToDouble(PartLengthRefY) - dWidthRill).ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[4].Value!=null)
						PartComPrefix = this._optimize.grdPart.Rows[i].Cells[4].Value.ToString();							
					if(this._optimize.grdPart.Rows[i].Cells[5].Value!=null)
						PartLen = this._optimize.grdPart.Rows[i].Cells[5].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[6].Value!=null)
						PartWidth = this._optimize.grdPart.Rows[i].Cells[6].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[1].Value!=null)
						PartQty = this._optimize.grdPart.Rows[i].Cells[1].Value.ToString();						
					if(this._optimize.grdPart.Rows[i].Cells[19].Value!=null)
						PartGesNumber = this._optimize.grdPart.Rows[i].Cells[19].Value.ToString();						
					// Parameters are matched to rows by position in AG_aPartParam, so the list
					// order must follow the grid order. Rows past the end of the list get fifteen
					// empty parameter fields.
					if(i < _optimize.AG_aPartParam.Count)
					{
						stPiecesParamXml singolo = (stPiecesParamXml)this._optimize.AG_aPartParam[i];					
						EL_sParam1 = singolo.sParam1;										
						EL_sParam2 = singolo.sParam2;															
						EL_sParam3 = singolo.sParam3;															
						EL_sParam4 = singolo.sParam4;															
						EL_sParam5 = singolo.sParam5;															
						EL_sParam6 = singolo.sParam6;															
						EL_sParam7 = singolo.sParam7;															
						EL_sParam8 = singolo.sParam8;															
						EL_sParam9 = singolo.sParam9;															
						EL_sParam10 = singolo.sParam10;															
						EL_sParam11 = singolo.sParam11;															
						EL_sParam12 = singolo.sParam12;															
						EL_sParam13 = singolo.sParam13;															
						EL_sParam14 = singolo.sParam14;															
						EL_sParam15 = singolo.sParam15;															
					}

					// Some fields are pairs joined with " - " inside one semicolon field. For
					// example, PartLen 500, quantity 4 and number 7 give "500 - 4 - 7". The line
					// ends with a separator after the fifteenth parameter.
					output.WriteLine("Part" + separatore + PartCode + separatore + PartLengthRefX + separatore + PartLengthRefY + separatore 
						+ PartComPrefix + separatore + PartLen + " - " + PartQty + " - " + PartGesNumber + separatore + PartWidth 
						+ separatore + PartSplitMinLen + " - " + PartDimX + separatore + PartSplit + " - " + PartDesc 
						+ separatore + P1RillLen + " - " + P1RefType + separatore + P2RefType + " - " + P2MaxLen 
						+ separatore + P1DimX + separatore + P1MaxLen + separatore + P2DimX + separatore + P2RillLen 
						+ separatore + EL_sParam1 + separatore + EL_sParam2 
						+ separatore + EL_sParam3 + separatore + EL_sParam4+ separatore + EL_sParam5 + separatore + EL_sParam6 
						+ separatore + EL_sParam7 + separatore + EL_sParam8 + separatore + EL_sParam9 + separatore + EL_sParam10 
						+ separatore + EL_sParam11 + separatore + EL_sParam12 + separatore + EL_sParam13 + separatore 
						+ EL_sParam14 + separatore + EL_sParam15 + separatore);
				}
				
				string	sTechN = "";
				string	sTechA = "";
				string	sTech4 = "";

				// Only the first technology row is written. If grdTech has no rows, the indexer
				// throws and the catch ends the write before the Tech and Extra lines.
				for(int i=0;i<1;i++)
				{
					if(this._optimize.grdTech.Rows[i].Cells[0].Value!=null)
						sTechN = this._optimize.grdTech.Rows[i].Cells[0].Value.ToString();						
					if(this._optimize.grdTech.Rows[i].Cells[1].Value!=null)
						sTechA = this._optimize.grdTech.Rows[i].Cells[1].Value.ToString();						
					if(this._optimize.grdTech.Rows[i].Cells[2].Value!=null)
						sTech4 = this._optimize.grdTech.Rows[i].Cells[2].Value.ToString();						

					// The third Tech field is set from the radio buttons, regardless of the cell
					// read above: 0 by default, 1 for rbPretagli and 2 for rbSoloPretagli. The
					// later check wins if both are checked.
					sTech4 = "0";
					if(_optimize.rbPretagli.Checked == true) 
						sTech4 = "1";
					if(_optimize.rbSoloPretagli.Checked == true) 
						sTech4 = "2";

					// The cutting speed setting is appended as the last Tech field.
					output.WriteLine("Tech" + separatore + sTechN + separatore + sTechA + separatore + sTech4 + separatore + this.AG_sVelTaglio);					
				}


				// The same per-row logic as the Part loop, applied to grdExtraPart and
				// AG_aExtraPartParam, writing lines tagged "Extra".
				for(int i=0;i<this._optimize.grdExtraPart.Rows.Count-1;i++)
				{					
					string	PartCode = "";
					string	PartLengthRefX = "";
					string	PartLengthRefY = "";
					string  PartDimX = "";
					string	PartQty = "";
					string	PartDesc = "";
					string	PartSplit = "";
					string	PartSplitMinLen = "";
					string	P1DimX = "";
					string	P1MaxLen = "";
					string	P1RefType = "";
					string	P1RillLen = "";							
					string	P2DimX = "";
					string	P2MaxLen = "";
					string	P2RefType = "";
					string	P2RillLen = "";
					string	PartComPrefix = "";
					string	PartLen = "";
					string	PartWidth = "";				
					string	PartGesNumber = "";
					string	EL_sParam1 = "";
					string	EL_sParam2 = "";
					string	EL_sParam3 = "";
					string	EL_sParam4 = "";
					string	EL_sParam5 = "";
					string	EL_sParam6 = "";
					string	EL_sParam7 = "";
					string	EL_sParam8 = "";
					string	EL_sParam9 = "";
					string	EL_sParam10 = "";
					string	EL_sParam11 = "";
					string	EL_sParam12 = "";
					string	EL_sParam13 = "";
					string	EL_sParam14 = "";
					string	EL_sParam15 = "";

					if(this._optimize.grdExtraPart.Rows[i].Cells[7].Value!=null)
						PartDimX = this._optimize.grdExtraPart.Rows[i].Cells[7].Value.ToString();						
					if(this._optimize.grdExtraPart.Rows[i].Cells[8].Value!=null)
						PartSplitMinLen = this._optimize.grdExtraPart.Rows[i].Cells[8].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[9].Value!=null)
						P1DimX = this._optimize.grdExtraPart.Rows[i].Cells[9].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[10].Value!=null)
						PartDesc = this._optimize.grdExtraPart.Rows[i].Cells[10].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[11].Value!=null)
						PartSplit = this._optimize.grdExtraPart.Rows[i].Cells[11].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[12].Value!=null)
						P1MaxLen = this._optimize.grdExtraPart.Rows[i].Cells[12].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[13].Value!=null)
						P1RefType = this._optimize.grdExtraPart.Rows[i].Cells[13].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[14].Value!=null)
						P1RillLen = this._optimize.grdExtraPart.Rows[i].Cells[14].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[15].Value!=null)
						P2DimX = this._optimize.grdExtraPart.Rows[i].Cells[15].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[16].Value!=null)
						P2MaxLen = this._optimize.grdExtraPart.Rows[i].Cells[16].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[17].Value!=null)
						P2RefType = this._optimize.grdExtraPart.Rows[i].Cells[17].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[18].Value!=null)
						P2RillLen = this._optimize.grdExtraPart.Rows[i].Cells[18].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[0].Value!=null)
						PartCode = this._optimize.grdExtraPart.Rows[i].Cells[0].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[2].Value!=null)
						PartLengthRefX = this._optimize.grdExtraPart.Rows[i].Cells[2].Value.ToString();										
					// The same flag-and-amount reductions of the X and Y reference lengths as in
					// the Part loop.
					double dWidthRill;
					if(P2DimX == true.ToString() && double.TryParse(P1RillLen, out dWidthRill))
						PartLengthRefX = (Convert.ToDouble(PartLengthRefX) - dWidthRill).ToString();
					if(P2RillLen == true.ToString() && double.TryParse(P2RefType, out dWidthRill))
						PartLengthRefX = (Convert.ToDouble(PartLengthRefX) - dWidthRill).ToString();
					if(this._optimize.grdExtraPart.Rows[i].Cells[3].Value!=null)
						PartLengthRefY = this._optimize.grdExtraPart.Rows[i].Cells[3].Value.ToString();	
					if(P1DimX == true.ToString() && double.TryParse(PartSplitMinLen, out dWidthRill))
						PartLengthRefY = (Convert.ToDouble(PartLengthRefY) - dWidthRill).ToString();
					if(P1MaxLen == true.ToString() && double.TryParse(PartSplit, out dWidthRill))
						PartLengthRefY = (Convert.ToDouble(PartLengthRefY) - dWidthRill).ToString();						
					if(this._optimize.grdExtraPart.Rows[i].Cells[4].Value!=null)
						PartComPrefix = this._optimize.grdExtraPart.Rows[i].Cells[4].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[5].Value!=null)
						PartLen = this._optimize.grdExtraPart.Rows[i].Cells[5].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[6].Value!=null)
						PartWidth = this._optimize.grdExtraPart.Rows[i].Cells[6].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[1].Value!=null)
						PartQty = this._optimize.grdExtraPart.Rows[i].Cells[1].Value.ToString();										
					if(this._optimize.grdExtraPart.Rows[i].Cells[19].Value!=null)
						PartGesNumber = this._optimize.grdExtraPart.Rows[i].Cells[19].Value.ToString();										
					// Positional lookup into the extra-part parameter list; rows beyond its count
					// get empty parameters.
					if(i < _optimize.AG_aExtraPartParam.Count)
					{
						stPiecesParamXml singolo = (stPiecesParamXml)this._optimize.AG_aExtraPartParam[i];					
						EL_sParam1 = singolo.sParam1;										
						EL_sParam2 = singolo.sParam2;															
						EL_sParam3 = singolo.sParam3;															
						EL_sParam4 = singolo.sParam4;															
						EL_sParam5 = singolo.sParam5;															
						EL_sParam6 = singolo.sParam6;															
						EL_sParam7 = singolo.sParam7;															
						EL_sParam8 = singolo.sParam8;															
						EL_sParam9 = singolo.sParam9;															
						EL_sParam10 = singolo.sParam10;															
						EL_sParam11 = singolo.sParam11;															
						EL_sParam12 = singolo.sParam12;															
						EL_sParam13 = singolo.sParam13;															
						EL_sParam14 = singolo.sParam14;															
						EL_sParam15 = singolo.sParam15;															
					}

					// The field layout is identical to the Part line, so a reader can parse both
					// the same way after the tag.
					output.WriteLine("Extra" + separatore + PartCode + separatore + PartLengthRefX + separatore + PartLengthRefY + separatore 
						+ PartComPrefix + separatore + PartLen + " - " + PartQty + " - " + PartGesNumber + separatore + PartWidth 
						+ separatore + PartSplitMinLen + " - " + PartDimX + separatore + PartSplit + " - " + PartDesc 
						+ separatore + P1RillLen + " - " + P1RefType + separatore + P2RefType + " - " + P2MaxLen 
						+ separatore + P1DimX + separatore + P1MaxLen + separatore + P2DimX + separatore + P2RillLen 
						+ separatore + EL_sParam1 + separatore + EL_sParam2 + separatore 
						+ EL_sParam3 + separatore + EL_sParam4+ separatore + EL_sParam5 + separatore + EL_sParam6 + separatore 
						+ EL_sParam7 + separatore + EL_sParam8 + separatore + EL_sParam9 + separatore + EL_sParam10 + separatore 
						+ EL_sParam11 + separatore + EL_sParam12 + separatore + EL_sParam13 + separatore + EL_sParam14 
						+ separatore + EL_sParam15 + separatore);
				}				
				// The empty line marks the end of the list, after all the Extra lines.
				output.WriteLine("");
				output.Close();
			}
			catch (System.Exception ex)
			{
				// Logs the message and stack trace, then closes the writer if it was opened, so
				// the file handle is released on failure.
				Funzioni.ScriveDebug("BeamMainForm" , 1 , 0, "SalvaListaOttimPinze-" + ex.Message.ToString() + ex.StackTrace.ToString() , "" , "" , 0 , this.AG_sLingua);
				if (output != null)
					output.Close();
			}
		}
		/// <summary>
		/// Asks for a CSV file starting in the panels directory and opens it as an optimization
		/// list. Nothing changes if the dialog is cancelled. Trace steps 1 to 3 and 9 come from
		/// here, and steps 4 to 8 are logged by ApreOttimizzazione under the same name, so a debug
		/// trace reads as one numbered sequence.
		/// </summary>
		private void btnApreOttim_Click(object sender, System.EventArgs e)
		{
			try
			{		    
                if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 1 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						

                string sFiltro = "";
                // Localized description text for the file filter, taken from resource string 68.
                Funzioni.RisorsaStringa(68, AG_sLingua, out sFiltro);                
                string sTemp = sFiltro;

				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 2 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						
		    
				FileDialog fileDialog = new OpenFileDialog();				

				// Appends the CSV pattern, giving a filter such as "<text> (*.Csv)|*.Csv".
				sTemp = sTemp + " (*.Csv)|*.Csv";
				fileDialog.Filter = sTemp;
				fileDialog.InitialDirectory = this.AG_sDirPannelli;

				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 3 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						

				// Only an OK result loads a file; the full path chosen is passed on.
				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					ApreOttimizzazione(fileDialog.FileName);
				}
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 9 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						
			}
            catch (System.Exception ex)
			{
				Funzioni.ScriveDebug("BeamMainForm" , 1 , 0 , "btnApreOttim_Click-" + ex.Message.ToString() + ex.StackTrace.ToString() , "" , "" , 0 , this.AG_sLingua);
			}
		}

		/// <summary>
		/// Loads the CSV at sFileCsv into the optimization panel. It sets the window title from the
		/// file name and decides whether the part and extra-part parameter buttons are enabled.
		/// Exceptions are logged and not rethrown, so the steps after a failing call are skipped.
		/// </summary>
		public void ApreOttimizzazione(string sFileCsv)
		{
            try
            {
				string sTesto = "";
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 4 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						
				// Only the file name is kept, both for the title and for AG_sListaOptim; the
				// directory is dropped.
				string sListaOttim = Path.GetFileName(sFileCsv);						
				string sTitolo = "BeamBoard";
				if (Program.AG_bBeamBoardStandUp)
					sTitolo = "BeamBoardV";
                // When AG_nChiave is 2, resource string 285 is added to the title in parentheses,
                // e.g. "BeamBoard (<text>): list.csv".
                if (Program.AG_nChiave == 2)
                {
                    Funzioni.RisorsaStringa(285, AG_sLingua, out sTesto);                    
                    sTitolo = "BeamBoard (" + sTesto + ")";
                    if (Program.AG_bBeamBoardStandUp)
                        sTitolo = "BeamBoardV (" + sTesto + ")";
                }
				this.Text = sTitolo + ": " + sListaOttim;

				// Both parameter lists are replaced with empty ones before loading. This way,
				// entries from a previously opened list do not remain in the counts checked below.
				this._optimize.AG_aPartParam = null;
				this._optimize.AG_aPartParam = new ArrayList();												
				this._optimize.AG_aExtraPartParam = null;
				this._optimize.AG_aExtraPartParam = new ArrayList();								
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 5 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						

				// Loads the list from the full path; the button states below depend on what the
				// parameter lists hold after this call.
				ApreListaOttim(sFileCsv.ToString());
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 6 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						

				// The title is rebuilt from the stored name after loading, with the same prefix
				// rules as before.
				this.AG_sListaOptim = sListaOttim;
				this.Text = "BeamBoard: " + Path.GetFileName(this.AG_sListaOptim);
				if (Program.AG_bBeamBoardStandUp)
					this.Text = "BeamBoardV: " + Path.GetFileName(this.AG_sListaOptim);
				if (Program.AG_nChiave == 2)
				{
					Funzioni.RisorsaStringa(285, AG_sLingua, out sTesto);
					this.Text = "BeamBoard (" + sTesto + "): " + Path.GetFileName(this.AG_sListaOptim);
					if (Program.AG_bBeamBoardStandUp)
						this.Text = "BeamBoardV (" + sTesto + "): " + Path.GetFileName(this.AG_sListaOptim);
				}				
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 7 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						
				// Each parameter button is enabled only when piece parameters are switched on and
				// its list is not empty after loading.
				this._optimize.btnPartParam.Enabled = false;
				if(AG_bPieceParameters == true &&_optimize.AG_aPartParam.Count > 0)
				{					
					this._optimize.btnPartParam.Enabled = true;
				}
				this._optimize.btnExtraPartParam.Enabled = false;
				if(AG_bPieceParameters == true &&_optimize.AG_aExtraPartParam.Count > 0)
				{					
					this._optimize.btnExtraPartParam.Enabled = true;
				}			
				// In the stand-up variant, pre-cutting is always switched off after a list is
				// opened.
				if(Program.AG_bBeamBoardStandUp)
				{
					_optimize.chkPretaglio.Checked = false;
					_optimize.rbNoPretagli.Checked = true;
				}
				if(AG_bDebug)
					Funzioni.ScriveDebug("BeamMainForm" , 8 , 0 , "btnApreOttim_Click" , "" , "" , 1 , AG_sLingua);						
            }
            catch (System.Exception ex)
			{
				Funzioni.ScriveDebug("BeamMainForm" , 1 , 0 , "btnApreOttim_Click-" + ex.Message.ToString() + ex.StackTrace.ToString() , "" , "" , 0 , this.AG_sLingua);
			}
		}

		/// <summary>
		/// Exit button: sets AG_bUscita before Close, so the flag is already true while the form is
		/// closing.
		/// </summary>
		private void btnUscita_Click(object sender, System.EventArgs e)
		{
			// Set first so that code running during the close sees a user-requested exit.
			AG_bUscita = true;
			this.Close();
		}

		/// <summary>
		/// The start-menu page buttons below share one pattern: record a page keyword in
		/// AG_sSplitInPresaHomepage, close the start popup, then select the matching ribbon tab.
		/// </summary>
		private void btnLister_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "LISTER";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.TabMachine;
		}

		private void btnEditor_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "EDITOR";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.TabEditor;
		}

		private void btnDiagn_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "DIAGNOSTIC";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.TabDiagnostic;
		}

		/// <summary>
		/// The "MANUAL" keyword selects the synoptic tab.
		/// </summary>
		private void btnManual_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "MANUAL";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.TabSynoptic;
		}

		private void btnForcing5_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "FORCING";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.tabForcing;
		}

		private void btnSimul_Click(object sender, EventArgs e)
		{
			AG_sSplitInPresaHomepage = "SIMULATOR3D";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.TabSimulator;
		}

		private void btnOptim_Click(object sender, EventArgs e)
		{			
			AG_sSplitInPresaHomepage = "OPTIMIZE";
			this.office2007StartButton1.ClosePopup();
			this.ribbonControl1.SelectedRibbonTabItem = this.tabOptim;			
		}

		private void superTabControl1_VisibleChanged(object sender, EventArgs e)
		{			
		}

		/// <summary>
		/// Opens the configuration dialog modally with a reference back to this form, and disposes
		/// it once it is closed.
		/// </summary>
		private void buttonItem8_Click(object sender, EventArgs e)
		{
			// Configurazione
			frmConfigurazione frmConfigurazione1 = new frmConfigurazione();						
			frmConfigurazione1.BeamMainForm1 = this;            
			frmConfigurazione1.Font = AG_fontBarraMessaggi;
			frmConfigurazione1.ShowDialog();	
			frmConfigurazione1.Dispose();
		}

		/// <summary>
		/// Starts a new empty optimization. Outside the stand-up variant, pre-cutting is selected,
		/// all three grids are cleared, the title is reset without a file name, and both parameter
		/// lists are emptied. Nothing happens if _optimize is null.
		/// </summary>
		public void btnNuovoOttim_Click(object sender, EventArgs e)
		{
			try
			{
				if(this._optimize!=null)
				{	            				
					if(Program.AG_bBeamBoardStandUp==false)
						this._optimize.rbPretagli.Checked = true;
                    // AG_bNoValidating is true only while the rows are cleared, then reset to
                    // false.
                    AG_bNoValidating = true;
					this._optimize.grdMaterial.Rows.Clear();
					this._optimize.grdPart.Rows.Clear();
					this._optimize.grdExtraPart.Rows.Clear();
                    AG_bNoValidating = false;
					string sTitolo = "BeamBoard";
					if (Program.AG_bBeamBoardStandUp)
						sTitolo = "BeamBoardV";
                    if (Program.AG_nChiave == 2)
                    {
                        string sTesto = "";
                        Funzioni.RisorsaStringa(285, AG_sLingua, out sTesto);
                        sTitolo = "BeamBoard (" + sTesto + ")";
                        if (Program.AG_bBeamBoardStandUp)
                            sTitolo = "BeamBoardV (" + sTesto + ")";
                    }
					this.Text = sTitolo;
					// Because the lists are new and empty, the Count checks below are false, and
					// both parameter buttons always end up disabled here.
					this._optimize.AG_aPartParam = null;
					this._optimize.AG_aPartParam = new ArrayList();
					this._optimize.btnPartParam.Enabled = false;
					if(AG_bPieceParameters == true && _optimize.AG_aPartParam.Count > 0)
					{						
						this._optimize.btnPartParam.Enabled = true;
					}
					this._optimize.AG_aExtraPartParam = null;
					this._optimize.AG_aExtraPartParam = new ArrayList();
					this._optimize.btnExtraPartParam.Enabled = false;
					if(AG_bPieceParameters == true && _optimize.AG_aExtraPartParam.Count > 0)
					{						
						this._optimize.btnExtraPartParam.Enabled = true;
					}					
				}
			}
			catch (System.Exception ex)
			{
				Funzioni.ScriveDebug("BeamMainForm" , 1 , 0, "btnNuovoOttim_Click-" + ex.Message.ToString() + ex.StackTrace.ToString() , "" , "" , 0 , this.AG_sLingua);
			}
		}
		
		private void rbForcing4_OverflowButtonSetup(object sender, OverflowButtonEventArgs e)
		{			
		}

		/// <summary>
		/// Sets the enabled state of buttonItem27 and buttonItem21 for the forcing button named
		/// sPulsante. If sPulsante is a type-0 forcing and already appears on the forcing page,
		/// buttonItem21 is enabled and buttonItem27 is disabled. If it is a type-0 forcing that is
		/// not on the page, only buttonItem27 is enabled. Otherwise both are disabled. Errors are
		/// shown in a message box.
		/// </summary>
		public void CercaForcing(string sPulsante)
		{
			bool bPagina = false;
			bool bTrovato = false;
			try
			{				
				stRibbonForzatura ribbonForza;
				ribbonForza = new stRibbonForzatura();
				// Takes the first ribbon-forcing entry whose nPagina is 5. If none matches, the
				// value built just above is used, and its nTipo decides which container is
				// searched.
				for (int i = 0; i < this.AG_aRibbonForzature.Count;i++)
				{
					stRibbonForzatura ribbonTemp = (stRibbonForzatura)this.AG_aRibbonForzature[i];
					if(ribbonTemp.nPagina == 5)
					{
						ribbonForza = ribbonTemp;
						break;
					}
				}
				// The whole list is scanned without stopping, so any entry with the same button
				// name and nTipo 0 sets the flag.
				for (int i = 0; i < this.AG_aForzature.Count;i++)
				{
					stForzatura forza = (stForzatura)this.AG_aForzature[i];
					if(forza.sNomeTasto == sPulsante && forza.nTipo == 0)
					{
						bTrovato = true;
					}
				}
				// nTipo 0 means the page items are in rbForcing1; any other value means they are
				// in gcForcing1.
				if(ribbonForza.nTipo == 0)
				{
					// Items are searched only when rbForcing1 has more than one item, while
					// gcForcing1 below is searched with just one.
					if(this.rbForcing1.Items.Count > 1)
					{
						for(int i = 0 ; i < this.rbForcing1.Items.Count ; i++)
						{							
							// Item names are compared up to the first "_Pagina". For example,
							// "Valve_Pagina3" matches sPulsante "Valve", and names without
							// "_Pagina" are ignored. A match counts only if the button was also
							// found as a type-0 forcing.
							int idx = this.rbForcing1.Items[i].Name.IndexOf("_Pagina");
							if(idx >= 0)
							{
								string sTemp = this.rbForcing1.Items[i].Name.Substring(0, idx);
								if(sTemp == sPulsante)
								{
									if(bTrovato)
										bPagina = true;
								}
							}
						}
					}
				}
				else
				{
					if(gcForcing1.SubItems.Count > 0)
					{
						for(int i = 0 ; i < gcForcing1.SubItems.Count ; i++)
						{	
							int idx = gcForcing1.SubItems[i].Name.IndexOf("_Pagina");
							if(idx >= 0)
							{
								string sTemp = gcForcing1.SubItems[i].Name.Substring(0, idx);
								if(sTemp == sPulsante)
								{									
									if(bTrovato)
										bPagina = true;
								}
							}
						}
					}
				}
				// A button already on the page cannot be added again (buttonItem27 off) but can be
				// acted on through buttonItem21.
				if(bPagina == true)
				{
					this.buttonItem27.Enabled = false;
					this.buttonItem21.Enabled = true;
				}
				else
				{
					if(bTrovato == true)
						this.buttonItem27.Enabled = true;
					else
						this.buttonItem27.Enabled = false;
					this.buttonItem21.Enabled = false;
				}
			}
			catch(System.Exception Err)
			{
				MessageBox.Show(Err.Message);
			}
		}

		/// <summary>
		/// Collects list names for the import picker and shows it. XML lists found in the export
		/// directory come first. If there are none, and when the optimization licence flag is set
		/// and saving is enabled, CSV names from the panels directory are used. If neither gives a
		/// name, a localized message (resource 262) is shown. Errors go to a message box.
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			try
			{                                               
				string sTesto = "";
				this.AG_frmListaXml1 = new frmListaXml();
				this.AG_frmListaXml1.BeamMainForm1 = this;
				this.AG_frmListaXml1.Font = AG_fontBarraMessaggi;
							
				string sPath = this.AG_sDirArdisExport;
				this.Funzioni.AggiungeSep(ref sPath);
				DirectoryInfo dir = new DirectoryInfo(sPath);
				// Each XML file is grouped by the part of its name before the last underscore. For
				// example, "Order12_A.Xml" and "Order12_B.Xml" both give "Order12". Files without
				// an underscore are skipped.
				foreach(FileInfo file in dir.GetFiles("*.Xml"))
				{
					int pos1 =file.Name.LastIndexOf("_");
					if(pos1 >= 0)
					{
						bool bTrovato = false;
						string sNomeXml = file.Name.Substring(0,pos1);						
						// A name already collected is not imported again. If the first file of a
						// group was not added, the next file of that group is still tried.
						for (int i = 0; i < this.AG_frmListaXml1.AG_aListaXml.Count; i++)            
						{
							string sNomeLista=(string)this.AG_frmListaXml1.AG_aListaXml[i];							
							if(sNomeLista == sNomeXml)
							{
								bTrovato = true;
								break;
							}
						}
						if(bTrovato==false)
						{
							string InitBarX = "";
							string InitBarY = "";
							string sTipo = "";
							bool bTrovatoXml = false;
							// The file is passed to the editor's XML import with its full path.
							// The type and found flags it returns decide whether the name is
							// listed.
							_edt.ImportaPannelloXml(sPath + file.Name, true, true, ref InitBarX, ref InitBarY,ref  sTipo, ref bTrovatoXml);
							// Only results of type "2" that were not reported as already found are
							// added to the picker.
							if(sTipo == "2" && bTrovatoXml == false)
							{       
								this.AG_frmListaXml1.AG_aListaXml.Add(sNomeXml);
							}
						}
					}
				}
				if (this.AG_frmListaXml1.AG_aListaXml.Count > 0)
				{
					this.AG_frmListaXml1.ShowDialog();
				}
				else
				{
					// The CSV fallback runs only when no XML list qualified. It marks the dialog
					// with AG_bFileCsv so that it can tell the names refer to CSV files.
					if(Program.AG_bChiaveOptim==true && btnSalvaOttim.Enabled == true )
					{
						DirectoryInfo dir2 = new DirectoryInfo(this.AG_sDirPannelli);
						foreach(FileInfo file in dir2.GetFiles("*.Csv"))
						{
							this.AG_frmListaXml1.AG_aListaXml.Add(System.IO.Path.GetFileNameWithoutExtension(file.Name));
						}
						this.AG_frmListaXml1.AG_bFileCsv = true;
					}
					// The dialog is shown only if the fallback added at least one name.
					if(AG_frmListaXml1.AG_aListaXml.Count > 0)
					{
						this.AG_frmListaXml1.ShowDialog();
					}
					else
					{
						Funzioni.RisorsaStringa(262, AG_sLingua, out sTesto);
						MessageBox.Show(sTesto,"BeamBoard" , MessageBoxButtons.OK , MessageBoxIcon.Stop);			                				
					}					
				}
				// The dialog is disposed and the field cleared on every path that does not throw,
				// so it exists only for this call.
				this.AG_frmListaXml1.Dispose();
				this.AG_frmListaXml1 = null;
			}
            catch (System.Exception Err)
			{
				MessageBox.Show(Err.Message);
			}
        }		
    }
}
