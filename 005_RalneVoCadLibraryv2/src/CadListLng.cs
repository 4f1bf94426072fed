using System;
using System.Collections.Generic;
using System.IO;

namespace RalneVo.CadLibrary.v2 {
	/// <summary>
	/// Classe per la gestione delle lingue
	/// </summary>
	public sealed class CadListLng {
		private bool _useXml;
		private bool modifyAll;
		private int mCountIdObj;
		private string _lastDllOpen;

		private string stDirExe;
		private string stDirLng;

		private string currLangCodeWIN;
		private string defaultLangCodeWIN;

		private string currEnglishName;
		private string defaultEnglishName;

		private string currCultureName;
		private string defaultCultureName;

		private Dictionary<int, CadLng> myListLng;
		private Dictionary<int, CadLngCom> myListDll;

		#region COSTRUTTORE
		public CadListLng() {
			_useXml = true;
			modifyAll = true;
			_lastDllOpen = "";

			stDirExe = string.Empty;
			stDirLng = string.Empty;

			currLangCodeWIN = string.Empty;
			defaultLangCodeWIN = string.Empty;

			currEnglishName = "";
			defaultEnglishName = "";

			currCultureName = "";
			defaultCultureName = "";

			mCountIdObj = 0;

			//Ricavo le directory dove aprire i files delle lingue
			myListLng = new Dictionary<int, CadLng>();
			myListDll = new Dictionary<int, CadLngCom>();

			LanguageSettings myIni = new LanguageSettings();
			string stCurrLang = myIni.GetLanguage().ToUpperInvariant();
			string stDefaultLang = myIni.GetDefaultLanguage().ToUpperInvariant();

			stDirExe = myIni.GetDirExe();
			stDirLng = myIni.GetDirLanguage();

			string newLang = string.Empty;
			LanguageSettings.MatchLangWin(stCurrLang, ref newLang, ref currLangCodeWIN, ref currEnglishName, ref currCultureName);
			LanguageSettings.MatchLangWin(stDefaultLang, ref newLang, ref defaultLangCodeWIN, ref defaultEnglishName, ref defaultCultureName);
		}

		public CadListLng(string newFolder, string newMachine) {
			_useXml = true;
			modifyAll = true;
			_lastDllOpen = "";

			stDirExe = string.Empty;
			stDirLng = string.Empty;

			currLangCodeWIN = string.Empty;
			defaultLangCodeWIN = string.Empty;

			currEnglishName = "";
			defaultEnglishName = "";

			currCultureName = "";
			defaultCultureName = "";

			mCountIdObj = 0;

			//Ricavo le directory dove aprire i files delle lingue
			myListLng = new Dictionary<int, CadLng>();
			myListDll = new Dictionary<int, CadLngCom>();

			LanguageSettings myIni = new LanguageSettings(newFolder, newMachine);
			string stCurrLang = myIni.GetLanguage().ToUpperInvariant();
			string stDefaultLang = myIni.GetDefaultLanguage().ToUpperInvariant();

			stDirExe = myIni.GetDirExe();
			stDirLng = myIni.GetDirLanguage();

			string newLang = string.Empty;
			LanguageSettings.MatchLangWin(stCurrLang, ref newLang, ref currLangCodeWIN, ref currEnglishName, ref currCultureName);
			LanguageSettings.MatchLangWin(stDefaultLang, ref newLang, ref defaultLangCodeWIN, ref defaultEnglishName, ref defaultCultureName);
		}
		#endregion

		#region DISTRUTTORE
		~CadListLng() { CloseAll(); }
		#endregion

		#region PROPRIETA'
		public bool ModifyAllLanguage {
			get { return modifyAll; }
			set { modifyAll = value; }
		}

		public bool UseXml {
			get { return _useXml; }
			set { _useXml = value; }
		}

		/// <summary>
		/// Ritorna il codice della lingua corrente di Windows
		/// </summary>
		/// <returns>Stringa con il codice</returns>
		public string GetLanguage() {
			return currLangCodeWIN;
		}
		#endregion

		#region METODI
		/// <summary>
		/// Controlla se un oggetto CadLng utilizza la lingua corrente o quella di default
		/// </summary>
		/// <param name="idFile">Oggetto da controllare</param>
		/// <returns>true se utilizza quella corrente</returns>
		public bool UseCurrentLanguage(int idFile) {
			if (idFile <= 0) { return false; }
			if (myListLng.ContainsKey(idFile)) { return myListLng[idFile].UseCurrentLanguage(); }
			if (myListDll.ContainsKey(idFile)) { return myListDll[idFile].UseCurrentLanguage(); }
			return false;
		}

