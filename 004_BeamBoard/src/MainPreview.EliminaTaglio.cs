/*
 * Computes cut limits from the execution records in _mxExec and deletes the selected cut row from
 * the editor's grdTagli grid. CalcolaLimite walks backward through _mxExec to find the residue
 * piece that bounds the row being evaluated, and returns that piece's X or Y extent through
 * dLimite. cmsEliminaTaglio_Click removes the row at AG_nIndiceTagli and reruns ShowIDPezzi with
 * AG_bRicorsivo raised. It then sets the laser and simulation buttons from the rows that remain.
 */
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Windows.Forms;
using RalneVo.OptiCutterBase;

namespace BeamBoard
{
	public partial class MainPreview : UserControl
	{
		/// <summary>
		/// Writes a length into dLimite from the residue geometry of earlier rows in _mxExec. Any
		/// path that finds no matching row, or meets a cut type outside the listed cases, leaves
		/// dLimite as the caller passed it.
		/// </summary>
		private void CalcolaLimite(int nRiga, double dLunghezza, double dAltezza, ref double dLimite)
		{
			// The first row has no predecessor, so its limit comes from the caller: pre-cuts take
			// dLunghezza, longitudinal cuts take dAltezza, and any other type leaves dLimite
			// untouched.
			if (nRiga == 0)
			{
				switch (_mxExec[nRiga].CutType)
				{
				case CuttingType.Pretaglio:
					dLimite = dLunghezza;
					Convert.ToDouble(AG_sRifiloPretaglio);
					break;
				case CuttingType.LongitudinaleP:
				case CuttingType.Longitudinale:
					dLimite = dAltezza;
					Convert.ToDouble(AG_sRifiloLongitudinale);
					break;
				}
			}
			else if (TaglioSuperiore(_mxExec[nRiga].CutType, _mxExec[nRiga - 1].CutType) || ((_mxExec[nRiga - 1].CutType == CuttingType.Pretaglio || _mxExec[nRiga - 1].CutType == CuttingType.LongitudinaleP || _mxExec[nRiga - 1].CutType == CuttingType.TrasversaleP || _mxExec[nRiga - 1].CutType == CuttingType.ZetaP || _mxExec[nRiga - 1].CutType == CuttingType.WP) && (_mxExec[nRiga].CutType != CuttingType.Pretaglio && _mxExec[nRiga].CutType != CuttingType.LongitudinaleP && _mxExec[nRiga].CutType != CuttingType.TrasversaleP && _mxExec[nRiga].CutType != CuttingType.ZetaP && _mxExec[nRiga].CutType != CuttingType.WP)) || _mxExec[nRiga].CutType == _mxExec[nRiga - 1].CutType)
			{
				// This branch is reached in three cases: the current cut ranks above the previous
				// one, the previous row is a P-type cut (Pretaglio, LongitudinaleP, TrasversaleP,
				// ZetaP, WP) and the current one is not, or both rows share a type. The limit then
				// comes from an earlier row found by scanning backward.
				Piece piece = null;
				int nIndicePretaglio = -1;
				// On leaving the P-type family, the nearest Pretaglio at or before nRiga - 1 is
				// located so the limit is taken from its residue. If there is none,
				// nIndicePretaglio stays -1 and the generic search below is used.
				if (_mxExec[nRiga - 1].CutType == CuttingType.Pretaglio || _mxExec[nRiga - 1].CutType == CuttingType.LongitudinaleP || _mxExec[nRiga - 1].CutType == CuttingType.TrasversaleP || _mxExec[nRiga - 1].CutType == CuttingType.ZetaP || _mxExec[nRiga - 1].CutType == CuttingType.WP)
				{
					if (_mxExec[nRiga].CutType != CuttingType.Pretaglio && _mxExec[nRiga].CutType != CuttingType.LongitudinaleP && _mxExec[nRiga].CutType != CuttingType.TrasversaleP && _mxExec[nRiga].CutType != CuttingType.ZetaP && _mxExec[nRiga].CutType != CuttingType.WP)
					{
						for (int i = nRiga - 1; i >= 0; i--)
						{
							if (_mxExec[i].CutType == CuttingType.Pretaglio)
							{
								nIndicePretaglio = i;
								break;
							}
						}
					}
				}
				// Without a Pretaglio index, only rows whose type ranks above or equals the
				// current type are candidates, and piece is overwritten at each one until
				// TaglioInferiore or an equal type stops the scan. With an index, every other j is
				// skipped. Example: rows Pretaglio, TrasversaleP, Trasversale with nRiga = 2 give
				// nIndicePretaglio = 0, and the limit comes from row 0.
				for (int j = nRiga - 1; j >= 0; j--)
				{
					if (!TaglioSuperiore(_mxExec[j].CutType, _mxExec[nRiga].CutType) && _mxExec[j].CutType != _mxExec[nRiga].CutType && nIndicePretaglio < 0)
					{
						continue;
					}
					if (nIndicePretaglio >= 0 && j != nIndicePretaglio)
					{
						continue;
					}
					// The last entry of Residue is read, so every row reached here needs a
					// non-empty Residue list.
					piece = _mxExec[j].Residue[_mxExec[j].Residue.Count - 1];
					if (TaglioInferiore(_mxExec[nRiga].CutType, _mxExec[j].CutType) || _mxExec[j].CutType == _mxExec[nRiga].CutType)
					{
						break;
					}
				}
				// When no candidate row is found, dLimite keeps its incoming value.
				if (piece == null)
				{
					return;
				}
				// Transverse-family and W cuts measure the piece along X; longitudinal and Zeta
				// cuts measure it along Y.
				switch (_mxExec[nRiga].CutType)
				{
				case CuttingType.Pretaglio:
				case CuttingType.TrasversaleP:
				case CuttingType.TrasversaleSB:
				case CuttingType.Trasversale:
				case CuttingType.W:
				case CuttingType.WP:
					if (_mxExec[nRiga].CutType == CuttingType.Pretaglio)
					{
						Convert.ToDouble(AG_sRifiloPretaglio);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.Trasversale || _mxExec[nRiga].CutType == CuttingType.TrasversaleSB || _mxExec[nRiga].CutType == CuttingType.TrasversaleP)
					{
						Convert.ToDouble(AG_sRifiloTrasversale);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.W || _mxExec[nRiga].CutType == CuttingType.WP)
					{
						Convert.ToDouble(AG_sRifiloZeta);
					}
					dLimite = piece.XMax - piece.XMin;
					break;
				case CuttingType.LongitudinaleP:
				case CuttingType.Longitudinale:
				case CuttingType.Zeta:
				case CuttingType.ZetaP:
					if (_mxExec[nRiga].CutType == CuttingType.Longitudinale || _mxExec[nRiga].CutType == CuttingType.LongitudinaleP)
					{
						Convert.ToDouble(AG_sRifiloLongitudinale);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.Zeta || _mxExec[nRiga].CutType == CuttingType.ZetaP)
					{
						Convert.ToDouble(AG_sRifiloZeta);
					}
					dLimite = piece.YMax - piece.YMin;
					break;
				}
			}
			else
			{
				// In all other cases the previous row alone bounds the current cut, using the X or
				// Y extent of its last residue.
				switch (_mxExec[nRiga].CutType)
				{
				case CuttingType.Pretaglio:
				case CuttingType.TrasversaleP:
				case CuttingType.TrasversaleSB:
				case CuttingType.Trasversale:
				case CuttingType.W:
				case CuttingType.WP:
					if (_mxExec[nRiga].CutType == CuttingType.Pretaglio)
					{
						Convert.ToDouble(AG_sRifiloPretaglio);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.Trasversale || _mxExec[nRiga].CutType == CuttingType.TrasversaleSB || _mxExec[nRiga].CutType == CuttingType.TrasversaleP)
					{
						Convert.ToDouble(AG_sRifiloTrasversale);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.W || _mxExec[nRiga].CutType == CuttingType.WP)
					{
						Convert.ToDouble(AG_sRifiloZeta);
					}
					dLimite = _mxExec[nRiga - 1].Residue[_mxExec[nRiga - 1].Residue.Count - 1].XMax - _mxExec[nRiga - 1].Residue[_mxExec[nRiga - 1].Residue.Count - 1].XMin;
					break;
				case CuttingType.LongitudinaleP:
				case CuttingType.Longitudinale:
				case CuttingType.Zeta:
				case CuttingType.ZetaP:
					if (_mxExec[nRiga].CutType == CuttingType.Longitudinale || _mxExec[nRiga].CutType == CuttingType.LongitudinaleP)
					{
						Convert.ToDouble(AG_sRifiloLongitudinale);
					}
					else if (_mxExec[nRiga].CutType == CuttingType.Zeta || _mxExec[nRiga].CutType == CuttingType.ZetaP)
					{
						Convert.ToDouble(AG_sRifiloZeta);
					}
					dLimite = _mxExec[nRiga - 1].Residue[_mxExec[nRiga - 1].Residue.Count - 1].YMax - _mxExec[nRiga - 1].Residue[_mxExec[nRiga - 1].Residue.Count - 1].YMin;
					break;
				}
			}
		}

