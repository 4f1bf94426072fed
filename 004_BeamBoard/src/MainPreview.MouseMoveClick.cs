/*
 * Handles the OpenGL preview control's load, paint and mouse events by mapping window coordinates
 * into drawing coordinates and testing them against the pieces of each record in _mxExec. Mouse
 * moves highlight the residue or good piece under the pointer and show a size tooltip. Clicks hide
 * the tooltip and store in AG_nIndiceTagli and AG_Residuo which cut row was picked and whether it
 * was a residue. Both handlers share the unprojected point in _x and _y and end with Invalidate,
 * so the Paint handler redraws through ReDraw with the new state. CercaTaglio looks back through
 * earlier records for a cut at a given coordinate.
 */
using System;
using System.Windows.Forms;
using Tao.Platform.Windows;
using Tao.OpenGl;


namespace BeamBoard
{
	/// <summary>
	/// Descrizione di riepilogo per MainPreview.
	/// </summary>
	public partial class MainPreview : System.Windows.Forms.UserControl
	{
		private void ctrOGL_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Initialises GL state and sizes the viewport to the control; _loaded is set only
				// when both calls succeed, so a failure leaves it unchanged and is only logged
				// through ScriveDebug.
				GL_Init();
				GL_Resize(ctrOGL.Width, ctrOGL.Height);
				_loaded = true;
            }
            catch (Exception err)
            {
                BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 1, 0, "ctrOGL_Load-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
		}

		private void ctrOGL_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (_edt != null)
			{
				// Points the shared Funzioni helper at the editor's main form before drawing; this
				// is skipped when no editor is attached.
				Funzioni.frmMain1 = _edt.BeamMainForm1;
			}
				// The context is made current, finished and swapped by hand only where the control
				// is not set to do it automatically, so ReDraw always draws into this control's
				// context.
				if (!ctrOGL.AutoMakeCurrent)
					ctrOGL.MakeCurrent();
				
				ReDraw();