		/// <summary>
		/// Ritorna il percoso aperto degli oggetto CadLng
		/// </summary>
		/// <param name="idFile">Oggetto da controllare</param>
		/// <returns>Percorso esteso dell'oggetto</returns>
		public string PathFileName(int idFile) {
			if (idFile <= 0) { return string.Empty; }
			if (myListLng.ContainsKey(idFile)) { return myListLng[idFile].PathFileName; }
			if (myListDll.ContainsKey(idFile)) { return myListDll[idFile].PathFileName; }
			return string.Empty;
		}

		/// <summary>
		/// Chiude tutti gli oggetti gestiti
		/// </summary>
		public void CloseAll() {
			if (myListLng != null) {
				for (int k = 1; k <= mCountIdObj; k++) {
					if (myListLng.ContainsKey(k)) {
						myListLng[k].Close(false);
					}
				}
				myListLng.Clear();
			}

			if (myListDll != null) {
				for (int k = 1; k <= mCountIdObj; k++) {
					if (myListDll.ContainsKey(k)) {
						myListDll[k].Close();
					}
				}
				myListDll.Clear();
			}
			mCountIdObj = 0;
		}

		/// <summary>
		/// Ultimo percorso dll aperto
		/// </summary>
		public string PathOpenDll {
			get { return _lastDllOpen; }
		}

		public int OpenDll(string stName) {
			_lastDllOpen = "";
			if (string.IsNullOrEmpty(stName)) { return 0; }
			if (!CadUtily.ValidateFileName(stName)) { return 0; }

			int fileID = OpenDll(stDirExe, stName, true, "");
			if (fileID > 0) { return fileID; }//E' aperto correttamente (ritorna ID > 0)

			return OpenDll(stDirLng, stName, false, "");
		}

		public int OpenDll(string stPath, string stName, string stLang) {
			_lastDllOpen = "";
			if (string.IsNullOrEmpty(stName)) { return 0; }
			if (!CadUtily.ValidateFileName(stName)) { return 0; }
			if (!string.IsNullOrEmpty(stLang) && !LanguageSettings.MatchLangWin(stLang)) { return 0; }

			int fileID = 0;
			if (string.IsNullOrEmpty(stPath)) {
                fileID = OpenDll(stDirExe, stName, true, stLang);
				if (fileID > 0) { return fileID; }//E' aperto correttamente (ritorna ID > 0)
				
                return OpenDll(stDirLng, stName, false, stLang);
			} else {
				//Controllo la path
				if (!Directory.Exists(stPath)) { return 0; }
				if (!CadUtily.ValidateDirectory(stPath)) { return 0; }

                fileID = OpenDll(stPath, stName, true, stLang);
				if (fileID > 0) { return fileID; }//E' aperto correttamente (ritorna ID > 0)
				
                return OpenDll(stPath, stName, false, stLang);
			}
		}

		private int OpenDll(string stPath, string stName, bool bSplit, string stLang) {
			_lastDllOpen = "";
            if (string.IsNullOrEmpty(stPath) || string.IsNullOrEmpty(stName)) { return 0; }
			if (!Directory.Exists(stPath)) { return 0; }
			if (!CadUtily.ValidateDirectory(stPath)) { return 0; }
			if (!CadUtily.ValidateFileName(stName)) { return 0; }
			if (!string.IsNullOrEmpty(stLang) && !LanguageSettings.MatchLangWin(stLang)) { return 0; }
			
            CadLngCom tpaLngCom = new CadLngCom();
			if (tpaLngCom == null) { return 0; }
			tpaLngCom.SplittaLocale = bSplit;
					

			_lastDllOpen = tpaLngCom.Open(stPath, stName, stLang);
			if (string.IsNullOrEmpty(_lastDllOpen) == false) {
                mCountIdObj++;
                myListDll.Add(mCountIdObj, tpaLngCom);
                return mCountIdObj;
            }
            //Si è verificato un errore
			tpaLngCom = null;
			return 0;
		}

