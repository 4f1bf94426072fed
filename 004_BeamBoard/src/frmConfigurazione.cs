/*
 * Copies the values edited in this configuration dialog into the public AG_ settings of the main
 * form when OK is clicked, and does nothing if BeamMainForm1 has not been assigned.
 * CampiNumericiValidi runs first; if any int or double field fails to parse, the click is
 * cancelled and focus moves to the first bad field. Otherwise every setting is written: checkboxes
 * become bools or "0"/"1" strings, and the font text is split as "family;size". A non-blank label
 * computer and printer then rewrites the COPY line of a print batch file under the system
 * directory so it targets "\\computer\printer"; if either is blank, an error box is shown instead.
 */
using System;
using System.Windows.Forms;

namespace BeamBoard
{
	/// <summary>
	/// Form per la configurazione dell'applicazione
	/// </summary>
	public partial class frmConfigurazione : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must be assigned by the caller before the dialog is used, because btnOk_Click only reads
		/// controls and writes settings while this is non-null.
		/// </summary>
		public BeamMainForm BeamMainForm1; // form principale
		/// <summary>
		/// Created in the constructor and used by btnOk_Click for path building and for looking up
		/// the localized error text.
		/// </summary>
		public FunzioniGlobali Funzioni; // funzioni

		/// <summary>
		/// Designer-created container and controls; each one is read by btnOk_Click only through
		/// its Text or Checked value.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog fbSfoglia;
		private DevComponents.DotNetBar.ButtonX btnOk;
		private DevComponents.DotNetBar.ButtonX btnAnnulla;
		private DevComponents.DotNetBar.SuperTabControl tabConfigurazione;
		private DevComponents.DotNetBar.SuperTabControlPanel tabPanelGlobali;
		private DevComponents.DotNetBar.SuperTabItem tabProduzione;
		private DevComponents.DotNetBar.SuperTabItem tabEditor;
		private System.Windows.Forms.FolderBrowserDialog fldDirettori;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
		private DevComponents.DotNetBar.SuperTabItem tabAspetto;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel8;
		private DevComponents.DotNetBar.Controls.GroupPanel gpPannelli;
		private DevComponents.DotNetBar.LabelX lblAltezza;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAltezza;
		private DevComponents.DotNetBar.LabelX lblLongitudinale;
		private DevComponents.DotNetBar.Controls.TextBoxX txtLongitudinale;
		private DevComponents.DotNetBar.LabelX lblPretaglio;
		private DevComponents.DotNetBar.Controls.TextBoxX txtPretaglio;
		private DevComponents.DotNetBar.LabelX lblTrasversale;
		private DevComponents.DotNetBar.Controls.TextBoxX txtTrasversale;
		private DevComponents.DotNetBar.LabelX lblZeta;
		private DevComponents.DotNetBar.Controls.TextBoxX txtZeta;
		private DevComponents.DotNetBar.LabelX lblNumPannelli;
		private DevComponents.DotNetBar.Controls.TextBoxX txtNumPannelli;
		private DevComponents.DotNetBar.LabelX lblSpessore;
		private DevComponents.DotNetBar.Controls.TextBoxX txtSpessore;
		private DevComponents.DotNetBar.LabelX lblLarghezza;
		private DevComponents.DotNetBar.Controls.TextBoxX txtLarghezza;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkInvCarico;
		private DevComponents.DotNetBar.Controls.GroupPanel gpFont;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaRibbon;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaBarraMessaggi;
		private DevComponents.DotNetBar.LabelX lblAltezzaRibbon;
		private DevComponents.DotNetBar.LabelX lblAltezzaBarraMessaggi;
        private DevComponents.DotNetBar.ButtonX btnFontFamigliaAlt;
		private DevComponents.DotNetBar.LabelX lblFontFamigliaAlt;
		private DevComponents.DotNetBar.Controls.TextBoxX txtFontFamigliaAlt;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkRibbonForzature;
		private DevComponents.DotNetBar.LabelX lblStepSimulazione;
		private DevComponents.DotNetBar.Controls.TextBoxX txtStepSimulazione;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
		private DevComponents.DotNetBar.Controls.GroupPanel gp3D;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPos;
		private DevComponents.DotNetBar.LabelX lblAngoloPos;
		private DevComponents.DotNetBar.SuperTabItem tab3D;
		private DevComponents.DotNetBar.Controls.TextBoxX txtLimiteXCarico;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaYPos;
		private DevComponents.DotNetBar.LabelX lblLimiteXCarico;
		private DevComponents.DotNetBar.LabelX lblQuotaYPos;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaYCatEle;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaXCatEle;
		private DevComponents.DotNetBar.LabelX lblQuotaYCatEle;
		private DevComponents.DotNetBar.LabelX lblQuotaXCatEle;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaYCatStr;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaXCatStr;
		private DevComponents.DotNetBar.LabelX lblQuotaYCatStr;
		private DevComponents.DotNetBar.LabelX lblQuotaXCatStr;
		private DevComponents.DotNetBar.Controls.TextBoxX txtRitCmd3D;
		private DevComponents.DotNetBar.LabelX lblRitCmd3D;
		private DevComponents.DotNetBar.Controls.TextBoxX txtVel3D;
		private DevComponents.DotNetBar.Controls.TextBoxX txtVelPezzi;
		private DevComponents.DotNetBar.LabelX lblVel3D;
		private DevComponents.DotNetBar.LabelX lblVelPezzi;
		private DevComponents.DotNetBar.Controls.TextBoxX txtVelSpintore;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaYEsp;
		private DevComponents.DotNetBar.LabelX lblVelSpintore;
		private DevComponents.DotNetBar.LabelX lblQuotaYEsp;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
		private DevComponents.DotNetBar.Controls.GroupPanel gpGenerale;
		private DevComponents.DotNetBar.SuperTabItem tabGenerale;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkSpegne;
		private DevComponents.DotNetBar.ButtonX btnDirHomepage;
		private DevComponents.DotNetBar.LabelX lblDirHomepage;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDirHomepage;
		private DevComponents.DotNetBar.ButtonX btnDirIcone;
		private DevComponents.DotNetBar.LabelX lblDirIcone;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDirIcone;
		private DevComponents.DotNetBar.ButtonX btnDirArdisExport;
		private DevComponents.DotNetBar.LabelX lblDirArdisExport;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDirArdisExport;
		private DevComponents.DotNetBar.ButtonX btnDirArdis;
		private DevComponents.DotNetBar.LabelX lblDirArdis;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDirArdis;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaYTavolaElev;
		private DevComponents.DotNetBar.LabelX lblQuotaYTavolaElev;
		private DevComponents.DotNetBar.Controls.TextBoxX txtSpaziForzGal;
		private DevComponents.DotNetBar.Controls.TextBoxX txtSpaziForzRib;
		private DevComponents.DotNetBar.LabelX lblSpaziForzGal;
		private DevComponents.DotNetBar.LabelX lblSpaziForzRib;
		/// <summary>
		/// Public, unlike most controls here, so code outside the form can read or set its Checked
		/// state directly.
		/// </summary>
		public DevComponents.DotNetBar.Controls.CheckBoxX chkSovrapEscl;
		public DevComponents.DotNetBar.Controls.CheckBoxX chkRifiloCoda;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPosZ;
		private DevComponents.DotNetBar.LabelX lblAngoloPosZ;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPosY;
		private DevComponents.DotNetBar.LabelX lblAngoloPosY;
		private DevComponents.DotNetBar.Controls.TextBoxX txtQuotaXEsp;
		private DevComponents.DotNetBar.LabelX lblQuotaXEsp;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAnticipoTaglio;
		private DevComponents.DotNetBar.Controls.TextBoxX txtFontEtichetta;
		private DevComponents.DotNetBar.LabelX lblFontEtichetta;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAdattaExtra;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAdattaPezzi;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAdattaMateriale;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkVisualizzaIdPezzo;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAbilitaDimLabel;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkPrelievoScarico2D;
		private DevComponents.DotNetBar.LabelX lblColumnTabPezzi;
		private DevComponents.DotNetBar.Controls.TextBoxX txtColumnTabPezzi;
		public DevComponents.DotNetBar.Controls.CheckBoxX chkDescrColumnTabPezzi;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkForzaRotazionePezzo;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkChiudeArdis;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAnteprimaCodice;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAnteprimaDimensioni;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkAutoPieceName;
		private DevComponents.DotNetBar.ButtonX btnDirErrorsPdf;
		private DevComponents.DotNetBar.LabelX lblDirErrorsPdf;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDirErrorsPdf;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkRepetitionsPieceLabel;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkPanelLabel;
		private DevComponents.DotNetBar.Controls.GroupPanel gpStampa;
		private DevComponents.DotNetBar.ButtonX btnReset;
		private DevComponents.DotNetBar.Controls.TextBoxX txtStampante;
		private DevComponents.DotNetBar.LabelX lblStampante;
		private DevComponents.DotNetBar.Controls.TextBoxX txtComputer;
		private DevComponents.DotNetBar.LabelX lblComputer;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkStampaBordoMateriale;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkStampa;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
		private DevComponents.DotNetBar.Controls.GroupPanel gpStampa55;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkRepetitionsPieceLabel5;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkPanelLabel5;
		private DevComponents.DotNetBar.Controls.GroupPanel gpStampa5;
		private DevComponents.DotNetBar.ButtonX btnReset5;
		private DevComponents.DotNetBar.Controls.TextBoxX txtStampante5;
		private DevComponents.DotNetBar.LabelX lblStampante5;
		private DevComponents.DotNetBar.Controls.TextBoxX txtComputer5;
		private DevComponents.DotNetBar.LabelX lblComputer5;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkStampaBordoMateriale5;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkStampa5;
		private DevComponents.DotNetBar.SuperTabItem tabStampa5;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPosZAlto;
		private DevComponents.DotNetBar.LabelX lblAngoloPosZAlto;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPosYAlto;
		private DevComponents.DotNetBar.LabelX lblAngoloPosYAlto;
		private DevComponents.DotNetBar.Controls.TextBoxX txtAngoloPosXAlto;
		private DevComponents.DotNetBar.LabelX lblAngoloPosXAlto;
		private DevComponents.DotNetBar.LabelX lblRifiloSupArdis;
		private DevComponents.DotNetBar.Controls.TextBoxX txtRifiloSupArdis;
		private DevComponents.DotNetBar.LabelX lblRifiloSinArdis;
		private DevComponents.DotNetBar.Controls.TextBoxX txtRifiloSinArdis;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkMsgEspulsione;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkSelectCutsMan;

