// Stand-in for CommonSet of the maker's CAD system (RalneVo.CadModel.v2): the CAD settings, key state, message tables
// and piece engine (mCadPiece, see CadPezzo.cs) that 006 CadOpti works through. A plain stand-in: the directories
// come from 005's LanguageSettings, the key from 005's CadHWKey (the hardware-key stand-in answers "no key"), no
// import filter is installed, and the message tables of the CAD system are not in the repo, so every message is empty.
using System;
using System.Drawing;
using System.IO;
using RalneVo.CadLibrary.v2;

namespace RalneVo.CadModel.v2
{
    /// a command of the import table (foreign formats to CAD)
    public struct CadImport
    {
        public string stCommand;
        public string stArgs;
    }

    /// a transformation applied to an imported piece
    public struct CadImportApply
    {
        public short bEnable;
        public int nCode;
        public string stParams;
    }

    /// the kind of technology the CAD system is set for
    public struct CadClsTecno
    {
        public short bCustom;
        public string stFileTypes;
    }

    /// the CAD system's table of works (machinings); this stand-in holds none
    public class CadWorks
    {
    }

    public class CommonSet : IDisposable
    {
        // state
        public bool mIsLoaded;
        public bool mPiece_OK;
        public string m_stLoadError = string.Empty;
        public string[] arrErrors;
        public string m_stUpdateTime = string.Empty;
        public bool mEnableUpdate;

        // objects
        public CadPezzo mCadPiece;
        public LanguageSettings mCadSystem;
        public CadWorks mCadWorks;
        public CadIniFile mCadIni;
        public RalneVo.CadTecno.v2.CadTecno mCadTecno;
        public CadClsTecno mClsTecno;

        // key
        public bool mIsChiave;
        public short mModeKey;
        public int mAmbientKey;
        public int mErroKey;
        public bool mEnHighCad;
        public string m_LicenseKey = string.Empty;

        // options
        public bool bMinimalRead;
        public bool bConvEXT;
        public bool bToolsEXT;
        public short bAttrezza = -1;
        public bool mEssentialCad;
        public int mSettingInch;
        public string stSettingRun = string.Empty;
        public string stSettingMatrix = string.Empty;
        public string m_stFolder = string.Empty;
        public string m_stMachine = string.Empty;
        public string m_stFilterImport = string.Empty;

        // import
        public CadImport[] mArrImport = new CadImport[8];
        public CadImportApply mImpApplSetup;
        public CadImportApply mImpApplPoint;
        public CadImportApply mImpApplMin;
        public CadImportApply mImpApplMax;
        public CadImportApply mImpApplLink;
        public CadImportApply mImpApplZeta;
        public CadImportApply mImpApplModel;

        /// the licence key given by the library that uses the CAD system; no key list of the CAD system is here,
        /// so no key is accepted
        public bool IsLicenseKey
        {
            get { return false; }
        }

        public void LoadAllIni(bool bReload)
        {
            LoadAllIni(bReload, false);
        }

        public void LoadAllIni(bool bReload, bool bTecno)
        {
            if (!mIsLoaded || bReload)
            {
                mCadSystem = string.IsNullOrEmpty(m_stFolder) ? new LanguageSettings(true) : new LanguageSettings(m_stFolder, m_stMachine, true);
                mCadIni = new CadIniFile(mCadSystem.FullPathIni);
                mCadWorks = new CadWorks();
                if (mCadPiece == null)
                    mCadPiece = new CadPezzo();
                mPiece_OK = true;
                mIsLoaded = true;
                m_stUpdateTime = DateTime.Now.ToString();
                LeggiChiave(false);
            }
            if (bTecno && mCadTecno == null)
                mCadTecno = new RalneVo.CadTecno.v2.CadTecno();
        }

        /// reads the key: a dongle (type 1) or a licence (type 2), through 005's CadHWKey
        public void LeggiChiave(bool bForce)
        {
            CadHWKey key = new CadHWKey();
            mModeKey = (short)key.ReadTypeKey(string.Empty);
            mIsChiave = mModeKey > 0;
            mErroKey = mIsChiave ? 0 : key.ReadKeyHW();
            mAmbientKey = 0;
            mEnHighCad = false;
        }

        #region MESSAGES
        public string LeggiMessaggio(int nID)
        {
            return string.Empty;
        }

        public string LeggiMessaggioAux(int nID)
        {
            return string.Empty;
        }

        public string LeggiMessaggioWorks(int nID)
        {
            return string.Empty;
        }

        public string LeggiMessaggioPlug(int nID)
        {
            return string.Empty;
        }

        public string GetPieceError(short nError)
        {
            return string.Empty;
        }

        public string GetPieceMessaggio(short nID)
        {
            return string.Empty;
        }

        /// puts the arguments in the places %1/$1 and %2/$2 of a message
        public string ReplaceMultMessaggio(string stMessage, string stArg1, string stArg2)
        {
            return (stMessage ?? string.Empty).Replace("%1", stArg1).Replace("$1", stArg1).Replace("%2", stArg2).Replace("$2", stArg2);
        }
        #endregion

        #region IMPORT
        public string GetTempFile(string stPrefix, string stExt)
        {
            return Path.Combine(Path.GetTempPath(), stPrefix + (string.IsNullOrEmpty(stExt) ? ".tmp" : stExt));
        }

        /// whether an import filter of the table reads the file: no filter is installed here
        public bool IsFormToCAD(string stPathFile, int nID, bool bSilent, ref string stDescr, ref short nUnit, ref double dL, ref double dH, ref double dS)
        {
            return false;
        }

        public bool ImportToCAD(string stPathFile, int nID, bool bSilent, string stFileOut, string stArgs, bool bShow)
        {
            return false;
        }
        #endregion

        /// colour of a work in the CAD views: this stand-in draws none
        public Color ColorWork(short codOp)
        {
            return Color.Empty;
        }

        public void Dispose()
        {
            if (mCadPiece != null)
                mCadPiece.FileClose();
            mCadPiece = null;
            mIsLoaded = false;
        }
    }
}