		/// <summary>
		/// Esegue un test di apertura del file per vedere se esiste e se è CAD o meno
		/// </summary>
		/// <param name="fName">Path del file</param>
		/// <returns>1 Se esiste il file xml. 2 Se esiste il file Lng in base alle impostazioni di Windows. 3 Se esistono entrambi. 0 Altrimenti</returns>
		public int TestXmlOpen(string fName) {
			if (string.IsNullOrEmpty(fName)) { return 0; }
							
			string stPath = string.Empty;
			string stName = string.Empty;
			try {
				if (Path.GetExtension(fName).ToLowerInvariant() != Costanti.LNS) { return 0; }
				stPath = Path.GetDirectoryName(fName);
				stName = Path.GetFileNameWithoutExtension(fName);
			} catch {
				return 0;
			}

			if (string.IsNullOrEmpty(stPath) || string.IsNullOrEmpty(stName)) { return 0; }
			if (!Directory.Exists(stPath)) { return 0; }

			//Ora provo ad aprire prima di tutto il file xml e poi quello LNG
			bool bFindXml = File.Exists(fName);

			bool bFindLng = File.Exists(stPath + "\\" + stName + "_" + currLangCodeWIN + Costanti.LNS);
			if (!bFindLng) { bFindLng = File.Exists(stPath + "\\" + stName + "_" + defaultLangCodeWIN + Costanti.LNS); }
			if (!bFindLng) { bFindLng = File.Exists(stPath + "\\" + stName + Costanti.LNG); }

			//Se dopo tutti i tentativi fallisco mi fermo
			if (!bFindLng && !bFindXml) { return 0; }
			if (bFindLng && bFindXml) { return 3; }
			if (bFindXml) { return 1; }

			return 2;
		}

		/// <summary>
		/// Traduce un file txt di Windows in un file xml del cad (tutte le lingue o sola quella di default)
		/// </summary>
		/// <param name="fileName">File di input</param>
		/// <param name="loadLna">Salva come file LNA o LNS</param>
		/// <param name="overwrite">Se true sovrascive la lingua</param>
		/// <returns>Numero di commenti caricati</returns>
		public int SplitMessageSingle(string fileName, bool loadLna, bool overwrite) {
			CadLng tpaLng = new CadLng();
			if (tpaLng == null) { return 0; }
			tpaLng.SplittaLocale = true;
			int nRet = tpaLng.SplitMessageSingle(fileName, loadLna, overwrite);

			tpaLng = null;
			return nRet;
		}

		/// <summary>
		/// Traduce un file txt di Windows in un file xml del cad in modalità lna (solo lingua default)
		/// </summary>
		/// <param name="fileName">File di input</param>
		///<param name="overwrite">Se true sovrascive la lingua</param>
		/// <returns>Numero di commenti caricati</returns>
		public int SplitMessageSingle(string fileName, bool overwrite) {
			CadLng tpaLng = new CadLng();
			if (tpaLng == null) { return 0; }
			tpaLng.SplittaLocale = true;
			int nRet = tpaLng.SplitMessageSingle(fileName, true, overwrite);

			tpaLng = null;
			return nRet;
		}

		public int Open(string stPath, string stName, bool bWrite) {
			return Open(stPath, stName, bWrite, "", false);
		}

		public int Open(string stPath, string stName, bool bWrite, string stLang, bool bForceLng) {
			return Open(stPath, stName, bWrite, stLang, bForceLng, 0);
		}

