// Stand-in for the CAD system's piece engine (CadPezzo, the mCadPiece of CommonSet). A plain stand-in: it reads and
// writes the fields and sections of a piece program; the machining itself is not computed (no CAD engine here), so a
// run gives no errors and a matrix holding the piece row alone.
// The piece program is a text file, one "key=value" a line under these sections (the names of 009's CAD_PIECESECT):
//   [PIECE]  DESCR=<description>  LOCKED=<locked fields: dim;exe;varo;varv;varr;spec;opti;link;info>
//   [DIMS]   0=<unit: 0 mm, 1 inch>  1=<length>  2=<height>  3=<thickness>
//   [EXE]    nsel_exe=, narea_exe=, qarea_x=, qarea_y=, qarea_z=, exe_pr1=, ... (the mode of execution)
//   [VARO] [VARV] [VARR]  <number>=<value>|<name>   (a value in quotes is a string variable)
//   [SPEC] [OPTI] [LINK] [INFO]  <KEY>=<value>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RalneVo.CadPiece.v2;

namespace RalneVo.CadModel.v2
{
    public class CadPezzo
    {
        // numbers of this stand-in: exe_pr1..exe_pr10, and the error ranges that 006 maps onto its message tables
        public const int MaxExeParam = 10;
        public const int ErrorFunCstIni = 1001;
        public const int ErrorFunCstEnd = 2500;
        public const int ErrorFunCustom = 1000;
        public const int ErrorCustom = 999;

        private const short ERR_FILE = 1;
        private const string PIECE = "PIECE";
        private const string EXE = "EXE";

        private Dictionary<string, List<KeyValuePair<string, string>>> _sections;

        public bool IsInterface
        {
            get { return true; }
        }

        public string PieceDescr
        {
            get { return Value(PIECE, "DESCR"); }
        }

        #region FILE
        public short FileType(string stPathFile, string stSet, out string stSetting)
        {
            stSetting = string.Empty;
            if (Read(stPathFile) == null)
                return ERR_FILE;
            stSetting = "type=0";
            return 0;
        }

        public short FileOpen(string stPathFile, string stSet)
        {
            _sections = Read(stPathFile);
            return (_sections == null) ? ERR_FILE : (short)0;
        }

        public short FileLoad(string stPathFile, string stSet)
        {
            return FileOpen(stPathFile, stSet);
        }

        public void FileClose()
        {
            _sections = null;
        }

        public short FileStore(string stPathFile, string stSet)
        {
            if (_sections == null)
                return ERR_FILE;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> sect in _sections)
            {
                sb.Append('[').Append(sect.Key).Append(']').AppendLine();
                foreach (KeyValuePair<string, string> item in sect.Value)
                    sb.Append(item.Key).Append('=').Append(item.Value).AppendLine();
            }
            try
            {
                File.WriteAllText(stPathFile, sb.ToString());
            }
            catch
            {
                return ERR_FILE;
            }
            return 0;
        }

