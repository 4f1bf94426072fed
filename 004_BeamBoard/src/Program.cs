using System;
using System.IO;
using System.Windows.Forms;			//For answer  with message
using System.Runtime.InteropServices;		//For control Hardware Key
using System.Threading;			//For control process
using System.Security.AccessControl;
using System.Diagnostics;
using System.Xml;

namespace BeamBoard
{
    /// <summary>
    /// Summary description for Program.
    /// </summary>
    internal static class Program
    {
		private const int SENTINEL_TPA_CODE = 16034;

		public static string AG_strFileXml5;
		static bool albatrosConnection = false;
		internal static RalneVo.CncInizialization.v2.CncError CncOleInitialization = new RalneVo.CncInizialization.v2.CncError();

		public static  bool   AG_bChiave3D = false;
		public static  bool   AG_bChiaveOptim = false;
        public static  bool   AG_bChiave = false;	// Chiave Hardware
        public  static bool   AG_bInitCnc = true;	// Inizializzazione albatros
		public static bool AG_bBeamBoardStandUp = false;			//indica se è la versione standup
		public static int AG_nChiave  =0;
		public static int AG_nChiaveStandUp = 0;
		public static int isKey = 0;
		// costanti per la gestione delle finestre
        private const int SW_RESTORE = 9;

		public static int AG_nRitardoCncOk = 0;	//Ritardo prima dell'invio pezzi al CNC dopo il lancio delle fasi di 'OK' 200 msec....
		
		//variabili di valore 
        public static String AG_sLingua = "ENU";

        //variabili di classe
		public static FunzioniGlobali Funzioni;

		// Costruttori per la classe di componente OptError
		public static RalneVo.OptiCutterBase.OptiErrors OptiErrors1;									// premutura clamp vs distanza Xminima
		public static RalneVo.OptiCutterBase.OptiErrors OptiErrors2;									// premutura clamp vs lunghezza asse x
		public static RalneVo.OptiCutterBase.OptiErrors OptiErrors3;									// premutura clamp vs fine corsa
		public static RalneVo.OptiCutterBase.OptiErrors OptiErrors4;

		//API per dare il focus alla mainform se è già caricata
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
   
		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
 
		[DllImport("user32.dll")]
		private static extern bool IsIconic(IntPtr hWnd);
 
		// Funzioni

		public static bool AlbatrosConnection{get {return albatrosConnection;}}

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
			//Abilita Visual style per l'applicazione
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Funzioni = new FunzioniGlobali();

			// Classe di Componente OptError
			OptiErrors1 = new RalneVo.OptiCutterBase.OptiErrors();
			OptiErrors1.LoadFileError();										// premutura clamp vs distanza Xminima

			OptiErrors2 = new RalneVo.OptiCutterBase.OptiErrors();
			OptiErrors2.LoadFileError2();										// premutura clamp vs lunghezza asse x

			OptiErrors3 = new RalneVo.OptiCutterBase.OptiErrors();
			OptiErrors3.LoadFileError3();										// premutura clamp vs fine corsa
			
			AG_sLingua = RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("Tpa","Language","");

			if (!TestaChiave())
			{
				string sMessage = "";
				// Manca la chiave dura. TPA4
				Funzioni.RisorsaStringa(291, AG_sLingua, out sMessage);
				MessageBox.Show(sMessage,"BeamBoard",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Application.ExitThread();
				return;
			}

			Process current = Process.GetCurrentProcess();

			//verifica se l'applicazione è già caricata
			Process[] processes = Process.GetProcessesByName(Application.ProductName);
			if (processes.Length > 1)
			{
				//Get the Window handle of the other instance
				int index = 0;
				if (processes[index].Id == current.Id)
					index = 1;
				IntPtr hWnd = processes[index].MainWindowHandle;
				if (IsIconic(hWnd))
				{
					ShowWindowAsync(hWnd, SW_RESTORE);
				}
				SetForegroundWindow(hWnd);

				//End this instance
				Application.ExitThread();
				return;
			}

			//Chiude il programma OPTIMIZER se aperto prima di avviare beamboard
			Process[] p = Process.GetProcessesByName("OPTIMIZER");
			if (p.Length >= 1) //l'opy è aperto --> TOGLIERE IL TAGLIO DAL PASSAGGIO
			{
				for (int i = p.Length - 1;i >= 0;i--)
				{
					p[i].Kill();
					p[i].Close();
				}
			}
			
			ManageAlbatrosObject();

            Application.Run(new BeamMainForm());
        }