		private int Open(string stPath, string stName, bool bWrite, string stLang, bool bForceLng, int nID) {
			if (string.IsNullOrEmpty(stPath) || string.IsNullOrEmpty(stName)) { return 0; }
			if (!CadUtily.ValidateDirectory(stPath)) { return 0; }
			if (!CadUtily.ValidateFileName(stName)) { return 0; }
			if (!Directory.Exists(stPath) && !bWrite) { return 0; }
			if (!string.IsNullOrEmpty(stLang) && !LanguageSettings.MatchLangWin(stLang)) { return 0; }

			//Teniamo conto dell'istanza del file in apertura
			CadLng tpaLng = new CadLng();
			if (tpaLng == null) { return 0; }
			tpaLng.SplittaLocale = true;
			tpaLng.strOpen.Initialize(stPath, stName, bWrite, stLang, bForceLng);
			if (!string.IsNullOrEmpty(stLang)) { tpaLng.LngOpen = stLang; }
			tpaLng.ForceLngOpen = bForceLng;
			

			//Faccio una prima prova per verificare che i files esistano eventualmente anche nella forma xml
			string CurLngLan = string.IsNullOrEmpty(stLang) ? currLangCodeWIN : stLang;
									
			//Oggetti xml
			string filenameXml = stPath + "\\" + stName + Costanti.LNS;
			bool bFindXml = File.Exists(filenameXml);

			int fileID = -1;
			//Oggetti Lng
			string filenameSingleUsr = stPath + "\\" + stName + "_" + CurLngLan + Costanti.LNS;
			string filenameSingleSys = stPath + "\\" + stName + "_" + defaultLangCodeWIN + Costanti.LNS;
			//Se è la lingua di default uso il file Unico
			bool bSameLanguage = string.Compare(defaultLangCodeWIN, CurLngLan, StringComparison.InvariantCultureIgnoreCase) == 0;
			if (bSameLanguage) { filenameSingleSys = stPath + "\\" + stName + Costanti.LNG; }

			bool bFindUsrSignle = File.Exists(filenameSingleUsr);
			bool bFindDefSignle = File.Exists(filenameSingleSys);
			
			//Verifico se almento uno dei due files Lng esistono
			if (bFindUsrSignle == false && bFindDefSignle == false && !bSameLanguage) {
				filenameSingleSys = stPath + "\\" + stName + Costanti.LNG;
				bFindDefSignle = File.Exists(filenameSingleSys);
			}

			
			//Se ce ne uno dei due xml fisso la modalità xml sempre e comunque
			if (UseXml) {
				if (bFindUsrSignle || bFindDefSignle || !bFindXml) {
					//Utilizzo la modalità xml
					fileID = tpaLng.OpenSingle(stPath, stName, bWrite);
				} else {
					//Uso il file xml normale
					tpaLng.SplittaLocale = false;
					if (bWrite) {
						fileID = tpaLng.OpenWrite(filenameXml);
					} else {
						fileID = tpaLng.OpenRead(filenameXml);
					}
				}
			} else {
				if (bFindXml) {
					//Uso il file xml normale
					tpaLng.SplittaLocale = false;
					if (bWrite) {
						fileID = tpaLng.OpenWrite(filenameXml);
					} else {
						fileID = tpaLng.OpenRead(filenameXml);
					}
				} else if (bFindUsrSignle || bFindDefSignle) {
					//Utilizzo la modalità xml
					fileID = tpaLng.OpenSingle(stPath, stName, bWrite);
				} else {
					//Creo il file xml normale
					tpaLng.SplittaLocale = false;
					if (bWrite) { fileID = tpaLng.OpenWrite(filenameXml); }
				}
			}

			//Carico il file corrente
			if (fileID == 0) {
				tpaLng.ModifyAllLanguage = modifyAll;
				if (nID <= 0) {
					mCountIdObj++;
					myListLng.Add(mCountIdObj, tpaLng);
					return mCountIdObj;
				} else {
					if (myListLng.ContainsKey(nID)) {
						mCountIdObj++;
						myListLng.Add(mCountIdObj, tpaLng);
						return mCountIdObj;
					} else {
						myListLng.Add(nID, tpaLng);
						if (mCountIdObj < nID) { mCountIdObj = nID; }
						return nID;
					}	
				}
			}
			//Si è verificato un errore
			tpaLng = null;
			return 0;
		}

		/// <summary>
		/// Forza l'uso della lingua di default dall'oggetto aperto
		/// </summary>
		/// <param name="idFile">id dell'oggetto</param>
		/// <param name="useDefault">Stato da impostare, true forza la lingua di sistema</param>
		/// <returns>Stato effettivamente impostato</returns>
		public bool StateUseDefault(int idFile, bool useDefault) {
			if (idFile <= 0) { return false; }
			if (myListLng.ContainsKey(idFile)) {
				myListLng[idFile].UseDefault = useDefault;
				return myListLng[idFile].UseDefault;
			}
			if (myListDll.ContainsKey(idFile)) {
				myListDll[idFile].UseDefault = useDefault;
				return myListDll[idFile].UseDefault;
			}
			return false;
		}

		/// <summary>
		/// Controlla se un file è aperto in modalità xml o meno
		/// </summary>
		/// <param name="idFile">Id del file da controllare</param>
		/// <returns>true se è singolo file</returns>
		public bool UseSingleFile(int idFile) {
			if (idFile <= 0) { return false; }
			if (myListLng.ContainsKey(idFile)) { return myListLng[idFile].SplittaLocale; }
			if (myListDll.ContainsKey(idFile)) { return true; }
			return false;
		}