				if (!ctrOGL.AutoFinish)
					Gl.glFinish();
				if (!ctrOGL.AutoSwapBuffers)
					ctrOGL.SwapBuffers();
		}

        private void ctrOGL_MouseLeave(object sender, System.EventArgs e)
        {
            if (_Simulazione==true) return;                       
            // Hides the residue tooltip through Invoke on the control's thread; in simulation the
            // tooltip is left as it is.
            ctrOGL.Invoke(new delTooltipResiduoHide(SetTooltipResiduoHide));
        }

		private void ctrOGL_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{            
			// Skips all work when the pointer has not moved since the last handled event;
			// AG_posPrec is updated only at the end of this method.
			if (e.Location==AG_posPrec) return;

			string sNomeform="";
			// Loads the localised tooltip prefixes: resource 55 goes before a good piece's ID and
			// resource 56 before a residue's size.
			Funzioni.RisorsaStringa(55,_edt.BeamMainForm1.AG_sLingua, out sNomeform);
			string sDescrizione=sNomeform;
			Funzioni.RisorsaStringa(56,_edt.BeamMainForm1.AG_sLingua, out sNomeform);
			string sQuotaPezzo=sNomeform;
			string sTooltipResximp="";
		
			bool Sovrapposizione=false;
			bool esci=false;
            ctrOGL.MakeCurrent();


			double _xnew; double _ynew;
			UnProject(e.X, e.Y, out _xnew, out _ynew);
			// Window Y grows downward while OpenGL's origin is at the bottom left, so Y is flipped
			// first; every hit test below truncates _x and _y to int.
			UnProject(e.X, ctrOGL.Height - e.Y, out _x, out _y);

			// Clears every highlight so that only the piece found in this call stays highlighted.
			foreach (MxRecord mx in _mxExec)
			{
				foreach (Piece r in mx.PieceOk)
				{	
					r.HighLight=false;
				}
				foreach (Piece r in mx.Residue)
				{
					r.HighLight=false;
				}
				mx.HighLight= false;	
			}

			// cerca nei residui
			int x=0;int y=0;
			int nMatrix=0;
			int nRow=0;
			// First pass: remembers the record index x and list position y of the piece under the
			// pointer. No loop breaks, so the last hit wins, and a PieceOk hit overrides a residue
			// hit.
			foreach (MxRecord mx in _mxExec)
			{				
				y=0;
				foreach (Piece r in mx.Residue)
				{
					if (r.VerificaPuntamento((int)_x,(int)_y))
					{
						nMatrix=x;
						nRow=y;
						esci=true;
					}

					y++;
				}

				y=0;
				foreach (Piece r in mx.PieceOk)
				{
					if (r.VerificaPuntamento((int)_x,(int)_y))
					{
						nMatrix=x;
						nRow=y;
						esci=true;
					}
					y++;
				}

				x++;
			}
			x=0;y=0;
			// Second pass acts only on the piece at the remembered record and position, and it
			// stops after that record because esci is set again.
			if (esci)
			{
				esci=false;


				foreach (MxRecord mx in _mxExec)
				{
					y=0;
					foreach (Piece r in mx.Residue)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							if (x==nMatrix && y==nRow)
							{
								esci=true;
								// A residue hit highlights every residue of its record.
								foreach (Piece r1 in mx.Residue)
								{
									r1.HighLight=true;
									Sovrapposizione=true;
								}

                                switch (r._cuttingType)
                                {
                                    case CuttingType.Longitudinale:
                                    case CuttingType.LongitudinaleP:
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        double YBase = Convert.ToDouble(AG_sSpessoreLama);
                                        break;
                                    case CuttingType.Pretaglio:
                                    case CuttingType.Trasversale:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        double XBase = Convert.ToDouble(AG_sSpessoreLama);
                                        break;

                                    default:
                                        break;
                                }


                                // Shows the size of the record's last residue, not necessarily the
                                // one under the pointer, rounded to 3 decimals: XMin 0 and XMax
                                // 1250.12345 give X=1250.123.
                                ctrOGL.Tag = sQuotaPezzo + "X=" + Convert.ToString(Math.Round(mx.Residue[mx.Residue.Count - 1].XMax - (mx.Residue[mx.Residue.Count - 1].XMin), 3)) + " Y=" + Convert.ToString(Math.Round(mx.Residue[mx.Residue.Count - 1].YMax - (mx.Residue[mx.Residue.Count - 1].YMin), 3));
                                sTooltipResximp = ctrOGL.Tag.ToString();
								break;
                            }

							y++;
							continue;
						}									
						r.HighLight=false;
						y++;
					}

					y=0;
					foreach (Piece r in mx.PieceOk)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							if (x==nMatrix && y==nRow)
							{
								esci=true;
								// A good-piece hit highlights the whole record and clears its
								// residue highlights; the text includes the piece ID only when
								// AG_bVisualizzaIdPezzo is set.
								mx.HighLight=esci;
								Sovrapposizione=true;
								foreach (Piece r1 in mx.Residue)
								{
									r1.HighLight=false;
								}
								if (_edt.BeamMainForm1.AG_bVisualizzaIdPezzo)
								{
									ctrOGL.Tag = sDescrizione + r._sID + " X=" + Convert.ToString(Math.Round(r.XMax - (r.XMin), 3)) + " Y=" + Convert.ToString(Math.Round(r.YMax - (r.YMin), 3));
								}
								else
								{
									ctrOGL.Tag = "X=" + Convert.ToString(Math.Round(r.XMax - (r.XMin), 3)) + " Y=" + Convert.ToString(Math.Round(r.YMax - (r.YMin), 3));
								}

                                sTooltipResximp = ctrOGL.Tag.ToString();
								break;
							}

						}
						y++;
					}

					x++;

					if (esci)
					{
						break;
					}

				}
			}
			else
			{
				foreach (MxRecord mx in _mxExec)
				{
					foreach (Piece r in mx.Residue)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
								r.HighLight=true;
								ctrOGL.Tag = sQuotaPezzo + "X=" + Convert.ToString(Math.Round(mx.Residue[mx.Residue.Count-1].XMax - (mx.Residue[mx.Residue.Count-1].XMin),3)) + " Y=" + Convert.ToString(Math.Round(mx.Residue[mx.Residue.Count-1].YMax - (mx.Residue[mx.Residue.Count-1].YMin),3));
								sTooltipResximp = ctrOGL.Tag.ToString();
								Sovrapposizione = true;
							break;
						}	
					}
				}
			}


			// elimina i tooltip su i pezzi buoni/tagli
			if (sTooltipResximp != "" & Sovrapposizione)
			{				
				foreach (MxRecord mx in _mxExec)
				{				
					foreach (Piece r in mx.PieceTagli)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							Sovrapposizione=false;
							break;
						}
					}
					
					foreach (Piece r in mx.PieceRifili)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							Sovrapposizione=false;
							break;
						}
					}
				}
			}
			
			if (sTooltipResximp != "" & Sovrapposizione)	
			{
				ctrOGL.Tag=sTooltipResximp;
                // The tooltip is placed 15 pixels right of and 31 pixels above the pointer.
                ctrOGL.Invoke(new delTooltipResiduo(SetTooltipResiduo), new object[] { ctrOGL.Tag.ToString(), e.X + 15, e.Y - 31 });				
			}
			else
			{
                ctrOGL.Invoke(new delTooltipResiduoHide(SetTooltipResiduoHide));
			}

			AG_posPrec=e.Location;
			// Repaints so the new highlight state is drawn.
			ctrOGL.Invalidate();
		}
		
		private void ctrOGL_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
                // Clicks are ignored during simulation.
                if (_Simulazione==true) return;                       

				bool esci=false;
                ctrOGL.MakeCurrent();

				UnProject(e.X, ctrOGL.Height - e.Y, out _x, out _y);
			
			    // chiudi tooltip
                ctrOGL.Invoke(new delTooltipResiduoHide(SetTooltipResiduoHide));


				// cerca nei pezzi residui
			int x=0;
			int y=0;
			int nMatrix=0;
			int nRow=0;
			// Uses the same two-pass lookup as mouse move. The first pass sets AG_Residuo
			// provisionally, and a residue hit breaks only its own list loop, so a later PieceOk
			// hit still takes over.
			foreach (MxRecord mx in _mxExec)
			{				
				y=0;
				foreach (Piece r in mx.Residue)
				{
					if (r.VerificaPuntamento((int)_x,(int)_y))
					{
						nMatrix=x;
						nRow=y;
						AG_Residuo=true;
						esci=true;
						break;
					}

					y++;
				}

				y=0;
				foreach (Piece r in mx.PieceOk)
				{
					if (r.VerificaPuntamento((int)_x,(int)_y))
					{
						nMatrix=x;
						nRow=y;
						AG_Residuo=false;
						esci=true;
					}
					y++;
				}
				
				x++;
			}
			x=0;y=0;
			if (esci)
			{
				esci=false;

				foreach (MxRecord mx in _mxExec)
				{
					y=0;
					foreach (Piece r in mx.Residue)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							if (x==nMatrix && y==nRow)
							{
								esci=true;
								// Stores the record's cut row index and whether the hit was a
								// residue.
								AG_nIndiceTagli=mx.AG_nIndiceTagli;
								AG_Residuo=true;
								break;
							}

						}										
						y++;
					}

					y=0;
					foreach (Piece r in mx.PieceOk)
					{
						if (r.VerificaPuntamento((int)_x,(int)_y))
						{
							if (x==nMatrix && y==nRow)
							{
								esci=true;
								AG_nIndiceTagli=mx.AG_nIndiceTagli;
								AG_Residuo=false;
							}
						}										
						y++;
					}

					x++;

					if (esci)
					{

						break;
					}

				}
			}
			else
			{
				foreach (MxRecord mx in _mxExec)
				{				
                    foreach (Piece r in mx.Residue)
                    {
                        if (r.VerificaPuntamento((int)_x, (int)_y))
                        {
                            // This path sets the index to the second-to-last row of the cuts grid,
                            // or to 0 when it has fewer than two rows; for example, 5 rows give 3.
                            if (_edt.grdTagli.Rows.Count >= 2)
                            {
                                AG_nIndiceTagli = _edt.grdTagli.Rows.Count - 2;
                            }
                            else
                            {
                                AG_nIndiceTagli = 0;
                            }

                            AG_Residuo = false;
                            break;
                        }
                    }


				}
			}
            
			ctrOGL.Invalidate();
		}
		