		private static void ManageAlbatrosObject()
		{
			string sExeFolder = Application.ExecutablePath;
			int nPos = sExeFolder.LastIndexOf(Path.DirectorySeparatorChar);
			if (nPos >= 0)
				sExeFolder = sExeFolder.Substring(0,nPos);
			Funzioni.AggiungeSep(ref sExeFolder);

			string   sSysFolder = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
			Funzioni.AggiungeSep(ref sSysFolder);

			AG_strFileXml5 = sSysFolder + "BeamBoard.Xml";
			if (!System.IO.File.Exists(AG_strFileXml5))
				AG_strFileXml5 = sExeFolder + "BeamBoard.Xml"; //default nel caso manchi nella root

			LeggeXmlInit(null);												// Legge xml di inizializzazione

			// Attendo che sia tutto acceso
			System.Threading.Thread.Sleep(AG_nRitardoCncOk);					// Ritardo prima della copia

            if (RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("TPA","OffLine","0") != "0")
            {
				return;
            }
			
			//Show splash message
			RalneVo.SplashAbout.v2.Message msg = new RalneVo.SplashAbout.v2.Message(); 
			msg.Text = "Loading CNC Objects ...";
			msg.Show();

			//inizializza la connessione con albatros
			CncOleInitialization.Albatros32 = true;
			int j = 0;
			do
			{
				if (j > 10)
				{
					//tenta la connessione per 10 volte, se non va a buon fine lascia inizializzato l'oggetto Plc
					break; 
				}
				albatrosConnection = CncOleInitialization.InitConnection();
				System.Threading.Thread.Sleep(250);
				j++;
			} while (albatrosConnection == false);
						
			if (albatrosConnection == false)
			{
				// Errore di connessione AlbatrosCom ... Il programma non inizializza il CNC
				AG_bInitCnc = false;
				string sMessage = "";
				Funzioni.RisorsaStringa(289, AG_sLingua, out sMessage);
				MessageBox.Show(sMessage,"BeamBoard",MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			// chiude la finestra di splash
			msg.Close();
		}

		private static void LeggeXmlInit(string strVariabile)
		{
			try
			{
				// ReadXml ....
				XmlDocument doc = new XmlDocument();
				
				// File usato dall'albatros Nuovo contenente solo le variabili interessate
				doc.Load(AG_strFileXml5);
                
				string	strValore;
				
				foreach(XmlNode xe in doc.DocumentElement)
				{
					string strVarName = xe.Name;
					switch (strVarName)
					{
						case "RitardoCncOk":
							if (strVariabile == xe.Name)
							{	//solo su variabile cosi riscrive nell'xml gli attributi
								xe.Attributes[0].Value = AG_nRitardoCncOk.ToString();
							}
							else if (strVariabile == null)
							{
								strValore = xe.Attributes[0].Value;
								AG_nRitardoCncOk = Convert.ToInt32(strValore);
							}
							break;
					}
				}					
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
		}

		private static bool CheckHardwareKey()
		{
			TpaUBQ.HWKeysQueryClass hwkQ;
        
			hwkQ = new TpaUBQ.HWKeysQueryClass();

			//check for the HardLock presence, if no hardlock is present the function returns 1
			if(hwkQ.CheckHardwareKeyPresence(SENTINEL_TPA_CODE)!=0)
				return false;

			//if the hasp is present open the hasp and read the first two bytes from the hasp memory
			var hwkData = hwkQ.ReadHardwareKey(SENTINEL_TPA_CODE);
        
			byte[] buffer = (byte[]) hwkData;  
			return true;
		}

		/// <summary>
		/// Funzione che gestisce la chiave hardware al fine di attivare flag su Optmenage
		/// per la gestione dello sfrido
		/// </summary>
		public static bool TestaChiave()
		{
			try
			{
				int nPos = 80;
				int nPos2 = 144;
				AG_nChiave = ReadKeyHW(SENTINEL_TPA_CODE, false, 19, ref nPos);
				AG_nChiaveStandUp = ReadKeyHW(SENTINEL_TPA_CODE, false, 19, ref nPos2);

				//!!! Chiave hardware assente
				if (AG_nChiave == 1 && AG_nChiaveStandUp == 1)
					return false;

				AG_bChiave = true;

				if (AG_nChiave == 2 || AG_nChiaveStandUp == 2)
				{
					string strCustCode = RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("OPTI_CUTTER","CustCode","");
                        
					//gestisco il timber/BeamBoardH5
					if (strCustCode == "")
						strCustCode = RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("OPTI_CUTTER","CustomerCode","");

					int intCustCode = 0;
					int.TryParse(strCustCode,out intCustCode);
					if (intCustCode <= 1000)
					{
						AG_bChiave3D = true;				//TimberH7 o BeamBoardH5 (con licenza 3D)
					}
					else
					{
						AG_bBeamBoardStandUp = true;		//BeamBoardH5 standup
					}
					AG_bChiaveOptim = false;
				}
				else
				{
					nPos = 16;
					int nPos5 = 48;
					if (ReadKeyHW5(SENTINEL_TPA_CODE, false, 39, ref nPos, ref nPos5) == 0)
					{
						AG_bChiave3D = true;
					}

					//caso base Timber che può avere 3D e no standup
					if (AG_nChiave != 0 && AG_nChiaveStandUp == 0)
						AG_bChiave3D = false;

					if (AG_nChiave == 0 && AG_nChiaveStandUp == 0)
					{
						//!!! Chiave non abilitata per versione BeamBoard --> richiedi versione TIMBER/BeamBoardV
						if (MessageBox.Show("BeamBoardV","BeamBoard",MessageBoxButtons.YesNo,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							AG_bChiave3D = false;
							AG_bBeamBoardStandUp = true;
						}
					}
					//Caso standup senza 3D
					else if (AG_nChiaveStandUp == 0)
					{
						AG_bChiave3D = false;
						AG_bBeamBoardStandUp = true;						//TimberH7 o BeamBoardH5
					}


					nPos = 1;
					nPos5 = 2;
					if (ReadKeyHW25(44375, false, 41, ref nPos, ref nPos5) == 0)
					{
						AG_bChiaveOptim = true;
					}
				}

				return true;
			}
			catch (System.Exception ex)
			{
				ex.ToString();
				return false;
			}
		}
		private static int ReadKeyHW(int nHardestSentinel, bool onlyIs, int nAddr, ref int valRead)
		{
			isKey = 0;

			int retVal = 0;
			try
			{
				object HWKData; 

				var hwkQ = new TpaUBQ.HWKeysQueryClass();
				//check for the HardLock presence, if no hardlock is present the function returns 1
				isKey = hwkQ.CheckHardwareKeyPresence(nHardestSentinel);
                
				//!!! Chiave hardware presente con codice modello atteso	2 = HardLock presente
				// se isKey = 2 interrompe
				if (isKey == 0)
				{
					if (onlyIs) return 0;

					//if the hasp is present open the hasp and read the first two bytes from the hasp memory
					HWKData = hwkQ.ReadHardwareKey(nHardestSentinel);
					if (HWKData != null)
					{
						byte[] buffer = (byte[]) HWKData;  
						if (nAddr < 0 || nAddr > buffer.GetUpperBound(0)) return 1;
						retVal = buffer[nAddr];

						//gestisco il tipo TPA.NUMERO_TIMBER della chiave
						if ((valRead & retVal) != valRead)
						{
							string sMessage = "";
							Funzioni.RisorsaStringa(291, AG_sLingua, out sMessage);
							isKey = 1;
							return isKey;
						}

						return 0;
					}
					return 1;
				}
				else
				{
					isKey = 2;
				}
			}
			catch (System.Exception ex)
			{
				ex.ToString();
				return 1;
			}
			return isKey;
		}
		private static int ReadKeyHW5(int nHardestSentinel, bool onlyIs, int nAddr, ref int valRead, ref int valRead5)
		{
			int retVal = 0;

			try
			{
				retVal = 0;
				object HWKData;
                int i = 0;

				var hwkQ = new TpaUBQ.HWKeysQueryClass();			
				//check for the HardLock presence, if no hardlock is present the function returns 1
				retVal = hwkQ.CheckHardwareKeyPresence(nHardestSentinel);
                
				//!!! Chiave hardware presente con codice modello atteso	2 = HardLock presente
				// se retVal = 2 interrompe
				if (retVal == 0)
				{
					if (onlyIs) return 0;

					//if the hasp is present open the hasp and read the first two bytes from the hasp memory
					HWKData = hwkQ.ReadHardwareKey(nHardestSentinel);
					if (HWKData != null)
					{
						byte[] buffer = (byte[]) HWKData;  
						if (nAddr < 0 || nAddr  > buffer.GetUpperBound(0)) return 1;
						i = buffer[nAddr];

						//gestisco il tipo TPA.NUMERO_TIMBERH5 della chiave
						if ((valRead & i) != valRead && (valRead5 & i) != valRead5)
							retVal = 1;

						return retVal;
					}
					return 1;
				}
				else
				{
					string sMessage = "";
					Funzioni.RisorsaStringa(290, AG_sLingua, out sMessage);
					MessageBox.Show(sMessage,"BeamBoard",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch (System.Exception ex)
			{
				ex.ToString();
				return 1;
			}

			return retVal;
		}

		private static int ReadKeyHW25(int nHardestSentinel, bool onlyIs, int nAddr, ref int valRead, ref int valRead5)
		{
			int retVal = 0;

			try
			{
				retVal = 0;
				object HWKData;
                int i = 0;

				var hwkQ = new TpaUBQ.HWKeysQueryClass();			
				//check for the HardLock presence, if no hardlock is present the function returns 1
				retVal = hwkQ.CheckHardwareKeyPresence(nHardestSentinel);
                
				//!!! Chiave hardware presente con codice modello atteso	2 = HardLock presente
				// se retVal = 2 interrompe
				if (retVal == 0)
				{
					if (onlyIs) return 0;

					//if the hasp is present open the hasp and read the first two bytes from the hasp memory
					HWKData = hwkQ.ReadHardwareKey(nHardestSentinel);
					if (HWKData != null)
					{
						byte[] buffer = (byte[]) HWKData;  
						if (nAddr < 0 || nAddr  > buffer.GetUpperBound(0)) return 1;
						i = buffer[nAddr];

						//gestisco il tipo TPA.NUMERO_TIMBER della chiave
						if ((valRead & i) != valRead && (valRead5 & i) != valRead5)
							retVal = 1;

						return retVal;
					}
					return 1;
				}
				else
				{
					string sMessage = "";
					Funzioni.RisorsaStringa(290, AG_sLingua, out sMessage);
					MessageBox.Show(sMessage,"BeamBoard",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch (System.Exception ex)
			{
				ex.ToString();
				return 1;
			}
			return retVal;
		}
    }
}