		/// <summary>
		/// Controlla se un file è stato modificato
		/// </summary>
		/// <param name="idFile">Id del file da controllare</param>
		/// <returns>true se è stato modificato</returns>
		public bool IsChanged(int idFile) {
			if (idFile <= 0) { return false; }
			if (myListLng.ContainsKey(idFile)) { return myListLng[idFile].IsChanged; }
			return false;
		}

		/// <summary>
		/// Forza lo stato di modifica del file
		/// </summary>
		/// <param name="idFile">Id del file</param>
		/// <param name="bState">Stato da impostare</param>
		/// <returns>Effettivo stato impostato</returns>
		public bool StateChanged(int idFile, bool bState) {
			if (idFile <= 0) { return false; }
			if (myListLng.ContainsKey(idFile)) {
				myListLng[idFile].IsChanged = bState;
				return myListLng[idFile].IsChanged;
			}
			return false;
		}

		/// <summary>
		/// Chiude un oggetto in base al suo idfile
		/// </summary>
		/// <param name="idFile">ID file da utilizzare per il close</param>
		/// <returns></returns>
		public bool Close(int idFile) {
			if (idFile <= 0) { return true; }
			bool bRet = true;
			if (myListLng.ContainsKey(idFile)) {
				bRet = myListLng[idFile].Close(false);
				myListLng.Remove(idFile);
			} else if (myListDll.ContainsKey(idFile)) {
				myListDll[idFile].Close();
				myListDll.Remove(idFile);
			}
			return bRet;
		}

		/// <summary>
		/// Chiude un oggetto in base al suo idfile
		/// </summary>
		/// <param name="idFile">ID file da utilizzare per il close</param>
		/// <param name="bWrite">Effettua il salvataggio</param>
		/// <param name="bModifyAll">Apporta modifiche a tutti i files aperti</param>
		/// <param name="bRetry">Se il file non è stato bloccato alla fine di ogni salvataggio, prova a risalvare?</param>
		/// <returns></returns>
		public bool Close(int idFile, bool bWrite, bool bModifyAll, bool bRetry) {
			if (idFile <= 0) { return true; }
			bool bRet = true;
			if (myListLng.ContainsKey(idFile)) {
				bRet = myListLng[idFile].Close(bWrite, bModifyAll, bRetry);
				if (bRet || !bRetry) { myListLng.Remove(idFile); }
			} else if (myListDll.ContainsKey(idFile)) {
				myListDll[idFile].Close();
				myListDll.Remove(idFile);
			}
			
			return bRet;
		}

		/// <summary>
		/// Chiude un oggetto in base al suo idfile
		/// </summary>
		/// <param name="idFile">ID file da utilizzare per il close</param>
		/// <param name="bWrite">Effettua il salvataggio</param>
		/// <param name="bModifyAll">Apporta modifiche a tutti i files aperti</param>
		public void Close(int idFile, bool bWrite, bool bModifyAll) {
			Close(idFile, bWrite, bModifyAll, false);
		}

		/// <summary>
		/// Salvataggio intermedio del file lingua
		/// </summary>
		/// <param name="idFile">File da salvare</param>
		/// <param name="bModifyAll">Modifica anche gli altri files aperti</param>
		/// <param name="bForceOpen">Forza la riapertura del file anche se non è in scrittura o non ci sono modifiche</param>
		/// <returns>il suo id se tutto OK, un valore negativo idFile negato se ci sono stati dei problemi oppure 0</returns>
		public int Save(int idFile, bool bModifyAll, bool bForceOpen) {
			if (idFile <= 0) { return 0; }
			bool bRet = true;
			if (myListLng.ContainsKey(idFile) == false) { return 0; }
			if (myListLng[idFile].strOpen.bWrite == false || myListLng[idFile].IsChanged == false) {
				if (bForceOpen == false) { return idFile; }
			}

			//Parto a fare dei controlli per salvare se occorre e riaprire il file
			if (myListLng[idFile].strOpen.bWrite == true && myListLng[idFile].IsChanged == true) {
				bRet = myListLng[idFile].Close(true, bModifyAll, true);
			}
			if (bRet) {
				//Apro un nuovo oggetto in base ai parametri di apertura del file
				CadLng._strOpenXML stTemp;
				stTemp = myListLng[idFile].strOpen;
				myListLng.Remove(idFile);

				return Open(stTemp.stPath, stTemp.stName, stTemp.bWrite, stTemp.stLang, stTemp.bForceLng, idFile);
			}

			return -idFile;
		}