		/// <summary>
		/// Deletes the grid row at AG_nIndiceTagli. An index at or past Rows.Count makes the
		/// handler return without changes.
		/// </summary>
		private void cmsEliminaTaglio_Click(object sender, EventArgs e)
		{
			if (AG_nIndiceTagli >= _edt.grdTagli.Rows.Count)
			{
				return;
			}
			string value;
			if (Program.AG_bBeamBoardStandUp)
			{
				// Resource 25 is the label of a stand-up longitudinal row; such a row is removed
				// together with the row just above it.
				Funzioni.RisorsaStringa(25, _edt.BeamMainForm1.AG_sLingua, out value);
				if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString() == value)
				{
					// AG_nIndiceTagli is removed first so that AG_nIndiceTagli - 1 still points at
					// the row above. Swapping the two calls would delete the selected row's lower
					// neighbour instead.
					_edt.grdTagli.Rows.RemoveAt(AG_nIndiceTagli);
					_edt.grdTagli.Rows.RemoveAt(AG_nIndiceTagli - 1);
				}
				else
				{
					_edt.grdTagli.Rows.RemoveAt(AG_nIndiceTagli);
				}
			}
			else
			{
				_edt.grdTagli.Rows.RemoveAt(AG_nIndiceTagli);
			}
			// AG_bRicorsivo is raised only around ShowIDPezzi, so it reads as set only while piece
			// IDs are rebuilt from the edited grid.
			_edt.BeamMainForm1.AG_bRicorsivo = true;
			_edt.ShowIDPezzi();
			_edt.BeamMainForm1.AG_bRicorsivo = false;
			// The editor is flagged as modified unless AG_sTagliRipetuti is "2".
			if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
			{
				_edt.AG_bModificaEditor = true;
			}
			_edt.BeamMainForm1.btnLaser.Enabled = false;
			bool bCicloInStart = false;
			// Each link of the chain is null-checked before ListInStart is read. While list 0 has
			// its program list in start, the simulation buttons keep their current state.
			if (_edt.BeamMainForm1._listsManager != null && _edt.BeamMainForm1._listsManager.GetListByIndex(0) != null && _edt.BeamMainForm1._listsManager.GetListByIndex(0).programList != null && _edt.BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart)
			{
				bCicloInStart = true;
			}
			if (bCicloInStart)
			{
				return;
			}
			bool bAutorizzaSimul = false;
			// Simulation is allowed with two or more rows, or with a single row whose cell 4 or
			// cell 5 carries a non-empty Tag. Otherwise the simulate, pause and stop buttons are
			// all disabled.
			if (_edt.grdTagli.Rows.Count > 1)
			{
				bAutorizzaSimul = true;
			}
			else
			{
				if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
				{
					bAutorizzaSimul = true;
				}
				if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
				{
					bAutorizzaSimul = true;
				}
			}
			if (bAutorizzaSimul)
			{
				_edt.BeamMainForm1.btnSimul5.Enabled = true;
			}
			else
			{
				_edt.BeamMainForm1.btnSimul5.Enabled = false;
				_edt.BeamMainForm1.btnSimul5Pause.Enabled = false;
				_edt.BeamMainForm1.btnSimul5Stop.Enabled = false;
			}
		}
	}
}
