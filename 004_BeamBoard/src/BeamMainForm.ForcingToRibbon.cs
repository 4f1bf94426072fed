/*
 * Copies the focused forcing button of the forcing panel onto up to six ribbon bars when
 * buttonItem27 is clicked. The handler lists the icon folder's PNG files once, finds the focused
 * control and looks up its stForzatura record by control name. It then runs one fixed sequence for
 * each page from 1 to 6. CercaForzatura fills the shared btnForcing field, and a switch on the
 * record's button name picks the icon. An stRibbonForzatura record chooses between adding the item
 * to the bar and adding it to a sized container, and EventiForzature wires it. Afterwards two
 * command buttons swap their enabled state and all bars recompute their layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;


using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

using Tao.OpenGl;
using Infragistics.Win;
using DevComponents.DotNetBar;
using RalneVo.SelveZo;
using BeamBoard.Properties;
using GroupBox=System.Windows.Forms.GroupBox;
using Panel=System.Windows.Forms.Panel;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
					/// <summary>
					/// Click handler with no return value. Its visible results are the new items on
					/// rbForcing1 to rbForcing6 or in gcForcing1 to gcForcing6, the bars forced
					/// visible at width 1000, and the swapped Enabled flags of buttonItem27 and
					/// buttonItem21. At most one panel control is handled per click, because the
					/// scan breaks right after the first focused control it processes.
					/// </summary>
					private void buttonItem27_Click(object sender, EventArgs e)
			{
				// Everything, including the password check and the file-system reads, runs inside
				// this try. An exception from any step is reported by the single catch at the end,
				// such as a missing synoptic page, a bad cast from one of the ArrayLists or a
				// failed bitmap load. Items already added to earlier pages stay in place when a
				// later page throws. buttonItem27 also stays enabled in that case, because it is
				// disabled only after all six pages.
				try
				{
					// Verifica se esiste la connessione con la macchina
					if (_pswManager.CurrentPasswordLevel == 0)
					{
						// Level 0 always ends the handler, but the warning appears only when
						// TestIpc returns true. When TestIpc returns false, the click ends
						// silently with no message and no change to the ribbon.
						if (TestIpc())
						{
							// The language table comes from the first entry of
							// _devicesAndMsg.synoptics. That collection must hold at least one
							// element and the element must be a SynopticPage. Otherwise the index
							// or the cast throws, and the catch shows that exception's message
							// instead of the localized warning.
							SynopticPage synPage=(SynopticPage)_devicesAndMsg.synoptics[0];
							// Text and caption are looked up by message number in the synoptic
							// language table: 6003 for the body and 0 for the title. The box is
							// informational only, with a single OK button and the exclamation
							// icon, so the user's answer changes nothing.
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);  
						}
						// Returning here, before any bar is touched, keeps level 0 from changing
						// the ribbon in any way. The RecalcLayout calls at the end are skipped as
						// well.
						return;
					}

					//RIBBON - Aggiorna la gestione delle forzature
					string sdirIcone = AG_sDirIcone; // Directory Icone
					// AggiungeSep receives the folder by ref and may rewrite it, and every icon
					// path uses the local copy in sdirIcone, not AG_sDirIcone. Those paths are
					// built by plain concatenation, sdirIcone + fil.Name, so the string must
					// already end with a directory separator. Without one, a folder Icone and a
					// file AB.png would be joined as IconeAB.png and the load would fail.
					Funzioni.AggiungeSep(ref sdirIcone);

					// Legge le icone della directory
					FileInfo[] aEntries = null;
					// When the folder is missing, aEntries stays null. Every icon lookup below
					// checks for that and then uses either a built-in resource or no image. A
					// missing folder therefore never stops buttons from being added; it only
					// changes their icons.
					if (Directory.Exists(sdirIcone))
					{
						// The folder can vanish between the Exists check and GetFiles. GetFiles
						// then throws, and the catch reports the error before any bar has been
						// changed.
						DirectoryInfo Folder = new DirectoryInfo(sdirIcone);
						// The folder is listed once per click, and all six pages search the same
						// array. GetFiles returns bare file names with no guaranteed order, which
						// matters because the icon loops keep the last match. With a three-letter
						// extension in the pattern, files whose extension only begins with png are
						// returned as well.
						aEntries = Folder.GetFiles("*.png");
					}
					// Scans the forcing panel's direct child controls for the one that holds the
					// input focus, which is the forcing to copy. If no child is focused, the loop
					// ends without adding anything. buttonItem27 then stays enabled, and only the
					// layouts are recomputed.
					for (int ii = 0; ii < _Forzature.panel.Controls.Count; ii++)
					{
						// Focused is true only for the control that itself has input focus, not
						// for a container holding it. A nested panel around the focused button
						// therefore does not match here. The first match is processed, and the
						// break at the end of this block stops the scan.
						if (_Forzature.panel.Controls[ii].Focused) 
						{
							// ForzLetta starts as a newly created record, so an empty
							// AG_aForzature still leaves a value to read. In that case the type
							// check, icon name and bitmap prefix below come from whatever a new
							// stForzatura holds.
							stForzatura ForzLetta = new stForzatura();

							// Legge struttura
							for (int i = 0; i < AG_aForzature.Count; i++)
							{
								// Each element of the ArrayList is cast back to stForzatura. An
								// element of any other type throws InvalidCastException and ends
								// the whole handler in the catch.
								ForzLetta = (stForzatura) AG_aForzature[i];
								// Matches the record to the focused control by exact,
								// case-sensitive name equality. When nothing matches, the loop
								// runs to the end and ForzLetta keeps the last element of
								// AG_aForzature. The nTipo check, icon selection and fallback
								// image below then all come from that last record, not from the
								// focused control.
								if (ForzLetta.sNomeTasto == _Forzature.panel.Controls[ii].Name)
									break;
							}
							// This break leaves the outer scan over the panel controls, not just
							// the record loop above, which has already finished. A forcing with
							// nTipo 1 is never copied to any bar, and buttonItem27 and
							// buttonItem21 keep their state. Control passes straight to the
							// RecalcLayout calls.
							if (ForzLetta.nTipo == 1)
								break;

							//Verifica se è presente
							bool bPresente = false;
							// The duplicate check looks only at page 1 (rbForcing1 and gcForcing1)
							// and only at the displayed caption, never at name or Tag. Two
							// different forcings with the same caption count as one. Items added
							// through gcForcing1.SubItems are searched as well.
							for (int i = 0; i < rbForcing1.Items.Count; i++)
							{
								// String == compares ordinally and case-sensitively. For example,
								// captions Lama and LAMA count as different forcings, and both
								// would be added.
								if (rbForcing1.Items[i].Text == _Forzature.panel.Controls[ii].Text)
								{
									bPresente = true;
									break;
								}
							}
							for (int i = 0; i < gcForcing1.SubItems.Count && !bPresente; i++)
							{
								if (gcForcing1.SubItems[i].Text == _Forzature.panel.Controls[ii].Text)
									bPresente = true;
							}
							// A forcing whose caption is already on page 1 skips all six
							// pages. The code after this block still disables buttonItem27 and
							// enables buttonItem21, so confirming an existing forcing changes only
							// those two flags.
							if (!bPresente)
							{
								// Page 1. CercaForzatura receives the control name and page number
								// and supplies the item for this page through the btnForcing field
								// passed by ref. When it returns false, nothing is added to page
								// 1, but rbForcing1 is still sized, shown and updated below. The
								// same field is reused for the later pages, so everything for page
								// 1 must be finished before the next CercaForzatura call can
								// replace it.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 1, ref btnForcing))
								{
									// CanCustomize false keeps the item out of the ribbon's
									// customization. FontBold, together with HotFontBold below,
									// keeps the caption bold both at rest and under the mouse.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									// Caption and tooltip both take the panel control's Text. The
									// same Text is what the duplicate check on page 1
									// compares, so any change to how Text is set here also changes
									// which forcings count as already present.
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									// Tag is an object reference, so the ribbon item and the panel
									// control end up pointing at the same Tag object, not at
									// copies.
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									// HotForeColor applies only while the pointer is over the
									// item; at rest the item keeps its normal text color.
									btnForcing.HotForeColor = Color.Red;
									// Stays null unless a PNG matches or a built-in fallback
									// applies. A null here becomes "no image" on the item and also
									// selects the no-image width formulas further down.
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// The icon is chosen by the record's button name, not by
										// the focused control's name. The two agree only when the
										// lookup above found a matching record. A name listed in
										// no case leaves BitmapMain null, and only fifteen of the
										// cases carry a built-in fallback image.
										switch (ForzLetta.sNomeTasto)
										{
											// Each case scans the PNG list for files whose
											// upper-cased name begins with sBmp. The name is
											// upper-cased but IndexOf compares case-sensitively,
											// so sBmp matches only when it is upper case itself.
											// With sBmp AB, the file ab_1.png becomes AB_1.PNG and
											// matches, while sBmp ab matches nothing. The loop
											// does not stop at the first hit: each match is loaded
											// and the last one in list order is kept.
											case "btnTastiFunP1R2F3":
												// aEntries is null only when the icon folder was
												// missing. The scan is then skipped, and the
												// fallback line decides the image.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries)
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The fallback runs only when no file matched or the
												// load left BitmapMain null. An icon loaded from the
												// folder always takes precedence over the built-in
												// resource.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											// A matching file is read from disk again for every
											// page that gets an item. Nothing keeps the loaded
											// bitmap between pages, so one click can read the same
											// PNG up to six times.
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries)
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// Prefix matching lets a short sBmp hit several
												// files. With sBmp AB, both AB.PNG and ABC.PNG
												// qualify, and which one ends up on the button
												// depends on the order GetFiles returned.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries)
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries)
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											// btnTastiFunP1R3F4 and btnTastiFunNewP1R3F4 further
											// down are distinct names for the switch, and each has
											// its own fallback resource.
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;
											// From here on, the listed names have no built-in
											// fallback. When sBmp is set but no PNG in the folder
											// matches, the item gets no image, and its container
											// width is computed without an image width.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The break applies whether or not a file matched,
												// so BitmapMain can still be null at the assignment
												// after the switch.
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// Names of the P2 form follow the same prefix lookup
											// with no fallback, so a missing folder leaves their
											// items without icons.
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												// The names with New in them use the same lookup.
												// Among them, only btnTastiFunNewP1R3F4 carries a
												// fallback resource.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											// No fallback here: a missing folder or an unmatched
											// sBmp leaves this button without an icon.
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The last listed name. Because the switch has no
												// default branch, any other record name skips icon
												// selection entirely and leaves BitmapMain null.
												break;
										}
									}
									// The assignment happens even when BitmapMain is null, so any
									// image btnForcing carried before this point is replaced by no
									// image.
									btnForcing.Image = BitmapMain;

									// The ribbon record for this page is found by its nPagina
									// value, and the bar number and nPagina do not agree. Bars 1
									// to 6 read the records with nPagina 5, 4, 3, 2, 1 and 6
									// respectively, so rbForcing1 is governed by nPagina 5.
									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										// Elements of AG_aRibbonForzature that are not
										// stRibbonForzatura make the cast throw, and the handler
										// ends in the catch.
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// If no record has nPagina 5, or the list is empty, the
										// loop ends holding a newly created record, whose nTipo
										// and button count decide this page.
										if (ForzRibbonPag.nPagina == 5)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 puts the item straight onto rbForcing1, with no
									// width calculation. Any other value adds it to gcForcing1,
									// whose default width is recomputed on every add.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing1.Items.Add(btnForcing);
									else
									{
										// Starting width, kept when there is no image and
										// AG_bRibbonForzature is true. 845 equals 53 * 15 + 50,
										// the same form as the image formula below with 53 in
										// place of image width plus 5.
										int nLargPul = 845;
										// With an image, each of 15 slots is the image width plus
										// 5, and 50 is added once. A 32-pixel icon gives (32 + 5)
										// * 15 + 50 = 605. A 48-pixel icon gives 845, the same as
										// the no-image value.
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										// When AG_bRibbonForzature is false, the fixed 15 is
										// replaced by the record's nPulsantiForzature. The result
										// overwrites the width computed just above.
										if (AG_bRibbonForzature == false)
										{
											// Worked case without an image: nPulsantiForzature 10
											// gives 53 * 10 + 50 = 580. A count of 0 gives 50, and
											// a negative count such as -1 gives -3. The count
											// comes from the record picked by nPagina, so falling
											// back to a fresh record also changes the width.
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											// With an image, the slot width follows the icon. For
											// example, 24-pixel icons and 8 slots give (24 + 5) *
											// 8 + 50 = 282. Only the item being added counts, so
											// if items have different icon sizes, the container
											// takes the width for whichever was added last.
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// The height passed is 0, so only the width carries
										// meaning here. The width is replaced on every add rather
										// than accumulated over the items already in the
										// container.
										gcForcing1.DefaultSize = new Size(nLargPul, 0);
										// The item is added after DefaultSize is set. Final
										// placement inside the bar waits for the RecalcLayout
										// calls at the end of the handler.
										gcForcing1.SubItems.Add (btnForcing);
									}

									
									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 1, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing1.AutoSizeItems = false;
								// These bar settings, together with AutoSizeItems on the line
								// above, run whether or not CercaForzatura found an item for page
								// 1. A bar with nothing new is still made visible at width 1000.
								// Update then repaints any invalidated area of the bar at once,
								// without waiting for the next paint message.
								rbForcing1.Width = 1000;
								rbForcing1.Visible = true;
								rbForcing1.Update();
								// Page 2 repeats the page 1 steps against rbForcing2 and
								// gcForcing2. It uses the same ForzLetta and aEntries, and
								// btnForcing is refilled by CercaForzatura for page 2. No
								// duplicate check is made against this bar; the page 1 check
								// above is the only one.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 2, ref btnForcing))
								{
									// The item settings are applied again because the page 2 item
									// comes from its own CercaForzatura call. Leaving them out
									// would leave that item with whatever CercaForzatura gave it.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									btnForcing.HotForeColor = Color.Red;
									// The icon is resolved again for this page. The folder list is
									// scanned and matching files are loaded once more instead of
									// reusing the page 1 bitmap.
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// Same selection rule as on page 1: the key is
										// ForzLetta.sNomeTasto, so a failed record lookup yields
										// the icon of the last record in AG_aForzature.
										switch (ForzLetta.sNomeTasto)
										{
											// Upper-cased file name and case-sensitive prefix
											// test. An sBmp in lower case or mixed case finds no
											// file and falls through to the fallback below.
											case "btnTastiFunP1R2F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The fallback resource is used only when the folder
												// gave no usable file. A PNG placed in the folder
												// with the right prefix always takes precedence over
												// it.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;

											// This is the last name with a built-in fallback in
											// the first group. The names after it show no image
											// unless the folder holds a match.
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;

											// When sBmp matches no file here, BitmapMain stays
											// null and the item on rbForcing2 or gcForcing2 has
											// text only.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												// A null aEntries, meaning the folder was missing,
												// skips the scan, so only the fallback line can
												// still supply an image for this name.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// Same fallback rule as on page 1 for this name: the
												// resource is used only after the folder search gave
												// nothing.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// Ends a case that never has a fallback. BitmapMain
												// is null here whenever no file matched.
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
										}
									}
									// Null is assigned as well, which clears any image the page 2
									// item carried.
									btnForcing.Image = BitmapMain;

									// Fresh ribbon record for page 2. If no record has the
									// wanted nPagina, this value is what nTipo and
									// nPulsantiForzature are read from.
									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// rbForcing2 is governed by the record with nPagina 4.
										// Without such a record, a fresh record decides both
										// placement and width.
										if (ForzRibbonPag.nPagina == 4)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 adds straight to rbForcing2.Items. Any other value
									// goes through the gcForcing2 container and its width formula.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing2.Items.Add(btnForcing);
									else
									{
										// 845 is kept only with no image and AG_bRibbonForzature
										// true. For instance, a 16-pixel icon in the next line
										// gives (16 + 5) * 15 + 50 = 365 instead.
										int nLargPul = 845;
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										// When false, the record's button count replaces 15, and
										// the result overwrites both values computed above.
										if (AG_bRibbonForzature == false)
										{
											// Without an image, 12 buttons give 53 * 12 + 50 =
											// 686. Because the count comes from the nPagina 4
											// record, changing that record resizes only this
											// container.
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// The width is written on each add and not summed, so the
										// container's default width reflects only the item just
										// added.
										gcForcing2.DefaultSize = new Size(nLargPul, 0);
										// The item joins gcForcing2; its final position is set by
										// the RecalcLayout calls at the end of the handler.
										gcForcing2.SubItems.Add (btnForcing);
									}

									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 2, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing2.AutoSizeItems = false;
								// Runs even when CercaForzatura returned false for page 2.
								// rbForcing2 is then shown and widened to 1000 with nothing new in
								// it.
								rbForcing2.Width = 1000;
								rbForcing2.Visible = true;
								rbForcing2.Update();

								// Page 3, same sequence against rbForcing3 and gcForcing3. An
								// exception here leaves the page 1 and page 2 items already added,
								// and buttonItem27 stays enabled, because its disabling comes
								// after page 6.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 3, ref btnForcing))
								{
									// The page 3 item gets the same text, tooltip, Tag and styling
									// as the others. All six items therefore share one caption,
									// which the rbForcing1 duplicate check compares.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									btnForcing.HotForeColor = Color.Red;
									// Null until a PNG or a fallback is found. A null selects the
									// no-image width formulas for gcForcing3.
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// The icon key is the record's button name. A name not
										// listed in any case skips selection entirely, and the
										// page 3 item ends up without an image.
										switch (ForzLetta.sNomeTasto)
										{
											// Every match in the folder list is loaded in turn,
											// and the last one in GetFiles order stays on the
											// button.
											case "btnTastiFunP1R2F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// Reached only after the folder scan, so a missing
												// folder and an unmatched prefix both end in this
												// same built-in image.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;
											// Another name with a fallback: the prefix search runs
											// first, and the resource is used only when it found
											// nothing.
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;
											// No fallback from this name on in the group: text
											// only when the folder has no match.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												// The folder scan runs first here too. A missing
												// folder leaves the fallback on the next line as the
												// only source of an image.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											// New-style name without a fallback, so a failed
											// prefix search leaves the page 3 item without an
											// icon.
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
										}
									}
									// Assigned unconditionally, so a null replaces any image the
									// page 3 item had before.
									btnForcing.Image = BitmapMain;

									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// Bar 3 is governed by the record with nPagina 3, the only
										// bar whose number and nPagina value agree apart from bar
										// 6.
										if (ForzRibbonPag.nPagina == 3)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 places the item directly on rbForcing3. Any other
									// value uses gcForcing3 with a computed width.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing3.Items.Add(btnForcing);
									else
									{
										// Starting width of 845 for the no-image case with
										// AG_bRibbonForzature true. A 40-pixel icon in the next
										// line gives (40 + 5) * 15 + 50 = 725.
										int nLargPul = 845;
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										// A false AG_bRibbonForzature means the record's button
										// count is used, and both earlier results are discarded.
										if (AG_bRibbonForzature == false)
										{
											// With 32-pixel icons, the line below gives (32 + 5) *
											// 6 + 50 = 272 for a count of 6. Without an image, the
											// same count gives 53 * 6 + 50 = 368.
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// Only the width is meaningful; the height passed is 0.
										// Each add overwrites the previous width.
										gcForcing3.DefaultSize = new Size(nLargPul, 0);
										gcForcing3.SubItems.Add (btnForcing);
									}

									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 3, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing3.AutoSizeItems = false;
								// Sizing and showing rbForcing3 happen whatever CercaForzatura
								// returned, so all six bars end up visible after a click that gets
								// this far.
								rbForcing3.Width = 1000;
								rbForcing3.Visible = true;
								rbForcing3.Update();

								// Page 4, same sequence against rbForcing4 and gcForcing4, with
								// btnForcing refilled by CercaForzatura for page 4.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 4, ref btnForcing))
								{
									// Styling is reapplied because this item comes from a new
									// CercaForzatura call. Without it, the page 4 item would keep
									// whatever settings it arrived with.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									btnForcing.HotForeColor = Color.Red;
									// Null unless the folder or a fallback supplies a bitmap. A
									// null selects the no-image widths below.
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// The switch key does not depend on the page: all six
										// pages pick the icon by the same name and prefix. They
										// can still end up with different files if the folder
										// changes between reads.
										switch (ForzLetta.sNomeTasto)
										{
											// Prefix test on upper-cased names. sBmp has to be
											// upper case to match anything, and the last match in
											// list order wins.
											case "btnTastiFunP1R2F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The built-in image covers both a missing folder
												// and a folder with no matching file.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;
											// No fallback for this name: without a matching PNG,
											// the page 4 item shows text only.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												// Folder first, fallback after, as on the other
												// pages.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
										}
									}
									// A null BitmapMain clears the item's image.
									btnForcing.Image = BitmapMain;

									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// rbForcing4 uses the record with nPagina 2. If it is
										// missing, a fresh record decides placement and width.
										if (ForzRibbonPag.nPagina == 2)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 adds the item to the bar directly. Otherwise it goes
									// into gcForcing4, whose width is recomputed first.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing4.Items.Add(btnForcing);
									else
									{
										// For instance, a 64-pixel icon on the next line gives (64
										// + 5) * 15 + 50 = 1085. That is wider than the 1000 set
										// on the bar a few lines below.
										int nLargPul = 845;
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										if (AG_bRibbonForzature == false)
										{
											// With a button count of 1 and no image, this gives 53
											// + 50 = 103. The image formula replaces it when an
											// icon is present.
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// The width is overwritten, not summed, on each add; the
										// height passed is 0.
										gcForcing4.DefaultSize = new Size(nLargPul, 0);
										gcForcing4.SubItems.Add (btnForcing);
									}

									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 4, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing4.AutoSizeItems = false;
								// Runs even when CercaForzatura returned false for page 4, so
								// rbForcing4 is shown at width 1000 regardless.
								rbForcing4.Width = 1000;
								rbForcing4.Visible = true;
								rbForcing4.Update();

								// Page 5, same sequence against rbForcing5 and gcForcing5.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 5, ref btnForcing))
								{
									// The same styling and the same caption as on the other pages.
									// The Tag object is again shared with the panel control.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									btnForcing.HotForeColor = Color.Red;
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// Icon chosen by the record's button name, as on the other
										// pages. Names absent from the cases leave the page 5 item
										// without an image.
										switch (ForzLetta.sNomeTasto)
										{
											case "btnTastiFunP1R2F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The fallback is reached only after the folder
												// search, and only when that search left BitmapMain
												// null.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;
											// Text only when the folder holds no PNG with the
											// right prefix, since this name has no fallback.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
										}
									}
									// An unconditional assignment: null clears the page 5 item's
									// image.
									btnForcing.Image = BitmapMain;

									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// rbForcing5 uses the record with nPagina 1. Bars 1 and 5
										// are therefore governed by nPagina 5 and nPagina 1
										// respectively, not by matching numbers.
										if (ForzRibbonPag.nPagina == 1)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 adds directly to rbForcing5. Other values use
									// gcForcing5 and the width formulas below.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing5.Items.Add(btnForcing);
									else
									{
										// Starting width of 845. With an image, the width per slot
										// is image width plus 5, over 15 slots, plus 50.
										int nLargPul = 845;
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										if (AG_bRibbonForzature == false)
										{
											// With a count of 20 and no image, this gives 53 * 20
											// + 50 = 1110, larger than the bar's width of 1000 set
											// below.
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// The height passed is 0; the width is written afresh for
										// each added item.
										gcForcing5.DefaultSize = new Size(nLargPul, 0);
										gcForcing5.SubItems.Add (btnForcing);
									}

									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 5, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing5.AutoSizeItems = false;
								// Shown and widened even when page 5 received no item.
								rbForcing5.Width = 1000;
								rbForcing5.Visible = true;
								rbForcing5.Update();

								// Page 6, the last of the six, against rbForcing6 and gcForcing6.
								// Only after it completes are buttonItem27 and buttonItem21
								// changed.
								if (CercaForzatura(_Forzature.panel.Controls[ii].Name, 6, ref btnForcing))
								{
									// The same styling as the earlier pages, applied to the item
									// CercaForzatura supplied for page 6.
									btnForcing.CanCustomize = false;
									btnForcing.FontBold = true;		
									btnForcing.Text = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tooltip = _Forzature.panel.Controls[ii].Text;
									btnForcing.Tag = _Forzature.panel.Controls[ii].Tag;
									btnForcing.HotFontBold = true;
									btnForcing.HotForeColor = Color.Red;
									Bitmap BitmapMain = null;
									// Legge bmp
									if (ForzLetta.sBmp != "")
									{
										// Same name-keyed selection. A failed record lookup
										// earlier means page 6 also shows the last record's icon.
										switch (ForzLetta.sNomeTasto)
										{
											// Case-sensitive prefix test on upper-cased names;
											// every match is loaded, and the last one in list
											// order is kept.
											case "btnTastiFunP1R2F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												// The built-in image is used only when the folder
												// gave nothing.
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._10___LAMA_OFF);
												break;
											case "btnTastiFunP1R1F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._5___LAMA_MAX);
												break;
											case "btnTastiFunP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._6___SOLCHI);
												break;
											case "btnTastiFunP1R1F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._8___INCISORE_OFF);
												break;
											case "btnTastiFunP1R2F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._12___CSTT);
												break;
											case "btnTastiFunP1R2F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._9___POST_FORMING);
												break;
											case "btnTastiFunP1R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._4___BORDI_SPORGENTI);
												break;
											case "btnTastiFunP1R2F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._11___PINZE_APERTE_CHIUSE);
												break;
											case "btnTastiFunP1R1F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._7___ALLINEATORE_ON_OFF);
												break;
											case "btnTastiFunP1R4F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._30___PRESSORE);
												break;
											case "btnTastiFunP1R4F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._29___BANDELLE);
												break;
											case "btnTastiFunP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._13___LASER_RECUPERO_TEMPO);
												break;
											case "btnTastiFunP1R3F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._15___CARICO_FRONTALE);
												break;
											case "btnTastiFunP1R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources.STEP_BY_STEP);
												break;
											// No fallback from here on in this group, so page 6
											// items for these names show text only when the folder
											// has no match.
											case "btnTastiFunP1R2F8":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R2F9":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP1R4F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunP2R1F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											// EP5/EP6
											case "btnTastiFunNewP1R3F4":
												// The folder is searched first; the fallback on the
												// next line applies only when nothing was loaded.
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												if (ForzLetta.sBmp != "" && BitmapMain == null)
													BitmapMain = (BeamBoard.Properties.Resources._14___PIANI_A_VELO);
												break;
											case "btnTastiFunNewP1R1F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R2F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R3F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R5F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R6F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F1":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F2":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F3":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F4":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F5":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F6":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
											case "btnTastiFunNewP1R7F7":
												if (aEntries != null)
													foreach (FileInfo fil in aEntries) 
														if (fil.Name.ToUpperInvariant().IndexOf(ForzLetta.sBmp) == 0)
															BitmapMain = MainPreview.LoadBMP(sdirIcone + fil.Name);
												break;
										}
									}
									// Null clears the page 6 item's image, as on the other pages.
									btnForcing.Image = BitmapMain;

									stRibbonForzatura ForzRibbonPag = new stRibbonForzatura ();
									// Legge struttura ribbon
									for (int i = 0; i < AG_aRibbonForzature.Count; i++)
									{
										ForzRibbonPag = (stRibbonForzatura) AG_aRibbonForzature[i];
										// Bar 6 uses nPagina 6. If there is no such record, a
										// fresh record decides, as with the other bars.
										if (ForzRibbonPag.nPagina == 6)
											break;
										ForzRibbonPag = new stRibbonForzatura ();
									}
									// nTipo 0 places the item directly on rbForcing6. Other values
									// use gcForcing6 with a computed width.
									if (ForzRibbonPag.nTipo == 0)
										rbForcing6.Items.Add(btnForcing);
									else
									{
										// For 48-pixel icons with AG_bRibbonForzature false and a
										// count of 5, the lines below give (48 + 5) * 5 + 50 = 315
										// in place of this 845.
										int nLargPul = 845;
										if (btnForcing.Image != null)
											nLargPul = (btnForcing.Image.Width + 4 + 1) * 15 + 50;

										if (AG_bRibbonForzature == false)
										{
											nLargPul = 53 * ForzRibbonPag.nPulsantiForzature + 50;
											if (btnForcing.Image != null)
												nLargPul = (btnForcing.Image.Width + 4 + 1) * ForzRibbonPag.nPulsantiForzature + 50;
										}
										// The width is overwritten on each add; the height passed
										// is 0.
										gcForcing6.DefaultSize = new Size(nLargPul, 0);
										// Last add of the click. Layout of all bars is recomputed
										// after the scan loop ends.
										gcForcing6.SubItems.Add (btnForcing);
									}
									// Associa gli eventi alle forzature
									// ===============================================================
									EventiForzature(_Forzature.panel.Controls[ii].Name, 6, ref btnForcing);
								}
								// Aggiorna rbon
								rbForcing6.AutoSizeItems = false;
								// rbForcing6 is shown at width 1000 even when page 6 got no item,
								// so all six bars are visible whenever a forcing gets past the
								// nTipo check.
								rbForcing6.Width = 1000;
								rbForcing6.Visible = true;
								rbForcing6.Update();
							}
							// Reached after adding, and also when the caption was already on
							// page 1. It is skipped only when nTipo 1 broke out of the scan or
							// an exception was thrown. Once disabled, buttonItem27 cannot be
							// clicked again until it is enabled elsewhere.
							buttonItem27.Enabled = false;

							// buttonItem21 becomes enabled only on this path. It stays unchanged
							// when the level check, the nTipo check or an exception ended the
							// handler earlier.
							buttonItem21.Enabled = true;
							// Stops the scan after the first focused control is handled, so at
							// most one forcing is processed per click.
							break;
						}
					}
					// Layout is recomputed on every bar, whether or not anything was added. This
					// also happens when no control was focused or the record had nTipo 1.
					rbForcing1.RecalcLayout();
					rbForcing2.RecalcLayout();
					rbForcing3.RecalcLayout();
					rbForcing4.RecalcLayout();
					rbForcing5.RecalcLayout();
					rbForcing6.RecalcLayout();
					// rbForcing7 is recomputed as well, although this handler never adds items to
					// it.
					rbForcing7.RecalcLayout();
				}
				catch (System.Exception exc)
				{
					// The owner is this form and the caption is its Text. Only the exception's
					// message is shown, and items already added before the failure remain on their
					// bars.
					MessageBox.Show(this,exc.Message,this.Text, MessageBoxButtons.OK,MessageBoxIcon.Hand);  
				}
			}
	}
}