		/// <summary>
		/// Ritorna il commento dell'index richiesto
		/// </summary>
		/// <param name="idFile">Identificativo dell'oggetto</param>
		/// <param name="index">Index del commento</param>
		/// <returns>Stringa con il commento, vuota in caso di errori</returns>
		public string GetMessage(int idFile, int index) {
			if (idFile <= 0 || index < 0) { return ""; }

			string stRet = "";
			if (myListLng.ContainsKey(idFile)) {
				stRet = myListLng[idFile].GetMessage(index);
			} else if (myListDll.ContainsKey(idFile)) {
				stRet = myListDll[idFile].GetMessage(index);
			}
				
			return stRet;
		}

		/// <summary>
		/// Ritorna il commento dell'index richiesto
		/// </summary>
		/// <param name="idFile">Identificativo dell'oggetto</param>
		/// <param name="index">Index del commento</param>
		/// <param name="useDefault">Vero se deve forzare l'uso della lingua di default</param>
		/// <returns>Stringa con il commento, vuota in caso di errori</returns>
		public string GetMessage(int idFile, int index, bool useDefault) {
			if (idFile <= 0 || index < 0) { return ""; }

			string stRet = "";
			if (myListLng.ContainsKey(idFile)) {
				stRet = myListLng[idFile].GetMessage(index, useDefault);
			} else if (myListDll.ContainsKey(idFile)) {
				stRet = myListDll[idFile].GetMessage(index);
			}

			return stRet;
		}

		/// <summary>
		/// Setta un commento alla lingua corrente
		/// </summary>
		/// <param name="idFile">Id del file corrente</param>
		/// <param name="index">Index dell'elemento</param>
		/// <param name="message">nuovo valore</param>
		public void SetMessage(int idFile, int index, string message) {
			if (idFile <= 0 || index < 0) { return; }
			if (myListLng.ContainsKey(idFile)) { myListLng[idFile].SetMessage(index, message); }
		}

		/// <summary>
		/// Copia da una definizione a una nuova
		/// </summary>
		/// <param name="idFile">Id file corrente</param>
		/// <param name="index">Destinazione</param>
		/// <param name="indexFrom">Sorgente partenza</param>
		/// <param name="indexFromEnd">Sorgente fine</param>
		public void CopyMessage(int idFile, int index, int indexFrom, int indexFromEnd) {
			if (idFile <= 0 || index < 0) { return; }
			if (myListLng.ContainsKey(idFile)) { myListLng[idFile].CopyMessage(index, indexFrom, indexFromEnd); }
		}

		/// <summary>
		/// Cancella un elemento
		/// </summary>
		/// <param name="idFile">Id del file dello stesso</param>
		/// <param name="index">Elemento da cancellare</param>
		public void DelMessage(int idFile, int index) {
			if (idFile <= 0 || index < 0) { return; }
			if (myListLng.ContainsKey(idFile)) { myListLng[idFile].DelMessage(index); }
		}

		/// <summary>
		/// Controlla che non ci siano buchi nell'index dei elementi
		/// </summary>
		/// <param name="idFile">Id del file corrente</param>
		/// <returns>Ultimo indice valido, 0 se il file non è aperto</returns>
		public int GetLastID(int idFile) {
			int nRet = 0;
			if (idFile > 0 && myListLng.ContainsKey(idFile)) {
				nRet = myListLng[idFile].GetLastID();
			}
			return nRet;
		}

		/// <summary>
		/// Trova un indice libero a partire da un valore
		/// </summary>
		/// <param name="idFile">Id del file corrente</param>
		/// <param name="from">Primo valore richiesto</param>
		/// <returns>Primo indice libero, 0 se il file non è aperto</returns>
		public int GetFreeID(int idFile, int from) {
			int nRet = 0;
			if (idFile > 0 && myListLng.ContainsKey(idFile)) {
				nRet = myListLng[idFile].GetFreeID(from);
			}
			return nRet;
		}

		/// <summary>
		/// Trova il primo valore maggiore di un dato numero
		/// </summary>
		/// <param name="idFile">Id del file corrente</param>
		/// <param name="from">Limite inferiore da cui partire</param>
		/// <returns>Indice del primo valore valido, from+1 se il file non è aperto</returns>
		public int GetValidID(int idFile, int from) {
			int nRet = from + 1;
			if (idFile > 0 && myListLng.ContainsKey(idFile)) {
				nRet = myListLng[idFile].GetValidID(from);
			}
			return nRet;
		}

		#endregion
	}
}