		/// <summary>
		/// Costruttore del form
		/// </summary>
		public frmConfigurazione()
		{
			// Controls are built first; Funzioni is then created, while BeamMainForm1 stays null
			// until the caller sets it.
			InitializeComponent();
			Funzioni = new FunzioniGlobali();
		}

		/// <summary>
		/// Eventi su click del tasto OK
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With no main form assigned, OK applies nothing and the form's DialogResult is left
			// untouched.
			if (BeamMainForm1 != null)
			{
				// Validation runs before any assignment, so a bad field leaves every main-form
				// setting unchanged instead of half-applied.
				if (!CampiNumericiValidi())
				{
					// Clearing DialogResult keeps a modal dialog open, so the user can correct the
					// field that CampiNumericiValidi focused.
					this.DialogResult = DialogResult.None;
					return;
				}
				// These conversions don't throw, because CampiNumericiValidi has already parsed
				// the same texts with the same current-culture integer and float rules, overflow
				// included.
				BeamMainForm1.AG_nAngoloPosizione = Convert.ToInt32(txtAngoloPos.Text);
				BeamMainForm1.AG_nAngoloPosizioneY = Convert.ToInt32(txtAngoloPosY.Text);
				BeamMainForm1.AG_nAngoloPosizioneZ = Convert.ToInt32(txtAngoloPosZ.Text);
				BeamMainForm1.AG_dQuotaYPosizione = Convert.ToDouble(txtQuotaYPos.Text);
				BeamMainForm1.AG_nAngoloUp = Convert.ToInt32(txtAngoloPosXAlto.Text);
				BeamMainForm1.AG_nAngoloUpY = Convert.ToInt32(txtAngoloPosYAlto.Text);
				BeamMainForm1.AG_nAngoloUpZ = Convert.ToInt32(txtAngoloPosZAlto.Text);
				BeamMainForm1.AG_dLimiteCaricoMacchinaX = Convert.ToDouble(txtLimiteXCarico.Text);
				BeamMainForm1.AG_dCatastaStrisceX = Convert.ToDouble(txtQuotaXCatStr.Text);
				BeamMainForm1.AG_dCatastaStrisceY = Convert.ToDouble(txtQuotaYCatStr.Text);
				BeamMainForm1.AG_dCatastaElementiX = Convert.ToDouble(txtQuotaXCatEle.Text);
				BeamMainForm1.AG_dCatastaElementiY = Convert.ToDouble(txtQuotaYCatEle.Text);				
				BeamMainForm1.AG_dQuotaEspulsioneX = Convert.ToDouble(txtQuotaXEsp.Text);
				BeamMainForm1.AG_dQuotaEspulsione = Convert.ToDouble(txtQuotaYEsp.Text);
				BeamMainForm1.AG_dQuotaYTavolaElev = Convert.ToDouble(txtQuotaYTavolaElev.Text);
				// Speed, directory and panel-size fields are stored as raw strings and are not
				// validated, so any text, including empty, is accepted.
				BeamMainForm1.AG_sVelocitaMovAsseY = txtVelSpintore.Text;
				BeamMainForm1.AG_sVelocitaMov = txtVelPezzi.Text;
				BeamMainForm1.AG_nVelSimul = Convert.ToInt32(txtVel3D.Text);
				BeamMainForm1.AG_nRitardoCmdGpl3D = Convert.ToInt32(txtRitCmd3D.Text);
				BeamMainForm1.AG_sDirArdis = txtDirArdis.Text;
				BeamMainForm1.AG_sDirArdisExport = txtDirArdisExport.Text;
				BeamMainForm1.AG_sDirIcone = txtDirIcone.Text;
				BeamMainForm1.AG_sDirHomePage = txtDirHomepage.Text;
				BeamMainForm1.AG_sDirErrorsPdf = txtDirErrorsPdf.Text;
				BeamMainForm1.AG_sLarghezzaPannello = txtLarghezza.Text;
				BeamMainForm1.AG_sLunghezzaPannello = txtAltezza.Text;
				BeamMainForm1.AG_sSpessorePannello = txtSpessore.Text;

				// These three options are stored as the strings "0" and "1" rather than bools; the
				// else-if condition is always true whenever it is reached.
				if (!chkInvCarico.Checked)
				{
					BeamMainForm1.AG_sInvCarico = "0";
				}
				else if (chkInvCarico.Checked)
				{
					BeamMainForm1.AG_sInvCarico = "1";
				}

				if (!chkSovrapEscl.Checked)
				{
					BeamMainForm1.AG_sSovrapEscl = "0";
				}
				else if (chkSovrapEscl.Checked)
				{
					BeamMainForm1.AG_sSovrapEscl = "1";
				}

				if (!chkRifiloCoda.Checked)
				{
					BeamMainForm1.AG_sRifiloCoda = "0";
				}
				else if (chkRifiloCoda.Checked)
				{
					BeamMainForm1.AG_sRifiloCoda = "1";
				}

				// The descriptive-edge label flag is taken from the tab-5 checkbox, like the other
				// label printing options below.
				if (!chkStampaBordoMateriale5.Checked)
				{
					BeamMainForm1.AG_bStampaEtichetteDescrBordo = false;
				}
				else
				{
					BeamMainForm1.AG_bStampaEtichetteDescrBordo = true;
				}
				
				BeamMainForm1.AG_sNumPann = txtNumPannelli.Text;
				BeamMainForm1.AG_sRifiloPretaglio = txtPretaglio.Text;
				BeamMainForm1.AG_sRifiloLongitudinale = txtLongitudinale.Text;
				BeamMainForm1.AG_sRifiloTrasversale = txtTrasversale.Text;
				BeamMainForm1.AG_sRifiloZeta = txtZeta.Text;
				BeamMainForm1.AG_sRifiloSuperioreArdis = txtRifiloSupArdis.Text;
				BeamMainForm1.AG_sRifiloSinistroArdis = txtRifiloSinArdis.Text;
				// This is the only converted value in this block; it is covered by the integer
				// check, so a text such as "3" becomes 3.
				BeamMainForm1.AG_nColumnTabPieces = Convert.ToInt32(txtColumnTabPezzi.Text);
				BeamMainForm1.AG_bDescrColumnTabPieces = chkDescrColumnTabPezzi.Checked;
				BeamMainForm1.AG_bVisualizzaIdPezzo	= chkVisualizzaIdPezzo.Checked;
				BeamMainForm1.AG_bPrelievoScarico2D	= chkPrelievoScarico2D.Checked;
				BeamMainForm1.AG_bAbilitaDimLabel = chkAbilitaDimLabel.Checked;
				BeamMainForm1.AG_bAutoPieceName = chkAutoPieceName.Checked;
				BeamMainForm1.AG_bChiudeArdis = chkChiudeArdis.Checked;

				// The font field is expected as "family;size": for example "Arial;10" sets family
				// "Arial" and size "10". Text with no ';' changes neither, and parts after the
				// second are ignored.
				if (txtFontFamigliaAlt.Text != "")
				{
					string[] aFont = txtFontFamigliaAlt.Text.Split(';');
					if (aFont.Length >= 2)
					{
						BeamMainForm1.AG_sFontFamiglia = aFont[0];
						BeamMainForm1.AG_sFontSize = aFont[1];
					}
				}

				// The bar heights and item spacings are converted only after the font handling,
				// but all of them were already checked as integers.
				BeamMainForm1.AG_nAltezzaBarraMessaggi = Convert.ToInt32(txtAltezzaBarraMessaggi.Text);
				BeamMainForm1.AG_nAltezzaRibbon = Convert.ToInt32(txtAltezzaRibbon.Text);
                BeamMainForm1.AG_nItemSpacingRF = Convert.ToInt32(txtSpaziForzRib.Text);
                BeamMainForm1.AG_nItemSpacingGC = Convert.ToInt32(txtSpaziForzGal.Text);
				BeamMainForm1.AG_sFontSizeEtichetta = txtFontEtichetta.Text;
				BeamMainForm1.AG_bAnteprimaDimensioni = chkAnteprimaDimensioni.Checked;
				BeamMainForm1.AG_bAnteprimaCodice = chkAnteprimaCodice.Checked;
				BeamMainForm1.AG_bOttimAdattaTabMateriale = chkAdattaMateriale.Checked;
				BeamMainForm1.AG_bOttimAdattaTabPezzi = chkAdattaPezzi.Checked;
				BeamMainForm1.AG_bOttimAdattaTabExtra = chkAdattaExtra.Checked;
				BeamMainForm1.AG_bRibbonForzature = chkRibbonForzature.Checked;
				BeamMainForm1.AG_sStepSimulazione = txtStepSimulazione.Text;
				// Label printing settings come from the controls suffixed 5 on the tabStampa5
				// page.
				BeamMainForm1.AG_bStampaEtichette = chkStampa5.Checked;
				BeamMainForm1.AG_bPanelLabel = chkPanelLabel5.Checked;
				BeamMainForm1.AG_bRepetitionsPieceLabel = chkRepetitionsPieceLabel5.Checked;
				BeamMainForm1.AG_bSpegnePC = chkSpegne.Checked;
				BeamMainForm1.AG_bForzaRotazionePezzo = chkForzaRotazionePezzo.Checked;

				BeamMainForm1.AG_bAnticipoTaglio = chkAnticipoTaglio.Checked;
				BeamMainForm1.AG_bMsgEspulsione = chkMsgEspulsione.Checked;
				// The checkbox has the opposite sense of the stored flag: ticking it sets
				// AG_bSelectCutsManDisable to false.
				BeamMainForm1.AG_bSelectCutsManDisable = !chkSelectCutsMan.Checked;

				// stampa etichette
				if (txtComputer5.Text.Trim() != "" && txtStampante5.Text.Trim() != "")
				{
					// Trimmed non-blank values are required, so "  " for either field falls to the
					// error branch. The flag records whether the "Print" folder layout was found,
					// and it decides later whether copied paths are rewritten.
					bool bNuovoSistemaGestioneTxt = true;
					// The Print folder under the system directory is preferred; if it is missing,
					// the path is rebuilt from scratch with the Stampa folder and the old naming
					// is assumed.
					string sDirPrintBat = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
					Funzioni.AggiungeSep(ref sDirPrintBat);
					sDirPrintBat = sDirPrintBat + "Print";
					if (!System.IO.Directory.Exists(sDirPrintBat))
					{
						sDirPrintBat = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
						Funzioni.AggiungeSep(ref sDirPrintBat);
						sDirPrintBat = sDirPrintBat + "Stampa";
						bNuovoSistemaGestioneTxt = false;
					}
					Funzioni.AggiungeSep(ref sDirPrintBat);
					// Print.Bat is tried first, then Stampa.Bat in the same folder. If neither
					// exists, the check below skips the rewrite without an error.
					string sPrintBat = sDirPrintBat + "Print.Bat";
					if (!System.IO.File.Exists(sPrintBat))
					{
						sPrintBat = sDirPrintBat + "Stampa.Bat";
					}
					// A temporary batch is written next to the original and then swapped in,
					// because the original is still open for reading while lines are produced.
					string sStampa5Bat = sDirPrintBat + "Stampa5.Bat";

					if (System.IO.File.Exists(sPrintBat))
					{
						string sLine;
						bool bTrovato = false;
						using (System.IO.StreamReader sr = new System.IO.StreamReader(sPrintBat))
						{
							sLine = "";
							string sSubLine = "";
							// Each non-empty line is searched case-insensitively for "COPY "
							// followed by a source path and a destination.
							while ( (sLine = sr.ReadLine()) != null)
							{
								if (sLine != "")
								{
									sSubLine = sLine;
									int nfind = sSubLine.ToUpperInvariant().IndexOf("COPY ");
									if (nfind >= 0)
									{
										// sCopy keeps the keyword in its original case, taken from
										// the untouched line at the found position, so "copy"
										// stays lower case in the output.
										string sCopy = sSubLine.Substring(nfind, "COPY".Length); // riporta copy
										// For "copy C:\X\STAMPA\STAMPA.TXT LPT1", this leaves
										// "C:\X\STAMPA\STAMPA.TXT LPT1", and the next space marks
										// the end of the source path.
										sSubLine = sSubLine.Substring(nfind + "COPY".Length).Trim(); // estrae file
										// A line whose path is not followed by a space, such as
										// "COPY file.txt" with nothing after it, has no
										// destination to replace and is skipped.
										nfind = sSubLine.IndexOf(" ");
										if (nfind >= 0)
										{
											string sSubLine1 = sSubLine.Substring(0, nfind);
											if (txtComputer5.Text != "" && txtStampante5.Text != "")
											{
												// A new StreamWriter truncates Stampa5.Bat on each
												// matching line, so with several COPY lines only the
												// last match is kept, as a single line.
												using (System.IO.StreamWriter sw = new System.IO.StreamWriter(sStampa5Bat))
												{
													if (bNuovoSistemaGestioneTxt)
													{
														// In the Print layout the source path is upper-cased
														// and Stampa names are mapped:
														// "C:\X\STAMPA\STAMPA.TXT" becomes
														// "C:\X\Print\STAMPA.TXT". The second upper-casing
														// then gives "C:\X\PRINT\Print.Txt".
														sSubLine1 = sSubLine1.ToUpperInvariant().Replace("\\STAMPA\\", "\\Print\\");
														sSubLine1 = sSubLine1.ToUpperInvariant().Replace("\\STAMPA.TXT", "\\Print.Txt");
													}
													// For computer "PC1" and printer "Laser", the line
													// written is: copy C:\X\PRINT\Print.Txt
													// "\\PC1\Laser". The quotes keep printer names with
													// spaces as one argument.
													sw.WriteLine(sCopy + " " + sSubLine1 + " " + "\"\\\\" + txtComputer5.Text + "\\" + txtStampante5.Text + "\"");
													bTrovato = true;
												}
											}
										}
									}
								}
							}
						}
						
						// The swap happens only after the reader is closed and a COPY line was
						// rewritten; otherwise the batch stays as it was and no temporary file is
						// created.
						if (bTrovato)
						{
							// The original is deleted before copying because File.Copy without the
							// overwrite flag throws when the destination exists. The temporary
							// file is removed afterwards.
							System.IO.File.Delete(sPrintBat);
							System.Threading.Thread.Sleep(150);
							System.IO.File.Copy(sStampa5Bat, sPrintBat);
							System.Threading.Thread.Sleep(150);
							System.IO.File.Delete(sStampa5Bat);
						}
					}
				}
				else
				{
				    // Reached when the tab-5 computer or printer is blank; every setting above has
				    // already been applied, and only the batch rewrite is skipped.
				    string sTitolo = "";
					// The message text is read from the string resources in the main form's
					// current language before it is shown with the application name as title.
					Funzioni.RisorsaStringa(349, BeamMainForm1.AG_sLingua, out sTitolo);
					MessageBox.Show(this, sTitolo, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Verifica che i campi numerici siano convertibili prima di applicarli
		/// </summary>
		private bool CampiNumericiValidi()
		{
			int n;
			double d;
			// Fields are tested in this order, so the first failing one gets focus. For example,
			// "12.5" or an empty box in an integer field fails here.
			foreach (Control c in new Control[] { txtAngoloPos, txtAngoloPosY, txtAngoloPosZ, txtAngoloPosXAlto, txtAngoloPosYAlto, txtAngoloPosZAlto, txtVel3D, txtRitCmd3D, txtColumnTabPezzi, txtAltezzaBarraMessaggi, txtAltezzaRibbon, txtSpaziForzRib, txtSpaziForzGal })
			{
				if (!int.TryParse(c.Text, out n)) { c.Focus(); return false; }
			}
			// Coordinates accept decimals in the current culture's format, so a value such as
			// "1500,5" parses only where the comma is the decimal separator.
			foreach (Control c in new Control[] { txtQuotaYPos, txtLimiteXCarico, txtQuotaXCatStr, txtQuotaYCatStr, txtQuotaXCatEle, txtQuotaYCatEle, txtQuotaXEsp, txtQuotaYEsp, txtQuotaYTavolaElev })
			{
				if (!double.TryParse(c.Text, out d)) { c.Focus(); return false; }
			}
			// Every listed field parsed, so btnOk_Click can convert them all without a format or
			// overflow exception.
			return true;
		}


	}
}
