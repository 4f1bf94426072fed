/*
 * Checks how the records of one sID in prev._mxExec sit against their neighbours, and reloads the
 * panel editor and its preview. The checks walk the record list forwards or backwards, find the
 * records whose sID matches, and compare the CutType of the record just after or just before them.
 * They use two chains: Pretaglio, LongitudinaleP, TrasversaleP, ZetaP, WP, and Longitudinale,
 * Trasversale or TrasversaleSB, Zeta, W. The reset methods fill the text boxes from BeamMainForm1,
 * parse width, length and thickness, and send trims and frame dimensions to prev. SettaTagliRip
 * does the same from the text boxes, and in repeat mode it can refuse when the cut grid holds
 * filled rows.
 */
namespace BeamBoard
{
	using System;
	using System.Windows.Forms;

	using DevComponents.DotNetBar;

	using RalneVo.CncInizialization.v2;
	using RalneVo.ProgList.v2;
	using RalneVo.DigitalSynoptic.v2;

	/// <summary>
	/// Summary description for Editor.
	/// </summary>
	public partial class Editor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Returns true when the first record after the run of matching records has the next type
		/// in the chain. Example: records A(Pretaglio), B(LongitudinaleP) with sID "A": A sets
		/// precCT to Pretaglio, then B is LongitudinaleP, so the result is true. The result is
		/// false when the sID is absent, when the match is the last record, or after a logged
		/// exception.
		/// </summary>
		private bool VerificaTaglioSucc(ref MainPreview prev, string sID)
		{
			try
			{
				CuttingType precCT = CuttingType.Pretaglio;
				bool bPrec = false;
                using ( System.Collections.Generic.List<MxRecord>.Enumerator mxEnum = prev._mxExec.GetEnumerator())
				{
                    while (mxEnum.MoveNext())
					{
                        MxRecord mx = mxEnum.Current;

						// Consecutive records with the same sID each overwrite precCT, so the last
						// record of a run decides which successor is expected.
						if (mx.sID == sID)
						{
							precCT = mx.CutType;
							bPrec = true;
						}
						else if (bPrec)
						{
							switch (precCT)
							{
								case CuttingType.Pretaglio:
									if (mx.CutType == CuttingType.LongitudinaleP)
									{
										return true;
									}
									break;
								case CuttingType.LongitudinaleP:
									if (mx.CutType == CuttingType.TrasversaleP)
									{
										return true;
									}
									break;
								case CuttingType.TrasversaleP:
									if (mx.CutType == CuttingType.ZetaP)
									{
										return true;
									}
									break;
								case CuttingType.ZetaP:
									if (mx.CutType == CuttingType.WP)
									{
										return true;
									}
									break;
								case CuttingType.Longitudinale:
									if (mx.CutType == CuttingType.Trasversale || mx.CutType == CuttingType.TrasversaleSB)
									{
										return true;
									}
									break;
								case CuttingType.TrasversaleSB:
								case CuttingType.Trasversale:
									if (mx.CutType == CuttingType.Zeta)
									{
										return true;
									}
									break;
								case CuttingType.Zeta:
									if (mx.CutType == CuttingType.W)
									{
										return true;
									}
									break;
								default:
									break;
							}
							// Only the first non-matching record after a match is judged; a wrong
							// type stops the scan here and the method returns false.
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				// Exceptions are written through ScriveDebug with the method name, message and
				// stack trace, and the method then falls through to false.
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaTaglioSucc-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}

			return false;
		}

		/// <summary>
		/// Backward counterpart of VerificaTaglioSucc: returns true when the record just before the
		/// matching run has the preceding chain type, and both Longitudinale and LongitudinaleP
		/// accept Pretaglio before them. Example: records P(Pretaglio), L(Longitudinale) with sID
		/// "L": P becomes recPrec, L sets precCT, the loop ends with no later record, and the check
		/// after the loop finds Pretaglio, so the result is true.
		/// </summary>
		private bool VerificaTaglioPrec(ref MainPreview prev, string sID)
		{
			try
			{
				CuttingType precCT = CuttingType.Pretaglio;
				bool bPrec = false;

				// Holds the last non-matching record before the first match; it is assigned only
				// while bPrec is false, because the bPrec branch always returns or breaks.
				MxRecord recPrec = null;

				using (System.Collections.Generic.List<MxRecord>.Enumerator mxEnum = prev._mxExec.GetEnumerator())
				{
                    while (mxEnum.MoveNext())
					{
                        MxRecord mx = mxEnum.Current;

                        if (mx.sID == sID)
						{
							precCT = mx.CutType;
							bPrec = true;
						}
						else
						{
							if (bPrec)
							{
								// A match at the head of the list has no predecessor, so the scan
								// stops and the method returns false.
								if (recPrec == null)
									break;

								switch (precCT)
								{
									case CuttingType.LongitudinaleP:
										if (recPrec.CutType == CuttingType.Pretaglio)
										{
											return true;
										}
										break;
									case CuttingType.TrasversaleP:
										if (recPrec.CutType == CuttingType.LongitudinaleP)
										{
											return true;
										}
										break;
									case CuttingType.ZetaP:
										if (recPrec.CutType == CuttingType.TrasversaleP)
										{
											return true;
										}
										break;
									case CuttingType.Longitudinale:
										if (recPrec.CutType == CuttingType.Pretaglio)
										{
											return true;
										}
										break;
									case CuttingType.TrasversaleSB:
									case CuttingType.Trasversale:
										if (recPrec.CutType == CuttingType.Longitudinale)
										{
											return true;
										}
										break;
									case CuttingType.Zeta:
										if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
										{
											return true;
										}
										break;
									default:
										break;
								}
								// The test runs once, at the first non-matching record after a
								// match; if it fails, the scan ends.
								break;
							}
							recPrec = mx;
						}
					}
				}

				// The same test covers a matching run at the end of the list, where the loop
				// finished without reaching a later record.
				if (bPrec && recPrec != null)
				{
					switch (precCT)
					{
						case CuttingType.LongitudinaleP:
							if (recPrec.CutType == CuttingType.Pretaglio)
							{
								return true;
							}
							break;
						case CuttingType.TrasversaleP:
							if (recPrec.CutType == CuttingType.LongitudinaleP)
							{
								return true;
							}
							break;
						case CuttingType.ZetaP:
							if (recPrec.CutType == CuttingType.TrasversaleP)
							{
								return true;
							}
							break;
						case CuttingType.Longitudinale:
							if (recPrec.CutType == CuttingType.Pretaglio)
							{
								return true;
							}
							break;
						case CuttingType.TrasversaleSB:
						case CuttingType.Trasversale:
							if (recPrec.CutType == CuttingType.Longitudinale)
							{
								return true;
							}
							break;
						case CuttingType.Zeta:
							if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
							{
								return true;
							}
							break;
						default:
							break;
					}
				}
			}
			catch(Exception e)
			{
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaTaglioPrec-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}

			return false;
		}

		/// <summary>
		/// Scans from the end of the list. Starting at the last record with this sID and going
		/// backwards, it returns in recOk the first record whose CutType is Pretaglio, whatever
		/// that record's sID. Example: [X Pretaglio, A Zeta, A Zeta] with sID "A": both A records
		/// set bFound, then X at index 0 is returned. Records after the last match are ignored, and
		/// when nothing is found recOk is left untouched.
		/// </summary>
		public bool CercaPretaglio(ref MainPreview prev, string sID, ref MxRecord recOk)
		{
			try
			{
				bool bFound = false;
				for (int i = prev._mxExec.Count - 1; i >= 0; i--)
				{
					MxRecord mx = prev._mxExec[i];

					if (mx.sID == sID)
					{
						CuttingType gtmp = mx.CutType;

						if (mx.CutType == CuttingType.Pretaglio)
						{
							recOk = mx;
							return true;
						}

						bFound = true;
					}
					else if (bFound)
					{
						if (mx.CutType == CuttingType.Pretaglio)
						{
							recOk = mx;
							return true;
						}
					}
				}
			}
			catch(Exception e)
			{
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaPretaglio-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}

			return false;
		}

		/// <summary>
		/// Picks a record for the given sID and CutType, returns it in recOk, and sets bRifilo when
		/// the pick is a neighbouring chain type rather than the same type. It tries three passes
		/// in order and returns at the first hit. bRifilo is only ever set to true here, so the
		/// caller's own value stays in place when the method does not set it.
		/// </summary>
		public bool VerificaTaglioPrec5(ref MainPreview prev, string sID, CuttingType CutType, ref MxRecord recOk, ref bool bRifilo)
		{
			try
			{
				CuttingType precCT = CuttingType.Pretaglio;
				bool bPrec = false;

				MxRecord recPrec = null;

				bPrec = false;
				// First pass: returns the first record with this sID whose CutType equals the
				// requested one. Each case compares a type with itself, so every listed type
				// succeeds, and only Pretaglio or unlisted types fall through to the next pass.
				foreach (MxRecord mx in prev._mxExec)
				{
					if (mx.sID == sID)
					{
						precCT = mx.CutType;
						if (CutType == precCT)
						{
							switch (precCT)
							{
								case CuttingType.LongitudinaleP:
									if (mx.CutType == CuttingType.LongitudinaleP)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.TrasversaleP:
									if (mx.CutType == CuttingType.TrasversaleP)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.ZetaP:
									if (mx.CutType == CuttingType.ZetaP)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.WP:
									if (mx.CutType == CuttingType.WP)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.Longitudinale:
									if (mx.CutType == CuttingType.Longitudinale)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.TrasversaleSB:
								case CuttingType.Trasversale:
									if (mx.CutType == CuttingType.Trasversale || mx.CutType == CuttingType.TrasversaleSB)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.Zeta:
									if (mx.CutType == CuttingType.Zeta)
									{
										recOk = mx;
										return true;
									}
									break;
								case CuttingType.W:
									if (mx.CutType == CuttingType.W)
									{
										recOk = mx;
										return true;
									}
									break;
								default:
									break;
							}
						}
						bPrec = true;
					}
				}

				// Second pass, going backwards. Once a record with the sID is met, every earlier
				// record with another sID is tested against the requested CutType, not against
				// precCT, and a miss does not stop the scan. Example: for CutType ZetaP, an
				// earlier LongitudinaleP or ZetaP record is returned with bRifilo true. Same-type
				// hits for LongitudinaleP, TrasversaleP, Longitudinale and Trasversale leave
				// bRifilo unchanged.
				bPrec = false;
				for (int i = prev._mxExec.Count - 1; i >= 0; i--)
				{
					MxRecord mx = prev._mxExec[i];

					if (mx.sID == sID)
					{
						precCT = mx.CutType;
						bPrec = true;
						// Records with the sID are never candidates in this pass; they only start
						// the search.
						continue;
					}

					if (bPrec)
					{
						switch (CutType)
						{
							case CuttingType.LongitudinaleP:
								if (mx.CutType == CuttingType.LongitudinaleP)
								{
									recOk = mx;
									return true;
								}
								break;
							case CuttingType.TrasversaleP:
								if (mx.CutType == CuttingType.TrasversaleP)
								{
									recOk = mx;
									return true;
								}
								break;
							case CuttingType.ZetaP:
								if (mx.CutType == CuttingType.LongitudinaleP || mx.CutType == CuttingType.ZetaP)
								{
									recOk = mx;
									bRifilo = true;
									return true;
								}
								break;
							case CuttingType.WP:
								if (mx.CutType == CuttingType.TrasversaleP || mx.CutType == CuttingType.WP)
								{
									recOk = mx;
									bRifilo = true;
									return true;
								}
								break;
							case CuttingType.Longitudinale:
								if (mx.CutType == CuttingType.Longitudinale)
								{
									recOk = mx;
									return true;
								}
								break;
							case CuttingType.TrasversaleSB:
							case CuttingType.Trasversale:
								if (mx.CutType == CuttingType.Trasversale || mx.CutType == CuttingType.TrasversaleSB)
								{
									recOk = mx;
									return true;
								}
								break;
							case CuttingType.Zeta:
								if (mx.CutType == CuttingType.Longitudinale || mx.CutType == CuttingType.Zeta)
								{
									recOk = mx;
									bRifilo = true;
									return true;
								}
								break;
							case CuttingType.W:
								if (mx.CutType == CuttingType.Trasversale || mx.CutType == CuttingType.TrasversaleSB || mx.CutType == CuttingType.W)
								{
									recOk = mx;
									bRifilo = true;
									return true;
								}
								break;
							default:
								break;
						}
					}
				}

				// Third pass: works like VerificaTaglioPrec but uses the matched record's own
				// type, precCT. The last record with another sID before the matching run must be
				// either the preceding chain type, which sets bRifilo, or the same type, which
				// does not. Example: precCT TrasversaleP with recPrec LongitudinaleP gives true
				// with bRifilo set; with recPrec TrasversaleP it gives true with bRifilo
				// unchanged.
				bPrec = false;
				foreach (MxRecord mx in prev._mxExec)
				{
					if (mx.sID == sID)
					{
						precCT = mx.CutType;
						bPrec = true;
					}
					else
					{
						if (bPrec)
						{
							if (recPrec == null)
								break;

							switch (precCT)
							{
								case CuttingType.LongitudinaleP:
									if (recPrec.CutType == CuttingType.Pretaglio || recPrec.CutType == CuttingType.LongitudinaleP)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.Pretaglio)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.TrasversaleP:
									if (recPrec.CutType == CuttingType.LongitudinaleP || recPrec.CutType == CuttingType.TrasversaleP)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.LongitudinaleP)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.ZetaP:
									if (recPrec.CutType == CuttingType.TrasversaleP || recPrec.CutType == CuttingType.ZetaP)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.TrasversaleP)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.Longitudinale:
									if (recPrec.CutType == CuttingType.Pretaglio || recPrec.CutType == CuttingType.Longitudinale)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.Pretaglio)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.TrasversaleSB:
								case CuttingType.Trasversale:
									if (recPrec.CutType == CuttingType.Longitudinale || recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.Longitudinale)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.Zeta:
									if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB || recPrec.CutType == CuttingType.Zeta)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
											bRifilo = true;

										return true;
									}
									break;
								case CuttingType.W:
									if (recPrec.CutType == CuttingType.Zeta || recPrec.CutType == CuttingType.W)
									{
										recOk = recPrec;
										if (recPrec.CutType == CuttingType.Zeta)
											bRifilo = true;

										return true;
									}
									break;
								default:
									break;
							}
							// Only the first non-matching record after a match triggers this test,
							// and a miss ends the pass.
							break;
						}
						recPrec = mx;
					}
				}

				// The same test covers a matching run that ends the list.
				if (bPrec && recPrec != null)
				{
					switch (precCT)
					{
						case CuttingType.LongitudinaleP:
							if (recPrec.CutType == CuttingType.Pretaglio || recPrec.CutType == CuttingType.LongitudinaleP)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.Pretaglio)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.TrasversaleP:
							if (recPrec.CutType == CuttingType.LongitudinaleP || recPrec.CutType == CuttingType.TrasversaleP)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.LongitudinaleP)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.ZetaP:
							if (recPrec.CutType == CuttingType.TrasversaleP || recPrec.CutType == CuttingType.ZetaP)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.TrasversaleP)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.Longitudinale:
							if (recPrec.CutType == CuttingType.Pretaglio || recPrec.CutType == CuttingType.Longitudinale)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.Pretaglio)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.TrasversaleSB:
						case CuttingType.Trasversale:
							if (recPrec.CutType == CuttingType.Longitudinale || recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.Longitudinale)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.Zeta:
							if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB || recPrec.CutType == CuttingType.Zeta)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.Trasversale || recPrec.CutType == CuttingType.TrasversaleSB)
									bRifilo = true;

								return true;
							}
							break;
						case CuttingType.W:
							if (recPrec.CutType == CuttingType.Zeta || recPrec.CutType == CuttingType.W)
							{
								recOk = recPrec;
								if (recPrec.CutType == CuttingType.Zeta)
									bRifilo = true;

								return true;
							}
							break;
						default:
							break;
					}
				}
			}
			catch(Exception e)
			{
				// The exception is logged and the method then falls through to false.
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaTaglioPrec-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}

			return false;
		}

		/// <summary>
		/// Returns true when no record with another sID follows any record with the given sID, that
		/// is when the sID's records end the list. An absent sID and a logged exception also give
		/// true. Example: with [A, B], sID "B" gives true and sID "A" gives false.
		/// </summary>
		private bool VerificaTaglioFinale(ref MainPreview prev, string sID)
		{
			try
			{
				bool bPrec = false;
				foreach (MxRecord mx in prev._mxExec)
				{
					if (mx.sID == sID)
					{
						CuttingType dummy = mx.CutType;
						bPrec = true;
					}
					else if (bPrec)
					{
						return false;
					}
				}
			}
			catch(Exception e)
			{
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaTaglioFinale-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}

			return true;
		}

		/// <summary>
		/// Fills the panel fields from BeamMainForm1 and stores them as the previous values. When
		/// width and length parse to positive numbers, it sends trims and frame dimensions to prev
		/// through SetFrameDimensions5. AG_bLettura is true for the whole reset. Without
		/// BeamMainForm1, only the current text boxes are parsed and nothing is sent.
		/// </summary>
		public void ResetPannello()
		{
			this.AG_bLettura = true;

			if (this.BeamMainForm1 != null)
			{
				this.txtLarg.Text = this.BeamMainForm1.AG_sLarghezzaPannello;
				this.txtLung.Text = this.BeamMainForm1.AG_sLunghezzaPannello;
				this.txtSpes.Text = this.BeamMainForm1.AG_sSpessorePannello;

				// With AG_sTagliRipetuti equal to "2", width and length come from the maximum
				// panel sizes and overwrite the values set just above; thickness keeps the normal
				// value.
				if (BeamMainForm1.AG_sTagliRipetuti == "2")
				{
					txtLarg.Text = this.BeamMainForm1.AG_sLarghezzaMaxPannello;
					txtLung.Text = this.BeamMainForm1.AG_sLunghezzaMaxPannello;
				}

				// Only "0" and "1" change the check box; any other value leaves its current state.
				if (this.BeamMainForm1.AG_sInvCarico == "0")
				{
					this.chkInvCarico.Checked = false;
				}
				else if (this.BeamMainForm1.AG_sInvCarico == "1")
				{
					this.chkInvCarico.Checked = true;
				}

				if (this.BeamMainForm1.AG_sSovrapEscl == "0")
				{
					this.chkSovrapEscl.Checked = false;
				}
				else if (this.BeamMainForm1.AG_sSovrapEscl == "1")
				{
					this.chkSovrapEscl.Checked = true;
				}

				// In mode "2", chkRifiloCoda and AG_sRifiloCodaInit keep whatever they held
				// before.
				if (BeamMainForm1.AG_sTagliRipetuti != "2")
				{
					if (this.BeamMainForm1.AG_sRifiloCoda == "0")
					{
						this.AG_sRifiloCodaInit = "0";
						this.chkRifiloCoda.Checked = false;
					}
					else if (this.BeamMainForm1.AG_sRifiloCoda == "1")
					{
						this.AG_sRifiloCodaInit = "1";
						this.chkRifiloCoda.Checked = true;
					}
				}

				this.txtNumPann.Text = this.BeamMainForm1.AG_sNumPann;
				this.txtVelTaglio.Text = this.BeamMainForm1.AG_sVelTaglio;

				this.txtRifiloPretaglio.Text = this.BeamMainForm1.AG_sRifiloPretaglio;
				this.txtRifiloLong.Text = this.BeamMainForm1.AG_sRifiloLongitudinale;
				this.txtRifiloTrasversale.Text = this.BeamMainForm1.AG_sRifiloTrasversale;
				this.txtRifiloZeta.Text = this.BeamMainForm1.AG_sRifiloZeta;

				// The snapshot is taken after every text box above has been set, so the *Prec
				// fields hold exactly the values just loaded.
				this.AG_sLargPrec = this.txtLarg.Text;
				this.AG_sLungPrec = this.txtLung.Text;
				this.AG_sSpesPrec = this.txtSpes.Text;
				this.AG_sNumPannPrec = this.txtNumPann.Text;
				this.AG_sVelTaglioPrec = this.txtVelTaglio.Text;
				this.AG_sRifiloPretaglioPrec = this.txtRifiloPretaglio.Text;
				this.AG_sRifiloLongPrec = this.txtRifiloLong.Text;
				this.AG_sRifiloTrasversalePrec = this.txtRifiloTrasversale.Text;
				this.AG_sRifiloZetaPrec = this.txtRifiloZeta.Text;
			}

			double largh = 0;
			double lung = 0;
			double spes = 0;
			if (double.TryParse(this.txtLarg.Text, out largh))
			{
				largh = System.Convert.ToDouble(this.txtLarg.Text);
			}

			if (double.TryParse(this.txtLung.Text, out lung))
			{
				lung = System.Convert.ToDouble(this.txtLung.Text);
			}

			if (double.TryParse(this.txtSpes.Text, out spes))
			{
				spes = System.Convert.ToDouble(this.txtSpes.Text);
			}

			if (this.BeamMainForm1 != null)
			{
				// Example: a width of 250 with AG_sDistanzaMinimaPinze "300" makes
				// sotto_min_dist_pinze true, so interrato is true even when btnTagli is checked. A
				// width of 1200 gives interrato true only when btnTagli is unchecked.
				if (largh > 0 && lung > 0)
				{
					bool sotto_min_dist_pinze = false;
					if (largh < Convert.ToDouble(this.BeamMainForm1.AG_sDistanzaMinimaPinze))
					{
						sotto_min_dist_pinze = true;
					}
					bool interrato = false;

					if(!this.BeamMainForm1.btnTagli.Checked || sotto_min_dist_pinze)
					{
						interrato = true;
					}

					// The trims passed here come from BeamMainForm1, not from the text boxes just
					// filled, and they are set before the frame dimensions.
					this.prev.SetRifiliLama(this.BeamMainForm1.AG_sRifiloPretaglio, this.BeamMainForm1.AG_sRifiloLongitudinale, this.BeamMainForm1.AG_sRifiloTrasversale, this.BeamMainForm1.AG_sRifiloZeta, this.BeamMainForm1.AG_sSpessoreLama
						, this.BeamMainForm1.AG_sSolcoLarghezza, this.BeamMainForm1.AG_sSolcoProf, this.BeamMainForm1.AG_sSolcoCorrez, this.BeamMainForm1.AG_sFinestraCorrez);
					this.prev.SetFrameDimensions5(largh, lung, spes, interrato, this.BeamMainForm1.pinze);
				}
			}

			this.AG_bLettura = false;
		}

		/// <summary>
		/// Empties the cut grid and clears AG_aPezzi and mx; each step is skipped when its target
		/// is null.
		/// </summary>
		public void ResetPannelloTagli()
		{
			if (this.grdTagli != null)
			{
				this.grdTagli.EndEdit();
				this.grdTagli.Rows.Clear();
				// Mono keeps the row for new entries, with its grooves, windows and labels, through Clear
				foreach (DataGridViewRow row in this.grdTagli.Rows)
					foreach (DataGridViewCell cell in row.Cells)
						cell.Tag = null;
			}

			if (this.AG_aPezzi != null)
			{
				this.AG_aPezzi.Clear();
			}

			if (this.mx != null)
			{
				this.mx.Clear();
			}
		}

        /// <summary>
        /// In repeat mode, first refuses with an error box and false if the grid holds a filled row
        /// whose first cell is not the resource-31 text. Otherwise it reloads machine parameters
        /// and, when width and length parse positive, sends the text-box trims and the frame to
        /// prev through SetFrameDimensions. Any exception is shown in a message box, and true is
        /// returned in every path except the refusal.
        /// </summary>
        public bool SettaTagliRip()
		{
			string sStr = "";
			// Resource texts 31 and 40 are read in the form's language before the try, so a
			// failure here is not caught by this method.
			this.Funzioni.RisorsaStringa(31, this.BeamMainForm1.AG_sLingua, out sStr);
			string sNoScarto = sStr;

			this.Funzioni.RisorsaStringa(40, this.BeamMainForm1.AG_sLingua, out sStr);
			string sMsgRowErr = sStr;

			try
			{
				double largh = 0;
				double lung = 0;
				double spes = 0;
				if (double.TryParse(this.txtLarg.Text, out largh))
				{
					largh = System.Convert.ToDouble(this.txtLarg.Text);
				}

				if (double.TryParse(this.txtLung.Text, out lung))
				{
					lung = System.Convert.ToDouble(this.txtLung.Text);
				}

				if (double.TryParse(this.txtSpes.Text, out spes))
				{
					spes = System.Convert.ToDouble(this.txtSpes.Text);
				}

				bool bRipetirePrima = false;

				// Repeat mode follows btnTagliRip when AG_sSplitInPresa is "EDITOR" and
				// AG_bTagliRipLister when it is "LISTER"; any other value means no repeat.
				if (this.BeamMainForm1.AG_sSplitInPresa == "EDITOR")
				{
					if (this.BeamMainForm1.btnTagliRip.Checked)
					{
						bRipetirePrima = true;
					}
				}
				else if (this.BeamMainForm1.AG_sSplitInPresa == "LISTER")
				{
					if (this.BeamMainForm1.AG_bTagliRipLister)
					{
						bRipetirePrima = true;
					}
				}

				if (bRipetirePrima)
				{
					if (largh > 0 && lung > 0)
					{
						this.BeamMainForm1.CaricaParametriMacchina();

						bool sotto_min_dist_pinze = false;
						if (largh < Convert.ToDouble(this.BeamMainForm1.AG_sDistanzaMinimaPinze))
						{
							sotto_min_dist_pinze = true;
						}

						// Unlike ResetPannello, btnTagli is not consulted here: interrato depends
						// only on AG_sDistanzaMinimaPinze.
						bool interrato = false;

						if (sotto_min_dist_pinze)
						{
							interrato = true;
						}


						bool bTrovato = false;
						// Rows.Count - 1 leaves out the grid's last row. A row blocks only when
						// cells 0, 1 and 2 all hold values and cell 0 differs from sNoScarto. For
						// example, a row whose first cell equals sNoScarto, or one with an empty
						// second cell, is ignored.
						for (int i = 0; i < (this.grdTagli.Rows.Count - 1); i++)
						{
							if (this.grdTagli.Rows[i].Cells[0].Value != null && this.grdTagli.Rows[i].Cells[1].Value != null && this.grdTagli.Rows[i].Cells[2].Value != null)
							{
								if (this.grdTagli.Rows[i].Cells[0].Value.ToString() != sNoScarto)
								{
									bTrovato = true;
								}
							}
						}

						if (bTrovato)
						{
							// Returns before prev is touched, so the preview keeps its previous
							// trims and frame.
							MessageBox.Show(sMsgRowErr, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						
						this.prev.SetRifiliLama(this.txtRifiloPretaglio.Text, this.txtRifiloLong.Text, this.txtRifiloTrasversale.Text, this.txtRifiloZeta.Text, this.BeamMainForm1.AG_sSpessoreLama
							, this.BeamMainForm1.AG_sSolcoLarghezza, this.BeamMainForm1.AG_sSolcoProf, this.BeamMainForm1.AG_sSolcoCorrez, this.BeamMainForm1.AG_sFinestraCorrez);
                        this.prev.SetFrameDimensions(largh, lung, spes, interrato, this.BeamMainForm1.pinze);
					}
				}
				else
				{
					if (largh > 0 && lung > 0)
					{
						this.BeamMainForm1.CaricaParametriMacchina();
						bool sotto_min_dist_pinze = false;
						if (largh < Convert.ToDouble(this.BeamMainForm1.AG_sDistanzaMinimaPinze))
						{
							sotto_min_dist_pinze = true;
						}
						bool interrato = false;

						if (sotto_min_dist_pinze)
						{
							interrato = true;
						}

						this.prev.SetRifiliLama(this.txtRifiloPretaglio.Text, this.txtRifiloLong.Text, this.txtRifiloTrasversale.Text, this.txtRifiloZeta.Text, this.BeamMainForm1.AG_sSpessoreLama
							, this.BeamMainForm1.AG_sSolcoLarghezza, this.BeamMainForm1.AG_sSolcoProf, this.BeamMainForm1.AG_sSolcoCorrez, this.BeamMainForm1.AG_sFinestraCorrez);
                        this.prev.SetFrameDimensions(largh, lung, spes, interrato, this.BeamMainForm1.pinze);
					}
				}
			}
			catch (Exception er)
			{
				// The message is shown, and the method still returns true below.
				MessageBox.Show(this, er.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return true;
		}


		/// <summary>
		/// Moves the current cell to column 1 of row nRiga. An nRiga outside the rows makes the
		/// Rows indexer throw, and nothing here catches it.
		/// </summary>
		public void SettaCombo(int nRiga)
		{
			this.grdTagli.CurrentCell = this.grdTagli.Rows[nRiga].Cells[1];
		}

	

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Show(-1, false);
			this.ShowIDPezzi();
		}
	}
}