/// <summary>
/// Looks back from record nRiga-1 to the nearest record whose CutType is ctTaglio or ctTaglio2. It
/// reports whether any good piece there sits at dQuota within 0.001, using YMin for longitudinal
/// and Z cuts and XMax for pre-cut, transversal and W cuts. An nRiga of 0 or less returns false,
/// and nRiga must not exceed _mxExec.Count.
/// </summary>
private bool CercaTaglio(int nRiga,CuttingType ctTaglio,CuttingType ctTaglio2, double dQuota)
{
    for(int x = nRiga-1;x>=0;x--)
    {
        MxRecord mx=_mxExec[x];
        if (mx.CutType == ctTaglio || (mx.CutType == ctTaglio2))
        {
            foreach (Piece piece in mx.PieceOk)
            {
                if (mx.CutType == CuttingType.Longitudinale || mx.CutType == CuttingType.LongitudinaleP || mx.CutType == CuttingType.Zeta || mx.CutType == CuttingType.ZetaP)
                {
							
                    if (Funzioni.Uguale(dQuota,piece.YMin,0.001))
                        return true;

                }
                else if (mx.CutType == CuttingType.Pretaglio || mx.CutType == CuttingType.Trasversale || mx.CutType == CuttingType.TrasversaleSB || mx.CutType == CuttingType.TrasversaleP || mx.CutType == CuttingType.W || mx.CutType == CuttingType.WP)
                {
                    if (Funzioni.Uguale(dQuota,piece.XMax,0.001))
                        return true;
                }

            }
						
            // Stops after the first record of a matching type, even when none of its pieces
            // matched.
            break;
        }
    }

    return false;
}

	}
}
