/*
 * Wraps one CommonSet instance to load settings, check the protection key, read field data from
 * piece files, run the piece computation and return or store its matrix. Every public operation
 * reaches the piece layer through mySett, and most call LoadAllIni first so settings are refreshed
 * before use. InitMode stores the flags and the run and matrix option strings that Optimize later
 * passes on. Optimize fills the error list that ReadOptimizeError then reads entry by entry.
 * Checks made here return negative codes, mostly negated ERR_* values, while failures reported by
 * the piece layer come back as positive codes made absolute with Math.Abs.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;

using RalneVo.CadGeos.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.CadModel.v2;
using RalneVo.CadPiece.v2;
using RalneVo.CadTecno.v2;

namespace RalneVo.CadOpti.v2
{
	public class CadOpti : IDisposable
	{
		/// <summary>
		/// Set by the first Dispose call, so later calls, including the finalizer after an explicit
		/// Dispose, do nothing more.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Error codes returned negated, so ERR_FORMAT comes back as -3, and also passed to
		/// LeggiMessaggio to get the error text.
		/// </summary>
		const int ERR_NOCOM = 0x00000001;		// Com interface not installed
		const int ERR_KEW = 0x00000002;			// No protect key found
		const int ERR_FORMAT = 0x00000003;		// Unknow format
		const int ERR_CONV = 0x00000004;		// Convert error
		const int ERR_MATRIX = 0x00000005;		// Matrix error
		const int ERR_LOCKED = 0x00000006;		// Locked fields

		// OBJECT
		private CommonSet mySett;

		/// <summary>
		/// CurrentCulture is cloned because the culture it returns may be read-only. The change
		/// applies to the whole calling thread, not just this object, so all later number
		/// formatting on that thread uses '.' and no group separator; X.ToString("F04") of 600.5
		/// gives "600.5000" in the dims strings.
		/// </summary>
		public CadOpti()
		{
			// set culture iso (NO other NumberDecimalSeparator = "," NumberGroupSeparator = ".")
			CultureInfo culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
			culture.NumberFormat.NumberDecimalSeparator = ".";
			culture.NumberFormat.NumberGroupSeparator = "";
			Thread.CurrentThread.CurrentCulture = culture;
			mySett = new CommonSet();
		}

		/// <summary>
		/// Runs only when Dispose was not called; Dispose(false) skips mySett.Dispose, so mySett is
		/// released only through the public Dispose.
		/// </summary>
		~CadOpti()
		{
			this.Dispose(false);
			mySett = null;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Shared by Dispose and the finalizer; only the explicit path (disposing true) disposes
		/// mySett, and the flag makes any second call a no-op.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					mySett.Dispose();
				}
				disposed = true;
			}
		}

		/// <summary>
		/// Write-only; the value goes straight to mySett, and WriteDataField later refuses to write
		/// unless mySett.IsLicenseKey is true.
		/// </summary>
		public string LicenseKey
		{
			set { mySett.m_LicenseKey = value; }
		}

		public string UpdateTime
		{
			get { return mySett.m_stUpdateTime; }
		}

		public bool EnableUpdate
		{
			get { return mySett.mEnableUpdate; }
			set { mySett.mEnableUpdate = value; }
		}

		/// <summary>
		/// Empty while bConvEXT is false (see enconv in InitMode), matching ReadDataField and
		/// Optimize, which only try the import converters when that flag is set.
		/// </summary>
		public string ImportFilter
		{
            get { return (mySett.bConvEXT) ? mySett.m_stFilterImport : string.Empty; }
		}
        
        /// <summary>
        /// Reloads settings with LoadAllIni(false, true) on every get before returning mCadTecno,
        /// so each read costs a reload.
        /// </summary>
        public RalneVo.CadTecno.v2.CadTecno GetCadTecno
		{
			get
			{
                mySett.LoadAllIni(false, true);
                return mySett.mCadTecno;
            }
		}

		#region SYSTEM
		/// <summary>
		/// Sets the conversion, tools and attrezza flags from szSetting and stores the run and
		/// matrix option strings that later Optimize calls use.
		/// </summary>
		public void InitMode(string szSetting, string szSettingRun, string szSettingMatrix)
		{
			if (!string.IsNullOrEmpty(szSetting))
			{
				//convext enconv=0,1 entools=0,1 enattr=0,1   
				string st = szSetting.Replace("//", ";");
				// Both "//" and spaces act as separators, and keys are lowercased, so
				// "enConv=1//enTools=0 enAttr=1" splits into three key=value tokens.
				st = st.Replace(" ", ";");
				st = st.ToLower();
				string[] stCmds = st.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				// Walks the tokens from last to first, so when a key repeats, its first occurrence
				// is applied last and wins.
				for (int n = stCmds.GetUpperBound(0); n >= 0; n--)
				{
					if (!string.IsNullOrEmpty(stCmds[n]))
					{
						st = stCmds[n].Trim();
						if (st.Length > 0)
						{
							string[] stCmd = st.Split('=');
							// Only tokens with exactly one '=' and both sides non-empty count. A
							// value CastToInt cannot read gives -1 and the token is ignored, as is
							// any unknown key.
							if (stCmd.GetUpperBound(0) == 1 && !string.IsNullOrEmpty(stCmd[0]) && !string.IsNullOrEmpty(stCmd[1]))
							{
								int nx = CadType.CastToInt(stCmd[1], -1);
								if (nx >= 0)
								{
									if (stCmd[0] == "enconv")
									{
										mySett.bConvEXT = (nx > 0);
									}
									else if (stCmd[0] == "entools")
									{
										mySett.bToolsEXT = (nx > 0);
									}
									else if (stCmd[0] == "enattr")
									{
										// Stored as 1 or 0. Optimize treats a positive value as
										// forced on, and a negative value, never set here, as
										// deferring to the IMPORT/EnableAttr ini entry.
										mySett.bAttrezza = (nx > 0) ? (short)1 : (short)0;
									}
								}
							}
						}
					}
				}
			}
			// Stored even when szSetting is empty. Optimize turns spaces into "//" in both strings
			// before passing them to ComputeRun and GetMatrixPiece, and hands stSettingMatrix
			// unchanged to StoreMatrixPiece.
			mySett.stSettingRun = szSettingRun;
			mySett.stSettingMatrix = szSettingMatrix;
		}
		/// <summary>
		/// Compares folder and machine case-insensitively with the current ones; only a change
		/// stores the new values and reloads with LoadAllIni(true), otherwise LoadAllIni(false) is
		/// used.
		/// </summary>
		public void UpdateAll(string newFolder, string newMachine)
		{
			if (string.Compare(mySett.m_stFolder, newFolder, true) == 0 && string.Compare(mySett.m_stMachine, newMachine, true) == 0)
			{
				mySett.LoadAllIni(false);
			}
			else
			{
				mySett.m_stFolder = newFolder;
				mySett.m_stMachine = newMachine;
				mySett.LoadAllIni(true);
			}
		}
		/// <summary>
		/// Reads the key through LeggiChiave(true) and copies the results out; keyLevel is 1 when
		/// mEnHighCad is set, else 0. The return value is mIsChiave, the flag Optimize and
		/// WriteDataField require.
		/// </summary>
		public bool ReadKey(ref short keyType, ref short keyAmbient, ref short keyLevel)
		{
			mySett.LeggiChiave(true);
			keyType = mySett.mModeKey;
			keyAmbient = (short)mySett.mAmbientKey;
			keyLevel = (mySett.mEnHighCad) ? (short)1 : (short)0;
			return mySett.mIsChiave;
		}
		/// <summary>
		/// Same as the three-argument overload, but also reports mErroKey.
		/// </summary>
		public bool ReadKey(ref short keyType, ref short keyAmbient, ref short keyLevel, ref int keyError)
		{
			mySett.LeggiChiave(true);
			keyType = mySett.mModeKey;
			keyAmbient = (short)mySett.mAmbientKey;
			keyLevel = (mySett.mEnHighCad) ? (short)1 : (short)0;
			keyError = mySett.mErroKey;
			return mySett.mIsChiave;
		}
		/// <summary>
		/// Returns "" when no mCadSystem is loaded; otherwise it creates the configuration
		/// directory if it is missing. Optimize looks for PIECE.TCN in this same directory.
		/// </summary>
		public string PathPieceConfig()
		{
			if (mySett.mCadSystem == null)
			{
				return "";
			}
			string stPath = mySett.mCadSystem.GetDirCadCstConfig();
			if (!Directory.Exists(stPath))
			{
				Directory.CreateDirectory(stPath);
			}
			return stPath;
		}
		/// <summary>
		/// Reloads settings first. stTecno is cleared on entry, so callers see an empty string
		/// whenever false is returned.
		/// </summary>
		public bool TecnoOriented(ref string stTecno)
		{
			mySett.LoadAllIni(false, true);
			stTecno = string.Empty;
			if (mySett.mCadTecno == null || mySett.mClsTecno.bCustom == 0)
			{
				return false;
			}
			stTecno = mySett.mClsTecno.stFileTypes;
			return true;
		}
		public Color ColorWork(short codOp)
		{
			return mySett.ColorWork(codOp);
		}
		#endregion

		#region ERRORS
		/// <summary>
		/// Reads entry nID of the list built by the last Optimize call. A null list, an nID outside
		/// it or an empty slot returns 0, so 0 means no entry.
		/// </summary>
		public short ReadOptimizeError(int nID, ref bool bIsWarning, ref string msgError, ref short numSide, ref string msgLine, ref string msgContext)
		{
			if (mySett.arrErrors == null || mySett.arrErrors.Length == 0)
			{
				return 0;
			}
			if (nID < 0 || nID >= mySett.arrErrors.Length)
			{
				return 0;
			}
			if (string.IsNullOrEmpty(mySett.arrErrors[nID]))
			{
				return 0;
			}
			short nError = 0;
			try
			{
				// Turns the "/^/" joiner into a single '^' and splits into at most six parts, so
				// any extra '^' stays in the last field. Example: "12/^/0/^/Bad
				// edge/^/2/^/5/^/Contour" gives code 12, group "0", message "Bad edge", side 2,
				// item "5", context "Contour".
				string st = mySett.arrErrors[nID].Replace("/^/", "^");
				string[] stArgs = st.Split(new char[] { '^' }, 6);
				nError = (short)CadType.CastToInt(stArgs[0], 0);
				// Field 1 holds the group number Optimize wrote; it is read back through
				// CastToBool as the warning flag.
				bIsWarning = CadType.CastToBool(stArgs[1], false);
				msgError = stArgs[2];
				numSide = (short)CadType.CastToInt(stArgs[3], -1);
				msgLine = stArgs[4];
				msgContext = stArgs[5];
			}
			catch
			{
				// Reached for any exception, including an entry with fewer than six fields; the
				// outputs are reset to this fixed fallback and code 2 is returned.
				nError = 2;
				bIsWarning = false;
				msgError = "Low memory system";
				numSide = -1;
				msgLine = "";
				msgContext = "";
			}
			return nError;
		}
		#endregion


		#region READ FIELD DATA
		/// <summary>
		/// Light read: bMinimalRead makes the full overload return right after the file type check,
		/// so only szSetting is filled. The flag lives in mySett, so it is reset before returning.
		/// </summary>
		public short ReadDataField(string szPathFile, ref string szSetting, ref string szError)
		{
			string szDescr = string.Empty;
 			string szModeExe = string.Empty;
			string szDims = string.Empty;
			string szVarsO = string.Empty;
			string szVarsV = string.Empty;
			string szVarsR = string.Empty;
			string szCstSpec = string.Empty;
			string szCstOpti = string.Empty;
			string szCstLink = string.Empty;
			string szCstInfo = string.Empty;
			mySett.bMinimalRead = true;
			short nErr = ReadDataField(szPathFile, ref szSetting, ref szDescr, ref szModeExe, ref szDims, ref szVarsO, ref szVarsV, ref szVarsR, ref szCstSpec, ref szCstOpti, ref szCstLink, ref szCstInfo, ref szError);
			mySett.bMinimalRead = false;
			return nErr;
		}

		/// <summary>
		/// Reports what a piece file holds as flat strings the caller can edit and pass back to
		/// Optimize or WriteDataField. szCstSpec, szCstOpti, szCstLink and szCstInfo are in-out: on
		/// entry they name the constants wanted, and on exit they hold their values. Every exit
		/// leaves bMinimalRead false.
		/// </summary>
		public short ReadDataField(string szPathFile, ref string szSetting, ref string szDescr, ref string szModeExe, ref string szDims, ref string szVarsO, ref string szVarsV, ref string szVarsR, ref string szCstSpec, ref string szCstOpti, ref string szCstLink, ref string szCstInfo, ref string szError)
		{
			mySett.LoadAllIni(false);
			// The suffix names only the first missing link in the chain (system, works, piece,
			// interface, piece flag), then appends any load error text.
			if (!mySett.mIsLoaded || mySett.mCadPiece == null || mySett.mCadSystem == null)
			{
				szError = mySett.LeggiMessaggio(ERR_NOCOM);
				if (mySett.mCadSystem == null)
				{
					szError += " (mCadSystem = null)";
				}
				else if (mySett.mCadWorks == null)
				{
					szError += " (mCadWorks = null)";
				}
				else if (mySett.mCadPiece == null)
				{
					szError += " (mCadPiece = null)";
				}
				else if (!mySett.mCadPiece.IsInterface)
				{
					szError += " (mCadPiece_interface = null)";
				}
				else if (!mySett.mPiece_OK)
				{
					szError += " (mPiece_OK = false) ";
				}
				if (mySett.m_stLoadError != "")
				{
					szError += mySett.m_stLoadError;
				}
				mySett.bMinimalRead = false;
				return -1;
			}
			// A null, empty or missing path is a format error, returned before any output is
			// cleared.
			if (string.IsNullOrEmpty(szPathFile) || !File.Exists(szPathFile))
			{
				mySett.bMinimalRead = false;
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			// The FileInfo constructor throws for paths it cannot represent, such as invalid
			// characters or an unsupported format; its message becomes szError.
			try
			{
				FileInfo fi = new FileInfo(szPathFile);
			}
			catch (Exception e)
			{
				mySett.bMinimalRead = false;
				szError = e.Message;
				return -(ERR_FORMAT);
			}
			// Only these outputs are cleared here; the constant sector strings keep their
			// requested names until they are read below.
			szSetting = "";
			szDescr = "";
			szModeExe = "";
			szDims = "";
			szVarsO = "";
			szVarsV = "";
			szVarsR = "";
			szError = "";

			short nErr = 0;
			string st = "";
			int n = 0;
			short nx = 0;
			double X = 0;
			double Y = 0;
			double Z = 0;
			string stSet = "", stItm = "";
			int nLenSbuf = 200;

			// A nonzero result means the piece layer did not accept the file natively; on success,
			// szSetting receives its description.
			nErr = mySett.mCadPiece.FileType(szPathFile, "", out szSetting);
			if (nErr != 0)
			{
				// try import
				if (!mySett.bConvEXT)
				{
					mySett.bMinimalRead = false;
					szError = mySett.LeggiMessaggio(ERR_FORMAT);
					return -(ERR_FORMAT);
				}
				n = 0;
				// Tries the eight import slots in order and stops at the first whose IsFormToCAD
				// accepts the file. Slots without a command are skipped, and an exception in one
				// slot just moves on to the next. A converted file reports only its dimensions.
				while (n < 8)
				{
					if (!string.IsNullOrEmpty(mySett.mArrImport[n].stCommand))
					{
						try
						{
							if (mySett.IsFormToCAD(szPathFile, n, true, ref szDescr, ref nx, ref X, ref Y, ref Z))
							{
								szSetting = "";
								szDims = "#0=" + nx.ToString() + " #1=" + X.ToString("F04") + " #2=" + Y.ToString("F04") + " #3=" + Z.ToString("F04");
								szCstSpec = "";
								szCstOpti = "";
								szCstLink = "";
								szCstInfo = "";
								mySett.bMinimalRead = false;
								return 0;
							}
						}
						catch
						{
						}
					}
					n++;
				}
				mySett.bMinimalRead = false;
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			// When SbufToOneField sets n to 1 for the "type=" field, the file is rejected.
			// GetNumError looks up ERR_ASCII_NOVALID, and a positive result is returned as the
			// error code, with the piece message when one exists.
			CadStr.SbufToOneField(szSetting, "type=", " ", ref stItm, ref n);
			if (n == 1)
			{
				// control fail to ascii
				nErr = mySett.mCadPiece.GetNumError("ERR_ASCII_NOVALID", ref nx, ref szError);
				if (nErr > 0)
				{
					st = mySett.GetPieceMessaggio(nx);
					if (!string.IsNullOrEmpty(st))
					{
						szError = st;
					}
					nErr = (short)Math.Abs(nErr);
					mySett.bMinimalRead = false;
					return nErr;
				}
				else
				{
					mySett.bMinimalRead = false;
					szError = mySett.LeggiMessaggio(ERR_FORMAT);
					return -(ERR_FORMAT);
				}
			}
			// The light overload stops here, after the type check and before FileOpen, so no file
			// is left open.
			if (mySett.bMinimalRead)
			{
				mySett.bMinimalRead = false;
				return 0;
			}
			mySett.bMinimalRead = false;
			CadStr.SbufToOneField(stSet, "rel=", " ", ref stItm, ref nLenSbuf);

			// load data
			if (nErr == 0)
			{
				stSet = "dims=1//prev=1//spec=1//opti=1//link=1//vars=1";
				// Opens the file with every section enabled; the FileClose at the end is reached
				// once this succeeds.
				nErr = mySett.mCadPiece.FileOpen(szPathFile, stSet);
			}
			if (nErr != 0)
			{
				nErr = (short)Math.Abs(nErr);
				szError = mySett.GetPieceError(nErr);
				return nErr;
			}


			// lettura attributi
			stSet = "";
			// Collects the locked sections into szSetting as " locked=dim;exe;...", so the caller
			// can see which fields Optimize may reject or skip.
			if (mySett.mCadPiece.GetPieceAttribute("dim"))
			{
				stSet += "dim;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("exe"))
			{
				stSet += "exe;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("varo"))
			{
				stSet += "varo;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("varv"))
			{
				stSet += "varv;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("varr"))
			{
				stSet += "varr;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("spec"))
			{
				stSet += "spec;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("info"))
			{
				stSet += "info;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("opti"))
			{
				stSet += "opti;";
			}
			if (mySett.mCadPiece.GetPieceAttribute("link"))
			{
				stSet += "link;";
			}
			if (!string.IsNullOrEmpty(stSet))
			{
				szSetting = szSetting + " locked=" + stSet;
			}

			szDescr = mySett.mCadPiece.PieceDescr;
			mySett.mCadPiece.GetDims(ref nx, ref X, ref Y, ref Z, ref stItm);
			// With the '.' separator set in the constructor, nx 1 and X 600.5 give "#0=1
			// #1=600.5000 ...".
			szDims = "#0=" + nx.ToString() + " #1=" + X.ToString("F04") + " #2=" + Y.ToString("F04") + " #3=" + Z.ToString("F04");

			// modo di esecuzione
			stSet = "";
			mySett.mCadPiece.GetPieceExecute(out stSet);
			// Renames execution keys to positional ids: the five fixed ones become #0..#4, and
			// exe_pr1..exe_prN (N = CadPezzo.MaxExeParam) become #5 onward, so exe_pr2= turns into
			// #6=. Optimize checks #0..#4 when the exe section is locked.
			stSet = stSet.Replace("nsel_exe=", "#0=");
			stSet = stSet.Replace("narea_exe=", "#1=");
			stSet = stSet.Replace("qarea_x=", "#2=");
			stSet = stSet.Replace("qarea_y=", "#3=");
			stSet = stSet.Replace("qarea_z=", "#4=");
			nx = 5;
			for (n = 1; n <= CadPezzo.MaxExeParam; n++)
			{
				stSet = stSet.Replace("exe_pr" + n.ToString() + "=", "#" + nx.ToString() + "=");
				nx++;
			}
			szModeExe = stSet;
			
			// leggo le variabili
			PieceOneVar vr = new PieceOneVar();
			// Sections 0, 1 and 2 fill szVarsO, szVarsV and szVarsR; nErr is reused here as the
			// variable count and nx as the id.
			for (n = 0; n <= 2; n++)
			{
				nErr = mySett.mCadPiece.NumVars((short)n);
				stSet = "";
				for (nx = 0; nx < nErr; nx++)
				{
					vr.nID = nx;
					mySett.mCadPiece.GetVars((short)n, ref vr);
					// Only writable variables with data are listed, as "#id=value{name} ", with
					// spaces turned into '~' so each entry stays one token. Example: id 3, value
					// "12,5", name "Side A" gives "#3=12.5{Side~A} ". Type 2 writes the text
					// followed by the same text in double quotes instead of swapping commas.
					if (vr.nWrite != 0 && !string.IsNullOrEmpty(vr.stData))
					{
						stSet += "#" + nx.ToString() + "=";
						stItm = vr.stData.Replace(' ', '~');
						if (vr.nTipo == 2)
						{
							stSet += stItm + "\"" + stItm + "\"";
						}
						else
						{
							stSet += stItm.Replace(',', '.');
						}
						// Falls back to the description when the variable has no name; with
						// neither, only a trailing space ends the entry.
						stItm = (string.IsNullOrEmpty(vr.stName)) ? vr.stDescr : vr.stName;
						if (!string.IsNullOrEmpty(stItm))
						{
							stSet += "{" + stItm.Replace(' ', '~') + "} ";
						}
						else
						{
							stSet += " ";
						}
					}
				}
				if (n == 0)
				{
					szVarsO = stSet;
				}
				else if (n == 1)
				{
					szVarsV = stSet;
				}
				else if (n == 2)
				{
					szVarsR = stSet;
				}
			}

			// leggo i settori delle costanti
			CAD_PIECESECT[] iSct = new CAD_PIECESECT[4];
			string[] stSct = new string[4];
			iSct[0] = CAD_PIECESECT.enSectSpec;
			stSct[0] = szCstSpec;
			szCstSpec = "";
			iSct[1] = CAD_PIECESECT.enSectOpti;
			stSct[1] = szCstOpti;
			szCstOpti = "";
			iSct[2] = CAD_PIECESECT.enSectLink;
			stSct[2] = szCstLink;
			szCstLink = "";
			iSct[3] = CAD_PIECESECT.enSectInfo;
			stSct[3] = szCstInfo;
			szCstInfo = "";
			for (n = 0; n <= 3; n++)
			{
				if (!string.IsNullOrEmpty(stSct[n]))
				{
					// Each requested list is uppercased and its spaces are turned into ';' for
					// GetCstSector, so " abc  def" asks for "ABC;DEF".
					st = stSct[n].Replace("  ", " ").Trim().ToUpper();
					stSct[n] = "";
					if (!string.IsNullOrEmpty(st))
					{
						mySett.mCadPiece.GetCstSector(iSct[n], 0, st.Replace(" ", ";"), ref stSct[n]);
						if (!string.IsNullOrEmpty(stSct[n]) && stSct[n].IndexOf(';') >= 0)
						{
							// Turns the returned ';' list back into spaces while keeping an
							// escaped "\;" as a literal ';'. For example, "A=1;B=x\;y" becomes
							// "A=1 B=x;y". A result without any ';' is kept as is.
							st = stSct[n].Replace("\\;", "^\\^");
							stSct[n] = st.Replace(';', ' ').Replace("^\\^", ";");

						}
					}
				}
			}
			szCstSpec = (string.IsNullOrEmpty(stSct[0])) ? "" : stSct[0];
			szCstOpti = (string.IsNullOrEmpty(stSct[1])) ? "" : stSct[1];
			szCstLink = (string.IsNullOrEmpty(stSct[2])) ? "" : stSct[2];
			szCstInfo = (string.IsNullOrEmpty(stSct[3])) ? "" : stSct[3];
			
			// Closes the file opened by FileOpen, reached only when every step above succeeded.
			mySett.mCadPiece.FileClose();
			return 0;
		}
		#endregion

		#region EXECUTE OPTIMIZE
		/// <summary>
		/// Runs the full Optimize with no constant sectors and no exclusion list.
		/// </summary>
		public short Optimize(string szPathFile, string szSetting, string szFileStore, string szModeExe, string szDims, string szVarsO, string szVarsV, string szVarsR, ref string szError, ref Object arrMatrix)
		{
			return Optimize(szPathFile, szSetting, szFileStore, szModeExe, szDims, szVarsO, szVarsV, szVarsR, "", "", "", "", "", ref szError, ref arrMatrix);
		}
		/// <summary>
		/// Loads one piece, applies the caller's overrides unless they are locked, runs the
		/// computation and records its errors. It then returns the matrix in arrMatrix and/or
		/// stores it to szFileStore. szSetting takes mx, store, tipstore and locked as key=value
		/// tokens, parsed like InitMode's. It returns 0 with a summary in szError on success and -1
		/// when the piece layer is not loaded.
		/// </summary>
		public short Optimize(string szPathFile, string szSetting, string szFileStore, string szModeExe, string szDims, string szVarsO, string szVarsV, string szVarsR, string szCstSpec, string szCstOpti, string szCstLink, string szCstInfo, string szEsclude, ref string szError, ref Object arrMatrix)
		{
			mySett.LoadAllIni(false);
			// Clearing the list first means ReadOptimizeError returns 0 until this run records new
			// errors.
			mySett.arrErrors = null;
			mySett.bMinimalRead = false;
			if (!mySett.mIsLoaded || mySett.mCadPiece == null || mySett.mCadSystem == null)
			{
				szError = mySett.LeggiMessaggio(ERR_NOCOM);
				if (mySett.mCadSystem == null)
				{
					szError += " (mCadSystem = null)";
				}
				else if (mySett.mCadWorks == null)
				{
					szError += " (mCadWorks = null)";
				}
				else if (mySett.mCadPiece == null)
				{
					szError += " (mCadPiece = null)";
				}
				else if (!mySett.mCadPiece.IsInterface)
				{
					szError += " (mCadPiece_interface = null)";
				}
				else if (!mySett.mPiece_OK)
				{
					szError += " (mPiece_OK = false)";
				}
				if (mySett.m_stLoadError != "")
				{
					szError += mySett.m_stLoadError;
				}
				return -1;
			}
			// Unlike ReadDataField, running requires mIsChiave.
			if (!mySett.mIsChiave)
			{
				szError = mySett.LeggiMessaggio(ERR_KEW);
				return -(ERR_KEW);
			}
			if (string.IsNullOrEmpty(szPathFile) || !File.Exists(szPathFile))
			{
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			try
			{
				FileInfo fi = new FileInfo(szPathFile);
			}
			catch (Exception e)
			{
				szError = e.Message;
				return -(ERR_FORMAT);
			}

			// leggo LE VARIABILI SPECIALI DI GESTIONE
			short nEnMX = 1;    // abilita allocazione matrice
			// store=1 stores the matrix after building it, and store above 1 stores it only when
			// GetMatrixPiece returns null. locked=0 rejects overrides of locked sections, 1 skips
			// them silently, and 2 or more ignores locks.
			short nEnStore = 0;
			short nStoreTyp = 1;  // tipo di salvataggio matrice (se Abilitito) 1 = col anche le spec

			short nLocked = 0;
			int n;
			string[] stCmds;
			string st = "";
			string[] stArgs;
			if (!string.IsNullOrEmpty(szSetting))
			{
				st = szSetting.Replace("//", ";");
				st = st.Replace(" ", ";");
				st = st.ToLower();
				stCmds = st.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				// Walks in reverse as in InitMode, so the first occurrence of a repeated key wins;
				// a value CastToInt cannot read counts as 0.
				for (int m = stCmds.GetUpperBound(0); m >= 0; m--)
				{
					if (!string.IsNullOrEmpty(stCmds[m]))
					{
						st = stCmds[m].Trim();
						if (st.Length > 0)
						{
							stArgs = st.Split('=');
							if (stArgs.GetUpperBound(0) == 1)
							{
								n = 0;
								if (stArgs[0] == "mx")
								{
									n = CadType.CastToInt(stArgs[1], 0);
									nEnMX = (n > 0) ? (short)1 : (short)0;
								}
								else if (stArgs[0] == "store")
								{
									n = CadType.CastToInt(stArgs[1], 0);
									nEnStore = (n > 0) ? (short)n : (short)0;
								}
								else if (stArgs[0] == "tipstore")
								{
									n = CadType.CastToInt(stArgs[1], 0);
									nStoreTyp = (n > 0) ? (short)1 : (short)0;
								}
								else if (stArgs[0] == "locked")
								{
									n = CadType.CastToInt(stArgs[1], 0);
									nLocked = (n > 0) ? (short)n : (short)0;
								}
							}
						}
					}
				}
			}

			// leggo il file
            szError = "";
			short nFState = 0;
			short nErr = 0;
			int idx = 0;
			string stItm = "";
			string stItm2 = "";
			string stItm3 = "";
			int nIdxExpForm = -1;
			// Temporary target for import conversion; it is deleted before each attempt, after a
			// failed attempt, and right after FileLoad whether or not the load worked.
			string stFileTrans = mySett.GetTempFile("CAD_IMP", string.Empty);
            string stTmp = "";
			short nx = 0;
			double dw = 0;
			double dh = 0;
			double dt = 0;
            int nLenSbuf = 200;

            // Native files go through the same "type=" check as in ReadDataField; any other file
            // needs enconv and a working import slot.
            nErr = mySett.mCadPiece.FileType(szPathFile, "", out stItm);
            if (nErr == 0)
            {
                CadStr.SbufToOneField(stItm, "type=", " ", ref stItm3, ref idx);
                if (idx == 1)
                {
                    nErr = mySett.mCadPiece.GetNumError("ERR_ASCII_NOVALID", ref nFState, ref szError);
                    if (nErr > 0)
                    {
                        st = mySett.GetPieceMessaggio(nFState);
                        if (!string.IsNullOrEmpty(st))
                        {
                            szError = st;
                        }
                        nErr = (short)Math.Abs(nErr);
                        return nErr;
                    }
                    else
                    {
                        szError = mySett.LeggiMessaggio(ERR_FORMAT);
                        return -(ERR_FORMAT);
                    }
                }
                // nLenSbuf starts at 200 and only this lookup can change it. For native files, the
                // PIECE.TCN step below runs only when the value changed, and that value also
                // decides which parts are imported.
                CadStr.SbufToOneField(stItm, "rel=", " ", ref stItm3, ref nLenSbuf);
            }
            else
            {
                if (!mySett.bConvEXT)
                {
                    szError = mySett.LeggiMessaggio(ERR_FORMAT);
                    return -(ERR_FORMAT);
                }
                nIdxExpForm = -1;
                // The first slot whose IsFormToCAD accepts the file converts it into stFileTrans
                // and records its index in nIdxExpForm; a slot that throws is skipped after its
                // partial output is removed.
                for (int nID = 0; nID < 8; nID++)
                {
                    if (!string.IsNullOrEmpty(mySett.mArrImport[nID].stCommand))
                    {
                        if (File.Exists(stFileTrans))
                        {
                            File.Delete(stFileTrans);
                        }
                        try
                        {
                            if (mySett.IsFormToCAD(szPathFile, nID, true, ref stTmp, ref nx, ref dw, ref dh, ref dt))
                            {
                                mySett.ImportToCAD(szPathFile, nID, true, stFileTrans, mySett.mArrImport[nID].stArgs, false);
                                nIdxExpForm = nID;
                                break;
                            }
                        }
                        catch
                        {
                            if (File.Exists(stFileTrans))
                            {
                                File.Delete(stFileTrans);
                            }
                        }
                    }
                }
                // Fails when no slot matched or the converter left no file; otherwise nErr is
                // cleared so the converted file is loaded below.
                if (nIdxExpForm < 0 || !File.Exists(stFileTrans))
                {
                    if (File.Exists(stFileTrans))
                    {
                        File.Delete(stFileTrans);
                    }
                    szError = mySett.LeggiMessaggio(ERR_FORMAT);
                    return -(ERR_FORMAT);
                }
                nErr = 0;
            }

            // timer di cad trans
            int n_sT = 0;
			int n_eT = 0;
            n_sT = Environment.TickCount;

			if (nErr == 0)
			{ 
				stItm = "//validate=0//nside=-3//bmode=0//bpass=1//debug=0";
				// Loads the converted file when an import slot matched, otherwise the original
				// file.
				nErr = mySett.mCadPiece.FileLoad((nIdxExpForm < 0) ? szPathFile : stFileTrans, stItm);
			}

			if (File.Exists(stFileTrans))
			{
				File.Delete(stFileTrans);
			}
			if (nErr != 0)
			{
				nErr = (short)Math.Abs(nErr);
				szError = mySett.GetPieceError(nErr);
				return nErr;
			}

			// timer di cad trans
			n_eT = Environment.TickCount;
			double dTempo = (n_eT - n_sT) / 1000.0;

			// Starts with ';' so each name is wrapped in separators and IndexOf(";exe;") matches
			// the whole token only. It stays ";" when locked is 2 or more or mEssentialCad is set,
			// and then no section counts as locked below.
			string stModLock = ";";
			if (nLocked < 2 && !mySett.mEssentialCad)
			{
				if (mySett.mCadPiece.GetPieceAttribute("dim"))
				{
					stModLock += "dim;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("exe"))
				{
					stModLock += "exe;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("varo"))
				{
					stModLock += "varo;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("varv"))
				{
					stModLock += "varv;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("varr"))
				{
					stModLock += "varr;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("spec"))
				{
					stModLock += "spec;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("info"))
				{
					stModLock += "info;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("opti"))
				{
					stModLock += "opti;";
				}
				if (mySett.mCadPiece.GetPieceAttribute("link"))
				{
					stModLock += "link;";
				}
				if (nLocked == 0)
				{
					// With locked=0, any locked section the caller tries to override closes the
					// file and fails with -ERR_LOCKED; for example, a locked dim with szDims
					// "#1=600" returns -6.
					if ((stModLock.IndexOf(";dim;") >= 0 && !string.IsNullOrEmpty(szDims)) || (stModLock.IndexOf(";varo;") >= 0 && !string.IsNullOrEmpty(szVarsO)) || (stModLock.IndexOf(";varv;") >= 0 && !string.IsNullOrEmpty(szVarsV)) || (stModLock.IndexOf(";varr;") >= 0 && !string.IsNullOrEmpty(szVarsR)) || (stModLock.IndexOf(";spec;") >= 0 && !string.IsNullOrEmpty(szCstSpec)) || (stModLock.IndexOf(";info;") >= 0 && !string.IsNullOrEmpty(szCstInfo)) || (stModLock.IndexOf(";opti;") >= 0 && !string.IsNullOrEmpty(szCstOpti)) || (stModLock.IndexOf(";link;") >= 0 && !string.IsNullOrEmpty(szCstLink)))
					{
						mySett.mCadPiece.FileClose();
						szError = mySett.LeggiMessaggio(ERR_LOCKED);
						return -(ERR_LOCKED);
					}
					// A locked exe section is rejected only when szModeExe sets one of the fixed
					// keys #0..#4; other ids still pass and are applied with blimit=1 below.
					if ((stModLock.IndexOf(";exe;") >= 0 && !string.IsNullOrEmpty(szModeExe)) && (szModeExe.IndexOf("#0=") >= 0 || szModeExe.IndexOf("#1=") >= 0 || szModeExe.IndexOf("#2=") >= 0 || szModeExe.IndexOf("#3=") >= 0 || szModeExe.IndexOf("#4=") >= 0))
					{
						mySett.mCadPiece.FileClose();
						szError = mySett.LeggiMessaggio(ERR_LOCKED);
						return -(ERR_LOCKED);
					}
				}
			}
			// PIECE.TCN defaults are applied to imported files when mImpApplModel is enabled, and
			// to native files when the "rel=" lookup changed nLenSbuf from 200; locked sections
			// are never overwritten.
			if ((nIdxExpForm >= 0 && mySett.mImpApplModel.bEnable > 0) || (nLenSbuf != 200))
			{
				// ATTENZIONE SE NON E' DI QUESTO MODELLO O UN TRANSAZIONE PER PIECEDATA VENGONO SALTATE LE OPIONI SPECIALI
				string fullPieceFile = mySett.mCadSystem.GetDirCadCstConfig() + "\\PIECE.TCN";
				if (File.Exists(fullPieceFile))
				{
					if (stModLock.IndexOf(";exe;") < 0)
					{
						mySett.mCadPiece.PieceExecute("", fullPieceFile, 0);
					}
					// Inside this block, nLenSbuf is still 200 only on the import path, so
					// variables O and V come from PIECE.TCN only for converted files; constant
					// sectors are also imported when the value is 0.
					if (nLenSbuf == 200)
					{
						if (stModLock.IndexOf(";varo;") < 0)
						{
							mySett.mCadPiece.ImportVars(0, fullPieceFile);
						}
						if (stModLock.IndexOf(";varv;") < 0)
						{
							mySett.mCadPiece.ImportVars(1, fullPieceFile);
						}
					}
					if (nLenSbuf == 200 || nLenSbuf == 0)
					{
						if (stModLock.IndexOf(";spec;") < 0)
						{
							mySett.mCadPiece.ImportCstSector(CAD_PIECESECT.enSectSpec, fullPieceFile);
						}
						if (stModLock.IndexOf(";opti;") < 0)
						{
							mySett.mCadPiece.ImportCstSector(CAD_PIECESECT.enSectOpti, fullPieceFile);
						}
						if (stModLock.IndexOf(";link;") < 0)
						{
							mySett.mCadPiece.ImportCstSector(CAD_PIECESECT.enSectLink, fullPieceFile);
						}
						if (stModLock.IndexOf(";info;") < 0)
						{
							mySett.mCadPiece.ImportCstSector(CAD_PIECESECT.enSectInfo, fullPieceFile);
						}
					}
				}
			}
			// A positive bAttrezza forces this step, a negative one defers to IMPORT/EnableAttr in
			// the ini, and 0 skips it.
			short nEnableAttr = (mySett.mCadIni.IniReadValueBool("IMPORT", "EnableAttr", false)) ? (short)1 : (short)0;
			if (mySett.bAttrezza > 0 || (mySett.bAttrezza < 0 && nEnableAttr > 0))
			{
				if (mySett.mCadTecno != null)
				{
					// An ATTR constant in the spec sector sets the numeric Attrezzaggio. Without
					// it, ATTRNAME sets AttrezzaNamed, compared case-insensitively. When neither
					// exists, Attrezzaggio is reset to 0. A leading "%;", "#;" or "$;" is dropped
					// first, so "#;2" gives 2.
					mySett.mCadPiece.GetCstSector(CAD_PIECESECT.enSectSpec, "ATTR", ref stItm, ref nFState);
					if (!string.IsNullOrEmpty(stItm))
					{
						if (stItm.StartsWith("%;") || stItm.StartsWith("#;") || stItm.StartsWith("$;"))
						{
							stItm = (stItm.Length > 2) ? stItm.Substring(2) : string.Empty;
						}
						nEnableAttr = (short)CadType.CastToInt(stItm, 0);
						if (nEnableAttr != mySett.mCadTecno.Attrezzaggio)
						{
							mySett.mCadTecno.Attrezzaggio = nEnableAttr;
						}
					}
					else
					{
						mySett.mCadPiece.GetCstSector(CAD_PIECESECT.enSectSpec, "ATTRNAME", ref stItm, ref nFState);
						if (!string.IsNullOrEmpty(stItm))
						{
							if (stItm.StartsWith("%;") || stItm.StartsWith("#;") || stItm.StartsWith("$;"))
							{
								stItm = (stItm.Length > 2) ? stItm.Substring(2) : string.Empty;
							}
							if (!string.IsNullOrEmpty(stItm) && string.Compare(stItm, mySett.mCadTecno.AttrezzaNamed, true) != 0)
							{
								mySett.mCadTecno.AttrezzaNamed = stItm;
							}
						}
						else if (mySett.mCadTecno.Attrezzaggio > 0)
						{
							mySett.mCadTecno.Attrezzaggio = 0;
						}
					}
				}
			}
			// Caller overrides are applied in this order: dims, execution, variables O, V, R, then
			// the spec, opti, link and info sectors. Each one is skipped when it is empty or its
			// section is locked.
			if (!string.IsNullOrEmpty(szDims) && stModLock.IndexOf(";dim;") < 0)
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectDims, szDims, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szModeExe))
			{
				// Spaces become "//" separators and bmode=1 is prefixed, so "#0=1 #5=20" becomes
				// "//bmode=1//#0=1//#5=20", with "blimit=1//" added after bmode when exe is
				// locked.
				st = "//bmode=1//" + ((stModLock.IndexOf(";exe;") < 0) ? "" : "blimit=1//") + szModeExe.Replace(" ", "//");
				mySett.mCadPiece.PieceExecute(st, "", 0);
			}
			if (!string.IsNullOrEmpty(szVarsO) && stModLock.IndexOf(";varo;") < 0)
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarO, szVarsO, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szVarsV) && stModLock.IndexOf(";varv;") < 0)
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarV, szVarsV, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szVarsR) && stModLock.IndexOf(";varr;") < 0)
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarR, szVarsR, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szCstSpec) && stModLock.IndexOf(";spec;") < 0)
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectSpec, szCstSpec, 0);
			}
			if (!string.IsNullOrEmpty(szCstOpti) && stModLock.IndexOf(";opti;") < 0)
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectOpti, szCstOpti, 0);
			}
			if (!string.IsNullOrEmpty(szCstLink) && stModLock.IndexOf(";link;") < 0)
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectLink, szCstLink, 0);
			}
			if (!string.IsNullOrEmpty(szCstInfo) && stModLock.IndexOf(";info;") < 0)
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectInfo, szCstInfo, 0);
			}
			// Called on every run, so an empty list or mEssentialCad resets any exclusion left
			// from an earlier piece.
			if (!string.IsNullOrEmpty(szEsclude) && !mySett.mEssentialCad)
			{
				mySett.mCadPiece.PieceEsclude(1, szEsclude);
			}
			else
			{
				mySett.mCadPiece.PieceEsclude(0, "");
			}
			// The extra import functions run only for converted files. Each one gets the unit flag
			// mSettingInch appended, and st is reused as its output buffer.
			if (nIdxExpForm >= 0)
			{
				st = "";
				// Setup and point settings share one TRAN_CAD call, passed as narg1/starg1 and
				// narg2/starg2.
				if (mySett.mImpApplSetup.bEnable > 0 || mySett.mImpApplPoint.bEnable > 0)
				{
					if (mySett.mImpApplSetup.bEnable > 0)
					{
						st = "//narg1=" + mySett.mImpApplSetup.nCode.ToString() + "//starg1=" + mySett.mImpApplSetup.stParams;
					}
					if (mySett.mImpApplPoint.bEnable > 0)
					{
						st += "//narg2=" + mySett.mImpApplPoint.nCode.ToString() + "//starg2=" + mySett.mImpApplPoint.stParams;
					}
					mySett.mCadPiece.PieceFunction(CAD_FNZTOOL.CAD_FNZTOOL_TRAN_CAD, st + "//unit=" + mySett.mSettingInch.ToString(), 0, 0, string.Empty, ref st);
				}
				if (mySett.mImpApplMin.bEnable > 0)
				{
					mySett.mCadPiece.PieceFunction(CAD_FNZTOOL.CAD_FNZTOOL_TRAN_LMIN, mySett.mImpApplMin.stParams + "//unit=" + mySett.mSettingInch.ToString(), 0, 0, string.Empty, ref st);
				}
				if (mySett.mImpApplMax.bEnable > 0)
				{
					mySett.mCadPiece.PieceFunction(CAD_FNZTOOL.CAD_FNZTOOL_TRAN_LMAX, mySett.mImpApplMax.stParams + "//unit=" + mySett.mSettingInch.ToString(), 0, 0, string.Empty, ref st);
				}
				if (mySett.mImpApplLink.bEnable > 0)
				{
					mySett.mCadPiece.PieceFunction(CAD_FNZTOOL.CAD_FNZTOOL_TRAN_STEP, mySett.mImpApplLink.stParams + "//unit=" + mySett.mSettingInch.ToString(), 0, 0, string.Empty, ref st);
				}
				if (mySett.mImpApplZeta.bEnable > 0)
				{
					mySett.mCadPiece.PieceFunction(CAD_FNZTOOL.CAD_FNZTOOL_TRAN_DTHC, mySett.mImpApplZeta.stParams + "//unit=" + mySett.mSettingInch.ToString(), 0, 0, string.Empty, ref st);
				}
			}
			// timer di cad opti
			long lStep = 0;
			n_sT = Environment.TickCount;
			// lStep receives the step count shown in the success message. A nonzero result sets
			// the error text but does not stop here, so the error list is still collected.
			nErr = mySett.mCadPiece.ComputeRun(1, mySett.stSettingRun.Replace(" ", "//"), ref lStep);
			if (nErr != 0)
			{
				nErr = (short)Math.Abs(nErr);
				szError = mySett.GetPieceError(nErr);
			}
			// At most 100 entries are kept. Reading stops at the first ErrorRead that returns 0,
			// leaving later slots null, which ReadOptimizeError reports as 0.
			if (mySett.mCadPiece.ErrorCount() > 0)
			{
				n = mySett.mCadPiece.ErrorCount();
				if (n > 100)
				{
					n = 100;
				}
				mySett.arrErrors = new string[n];
				// Arms the capture of the first group-0 entry, but only when ComputeRun failed.
				bool bFind = (nErr != 0);
				CAD_PIECEFUNZ FunErr = CAD_PIECEFUNZ.enFunzNone;
				short nSide = 0;
				short nGroup = 0;
				short nSubGrp = 0;
				short nLine = 0;
				int ln = 0;
				long lNum = 0;
				string stCtx = "";
                stTmp = "";
				stItm = "";
				stItm2 = "";
				nFState = 0;
				st = "";
				stItm3 = "";
				for (int nIdx = 0; nIdx < n; nIdx++)
				{
					nLine = mySett.mCadPiece.ErrorRead((short)nIdx, ref FunErr, ref nSide, ref ln, ref stCtx, ref nFState, ref st, ref nGroup);
					if (nLine == 0)
					{
						break;
					}
					nLine = (short)Math.Abs(nLine);
					// The context name comes from GetMsgFunz, replaced by the GetPieceMessaggio
					// text for its subgroup when that is not empty. The message likewise prefers
					// GetPieceError over the raw text st.
					stItm3 = mySett.mCadPiece.GetMsgFunz(FunErr, ref nSubGrp);
					stItm2 = mySett.GetPieceMessaggio(nSubGrp);
					if (!string.IsNullOrEmpty(stItm2))
					{
						stItm3 = stItm2;
					}

					stItm2 = mySett.GetPieceError(nLine);
					szError = (string.IsNullOrEmpty(stItm2)) ? st : stItm2;
                    stTmp = string.Empty;

                    // With a side set, the item is the plain number ln and sides up to 6 are
                    // renamed through GetSideCstName; with nSide -1, the item is labelled by
                    // function below.
                    if (nSide != -1)
					{
						if (nSide <= 6)
						{
							nSide = mySett.mCadPiece.GetSideCstName(nSide);
						}
						stItm = ln.ToString();
						// Codes in the custom range are rebased from 1 and mapped to three tables:
						// 1..500 to LeggiMessaggioAux from 1001, 501..1000 to LeggiMessaggioWorks
						// from 4501, and 1001..1500 to LeggiMessaggioPlug from 9001. For example,
						// ErrorFunCstIni + 502 rebases to 503 and reads LeggiMessaggioWorks(4503).
						if (nLine >= CadPezzo.ErrorFunCstIni && nLine <= CadPezzo.ErrorFunCstEnd)
						{
							szError = string.Empty;
							nLine = (short)(nLine - CadPezzo.ErrorFunCstIni + 1);
							if (nLine <= 500)
							{
								szError = mySett.LeggiMessaggioAux(1001 + nLine - 1);
							}
							else if (nLine <= 1000)
							{
								szError = mySett.LeggiMessaggioWorks(4501 + (nLine - 501));
							}
							else if (nLine <= 1500)
							{
								szError = mySett.LeggiMessaggioPlug(9001 + (nLine - 1001));
							}
							// With no table text, the rebased number becomes the context and the
							// piece message or raw text is used; either way the stored code
							// becomes ErrorFunCustom.
							if (string.IsNullOrEmpty(szError))
							{
								stCtx = nLine.ToString();
								szError = mySett.GetPieceMessaggio(nFState);
								if (string.IsNullOrEmpty(szError))
								{
									szError = st;
								}
							}
							nLine = (short)CadPezzo.ErrorFunCustom;
						}
						else if (nLine == CadPezzo.ErrorCustom)
						{
							// For ErrorCustom the context holds a number. A positive value up to
							// 1500 picks text from the same three tables, the number is put into
							// the template through ReplaceMultMessaggio, and any table text
							// follows ": ". The context is then cleared so nothing more is
							// appended.
							lNum = 0;
                            long.TryParse(stCtx, out lNum);
							if (lNum > 0)
							{
								if (lNum <= 500)
								{
									stCtx = mySett.LeggiMessaggioAux((int)(1001 + lNum - 1));
								}
        						else if (lNum <= 1000)
								{
									stCtx = mySett.LeggiMessaggioWorks((int)(4501 + (lNum - 501)));
								}
								else if (lNum <= 1500)
								{
									stCtx = mySett.LeggiMessaggioPlug((int)(9001 + (lNum - 1001)));
								}
								stTmp = mySett.GetPieceMessaggio(nFState);
								if (string.IsNullOrEmpty(stTmp))
								{
									stTmp = st;
								}
								szError = mySett.ReplaceMultMessaggio(stTmp, lNum.ToString(), string.Empty);
								if (!string.IsNullOrEmpty(stCtx))
								{
									szError += ": " + stCtx;
								}
								stCtx = string.Empty;
							}
						}
					}
					else if (FunErr == CAD_PIECEFUNZ.enFunzVarO)
					{
						// Without a side, the item gets a prefix by function: o, v, r or f plus ln
						// for variables and execution, the bare ln for links, and the context for
						// property errors. Example: variable V with ln 4 gives "v4".
						stItm = "o" + ln.ToString();
					}
					else if (FunErr == CAD_PIECEFUNZ.enFunzVarV)
					{
						stItm = "v" + ln.ToString();
					}
					else if (FunErr == CAD_PIECEFUNZ.enFunzVarR)
					{
						stItm = "r" + ln.ToString();
					}
					else if (FunErr == CAD_PIECEFUNZ.CAD_PIECEFUNZ_VAR_EXECUTE)
					{
						stItm = "f" + ln.ToString();
					}
					else if (FunErr == CAD_PIECEFUNZ.enFunzCstLink)
					{
						stItm = ln.ToString();
					}
					else if (FunErr == CAD_PIECEFUNZ.CAD_PIECEFUNZ_PROPERTY_EDGE || FunErr == CAD_PIECEFUNZ.CAD_PIECEFUNZ_PROPERTY_GEOM || FunErr == CAD_PIECEFUNZ.CAD_PIECEFUNZ_PROPERTY_SIDE || FunErr == CAD_PIECEFUNZ.CAD_PIECEFUNZ_PROPERTY_VERT)
					{
						stItm = stCtx;
					}

					// se si tratta di una chiamata a Custom aggoingo il numero
					if (!string.IsNullOrEmpty(stCtx))
					{
						// Any remaining context replaces %1 when present, otherwise $1, and
						// otherwise it is appended as " [ctx]".
						if (szError.IndexOf("%1") >= 0)
						{
							szError = szError.Replace("%1", stCtx);
						}
						else if (szError.IndexOf("$1") >= 0)
						{
							szError = szError.Replace("$1", stCtx);
						}
						else
						{
							szError += " [" + stCtx + "]";
						}
					}
					// formato array: "err_number/^/err_group/^/err_message/^/side/^/item/^/context"
					mySett.arrErrors[nIdx] = nLine.ToString() + "/^/" + nGroup.ToString() + "/^/" + szError + "/^/" + nSide.ToString() + "/^/" + stItm + "/^/" + stItm3;
					// For a failed run, the first group-0 entry sets the returned code and puts
					// the context name in front of the message, as "Contour:\r\nBad edge".
					if (bFind && nGroup == 0)
					{
						nErr = nLine;
						szError = stItm3 + ":\r\n" + szError;
						bFind = false;
					}
				}
			}
			// A failed run still leaves arrErrors filled for ReadOptimizeError; the file is closed
			// and the positive code is returned.
			if (nErr != 0)
			{
				mySett.mCadPiece.FileClose();
				return nErr;
			}

			// timer di cad opti
			n_eT = Environment.TickCount;
			double dCadOpti = (n_eT - n_sT) / 1000.0;

			bool bDelayUpdate = false;
			if (nEnMX == 0)
			{
				// timer di matrice
				n_sT = n_eT = 0;
			}
			else
			{
				// timer di matrice
				n_sT = Environment.TickCount;
				// The matrix options get "//" separators here. A null result is accepted only when
				// store is above 1 and a store file is given; the matrix is then written to that
				// file instead.
				arrMatrix = mySett.mCadPiece.GetMatrixPiece(mySett.stSettingMatrix.Replace(" ", "//"));
				if (arrMatrix == null)
				{
					if (nEnStore > 1 && !string.IsNullOrEmpty(szFileStore))
					{
						bDelayUpdate = true;
					}
					else
					{
						mySett.mCadPiece.FileClose();
						szError = mySett.LeggiMessaggio(ERR_MATRIX);
						return -(ERR_MATRIX);
					}
				}
				n_eT = Environment.TickCount;
			}
			double dMatrix = (n_eT - n_sT) / 1000.0;
			nErr = 0;

			// update datafield for create data
			if (nEnStore == 1 || bDelayUpdate)
			{

				// Storing runs for store=1 or for the delayed case; without a file name nothing is
				// stored and the run still counts as successful.
				if (!string.IsNullOrEmpty(szFileStore))
				{
					// trick because file PPP mai crea in primo salvataggio
					if (File.Exists(szFileStore))
					{
						try
						{
							File.Delete(szFileStore);
						}
						catch (Exception)
						{
						}
					}
					// tipstore picks store type 0 or 1; any old file was removed first, and a
					// failed delete is ignored.
					nErr = mySett.mCadPiece.StoreMatrixPiece((short)((nStoreTyp == 0) ? 0 : 1), szFileStore, mySett.stSettingMatrix);
					if (nErr != 0)
					{
						// A normal store failure returns the positive piece code. A failed delayed
						// store is reported as -ERR_MATRIX, since no matrix reached the caller
						// either way.
						if (!bDelayUpdate)
						{
							nErr = (short)Math.Abs(nErr);
							szError = mySett.GetPieceError(nErr);
						}
						else
						{
							mySett.mCadPiece.FileClose();
							szError = mySett.LeggiMessaggio(ERR_MATRIX);
							nErr = -(ERR_MATRIX);
						}
					}
				}
			}

			// end
			mySett.mCadPiece.FileClose();
			// The summary gives the file path, the step count under LeggiMessaggio(54) and, when
			// entries were recorded, their count under LeggiMessaggio(55).
			if (nErr == 0)
			{
				szError = szPathFile + "\r\n\r\n" + mySett.LeggiMessaggio(54) + ": " + lStep.ToString();
				if (mySett.arrErrors != null && mySett.arrErrors.Length > 0)
				{
					szError += "\r\n \r\n " + mySett.LeggiMessaggio(55) + ": " + mySett.arrErrors.Length.ToString();
				}
			}
			return nErr;
		}
		#endregion

		#region WRITING DATA FIELD
		/// <summary>
		/// Loads a native piece file, applies the given fields and saves it back to the same path.
		/// Unlike Optimize, it also needs IsLicenseKey, does no import conversion and checks no
		/// locks. It also passes szModeExe as given, without the "//" conversion and bmode prefix
		/// that Optimize adds.
		/// </summary>
		public short WriteDataField(string szPathFile, string szModeExe, string szDims, string szVarsO, string szVarsV, string szVarsR, string szCstSpec, string szCstOpti, string szCstLink, string szCstInfo, ref string szError)
		{
			mySett.LoadAllIni(false);
			mySett.arrErrors = null;
			mySett.bMinimalRead = false;
			// Returns -ERR_NOCOM here rather than the -1 used by ReadDataField and Optimize, and
			// does not require mCadSystem.
			if (!mySett.mIsLoaded || mySett.mCadPiece == null)
			{
				szError = mySett.LeggiMessaggio(ERR_NOCOM);
				return -(ERR_NOCOM);
			}
			if (!mySett.mIsChiave)
			{
				szError = mySett.LeggiMessaggio(ERR_KEW);
				return -(ERR_KEW);
			}
			if (!mySett.IsLicenseKey)
			{
				szError = mySett.LeggiMessaggio(ERR_KEW);
				return -(ERR_KEW);
			}
			if (string.IsNullOrEmpty(szPathFile) || !File.Exists(szPathFile))
			{
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			try
			{
				FileInfo fi = new FileInfo(szPathFile);
			}
			catch (Exception e)
			{
				szError = e.Message;
				return -(ERR_FORMAT);
			}
			szError = "";

			int idx = 0;
			string st = "";
			string stSet = "";
			short nErr = mySett.mCadPiece.FileType(szPathFile, "", out stSet);
			if (nErr != 0)
			{
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			// Files that fail the "type=" check get the plain format error, without the
			// ERR_ASCII_NOVALID lookup.
			CadStr.SbufToOneField(stSet, "type=", " ", ref st, ref idx);
			if (idx == 1)
			{
				szError = mySett.LeggiMessaggio(ERR_FORMAT);
				return -(ERR_FORMAT);
			}
			stSet = "validate=0//nside=-3//bmode=0//bpass=1//debug=0";
			nErr = mySett.mCadPiece.FileLoad(szPathFile, stSet);
			if (nErr != 0)
			{
				nErr = (short)Math.Abs(nErr);
				szError = mySett.GetPieceError(nErr);
				mySett.mCadPiece.FileClose();
				return nErr;
			}
			if (!string.IsNullOrEmpty(szDims))
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectDims, szDims, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szModeExe))
			{
				mySett.mCadPiece.PieceExecute(szModeExe, "", 0);
			}
			if (!string.IsNullOrEmpty(szVarsO))
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarO, szVarsO, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szVarsV))
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarV, szVarsV, 0, 0, 1);
			}
			if (!string.IsNullOrEmpty(szVarsR))
			{
				mySett.mCadPiece.PieceRunVars(CAD_PIECESECT.enSectVarR, szVarsR, 0, 0, 1);
			}
			// Sectors are set in the order spec, info, opti, link; an empty string leaves that
			// section as loaded.
			if (!string.IsNullOrEmpty(szCstSpec))
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectSpec, szCstSpec, 0);
			}
			if (!string.IsNullOrEmpty(szCstInfo))
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectInfo, szCstInfo, 0);
			}
			if (!string.IsNullOrEmpty(szCstOpti))
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectOpti, szCstOpti, 0);
			}
			if (!string.IsNullOrEmpty(szCstLink))
			{
				mySett.mCadPiece.SetCstSector(CAD_PIECESECT.enSectLink, szCstLink, 0);
			}
			stSet = "";
			// Writes the modified piece over szPathFile with no options; the file is closed
			// whether or not the store worked.
			nErr = mySett.mCadPiece.FileStore(szPathFile, stSet);
			if (nErr != 0)
			{
				nErr = (short)Math.Abs(nErr);
				szError = mySett.GetPieceError(nErr);
			}
			mySett.mCadPiece.FileClose();
			return nErr;
		}
		#endregion
	}
}
