/*
 * Checks a hardware license key when the form loads and then closes the form at once. The
 * constructor works out the executable's folder, and every file path below is built from it.
 * VerificaChiaveArdis fills in a template batch file and runs it. It waits for a marker file, then
 * reads the serial number from the batch's text output. If that serial number is in a fixed list,
 * it keeps a copy of the output. RitardoMs supplies the waits and keeps window messages pumping
 * while they run.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CheckOptimKey {
	public partial class MainForm : Form {
		/// <summary>
		/// Once set false, later calls to VerificaChiaveArdis return true without running the batch
		/// again.
		/// </summary>
		private bool AG_bPrimaVoltaArdis = true;

		public struct stErrore {
			public int nErrore;
			public string sNomeFile;
			public string sErrore;
		}

		public struct stAvviso {
			public int nAvviso;
			public string sNomeFile;
			public string sAvviso;
		}

		public FunzioniGlobali Funzioni;
		public string AG_sDirEseguibile;
		public string AG_strFileXml;
		public string AG_strFileXmlManuten;
		public string AG_sDirPannelli;
		public string AG_sLarghezzaPannello;
		public string AG_sLunghezzaPannello;
		public string AG_sVelTaglio;
		public string AG_sFileErrori;
		public string AG_sFileAvvisi;
		public string AG_sPresenzaLaser;
		public string AG_sLarghezzaMaxPannello;
		public string AG_sLunghezzaMaxPannello;
		public string AG_sAltezzaMaxPannelli;
		public string AG_sDistanzaMinimaPinze;
		public string AG_sSpessoreLama;
		public string AG_sLamaMotorizzata;
		public string AG_sSolcoLarghezza;
		public string AG_sSolcoProf;
		public string AG_sSolcoCorrez;
		public string AG_sFinestraCorrez;
		public string AG_sDirArdis;
		public string AG_sDirIcone;
		public string AG_sDirHomePage;
		public string AG_sDirArdisExport;
		public string AG_sTavolaElevAbil;
		public string AG_sDirArdisConf;
		public string AG_sImmagineManuten;
		public string AG_sDirManuten;
		public string AG_sDirPieceParameters;
		public string AG_strFileXmlPieceParameters;
		public string AG_sDirErrorsPdf;
		public string AG_sManutenAbil;
		public string AG_sManutenAbil1;
		public string AG_sManutenAbil2;
		public string AG_sManutenAbil3;
		public string AG_sManutenAbil4;
		public string AG_sManutenAbil5;
		public string AG_sManutenAbil6;
		public string AG_sManutenAbil7;
		public string AG_sManutenAbil8;
		public string AG_sManutenAbil9;
		public string AG_sManutenAbil10;
		public string AG_sIngombroPinzeX;
		public string AG_sIngombroPinzeY;
		public string AG_sIngombroLama;
		public string AG_strFileXmlReport;
		public string AG_strFileXmlReportBackup;
		public string AG_sIngombroMinimoStrisciaY;
		private string AG_sLingua = "";

		/// <summary>
		/// Funzioni gets a back reference to this form before any helper is called.
		/// </summary>
		public MainForm() {
			InitializeComponent();
			Funzioni = new FunzioniGlobali();
			Funzioni.frmMain1 = this;
			AG_sDirEseguibile = Application.ExecutablePath;
			// Cuts the file name off the executable path, so "C:\App\x.exe" becomes "C:\App". A
			// path with no backslash is kept whole.
			int n = AG_sDirEseguibile.LastIndexOf("\\");
			if (n >= 0) {
				AG_sDirEseguibile = AG_sDirEseguibile.Substring(0, n);
			}
		}

		void MainForm_Load(object sender, EventArgs e) {
			// The result is ignored, because the form closes right after the check.
			VerificaChiaveArdis();

			Close();
		}

		/// <summary>
		/// Returns true only if a serial number was read, or if the check already ran. It returns
		/// false if the runtime folder is missing, no serial number is found, the wait times out,
		/// or an exception occurs.
		/// </summary>
		bool VerificaChiaveArdis() {
			bool bEsito = false;

			try {
				if (AG_bPrimaVoltaArdis) {
					string sPercorso = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
					Funzioni.AggiungeSep(ref sPercorso);
					sPercorso = sPercorso + "CodeMeter\\Runtime\\Bin";
					Funzioni.AggiungeSep(ref sPercorso);
					if (Directory.Exists(sPercorso)) {
						string sFileSorgente = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sFileSorgente);
						sFileSorgente = sFileSorgente + "ArdisLicense.Bat";
						string sFileSorgente5 = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sFileSorgente5);
						sFileSorgente5 = sFileSorgente5 + "ArdisLicense5.Bat";
						string sFileDest = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sFileDest);

						sFileDest = sFileDest + "ArdisLicense.Txt";
						string sFileDest5 = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sFileDest5);
						sFileDest5 = sFileDest5 + "ArdisLicense_6275_160831.Txt";

						// Deletes the output files from any earlier run, so stale results are not
						// read. This also lets File.Copy below succeed without needing to
						// overwrite.
						string sFile = sFileDest;
						if (File.Exists(sFile)) {
							File.Delete(sFile);
						}
						sFile = sFileDest5;
						if (File.Exists(sFile)) {
							File.Delete(sFile);
						}

						string sDir = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sDir);
						string sRiga = "";
						string sRigaPulita = "";
						string sPercorsoEsecCodemeter;
						using (StreamReader sr = new StreamReader(sFileSorgente)) {
							using (StreamWriter sw = new StreamWriter(sFileSorgente5)) {
								while ((sRiga = sr.ReadLine()) != null) {
									sRigaPulita = sRiga;
									// Only the first "%1" and "%2" in each line are replaced.
									// Every "%3" is replaced with the executable folder, which
									// ends in a separator.
									int p = sRigaPulita.IndexOf("%1");
									if (p >= 0) {
										sRigaPulita = sRigaPulita.Substring(0, p) + sPercorso + sRigaPulita.Substring(p + "%1".Length);
									}
									p = sRigaPulita.IndexOf("%2");
									if (p >= 0) {
										sRigaPulita = sRigaPulita.Substring(0, p) + sFileDest + sRigaPulita.Substring(p + "%2".Length);
									}
									p = sRigaPulita.IndexOf("%3");
									if (p >= 0) {
										sRigaPulita = sRigaPulita.Replace("%3", sDir);
									}
									sw.WriteLine(sRigaPulita);
								}
							}
						}
						sDir = AG_sDirEseguibile;
						Funzioni.AggiungeSep(ref sDir);
						// The batch is expected to create this marker file when it finishes. It is
						// deleted first so that an old marker does not end the wait early.
						sPercorsoEsecCodemeter = sDir + "CodeMeter.Txt";
						if (File.Exists(sPercorsoEsecCodemeter)) {
							File.Delete(sPercorsoEsecCodemeter);
						}

						System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sFileSorgente5));
						RitardoMs(250);
						DateTime d1 = System.DateTime.Now;
						// Polls every 150 ms and gives up after one minute, even if the marker
						// never appears.
						while (!File.Exists(sPercorsoEsecCodemeter)) {
							RitardoMs(150);
							DateTime d2 = System.DateTime.Now;
							TimeSpan t1 = d2.Subtract(d1);
							if (t1.Minutes >= 1) {
								break;
							}
						}
						RitardoMs(300);
						d1 = System.DateTime.Now;
						bool bEsci = true;
						// Retries while the output file is missing, or while reading it throws,
						// for example because it is still being written. The elapsed-time check
						// below ends the loop.
						do {
							try {
								bEsci = true;
								if (File.Exists(sFileDest)) {
									string s = "";
									using (StreamReader sr = new StreamReader(sFileDest)) {
										while ((sRiga = sr.ReadLine()) != null) {
											// For a line such as "... Serial Number 3-123 xyz", s
											// becomes "3-123". A serial number at the very end of
											// a line, with no space after it, is not picked up.
											int p = sRiga.IndexOf("Serial Number ");
											if (p >= 0) {
												sRigaPulita = sRiga.Substring(p + "Serial Number ".Length);
												p = sRigaPulita.IndexOf(" ");
												if (p >= 0) {
													s = sRigaPulita.Substring(0, p);
													break;
												}
											}
										}
									}
									if (s != "") {
										if (s == "3-3443074" || s == "3-3443353" || s == "3-3443354" || s == "3-3443355" || s == "3-3443356" || s == "3-3443357" || s == "3-3443358" || s == "3-3443359" || s == "3-3443360" || s == "3-3443361" ||
											s == "3-3443452" || s == "3-3443453" || s == "3-3443454" || s == "3-3443455" || s == "3-3443456" || s == "3-3443457" || s == "3-3443458" || s == "3-3443459" || s == "3-3443460" || s == "3-3443461") {
											if (File.Exists(sFileDest)) {
												File.Copy(sFileDest, sFileDest5);
											}
										}
										// Any serial number counts as success. Membership in the
										// list only decides whether a copy of the output is kept.
										AG_bPrimaVoltaArdis = false;
										bEsito = true;
										break;
									}
									else {
										bEsito = false;
										break;
									}
								}
							}
							catch (Exception e1) {
								bEsci = false;
								System.Threading.Thread.Sleep(150);
								Funzioni.ScriveDebug("BeamMainForm", 2, 0, "VerificaChiaveArdis-" + e1.Message.ToString() + e1.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
							}
							if (AG_bPrimaVoltaArdis) {
								DateTime d1a = System.DateTime.Now;
								TimeSpan t1 = d1a.Subtract(d1);
								// Compares the Seconds component of the time elapsed since the
								// wait began against 25.
								if (t1.Seconds >= 25) {
									bEsito = false;
									break;
								}
							}
						} while (!bEsci || !File.Exists(sFileDest));
						// The filled-in batch file is removed once the check has finished.
						if (File.Exists(sFileSorgente5)) {
							File.Delete(sFileSorgente5);
						}
					}
					AG_bPrimaVoltaArdis = false;
				}
				else {
					bEsito = true;
				}
			}
			catch (Exception e) {
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "VerificaChiaveArdis-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

			return bEsito;
		}

		/// <summary>
		/// Waits without blocking the window by pumping messages until the stopwatch passes
		/// nRitardo. A value of zero returns at once. A negative value pumps messages once and then
		/// returns.
		/// </summary>
		public void RitardoMs(int nRitardo) {
			if (nRitardo == 0) {
				return;
			}
			System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
			sw.Start();     // Start timer 
			do {
				Application.DoEvents();
			} while (sw.ElapsedMilliseconds < nRitardo);
			sw.Stop();
		}
	}
}