        /// the sections of a piece program; null when the file is none
        private static Dictionary<string, List<KeyValuePair<string, string>>> Read(string stPathFile)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(stPathFile);
            }
            catch
            {
                return null;
            }
            Dictionary<string, List<KeyValuePair<string, string>>> sections = new Dictionary<string, List<KeyValuePair<string, string>>>();
            List<KeyValuePair<string, string>> current = null;
            foreach (string stLine in lines)
            {
                string st = stLine.Trim();
                if (st.Length == 0)
                    continue;
                if (st.StartsWith("[") && st.EndsWith("]"))
                {
                    current = new List<KeyValuePair<string, string>>();
                    sections[st.Substring(1, st.Length - 2).Trim().ToUpperInvariant()] = current;
                }
                else if (current != null && st.IndexOf('=') > 0)
                {
                    current.Add(new KeyValuePair<string, string>(st.Substring(0, st.IndexOf('=')).Trim(), st.Substring(st.IndexOf('=') + 1).Trim()));
                }
                else
                {
                    return null;
                }
            }
            return sections.ContainsKey(PIECE) ? sections : null;
        }
        #endregion

        #region FIELDS
        public bool GetPieceAttribute(string stName)
        {
            return Array.Exists(Value(PIECE, "LOCKED").Split(';'), st => string.Compare(st.Trim(), stName, true) == 0);
        }

        public void GetDims(ref short nUnit, ref double dL, ref double dH, ref double dS, ref string stItm)
        {
            nUnit = (short)CadType.CastToInt(Value(Name(CAD_PIECESECT.enSectDims), "0"), 0);
            dL = Number(Value(Name(CAD_PIECESECT.enSectDims), "1"));
            dH = Number(Value(Name(CAD_PIECESECT.enSectDims), "2"));
            dS = Number(Value(Name(CAD_PIECESECT.enSectDims), "3"));
            stItm = string.Empty;
        }

        public void GetPieceExecute(out string stSet)
        {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, string> item in Section(EXE))
                items.Add(item.Key + "=" + item.Value);
            stSet = string.Join(" ", items.ToArray());
        }

        /// number of variable places of a kind (0 O, 1 V, 2 R): the highest number used + 1
        public short NumVars(short nKind)
        {
            int nMax = -1;
            foreach (KeyValuePair<string, string> item in Section(VarSection(nKind)))
                nMax = Math.Max(nMax, CadType.CastToInt(item.Key, -1));
            return (short)(nMax + 1);
        }

        public void GetVars(short nKind, ref PieceOneVar vr)
        {
            string st = Value(VarSection(nKind), vr.nID.ToString(CultureInfo.InvariantCulture));
            int nBar = st.IndexOf('|');
            vr.stName = (nBar < 0) ? string.Empty : st.Substring(nBar + 1);
            vr.stDescr = string.Empty;
            st = (nBar < 0) ? st : st.Substring(0, nBar);
            bool bString = st.Length >= 2 && st.StartsWith("\"") && st.EndsWith("\"");
            vr.nTipo = bString ? (short)2 : (short)0;
            vr.stData = bString ? st.Substring(1, st.Length - 2) : st;
            vr.nWrite = string.IsNullOrEmpty(st) ? (short)0 : (short)1;
        }

        /// the fields of a constant sector asked for by name (stKeys split by ';'), as "KEY=value;KEY=value"
        public short GetCstSector(CAD_PIECESECT nSect, int nMode, string stKeys, ref string stValues)
        {
            List<string> items = new List<string>();
            foreach (string stKey in stKeys.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (KeyValuePair<string, string> item in Section(Name(nSect)))
                {
                    if (string.Compare(item.Key, stKey, true) == 0)
                        items.Add(item.Key + "=" + item.Value.Replace(";", "\\;"));
                }
            }
            stValues = string.Join(";", items.ToArray());
            return 0;
        }

        public short GetCstSector(CAD_PIECESECT nSect, string stKey, ref string stValue, ref short nState)
        {
            stValue = Value(Name(nSect), stKey);
            nState = string.IsNullOrEmpty(stValue) ? (short)0 : (short)1;
            return 0;
        }

        /// sets the fields "KEY=value KEY=value" of a constant sector
        public short SetCstSector(CAD_PIECESECT nSect, string stFields, int nMode)
        {
            foreach (string st in stFields.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (st.IndexOf('=') > 0)
                    SetValue(Name(nSect), st.Substring(0, st.IndexOf('=')), st.Substring(st.IndexOf('=') + 1));
            }
            return 0;
        }

        /// sets the values "#n=value{name} #n=value" of the dims or of a kind of variables
        public short PieceRunVars(CAD_PIECESECT nSect, string stVars, int nArg1, int nArg2, int nArg3)
        {
            foreach (string st in stVars.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!st.StartsWith("#") || st.IndexOf('=') < 0)
                    continue;
                string stKey = st.Substring(1, st.IndexOf('=') - 1);
                string stData = st.Substring(st.IndexOf('=') + 1).Replace('~', ' ');
                string stName = string.Empty;
                if (stData.IndexOf('{') >= 0)
                {
                    stName = stData.Substring(stData.IndexOf('{') + 1).TrimEnd('}');
                    stData = stData.Substring(0, stData.IndexOf('{'));
                }
                string stOld = Value(Name(nSect), stKey);
                if (stName.Length == 0 && stOld.IndexOf('|') >= 0)
                    stName = stOld.Substring(stOld.IndexOf('|') + 1);
                SetValue(Name(nSect), stKey, (stName.Length > 0) ? stData + "|" + stName : stData);
            }
            return 0;
        }

        /// sets the mode of execution from "#n=value" (0 nsel_exe, 1 narea_exe, 2-4 qarea_x/y/z, 5.. exe_pr1..),
        /// after the one of a model piece when one is named
        public short PieceExecute(string stSet, string stModelFile, int nMode)
        {
            if (!string.IsNullOrEmpty(stModelFile))
                ImportSection(EXE, stModelFile);
            string[] names = { "nsel_exe", "narea_exe", "qarea_x", "qarea_y", "qarea_z" };
            foreach (string st in stSet.Replace("//", " ").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int n = st.StartsWith("#") && st.IndexOf('=') > 0 ? CadType.CastToInt(st.Substring(1, st.IndexOf('=') - 1), -1) : -1;
                if (n >= 0 && n <= MaxExeParam + 4)
                    SetValue(EXE, (n < names.Length) ? names[n] : "exe_pr" + (n - 4).ToString(CultureInfo.InvariantCulture), st.Substring(st.IndexOf('=') + 1));
            }
            return 0;
        }

        public short ImportVars(short nKind, string stPathFile)
        {
            return ImportSection(VarSection(nKind), stPathFile);
        }

        public short ImportCstSector(CAD_PIECESECT nSect, string stPathFile)
        {
            return ImportSection(Name(nSect), stPathFile);
        }
        #endregion

        #region RUN
        /// exclusions of operation codes apply to the computation, which this stand-in does not do
        public short PieceEsclude(int nEnable, string stCodes)
        {
            return 0;
        }

        /// transformations of an imported geometry: this stand-in holds no geometry
        public short PieceFunction(CAD_FNZTOOL nFunction, string stArgs, int nArg1, int nArg2, string stArg, ref string stResult)
        {
            return 0;
        }

        public short ComputeRun(int nMode, string stSet, ref long lStep)
        {
            lStep = 0;
            return (_sections == null) ? ERR_FILE : (short)0;
        }

        public int ErrorCount()
        {
            return 0;
        }

        public short ErrorRead(short nIdx, ref CAD_PIECEFUNZ nFunz, ref short nSide, ref int nLine, ref string stContext, ref short nState, ref string stMessage, ref short nGroup)
        {
            return 0;
        }

        public string GetMsgFunz(CAD_PIECEFUNZ nFunz, ref short nSubGroup)
        {
            nSubGroup = 0;
            return string.Empty;
        }

        public short GetSideCstName(short nSide)
        {
            return nSide;
        }

        /// the number of an error known by name: none is known here
        public short GetNumError(string stName, ref short nError, ref string stMessage)
        {
            return 0;
        }

        /// the piece row (2501) of the matrix: dims in columns 9-11, offsets (VarO #0-#2) in 12-14, unit in 28
        public object GetMatrixPiece(string stSet)
        {
            if (_sections == null)
                return null;
            object[,] mx = new object[1, 64];
            for (int i = 0; i < 64; i++)
                mx[0, i] = 0.0;
            short nUnit = 0;
            double dL = 0, dH = 0, dS = 0;
            string st = string.Empty;
            GetDims(ref nUnit, ref dL, ref dH, ref dS, ref st);
            mx[0, 0] = 2501.0;
            mx[0, 9] = dL;
            mx[0, 10] = dH;
            mx[0, 11] = dS;
            for (int i = 0; i < 3; i++)
            {
                st = Value(Name(CAD_PIECESECT.enSectVarO), i.ToString(CultureInfo.InvariantCulture));
                mx[0, 12 + i] = Number((st.IndexOf('|') < 0) ? st : st.Substring(0, st.IndexOf('|')));
            }
            mx[0, 28] = (double)nUnit;
            return mx;
        }

        /// writes the matrix as text: two header lines, then one row a line, values split by ';'
        public short StoreMatrixPiece(short nType, string stPathFile, string stSet)
        {
            object[,] mx = (object[,])GetMatrixPiece(stSet);
            if (mx == null)
                return ERR_FILE;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(PieceDescr).AppendLine(stSet);
            for (int r = 0; r <= mx.GetUpperBound(0); r++)
            {
                for (int c = 0; c <= mx.GetUpperBound(1); c++)
                    sb.Append(((double)mx[r, c]).ToString(CultureInfo.InvariantCulture)).Append(';');
                sb.AppendLine();
            }
            try
            {
                File.WriteAllText(stPathFile, sb.ToString());
            }
            catch
            {
                return ERR_FILE;
            }
            return 0;
        }
        #endregion

        #region SECTIONS
        /// section name of a CAD_PIECESECT: enSectDims is DIMS
        private static string Name(CAD_PIECESECT nSect)
        {
            return nSect.ToString().Substring("enSect".Length).ToUpperInvariant();
        }

        private static string VarSection(short nKind)
        {
            return Name((CAD_PIECESECT)((short)CAD_PIECESECT.enSectVarO + nKind));
        }

        private static double Number(string st)
        {
            double d;
            return double.TryParse(st, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private List<KeyValuePair<string, string>> Section(string stSect)
        {
            List<KeyValuePair<string, string>> items = null;
            if (_sections != null)
                _sections.TryGetValue(stSect, out items);
            return items ?? new List<KeyValuePair<string, string>>();
        }

        private string Value(string stSect, string stKey)
        {
            foreach (KeyValuePair<string, string> item in Section(stSect))
            {
                if (string.Compare(item.Key, stKey, true) == 0)
                    return item.Value;
            }
            return string.Empty;
        }

        private void SetValue(string stSect, string stKey, string stValue)
        {
            if (_sections == null)
                return;
            if (!_sections.ContainsKey(stSect))
                _sections[stSect] = new List<KeyValuePair<string, string>>();
            List<KeyValuePair<string, string>> items = _sections[stSect];
            int i = items.FindIndex(item => string.Compare(item.Key, stKey, true) == 0);
            if (i >= 0)
                items[i] = new KeyValuePair<string, string>(items[i].Key, stValue);
            else
                items.Add(new KeyValuePair<string, string>(stKey, stValue));
        }

        private short ImportSection(string stSect, string stPathFile)
        {
            Dictionary<string, List<KeyValuePair<string, string>>> model = Read(stPathFile);
            if (model == null || _sections == null)
                return ERR_FILE;
            List<KeyValuePair<string, string>> items;
            if (model.TryGetValue(stSect, out items))
                _sections[stSect] = items;
            return 0;
        }
        #endregion
    }
}
