#region Using directives

using System;
using System.IO;
using System.Drawing;
using RalneVo.ClassLibraries;

#endregion

namespace BeamBoard
{
	public partial class frmConfigurazione : System.Windows.Forms.Form
	{
		private void frmInsLavorazione_Load(System.Object sender, System.EventArgs e)
		{
			string strStringa;

			if(BeamMainForm1!=null)
			{
				Funzioni.frmMain1=BeamMainForm1;

				//*
				// Label
				//*

				// Form
				Funzioni.RisorsaStringa(206, BeamMainForm1.AG_sLingua, out strStringa);
				this.Text=strStringa;

				// GroupBox
				Funzioni.RisorsaStringa(237, BeamMainForm1.AG_sLingua, out strStringa);
				tabConfigurazione.Tabs[0].Text=strStringa;
				gpGenerale.Text=strStringa;
				Funzioni.RisorsaStringa(191, BeamMainForm1.AG_sLingua, out strStringa);
				tabConfigurazione.Tabs[1].Text=strStringa;
				gpPannelli.Text=strStringa;
				Funzioni.RisorsaStringa(238, BeamMainForm1.AG_sLingua, out strStringa);
				tabConfigurazione.Tabs[2].Text=strStringa;
				gpFont.Text=strStringa;
				Funzioni.RisorsaStringa(239, BeamMainForm1.AG_sLingua, out strStringa);
				tabConfigurazione.Tabs[3].Text=strStringa;
				gp3D.Text=strStringa;
				Funzioni.RisorsaStringa(287, BeamMainForm1.AG_sLingua, out strStringa);
				tabConfigurazione.Tabs[4].Text=strStringa;
				gpStampa55.Text=strStringa;

				// Tab Pannelli

				// Pannello
				Funzioni.RisorsaStringa(3, BeamMainForm1.AG_sLingua, out strStringa);
				lblLarghezza.Text=strStringa;
				Funzioni.RisorsaStringa(4, BeamMainForm1.AG_sLingua, out strStringa);
				lblAltezza.Text=strStringa;
				Funzioni.RisorsaStringa(5, BeamMainForm1.AG_sLingua, out strStringa);
				lblSpessore.Text=strStringa;
				Funzioni.RisorsaStringa(8, BeamMainForm1.AG_sLingua, out strStringa);
				lblNumPannelli.Text=strStringa;

				// Rifili
				Funzioni.RisorsaStringa(148, BeamMainForm1.AG_sLingua, out strStringa);
				lblPretaglio.Text=strStringa;
				Funzioni.RisorsaStringa(149, BeamMainForm1.AG_sLingua, out strStringa);
				lblLongitudinale.Text=strStringa;
				Funzioni.RisorsaStringa(150, BeamMainForm1.AG_sLingua, out strStringa);
				lblTrasversale.Text=strStringa;
				Funzioni.RisorsaStringa(151, BeamMainForm1.AG_sLingua, out strStringa);
				lblZeta.Text=strStringa;

				// Ardis
				Funzioni.RisorsaStringa(368, BeamMainForm1.AG_sLingua, out strStringa);
				lblRifiloSupArdis.Text=strStringa;
				Funzioni.RisorsaStringa(369, BeamMainForm1.AG_sLingua, out strStringa);
				lblRifiloSinArdis.Text=strStringa;

				// Tab Font

				// Tabella pezzi
				Funzioni.RisorsaStringa(320, BeamMainForm1.AG_sLingua, out strStringa);
				lblColumnTabPezzi.Text=strStringa;
				Funzioni.RisorsaStringa(321, BeamMainForm1.AG_sLingua, out strStringa);
				chkDescrColumnTabPezzi.Text=strStringa;
				Funzioni.RisorsaStringa(316, BeamMainForm1.AG_sLingua, out strStringa);
				chkVisualizzaIdPezzo.Text=strStringa;
				Funzioni.RisorsaStringa(319, BeamMainForm1.AG_sLingua, out strStringa);
				chkPrelievoScarico2D.Text=strStringa;
				Funzioni.RisorsaStringa(317, BeamMainForm1.AG_sLingua, out strStringa);
				chkAbilitaDimLabel.Text=strStringa;
				Funzioni.RisorsaStringa(356, BeamMainForm1.AG_sLingua, out strStringa);
				chkAutoPieceName.Text=strStringa;
				Funzioni.RisorsaStringa(353, BeamMainForm1.AG_sLingua, out strStringa);
				chkChiudeArdis.Text=strStringa;

				// Simula 3D
				Funzioni.RisorsaStringa(211, BeamMainForm1.AG_sLingua, out strStringa);
				lblStepSimulazione.Text=strStringa;

				// Applicazione
				Funzioni.RisorsaStringa(212, BeamMainForm1.AG_sLingua, out strStringa);
				lblFontFamigliaAlt.Text=strStringa;
				Funzioni.RisorsaStringa(214, BeamMainForm1.AG_sLingua, out strStringa);
				lblAltezzaRibbon.Text=strStringa;
				Funzioni.RisorsaStringa(213, BeamMainForm1.AG_sLingua, out strStringa);
				lblAltezzaBarraMessaggi.Text=strStringa;
				Funzioni.RisorsaStringa(257, BeamMainForm1.AG_sLingua, out strStringa);
				lblSpaziForzRib.Text=strStringa;
				Funzioni.RisorsaStringa(258, BeamMainForm1.AG_sLingua, out strStringa);
				lblSpaziForzGal.Text=strStringa;
				Funzioni.RisorsaStringa(313, BeamMainForm1.AG_sLingua, out strStringa);
				lblFontEtichetta.Text=strStringa;
				Funzioni.RisorsaStringa(215, BeamMainForm1.AG_sLingua, out strStringa);
				chkRibbonForzature.Text=strStringa;
				Funzioni.RisorsaStringa(354, BeamMainForm1.AG_sLingua, out strStringa);
				chkAnteprimaDimensioni.Text=strStringa;
				Funzioni.RisorsaStringa(355, BeamMainForm1.AG_sLingua, out strStringa);
				chkAnteprimaCodice.Text=strStringa;
				Funzioni.RisorsaStringa(310, BeamMainForm1.AG_sLingua, out strStringa);
				chkAdattaMateriale.Text=strStringa;
				Funzioni.RisorsaStringa(311, BeamMainForm1.AG_sLingua, out strStringa);
				chkAdattaPezzi.Text=strStringa;
				Funzioni.RisorsaStringa(312, BeamMainForm1.AG_sLingua, out strStringa);
				chkAdattaExtra.Text=strStringa;

				// Stampa Et. 55
				Funzioni.RisorsaStringa(216, BeamMainForm1.AG_sLingua, out strStringa);
				chkStampa5.Text=strStringa;
				Funzioni.RisorsaStringa(346, BeamMainForm1.AG_sLingua, out strStringa);
				lblComputer5.Text=strStringa;
				Funzioni.RisorsaStringa(347, BeamMainForm1.AG_sLingua, out strStringa);
				lblStampante5.Text=strStringa;
				Funzioni.RisorsaStringa(314, BeamMainForm1.AG_sLingua, out strStringa);
				btnReset5.Text=strStringa;

				// Uscita
				Funzioni.RisorsaStringa(217, BeamMainForm1.AG_sLingua, out strStringa);
				chkSpegne.Text=strStringa;
				Funzioni.RisorsaStringa(345, BeamMainForm1.AG_sLingua, out strStringa);
				chkForzaRotazionePezzo.Text=strStringa;

				//*
				// Bottoni
				//*

				// Applicazione
				Funzioni.RisorsaStringa(236, BeamMainForm1.AG_sLingua, out strStringa);
				btnFontFamigliaAlt.Text=strStringa;

				// Uscita
				Funzioni.RisorsaStringa(240, BeamMainForm1.AG_sLingua, out strStringa);
				btnAnnulla.Text=strStringa;

				//*
				// Casella di testo
				//*

				// Angolo aggancio parallelepipedi su tavola di elevazione
				Funzioni.RisorsaStringa(219, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPos.Text=strStringa;
				Funzioni.RisorsaStringa(306, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPosY.Text=strStringa;
				Funzioni.RisorsaStringa(307, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPosZ.Text=strStringa;

				// Quota fra asse del rullo di scarico e asse del rullo di rotazione sul piano di lavoro
				Funzioni.RisorsaStringa(220, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaYPos.Text=strStringa;

				// Angolo aggancio parallelepipedi su tavola di elevazione alta
				Funzioni.RisorsaStringa(275, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPosXAlto.Text=strStringa;
				Funzioni.RisorsaStringa(276, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPosYAlto.Text=strStringa;
				Funzioni.RisorsaStringa(277, BeamMainForm1.AG_sLingua, out strStringa);
				lblAngoloPosZAlto.Text=strStringa;

				// Limite carico dell'area di lavoro della macchina lungo la direzione X
				Funzioni.RisorsaStringa(221, BeamMainForm1.AG_sLingua, out strStringa);
				lblLimiteXCarico.Text=strStringa;

				// quota X, dall'asse X del piano di lavoro, del punto di riferimento per la prima catasta di strisce
				Funzioni.RisorsaStringa(223, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaXCatStr.Text=strStringa;

				// quota Y, dall'asse Y del piano di lavoro, del punto di riferimento per la prima catasta di strisce
				Funzioni.RisorsaStringa(224, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaYCatStr.Text=strStringa;

				// quota X, dall'asse X del piano di lavoro, del punto di riferimento per la prima catasta di parallelepipedi
				Funzioni.RisorsaStringa(225, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaXCatEle.Text=strStringa;

				// quota Y, dall'asse Y del piano di lavoro, del punto di riferimento per la prima catasta di parallelepipedi
				Funzioni.RisorsaStringa(226, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaYCatEle.Text=strStringa;

				// quota X, dall'asse X del piano di lavoro, del punto di culminamento (di deposito) per i pezzi espulsi manualmente
				Funzioni.RisorsaStringa(308, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaXEsp.Text=strStringa;

				// quota Y, dall'asse Y del piano di lavoro, del punto di culminamento (di deposito) per i pezzi espulsi manualmente
				Funzioni.RisorsaStringa(222, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaYEsp.Text=strStringa;

				// quota Y, dall'asse Y del piano di lavoro, del centro del braccio di rotazione tavola di elevazione (abilitata solo se presente sull'area di lavoro della macchina)
				Funzioni.RisorsaStringa(256, BeamMainForm1.AG_sLingua, out strStringa);
				lblQuotaYTavolaElev.Text=strStringa;

				// Velocità di spostamento dello spintore
				Funzioni.RisorsaStringa(227, BeamMainForm1.AG_sLingua, out strStringa);
				lblVelSpintore.Text=strStringa;

				// Velocità di saglita/discesa dei pezzi
				Funzioni.RisorsaStringa(228, BeamMainForm1.AG_sLingua, out strStringa);
				lblVelPezzi.Text=strStringa;

				// Velocità di simulazione
				Funzioni.RisorsaStringa(229, BeamMainForm1.AG_sLingua, out strStringa);
				lblVel3D.Text=strStringa;

				// Velocità ritardo promemoria comandi con simulazione 3D
				Funzioni.RisorsaStringa(230, BeamMainForm1.AG_sLingua, out strStringa);
				lblRitCmd3D.Text=strStringa;

				// Anticipa il taglio progetto su strisce e pezzi
				Funzioni.RisorsaStringa(309, BeamMainForm1.AG_sLingua, out strStringa);
				chkAnticipoTaglio.Text=strStringa;

				// Messaggio di spostamento del pezzo
				Funzioni.RisorsaStringa(372, BeamMainForm1.AG_sLingua, out strStringa);
				chkMsgEspulsione.Text=strStringa;

				// Opzione seleziona e disegna tagli manuali
				Funzioni.RisorsaStringa(373, BeamMainForm1.AG_sLingua, out strStringa);
				chkSelectCutsMan.Text=strStringa;

				//*
				// label
				//*

				// Sistema
				Funzioni.RisorsaStringa(233, BeamMainForm1.AG_sLingua, out strStringa);
				lblDirIcone.Text=strStringa;
				Funzioni.RisorsaStringa(234, BeamMainForm1.AG_sLingua, out strStringa);
				lblDirHomepage.Text=strStringa;
				Funzioni.RisorsaStringa(231, BeamMainForm1.AG_sLingua, out strStringa);
				lblDirArdis.Text=strStringa;
				Funzioni.RisorsaStringa(263, BeamMainForm1.AG_sLingua, out strStringa);
				lblDirArdisExport.Text=strStringa;
				Funzioni.RisorsaStringa(362, BeamMainForm1.AG_sLingua, out strStringa);
				lblDirErrorsPdf.Text=strStringa;

				// Sfoglia
				Funzioni.RisorsaStringa(241, BeamMainForm1.AG_sLingua, out strStringa);
				btnDirIcone.Text=strStringa;
				btnDirHomepage.Text=strStringa;
				btnDirArdis.Text=strStringa;
				btnDirArdisExport.Text=strStringa;
				btnDirErrorsPdf.Text=strStringa;

				// Pannelli
				Funzioni.RisorsaStringa(266, BeamMainForm1.AG_sLingua, out strStringa);
				chkInvCarico.Text=strStringa;
				Funzioni.RisorsaStringa(267, BeamMainForm1.AG_sLingua, out strStringa);
				chkStampaBordoMateriale5.Text=strStringa;
				Funzioni.RisorsaStringa(360, BeamMainForm1.AG_sLingua, out strStringa);
				chkPanelLabel5.Text=strStringa;
				Funzioni.RisorsaStringa(361, BeamMainForm1.AG_sLingua, out strStringa);
				chkRepetitionsPieceLabel5.Text=strStringa;
				Funzioni.RisorsaStringa(268, BeamMainForm1.AG_sLingua, out strStringa);
				chkSovrapEscl.Text=strStringa;
				Funzioni.RisorsaStringa(273, BeamMainForm1.AG_sLingua, out strStringa);
				chkRifiloCoda.Text=strStringa;

				//*
				// Var.
				//*

				// Sistema
				txtDirArdis.Text=BeamMainForm1.AG_sDirArdis;
				txtDirArdisExport.Text=BeamMainForm1.AG_sDirArdisExport;
				txtDirIcone.Text=BeamMainForm1.AG_sDirIcone;
				txtDirHomepage.Text=BeamMainForm1.AG_sDirHomePage;
				txtDirErrorsPdf.Text=BeamMainForm1.AG_sDirErrorsPdf;

				// Angolo aggancio parallelepipedi su tavola di elevazione
				txtAngoloPos.Text=BeamMainForm1.AG_nAngoloPosizione.ToString();
				txtAngoloPosY.Text=BeamMainForm1.AG_nAngoloPosizioneY.ToString();
				txtAngoloPosZ.Text=BeamMainForm1.AG_nAngoloPosizioneZ.ToString();

				// Quota fra asse del rullo di scarico e asse del rullo di rotazione sul piano di lavoro
				txtQuotaYPos.Text=BeamMainForm1.AG_dQuotaYPosizione.ToString();

				// Angolo aggancio parallelepipedi su tavola di elevazione alta
				txtAngoloPosXAlto.Text=BeamMainForm1.AG_nAngoloUp.ToString();
				txtAngoloPosYAlto.Text=BeamMainForm1.AG_nAngoloUpY.ToString();
				txtAngoloPosZAlto.Text=BeamMainForm1.AG_nAngoloUpZ.ToString();

				// Limite carico dell'area di lavoro della macchina lungo la direzione X
				txtLimiteXCarico.Text=BeamMainForm1.AG_dLimiteCaricoMacchinaX.ToString();

				// quota X, dall'asse X del piano di lavoro, del punto di riferimento per la prima catasta di strisce
				txtQuotaXCatStr.Text=BeamMainForm1.AG_dCatastaStrisceX.ToString();

				// quota Y, dall'asse Y del piano di lavoro, del punto di riferimento per la prima catasta di strisce
				txtQuotaYCatStr.Text=BeamMainForm1.AG_dCatastaStrisceY.ToString();

				// quota X, dall'asse X del piano di lavoro, del punto di riferimento per la prima catasta di parallelepipedi
				txtQuotaXCatEle.Text=BeamMainForm1.AG_dCatastaElementiX.ToString();

				// quota Y, dall'asse Y del piano di lavoro, del punto di riferimento per la prima catasta di parallelepipedi
				txtQuotaYCatEle.Text=BeamMainForm1.AG_dCatastaElementiY.ToString();

				// quota X, dall'asse X del piano di lavoro, del punto di culminamento (di deposito) per i pezzi espulsi manualmente
				txtQuotaXEsp.Text=BeamMainForm1.AG_dQuotaEspulsioneX.ToString();

				// quota Y, dall'asse Y del piano di lavoro, del punto di culminamento (di deposito) per i pezzi espulsi manualmente
				txtQuotaYEsp.Text=BeamMainForm1.AG_dQuotaEspulsione.ToString();

				// quota Y, dall'asse Y del piano di lavoro, del centro del braccio di rotazione tavola di elevazione (abilitata solo se presente sull'area di lavoro della macchina)
				txtQuotaYTavolaElev.Text=BeamMainForm1.AG_dQuotaYTavolaElev.ToString();

				// Velocità di spostamento dello spintore
				txtVelSpintore.Text=BeamMainForm1.AG_sVelocitaMovAsseY;

				// Velocità di saglita/discesa dei pezzi
				txtVelPezzi.Text=BeamMainForm1.AG_sVelocitaMov;

				// Velocità di simulazione
				txtVel3D.Text=BeamMainForm1.AG_nVelSimul.ToString();

				// Velocità ritardo promemoria comandi con simulazione 3D
				txtRitCmd3D.Text=BeamMainForm1.AG_nRitardoCmdGpl3D.ToString();

				// Font
				tabConfigurazione.TabFont=this.Font;
				tabConfigurazione.SelectedTabFont=this.Font;

				// Tab Pannelli

				// Pannello
				txtLarghezza.Text=BeamMainForm1.AG_sLarghezzaPannello;
				txtAltezza.Text=BeamMainForm1.AG_sLunghezzaPannello;
				txtSpessore.Text=BeamMainForm1.AG_sSpessorePannello;

				// Inverte carico dei pezzi
				if(BeamMainForm1.AG_sInvCarico=="0")
					chkInvCarico.Checked=false;
				else if(BeamMainForm1.AG_sInvCarico=="1")
					chkInvCarico.Checked=true;

				// Esclusione della sovrapposizione dei pezzi
				if(BeamMainForm1.AG_sSovrapEscl=="0")
					chkSovrapEscl.Checked=false;
				else if(BeamMainForm1.AG_sSovrapEscl=="1")
					chkSovrapEscl.Checked=true;

				// Rifilo di coda
				if(BeamMainForm1.AG_sRifiloCoda=="0")
					chkRifiloCoda.Checked=false;
				else if(BeamMainForm1.AG_sRifiloCoda=="1")
					chkRifiloCoda.Checked=true;

				// Stampa etichette descrizione bordo
				if(!BeamMainForm1.AG_bStampaEtichetteDescrBordo)
					chkStampaBordoMateriale5.Checked=false;
				else
					chkStampaBordoMateriale5.Checked=true;

				// Numero di pannelli
				txtNumPannelli.Text=BeamMainForm1.AG_sNumPann;

				// Pretaglio
				txtPretaglio.Text=""+BeamMainForm1.AG_sRifiloPretaglio;

				// Longitudinale
				txtLongitudinale.Text=""+BeamMainForm1.AG_sRifiloLongitudinale;

				// Trasversale
				txtTrasversale.Text=""+BeamMainForm1.AG_sRifiloTrasversale;

				// Quota Zeta
				txtZeta.Text=""+BeamMainForm1.AG_sRifiloZeta;

				// Ardis
				txtRifiloSupArdis.Text=""+BeamMainForm1.AG_sRifiloSuperioreArdis;
				txtRifiloSinArdis.Text=""+BeamMainForm1.AG_sRifiloSinistroArdis;

				// Tab Font

				// Tabella pezzi
				txtColumnTabPezzi.Text=BeamMainForm1.AG_nColumnTabPieces.ToString();
				chkDescrColumnTabPezzi.Checked=BeamMainForm1.AG_bDescrColumnTabPieces;
				chkVisualizzaIdPezzo.Checked=BeamMainForm1.AG_bVisualizzaIdPezzo;
				chkPrelievoScarico2D.Checked=BeamMainForm1.AG_bPrelievoScarico2D;
				chkAbilitaDimLabel.Checked=BeamMainForm1.AG_bAbilitaDimLabel;
				chkAutoPieceName.Checked=BeamMainForm1.AG_bAutoPieceName;
				chkChiudeArdis.Checked=BeamMainForm1.AG_bChiudeArdis;

				// Applicazione
				if(BeamMainForm1.AG_sFontFamiglia!=""&&BeamMainForm1.AG_sFontSize!="")
					txtFontFamigliaAlt.Text=BeamMainForm1.AG_sFontFamiglia+";"+BeamMainForm1.AG_sFontSize;
				else
					txtFontFamigliaAlt.Text=SystemFonts.DefaultFont.Name.ToString()+";"+Math.Truncate(SystemFonts.DefaultFont.SizeInPoints);
				txtAltezzaBarraMessaggi.Text=BeamMainForm1.AG_nAltezzaBarraMessaggi.ToString();
				txtAltezzaRibbon.Text=BeamMainForm1.AG_nAltezzaRibbon.ToString();
				txtSpaziForzRib.Text=BeamMainForm1.AG_nItemSpacingRF.ToString();
				txtSpaziForzGal.Text=BeamMainForm1.AG_nItemSpacingGC.ToString();
				txtFontEtichetta.Text=BeamMainForm1.AG_sFontSizeEtichetta;
				chkAnteprimaDimensioni.Checked=BeamMainForm1.AG_bAnteprimaDimensioni;
				chkAnteprimaCodice.Checked=BeamMainForm1.AG_bAnteprimaCodice;
				chkAdattaMateriale.Checked=BeamMainForm1.AG_bOttimAdattaTabMateriale;
				chkAdattaPezzi.Checked=BeamMainForm1.AG_bOttimAdattaTabPezzi;
				chkAdattaExtra.Checked=BeamMainForm1.AG_bOttimAdattaTabExtra;
				chkRibbonForzature.Checked=BeamMainForm1.AG_bRibbonForzature;

				// Simula 3D
				txtStepSimulazione.Text=BeamMainForm1.AG_sStepSimulazione;

				// Stampa Et. 55
				chkStampa5.Checked=BeamMainForm1.AG_bStampaEtichette;
				chkPanelLabel5.Checked=BeamMainForm1.AG_bPanelLabel;
				chkRepetitionsPieceLabel5.Checked=BeamMainForm1.AG_bRepetitionsPieceLabel;

				// Uscita
				chkSpegne.Checked=BeamMainForm1.AG_bSpegnePC;
				chkForzaRotazionePezzo.Checked=BeamMainForm1.AG_bForzaRotazionePezzo;

				// Nell'ottimizzazione, abilita forzatura simile al taglio progetto
				chkAnticipoTaglio.Checked=BeamMainForm1.AG_bAnticipoTaglio;

				// Messaggio di spostamento del pezzo
				chkMsgEspulsione.Checked=BeamMainForm1.AG_bMsgEspulsione;

				// Opzione seleziona e disegna tagli manuali
				chkSelectCutsMan.Checked=!BeamMainForm1.AG_bSelectCutsManDisable;

				// Stampa 5
				string sDir=RalneVo.ClassLibraries.TpaIni.GetDirSystem();
				Funzioni.AggiungeSep(ref sDir);
				sDir+="Print";
				if(!Directory.Exists(sDir))
				{
					sDir=RalneVo.ClassLibraries.TpaIni.GetDirSystem();
					Funzioni.AggiungeSep(ref sDir);
					sDir+="Stampa";
				}
				Funzioni.AggiungeSep(ref sDir);
				string sFile=sDir+"Print.Bat";
				if(!File.Exists(sFile))
					sFile=sDir+"Stampa.Bat";
				if(File.Exists(sFile))
				{
					using(StreamReader objFile=new StreamReader(sFile))
					{
						string sLine="";
						string sCmd="";
						string sComputer="";
						string sStampante="";

						while((sLine=objFile.ReadLine())!=null)
						{
							if(sLine!="")
							{
								sCmd=sLine;
								int i1=sCmd.ToUpperInvariant().IndexOf("COPY");
								if(i1>=0)
								{
									sCmd=sCmd.Substring(i1+"COPY".Length).Trim();
									i1=sCmd.IndexOf("\"");
									if(i1>=0)
									{
										sCmd=sCmd.Substring(i1+1);
										i1=sCmd.IndexOf("\"");
										if(i1>=0)
											sCmd=sCmd.Substring(0, i1);
									}
									sStampante=sCmd;
									i1=sCmd.IndexOf(@"\\");
									if(i1>=0)
									{
										sComputer=sCmd.Substring(i1+2);
										i1=sComputer.IndexOf(@"\");
										if(i1>=0)
										{
											sStampante=sComputer.Substring(i1+1);
											sComputer=sComputer.Substring(0, i1);
										}
									}
								}
							}
						}
						txtComputer5.Text=sComputer;
						txtStampante5.Text=sStampante;
					}
				}
				chkStampa_CheckedChanged(null, null);

				// Administrator
				if(BeamMainForm1._pswManager.CurrentPasswordLevel>=2)
				{
					lblDirHomepage.Enabled=true;
					txtDirHomepage.Enabled=true;
					btnDirHomepage.Enabled=true;
					lblDirIcone.Enabled=true;
					txtDirIcone.Enabled=true;
					btnDirIcone.Enabled=true;
					lblDirArdis.Enabled=true;
					txtDirArdis.Enabled=true;
					btnDirArdis.Enabled=true;
					lblDirArdisExport.Enabled=true;
					txtDirArdisExport.Enabled=true;
					btnDirArdisExport.Enabled=true;
					lblDirErrorsPdf.Enabled=true;
					txtDirErrorsPdf.Enabled=true;
					btnDirErrorsPdf.Enabled=true;
					chkChiudeArdis.Enabled=true;

					lblFontFamigliaAlt.Enabled=true;
					txtFontFamigliaAlt.Enabled=true;
					btnFontFamigliaAlt.Enabled=true;
					lblAltezzaBarraMessaggi.Enabled=true;
					txtAltezzaBarraMessaggi.Enabled=true;
					lblAltezzaRibbon.Enabled=true;
					txtAltezzaRibbon.Enabled=true;
					lblSpaziForzRib.Enabled=true;
					txtSpaziForzRib.Enabled=true;
					lblSpaziForzGal.Enabled=true;
					txtSpaziForzGal.Enabled=true;
					lblFontEtichetta.Enabled=true;
					txtFontEtichetta.Enabled=true;
					chkAdattaMateriale.Enabled=true;
					chkAdattaPezzi.Enabled=true;
					chkAdattaExtra.Enabled=true;

					gp3D.Enabled=true;
				}

				// BeamBoardStandUp
				if(Program.AG_bBeamBoardStandUp)
				{
					tab3D.Visible=false;
					lblNumPannelli.Enabled=false;
					txtNumPannelli.Enabled=false;
					lblPretaglio.Enabled=false;
					txtPretaglio.Enabled=false;
					lblZeta.Enabled=false;
					txtZeta.Enabled=false;
					chkRifiloCoda.Enabled=false;
					chkInvCarico.Enabled=false;
					chkSovrapEscl.Enabled=false;
					chkRepetitionsPieceLabel5.Visible=false;
					lblRifiloSupArdis.Visible=false;
					lblRifiloSinArdis.Visible=false;
					txtRifiloSupArdis.Visible=false;
					txtRifiloSinArdis.Visible=false;
					chkSelectCutsMan.Visible=false;
				}

				// Tavola di elevazione assente
				if(BeamMainForm1.AG_sTavolaElevAbil!="1")
				{
					chkForzaRotazionePezzo.Enabled=false;
				}
			}
		}

		private void btnFontFamigliaAlt_Click(object sender, System.EventArgs e)
		{
			if(txtFontFamigliaAlt.Text!="")
			{
				string[] sTmp=txtFontFamigliaAlt.Text.Split(';');
				double dSize;
				if(sTmp.Length>=2&&double.TryParse(sTmp[1], out dSize))
					fontDialog1.Font=new Font(sTmp[0], (float)dSize);
				if(fontDialog1.ShowDialog()==System.Windows.Forms.DialogResult.OK)
					txtFontFamigliaAlt.Text=fontDialog1.Font.Name.ToString()+";"+fontDialog1.Font.SizeInPoints;
			}
		}

		private void btnDirIcone_Click(object sender, System.EventArgs e)
		{
			fbSfoglia.SelectedPath=txtDirIcone.Text;
			if(fbSfoglia.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				txtDirIcone.Text=fbSfoglia.SelectedPath;
		}

		private void btnDirHomepage_Click(object sender, System.EventArgs e)
		{
			fbSfoglia.SelectedPath=txtDirHomepage.Text;
			if(fbSfoglia.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				txtDirHomepage.Text=fbSfoglia.SelectedPath;
		}

		private void btnDirArdis_Click(object sender, System.EventArgs e)
		{
			fbSfoglia.SelectedPath=txtDirArdis.Text;
			if(fbSfoglia.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				txtDirArdis.Text=fbSfoglia.SelectedPath;
		}

		private void btnDirArdisExport_Click(object sender, System.EventArgs e)
		{
			fbSfoglia.SelectedPath=txtDirArdisExport.Text;
			if(fbSfoglia.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				txtDirArdisExport.Text=fbSfoglia.SelectedPath;
		}
	}
}
