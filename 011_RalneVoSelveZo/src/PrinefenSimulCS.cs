/*
 * Supports a 3D machine simulation: it reads the simulator settings from an INI file, checks a
 * hardware licence key, and drives simulator joints with unit conversion. SimulData's constructor
 * parses the INI file through IniParser, expands directory placeholders in the model paths and
 * fills the axis and drill name tables. It then sizes the per-axis and per-drill data arrays from
 * the counts it found. ClsJoint converts positions, speeds and ramps before handing them to the
 * AxSimulation control. GestioneChiave reads one byte of the key and tests its bits through
 * MascheraBit, a string-backed bit mask, while Utilities supplies logging, decimal-separator
 * normalisation and colour masking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using RalneVo.ClassLibraries;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using IniParser;
using IniParser.Model;
using PrinefenUBQ;
using pellator;
using Axddd;


namespace RalneVo.SelveZo
{
    static class Utilities
    {
        /// <summary>
        /// The path is fixed once, when the class is first used, inside the directory returned by
        /// PrinefenIni.GetDirTmp.
        /// </summary>
        internal static string LOG_FILE = Path.Combine(PrinefenIni.GetDirTmp(), "SelveZo.log");
        /// <summary>
        /// Each call opens the file in append mode, which creates it when absent. It writes one
        /// block holding the local time and date, the message and a dashed separator, then closes
        /// the file, so nothing stays open between calls.
        /// </summary>
        internal static void AppendToLog(string logMessage)
        {
            using (StreamWriter w = File.AppendText(LOG_FILE))
            {
                w.Write("\r\nLog Entry : ");
                w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                w.WriteLine("  :");
                w.WriteLine("  :{0}", logMessage);
                w.WriteLine("-------------------------------");
                w.Close();
            }
        }
        /// <summary>
        /// Rewrites a number string so that Double.Parse with the current thread culture accepts
        /// it. If the culture's separator is already present, the text is kept as it is. Otherwise
        /// the first of comma, dot or space that occurs is replaced everywhere by that separator.
        /// Example with a comma culture: "0.01" has no comma but has a dot, so it becomes "0,01".
        /// With a dot culture, "1,5" becomes "1.5". An empty input returns "0" so the later parse
        /// does not fail.
        /// </summary>
        internal static string DecimalSeparatorManagement(String originale)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            string dot = currentCulture.NumberFormat.NumberDecimalSeparator;
            string destinazione = originale;
            if (!originale.Contains(dot))
            {
                string sep;
                if (originale.Contains(","))
                {
                    sep = ",";
                    destinazione = originale.Replace(sep, dot);
                }
                else if (originale.Contains("."))
                {
                    sep = ".";
                    destinazione = originale.Replace(sep, dot);
                }
                else if (originale.Contains(" "))
                {
                    sep = " ";
                    destinazione = originale.Replace(sep, dot);
                }
            }
            if (destinazione == "")
            {
                destinazione = "0";
            }
            return destinazione;
        }
        /// <summary>
        /// Gives the milliseconds elapsed since midnight of the given time and ignores the date
        /// part. Example: 01:02:03.004 gives 3600000 + 120000 + 3000 + 4 = 3723004.
        /// </summary>
        internal static ulong FromTimeNowToMilliSeconds(DateTime timeNow) => 
            (ulong)((timeNow.Hour * 3600000) + (timeNow.Minute * 60 * 1000) + (timeNow.Second * 1000) + timeNow.Millisecond);
        /// <summary>
        /// Isolates one colour byte of a packed colour value. Channel 1 keeps the low byte, 2 the
        /// middle byte and 3 the third byte; any other channel, including 0, yields 0. The result
        /// is masked but not shifted, so 0x123456 with channel 2 gives 0x003400 (13312), not 0x34.
        /// </summary>
        internal static Int64 LongToRGB(Int64 colorValue, int canale)
        {
            if (canale == 0)
            {
                return (0);
            }
            Int64 maskColor;
            switch (canale)
            {
                default:
                    return (0);
                case 1:
                    maskColor = Int64.Parse("0000FF", NumberStyles.HexNumber);// BLUE
                    break;
                case 2:
                    maskColor = Int64.Parse("00FF00", NumberStyles.HexNumber);// GREEN
                    break;
                case 3:
                    maskColor = Int64.Parse("FF0000", NumberStyles.HexNumber);// RED
                    break;
            }
            return (colorValue & maskColor);
        }
    }
    /// <summary>
    /// Keeps a bit mask as a string of '0' and '1' characters, where character i stands for bit i,
    /// so index 0 is the least significant bit. Example: "101" converts to 1 + 4 = 5 in
    /// GetMaschera. The string starts empty, so InitializeMask or PreSetMaskBit must run before any
    /// bit is set or read.
    /// </summary>
    class MascheraBit
    {
        private int [] _aPower2;
        private string _mascheraBit;
        public string GetStringaMaschera { get { return (_mascheraBit); } }
        public MascheraBit()
        {
            InitializePower();
            _mascheraBit = "";
        }
        /// <summary>
        /// Appends numBit zeros to whatever is already there, so calling it twice doubles the
        /// length instead of resetting it.
        /// </summary>
        public void InitializeMask(int numBit)
        {
            for (int i = 0; i < numBit; i++)
            {
                _mascheraBit += "0";
            }
        }
        /// <summary>
        /// Replaces the character at numBit with '1'. The string must already be at least numBit +
        /// 1 long, or Remove throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetBit(int numBit)
        {
            _mascheraBit = _mascheraBit.Remove(numBit, 1);
            _mascheraBit = _mascheraBit.Insert(numBit, "1");
        }
        public void ReSetBit(int numBit)
        {
            _mascheraBit = _mascheraBit.Remove(numBit, 1);
            _mascheraBit = _mascheraBit.Insert(numBit, "0");
        }
        /// <summary>
        /// The count is taken once before the loop; ReSetBit keeps the length unchanged, so every
        /// position is cleared.
        /// </summary>
        public void ResetMask()
        {
            for (int i = 0, count = _mascheraBit.Length; i < count; i++)
            {
                ReSetBit(i);
            }
        }
        /// <summary>
        /// Walks the string and ORs Pow2(i) into an int for each '1', then returns that int widened
        /// to double. Any non-digit character makes Convert.ToInt32 throw.
        /// </summary>
        public double GetMaschera()
        {
            int returnMask = 0;
            for (int i = 0; i < _mascheraBit.Length; i++)
            {
                if (Convert.ToInt32(_mascheraBit.Substring(i, 1)) == 1)
                {
                    SetBitDWord(true, ref returnMask, i);
                }
            }
            return (returnMask);
        }
        /// <summary>
        /// The index must lie in 0..31; larger values throw IndexOutOfRangeException.
        /// </summary>
        public Int32 Pow2(int i)
        {
            return (_aPower2[i]);
        }
        /// <summary>
        /// Takes the string as given, with no check on its length or characters, and its length
        /// becomes the mask width.
        /// </summary>
        public void PreSetMaskBit(string mask)
        {
            _mascheraBit = mask;
        }
        /// <summary>
        /// Clears the mask, then copies the integer's bits into the string, but only for positions
        /// that already exist, so the mask width limits how many bits are taken. Example: width 8
        /// and mask 48 (0x30) give "00001100", that is bits 4 and 5 on; bits 8 and above are
        /// dropped.
        /// </summary>
        public void PreSetMaskBitBySingle(int mask)
        {
            ResetMask();
            Int32 test;
            for (int i = 0; i < _mascheraBit.Length; i++)
            {
                test = mask & Pow2(i);
                if (test > 0)
                {
                    SetBit(i);
                }
            }
        }
        /// <summary>
        /// Counts the '1' characters; an empty mask gives 0.
        /// </summary>
        public int NumBitAlti()
        {
            int countBit = 0;
            for (int i = 0; i < _mascheraBit.Length; i++)
            {
                if (Convert.ToInt32(_mascheraBit.Substring(i, 1)) == 1)
                {
                    countBit++;
                }
            }
            return (countBit);
        }
        /// <summary>
        /// Returns the lowest index whose character is '1', or -1 when no bit is set or the mask is
        /// empty.
        /// </summary>
        public Int32 GetFirstBitOn()
        {
            for (int i = 0; i < _mascheraBit.Length; i++)
            {
                if (Convert.ToInt32(_mascheraBit.Substring(i, 1)) == 1)
                {
                    return (i);
                }
            }
            return (-1);
        }
        /// <summary>
        /// Runs the same scan from the highest index down, so it returns the most significant set
        /// bit, or -1.
        /// </summary>
        public Int32 GetLastBitOn()
        {
            for (int i = _mascheraBit.Length - 1; i >= 0; i--)
            {
                if (Convert.ToInt32(_mascheraBit.Substring(i, 1)) == 1)
                {
                    return (i);
                }
            }
            return (-1);
        }
        /// <summary>
        /// Any failure, such as an index outside the string or a non-digit character, is caught and
        /// read as bit off, so this method does not throw.
        /// </summary>
        public bool GetStatoBit(int numBit)
        {
            try
            {
                if (Convert.ToInt32(_mascheraBit.Substring(numBit, 1)) == 1)
                {
                    return (true);
                }
                return (false);
            }
            catch
            {
                return (false);
            }
        }
        /// <summary>
        /// Fills entry i with 2 to the power i, parsed from hexadecimal text, for i from 0 to 31.
        /// </summary>
        private void InitializePower()
        {
            _aPower2 = new int[32];
            if (_aPower2[0] == 0)
            {
                _aPower2[0] = Int32.Parse("1", NumberStyles.HexNumber);
                _aPower2[1] = Int32.Parse("2", NumberStyles.HexNumber);
                _aPower2[2] = Int32.Parse("4", NumberStyles.HexNumber);
                _aPower2[3] = Int32.Parse("8", NumberStyles.HexNumber);
                _aPower2[4] = Int32.Parse("10", NumberStyles.HexNumber);
                _aPower2[5] = Int32.Parse("20", NumberStyles.HexNumber);
                _aPower2[6] = Int32.Parse("40", NumberStyles.HexNumber);
                _aPower2[7] = Int32.Parse("80", NumberStyles.HexNumber);
                _aPower2[8] = Int32.Parse("100", NumberStyles.HexNumber);
                _aPower2[9] = Int32.Parse("200", NumberStyles.HexNumber);
                _aPower2[10] = Int32.Parse("400", NumberStyles.HexNumber);
                _aPower2[11] = Int32.Parse("800", NumberStyles.HexNumber);
                _aPower2[12] = Int32.Parse("1000", NumberStyles.HexNumber);
                _aPower2[13] = Int32.Parse("2000", NumberStyles.HexNumber);
                _aPower2[14] = Int32.Parse("4000", NumberStyles.HexNumber);
                _aPower2[15] = Int32.Parse("8000", NumberStyles.HexNumber);
                _aPower2[16] = Int32.Parse("10000", NumberStyles.HexNumber);
                _aPower2[17] = Int32.Parse("20000", NumberStyles.HexNumber);
                _aPower2[18] = Int32.Parse("40000", NumberStyles.HexNumber);
                _aPower2[19] = Int32.Parse("80000", NumberStyles.HexNumber);
                _aPower2[20] = Int32.Parse("100000", NumberStyles.HexNumber);
                _aPower2[21] = Int32.Parse("200000", NumberStyles.HexNumber);
                _aPower2[22] = Int32.Parse("400000", NumberStyles.HexNumber);
                _aPower2[23] = Int32.Parse("800000", NumberStyles.HexNumber);
                _aPower2[24] = Int32.Parse("1000000", NumberStyles.HexNumber);
                _aPower2[25] = Int32.Parse("2000000", NumberStyles.HexNumber);
                _aPower2[26] = Int32.Parse("4000000", NumberStyles.HexNumber);
                _aPower2[27] = Int32.Parse("8000000", NumberStyles.HexNumber);
                _aPower2[28] = Int32.Parse("10000000", NumberStyles.HexNumber);
                _aPower2[29] = Int32.Parse("20000000", NumberStyles.HexNumber);
                _aPower2[30] = Int32.Parse("40000000", NumberStyles.HexNumber);
                _aPower2[31] = Int32.Parse("80000000", NumberStyles.HexNumber);
            }
        }
        /// <summary>
        /// Sets the bit at bitPos by OR with its power of two when test is true, and clears it by
        /// AND with the complement otherwise.
        /// </summary>
        private void SetBitDWord(bool test, ref int val, int bitPos)
        {
            if (test)
            {
                val = (val | (Pow2(bitPos)));
            }
            else
            {
                val = (val & (~(Pow2(bitPos))));
            }
        }
    }
    /// <summary>
    /// Checks a hardware key through the HWKeysQuery COM object and reports licence flags taken
    /// from byte 39 of the data read back.
    /// </summary>
    class GestioneChiave
    {
        private HWKeysQuery clsHwKey = new HWKeysQueryClass();
        public GestioneChiave() { }
        /// <summary>
        /// Returns true only when the key is found and bit 4 of byte 39 is set; professional is
        /// true only when bits 4 and 5 are both set. Example: a byte of 48 sets both bits and gives
        /// true with professional; 16 gives true without it; 32 gives false. On a missing key
        /// keyType is reset to -1, and version stays -1 on every path.
        /// </summary>
        internal bool ExistKey(out int keyType, out int version, out bool professional)
        {
            int returnCode;
            byte[] returnBytes;
            int parametroLicenza = 0;
            professional = false;
            version = -1;
            keyType = 16034; //in questa versione il progetto viene gestito come 16034 (Tornio spazio)
            returnCode = clsHwKey.CheckHardwareKeyPresence(keyType);
            if (returnCode == 0) //presente chiave
            {
                object oBuffer;
                // The returned object is cast straight to a byte array, and index 39 must exist,
                // or the cast or the index throws.
                oBuffer = clsHwKey.ReadHardwareKey(keyType);
                returnBytes = (byte[])oBuffer;
                parametroLicenza = Convert.ToInt32(returnBytes[39]);
                if ((BitUp(4, parametroLicenza)))
                {
                    if ((BitUp(4, parametroLicenza)) && (BitUp(5, parametroLicenza)))
                    {
                        professional = true;
                    }
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                keyType = -1;
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Tests one bit of the low 8 bits of maskPresetting through an 8-wide MascheraBit, so a
        /// bitToTest above 7 always reads false.
        /// </summary>
        private bool BitUp(int bitToTest, int maskPresetting)
        {
            MascheraBit maskArray = new MascheraBit();
            string tmp;
            maskArray.InitializeMask(8);
            maskArray.PreSetMaskBitBySingle(maskPresetting);
            tmp = maskArray.GetStringaMaschera;
            if (maskArray.GetStatoBit(bitToTest))
            {
                return true;
            }
            return false;
        }

    }
    /// <summary>
    /// Holds the real position and speed of one axis; InizializzaStrutture creates one per
    /// configured axis.
    /// </summary>
    class StrAsseGPL
    {
        private double _quotaReale;
        private float _velocitaReale;
        internal double QuotaReale
        {
            get
            {
                return _quotaReale;
            }
            set
            {
                _quotaReale = value;
            }
        }
        internal float VelocitaReale
        {
            get
            {
                return _velocitaReale;
            }
            set
            {
                _velocitaReale = value;
            }
        }
    }
    /// <summary>
    /// Holds five 64-bit mask values for one drill entry; InizializzaStrutture creates one per
    /// configured drill, and nothing here combines or checks them.
    /// </summary>
    class StrDrillGPL
    {
        private Int64 _mask32;
        private Int64 _mask64;
        private Int64 _mask96;
        private Int64 _mask128;
        private Int64 _mask160;
        internal Int64 Mask32
        {
            get
            {
                return _mask32;
            }
            set
            {
                _mask32 = value;
            }
        }
        internal Int64 Mask64
        {
            get
            {
                return _mask64;
            }
            set
            {
                _mask64 = value;
            }
        }
        internal Int64 Mask96
        {
            get
            {
                return _mask96;
            }
            set
            {
                _mask96 = value;
            }
        }
        internal Int64 Mask128
        {
            get
            {
                return _mask128;
            }
            set
            {
                _mask128 = value;
            }
        }
        internal Int64 Mask160
        {
            get
            {
                return _mask160;
            }
            set
            {
                _mask160 = value;
            }
        }
    }
    /// <summary>
    /// A list entry holding a program name, a state name, the repetitions requested and done, and a
    /// time value, with no logic of its own.
    /// </summary>
    class StrLista
    {
        private string _nomePgm;
        private string _nomeStato;
        private int _rip;
        private int _ripEseguite;
        private double _tempo;
        internal string NomePgm
        {
            get
            {
                return _nomePgm;
            }
            set
            {
                _nomePgm = value;
            }
        }
        internal string NomeStato
        {
            get
            {
                return _nomeStato;
            }
            set
            {
                _nomeStato = value;
            }
        }
        internal int Rip
        {
            get
            {
                return _rip;
            }
            set
            {
                _rip = value;
            }
        }
        internal int RipEseguite
        {
            get
            {
                return _ripEseguite;
            }
            set
            {
                _ripEseguite = value;
            }
        }
        internal double Tempo
        {
            get
            {
                return _tempo;
            }
            set
            {
                _tempo = value;
            }
        }
    }
    /// <summary>
    /// A command record with a command code, an axis number, four untyped parameters and a Custpnt
    /// integer. Because the parameters are stored as Object, callers must know which runtime type
    /// each one holds.
    /// </summary>
    class StrCommand
    {
        private int _comando;
        private int _asse;
        private Object _par1;
        private Object _par2;
        private Object _par3;
        private Object _par4;
        private int _custpnt;
        internal int Comando
        {
            get
            {
                return _comando;
            }
            set
            {
                _comando = value;
            }
        }
        internal int Asse
        {
            get
            {
                return _asse;
            }
            set
            {
                _asse = value;
            }
        }
        internal Object Par1
        {
            get
            {
                return _par1;
            }
            set
            {
                _par1 = value;
            }
        }
        internal Object Par2
        {
            get
            {
                return _par2;
            }
            set
            {
                _par2 = value;
            }
        }
        internal Object Par3
        {
            get
            {
                return _par3;
            }
            set
            {
                _par3 = value;
            }
        }
        internal Object Par4
        {
            get
            {
                return _par4;
            }
            set
            {
                _par4 = value;
            }
        }
        internal int Custpnt
        {
            get
            {
                return _custpnt;
            }
            set
            {
                _custpnt = value;
            }
        }
    }
    /// <summary>
    /// Pairs an axis name on the GPL side with its name in the machine model; ReadSimulIni fills
    /// these from the CONFIG Axis entry.
    /// </summary>
    class StrNameAxis
    {
        private string _modelName;
        private string _gPLName;
        internal string ModelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                _modelName = value;
            }
        }
        internal string GPLName
        {
            get
            {
                return _gPLName;
            }
            set
            {
                _gPLName = value;
            }
        }
    }
    /// <summary>
    /// Maps one drill from the CONFIG Drill entry: GPL name, model name, a type (1 when the entry
    /// gives none) and a range string ("1-160" when none).
    /// </summary>
    class StrNameDrill
    {
        private string _modelName;
        private string _gPLName;
        private int _type;
        private string _range;
        internal string ModelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                _modelName = value;
            }
        }
        internal string GPLName
        {
            get
            {
                return _gPLName;
            }
            set
            {
                _gPLName = value;
            }
        }
        internal int Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        internal string Range
        {
            get
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }
    }
    /// <summary>
    /// Links a simulator object to its tool object and tool name.
    /// </summary>
    class ClsTool
    {
        private SimObject _simObj;
        private tool _toolObj;
        private string _toolName;
        internal SimObject SimObj
        {
            get
            {
                return _simObj;
            }
            set
            {
                _simObj = value;
            }
        }
        internal tool ToolObj
        {
            get
            {
                return _toolObj;
            }
            set
            {
                _toolObj = value;
            }
        }
        internal string ToolName
        {
            get
            {
                return _toolName;
            }
            set
            {
                _toolName = value;
            }
        }
    }
    class ClsToolBodyAttach
    {
        private string _bodyName;
        internal string BodyName
        {
            get
            {
                return _bodyName;
            }
            set
            {
                _bodyName = value;
            }
        }
    }
    /// <summary>
    /// Links a simulator object to its piece object and piece name.
    /// </summary>
    class ClsPiece
    {
        private SimObject _simObj;
        private piece _pieceObj;
        private string _pieceName;
        internal SimObject SimObj
        {
            get
            {
                return _simObj;
            }
            set
            {
                _simObj = value;
            }
        }
        internal piece PieceObj
        {
            get
            {
                return _pieceObj;
            }
            set
            {
                _pieceObj = value;
            }
        }
        internal string PieceName
        {
            get
            {
                return _pieceName;
            }
            set
            {
                _pieceName = value;
            }
        }
    }
    /// <summary>
    /// Wraps one simulator joint handle and converts values before passing them to the AxSimulation
    /// control. Values are converted only when parUnit is ALBATROS; with any other unit they are
    /// passed on unchanged.
    /// </summary>
    class ClsJoint
    {
        internal const short CONV_MS_MMIN = 60;
        /// <summary>
        /// Equals 1000 / 60 and turns metres per minute into millimetres per second: 6 m/min ×
        /// 16.667 ≈ 100 mm/s.
        /// </summary>
        internal const double CONV_MMIN_MMSEC = 16.66666667;
        internal const short CONV_M_MM = 1000;
        /// <summary>
        /// Degrees per radian, rounded; dividing by it turns degrees into radians, so 90 gives
        /// about 1.571.
        /// </summary>
        internal const double CONV_RAD_GRAD = 57.3;
        /// <summary>
        /// These are JointState values, and both the move and the set-position methods leave the
        /// joint in S_REGIME.
        /// </summary>
        internal const short S_QUOTA = 2001;
        internal const short S_REGIME = 2002;
        private string _jointName;
        private int _jointState;
        private int _jointHnd;
        private bool _removable;
        internal string JointName
        {
            get
            {
                return _jointName;
            }
            set
            {
                _jointName = value;
            }
        }
        internal int JointState
        {
            get
            {
                return _jointState;
            }
            set
            {
                _jointState = value;
            }
        }
        internal int JointHnd
        {
            get
            {
                return _jointHnd;
            }
            set
            {
                _jointHnd = value;
            }
        }
        internal bool Removable
        {
            get
            {
                return _removable;
            }
            set
            {
                _removable = value;
            }
        }
        /// <summary>
        /// For a rotary axis (type 0), the target in degrees is turned into radians; linear targets
        /// pass through unchanged. The joint is marked S_REGIME right after MoveAxis is issued,
        /// without waiting on the simulator.
        /// </summary>
        public void JointMove(ref AxSimulation simulator, double parQuota, EnumUnit parUnit)
        {
            if (parUnit == EnumUnit.ALBATROS)
            {
                int axisType = simulator.GetType(_jointHnd);
                if (axisType == 0) // è un albero
                {
                    parQuota = parQuota / ClsJoint.CONV_RAD_GRAD;
                }
            }
            simulator.MoveAxis(_jointHnd, parQuota);
            _jointState = ClsJoint.S_REGIME;
        }
        /// <summary>
        /// Uses the same conversion as JointMove but calls SetPos, which places the axis at the
        /// position instead of moving it there.
        /// </summary>
        public void JointSetQuote(ref AxSimulation simulator, double parQuota, EnumUnit parUnit)
        {
            if (parUnit == EnumUnit.ALBATROS)
            {
                int axisType = simulator.GetType(_jointHnd);
                if (axisType == 0) // è un albero
                {
                    parQuota = parQuota / ClsJoint.CONV_RAD_GRAD;
                }
            }
            simulator.SetPos(_jointHnd, parQuota);
            _jointState = ClsJoint.S_REGIME;
        }
        /// <summary>
        /// Rotary speeds are divided by CONV_RAD_GRAD, and linear speeds in m/min become mm/s. The
        /// result is then multiplied by glSpeed. Example: linear 6 m/min with glSpeed 2 gives 100 ×
        /// 2 = 200.
        /// </summary>
        public void JointSetVel(ref AxSimulation simulator, int glSpeed, double parVel, EnumUnit parUnit)
        {
            if (parUnit == EnumUnit.ALBATROS)
            {
                int axisType = simulator.GetType(_jointHnd);
                if (axisType == 0) // è un albero
                {
                    parVel = parVel / ClsJoint.CONV_RAD_GRAD;
                }
                else // è un asse lineare
                {
                    parVel = parVel * ClsJoint.CONV_MMIN_MMSEC;
                }
            }
            simulator.SetVel(_jointHnd, (parVel * glSpeed));
        }
        /// <summary>
        /// parTime arrives as a ramp time in milliseconds and is replaced by an acceleration: the
        /// converted speed divided by the time in seconds. Example: linear 6 m/min over 200 ms
        /// gives 100 / 0.2 = 500 mm/s². The result is scaled by glSpeed squared, since running time
        /// glSpeed times faster multiplies acceleration by that square, so glSpeed 2 gives 2000.
        /// With a unit other than ALBATROS, parTime itself is sent as the acceleration. A zero time
        /// divides by zero in double arithmetic and gives infinity or NaN, not an exception.
        /// </summary>
        public void JointSetAcc(ref AxSimulation simulator, int glSpeed, double parTime , double parVel, EnumUnit parUnit)
        {
            if (parUnit == EnumUnit.ALBATROS)
            {
                int axisType = simulator.GetType(_jointHnd);
                if (axisType == 0) // è un albero
                {
                    parTime = parVel / ClsJoint.CONV_RAD_GRAD / (parTime / 1000);
                }
                else // è un asse lineare
                {
                    parTime = parVel * ClsJoint.CONV_MMIN_MMSEC / (parTime / 1000);
                }
            }
            simulator.SetAcc(_jointHnd, (parTime * glSpeed * glSpeed));
        }
        /// <summary>
        /// Runs the same computation as JointSetAcc but sends the value to SetDec for the braking
        /// ramp.
        /// </summary>
        public void JointSetDec(ref AxSimulation simulator, int glSpeed, double parTime , double parVel, EnumUnit parUnit)
        {
            if (parUnit == EnumUnit.ALBATROS)
            {
                int axisType = simulator.GetType(_jointHnd);
                if (axisType == 0) // è un albero
                {
                    parTime = parVel / ClsJoint.CONV_RAD_GRAD / (parTime / 1000);
                }
                else // è un asse lineare
                {
                    parTime = parVel * ClsJoint.CONV_MMIN_MMSEC / (parTime / 1000);
                }
            }
            simulator.SetDec(_jointHnd, (parTime * glSpeed * glSpeed));
        }
        /// <summary>
        /// Strips one leading '#': "#Door" gives "Door", and "Arm" stays "Arm". An empty name
        /// throws, since Substring(0, 1) needs one character.
        /// </summary>
        public static string RicavaNomeGiunto(string JointName)
        {
            if (JointName.Substring(0, 1) == "#")
            {
                return JointName.Substring(1, JointName.Length - 1);
            }
            else
            {
                return JointName;
            }
        }
        /// <summary>
        /// Returns true when the name starts with '#', the same marker that RicavaNomeGiunto
        /// strips; an empty name throws here too.
        /// </summary>
        public static bool GiuntoRimovibile(string JointName)
        {
            if (JointName.Substring(0, 1) == "#")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Holds the names of two bodies as a pair.
    /// </summary>
    class ClsCollisions
    {
        private string _body1;
        private string _body2;
        internal string Body1
        {
            get
            {
                return _body1;
            }
            set
            {
                _body1 = value;
            }
        }
        internal string Body2
        {
            get
            {
                return _body2;
            }
            set
            {
                _body2 = value;
            }
        }
    }
    /// <summary>
    /// Loads the simulator settings from Simul3D.ini in the system directory, then sizes the
    /// per-axis and per-drill arrays from the counts found there.
    /// </summary>
    class SimulData
    {
        public const string SIMUL_INI_FILENAME = "Simul3D.ini";
        private bool _loadOK;
        private int _numAssi;
        private int _numDrill;
        private int _numPneu;
        private string _pathSimulIni;
        private string _glModelPath;
        private string _glCollisionPath;
        private string _glPodsPath;
        private string _glToolPath;
        private string _glToolName;
        private string _glToolRange;
        /// <summary>
        /// A fixed table of 1000 joint handle strings, allocated whether or not it is ever filled.
        /// </summary>
        private string[] _glHndJoint = new string[1000];
        private StrDrillGPL[] _mxDrills;
        private StrAsseGPL[] _mxAssi;
        private int[,] _mxDrillsHnd;
        private StrNameAxis[] _mxAssiName;
        private StrNameDrill[] _mxDrillName;
        private int _numDrillsForMask;
        private string _IPCAxisName;
        private string _IPCDrillName;
        private string _IPCCmdName;
        private string _IPCAlbatros;
        private bool _glDebug;
        private double _glPrecision;
        private int _glResolution;
        private int _glTmrPeriod;
        private int _glFrameRate;
        private int _glSpeed;
        private int _MaskAbilitazioni;
        private Int64 _glColorCollision;
        private double _glToolOrthoTolerance;
        private int _glAALevel;
        private int _glBufferType;
        /// <summary>
        /// Declares the kernel32 private-profile functions; ReadSimulIni reads through IniParser
        /// instead.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileInt(string section, string key, long def, string filePath);
        /// <summary>
        /// Reports errors through error instead of exceptions. On a failed load it logs, sets the
        /// message and returns before any array is allocated, leaving MxAssi and MxDrills null. Any
        /// exception thrown while reading, such as one from a malformed number, is caught and its
        /// message stored, so callers should check error or LoadOK before using the arrays.
        /// </summary>
        internal SimulData(ref string error)
        {
            try
            {
                _loadOK = false;
                ReadSimulIni();
                if (!_loadOK)
                {
                    Utilities.AppendToLog("> [SimulData] data not retreived from file .INI: error encountered");
                    error = "> [SimulData] data not retreived from file .INI: error encountered";
                    return;
                }
                InizializzaStrutture();
            }
            catch (Exception exc)
            {
                error = exc.Message;
            }
        }
        internal string[] GlHndJoint { get => _glHndJoint; set => _glHndJoint = value; }
        internal StrAsseGPL[] MxAssi { get => _mxAssi; set => _mxAssi = value; }
        internal StrDrillGPL[] MxDrills { get => _mxDrills; set => _mxDrills = value; }
        internal int[,] MxDrillsHnd { get => _mxDrillsHnd; set => _mxDrillsHnd = value; }
        internal StrNameAxis[] MxAssiName { get => _mxAssiName; set => _mxAssiName = value; }
        internal StrNameDrill[] MxDrillName { get => _mxDrillName; set => _mxDrillName = value; }
        internal int NumDrillsForMask { get => _numDrillsForMask; set => _numDrillsForMask = value; }
        internal string PathSimulIni { get => _pathSimulIni; set => _pathSimulIni = value; }
        internal string GlModelPath { get => _glModelPath; set => _glModelPath = value; }
        internal string GlCollisionPath { get => _glCollisionPath; set => _glCollisionPath = value; }
        internal string GlPodsPath { get => _glPodsPath; set => _glPodsPath = value; }
        internal string GlToolPath { get => _glToolPath; set => _glToolPath = value; }
        internal string GlToolName { get => _glToolName; set => _glToolName = value; }
        internal string GlToolRange { get => _glToolRange; set => _glToolRange = value; }
        internal bool LoadOK { get => _loadOK; set => _loadOK = value; }
        internal int NumAssi { get => _numAssi; set => _numAssi = value; }
        internal int NumDrill { get => _numDrill; set => _numDrill = value; }
        internal int NumPneu { get => _numPneu; set => _numPneu = value; }
        internal string IPCAxisName { get => _IPCAxisName; set => _IPCAxisName = value; }
        internal string IPCDrillName { get => _IPCDrillName; set => _IPCDrillName = value; }
        internal string IPCCmdName { get => _IPCCmdName; set => _IPCCmdName = value; }
        internal string IPCAlbatros { get => _IPCAlbatros; set => _IPCAlbatros = value; }
        internal bool GLDebug => _glDebug;
        internal double GlPrecision { get => _glPrecision; set => _glPrecision = value; }
        internal int GlResolution { get => _glResolution; set => _glResolution = value; }
        internal int GlTmrPeriod { get => _glTmrPeriod; set => _glTmrPeriod = value; }
        internal int GlFrameRate { get => _glFrameRate; set => _glFrameRate = value; }
        internal int GlSpeed { get => _glSpeed; set => _glSpeed = value; }
        internal int MaskAbilitazioni { get => _MaskAbilitazioni; set => _MaskAbilitazioni = value; }
        internal double GlToolOrthoTolerance { get => _glToolOrthoTolerance; set => _glToolOrthoTolerance = value; }
        internal Int64 GlColorCollision { get => _glColorCollision; set => _glColorCollision = value; }
        internal int GlAALevel { get => _glAALevel; set => _glAALevel = value; }
        internal int GlBufferType { get => _glBufferType; set => _glBufferType = value; }

        /// <summary>
        /// Arrays are created only for positive counts, so with no Axis or Drill entry they stay
        /// null. ReadSimulIni must have set NumAssi and NumDrill first.
        /// </summary>
        private void InizializzaStrutture()
        {
            if (NumAssi > 0)
            {
                _mxAssi = new StrAsseGPL[_numAssi];
                for (int i = 0; i < NumAssi; i++)
                {
                    _mxAssi[i] = new StrAsseGPL();
                }
            }
            if (NumDrill > 0)
            {
                _mxDrills = new StrDrillGPL[_numDrill];
                for (int i = 0; i < NumDrill; i++)
                {
                    _mxDrills[i] = new StrDrillGPL();
                }
                // Gives each drill 160 handle slots, each set to -1 instead of the default 0.
                _mxDrillsHnd = new int[_numDrill, 160];
                for (int i = 0; i < NumDrill; i++)
                {
                    for (int j = 0; j < 160; j++)
                    {
                        _mxDrillsHnd[i, j] = -1;
                    }
                }
            }
        }
        /// <summary>
        /// _pathSimulIni is set first because every IniReadValueString call reads it. Each value is
        /// read with a default, so when the file is missing all settings still get defaults, the
        /// message box is shown and _loadOK stays false.
        /// </summary>
        private void ReadSimulIni()
        {
            _pathSimulIni = Path.Combine(PrinefenIni.GetDirSystem(), SIMUL_INI_FILENAME);
            _glDebug = (IniReadValueString("DEBUG", "SimDebug", "0") == "1") ? true : false;
            _glModelPath = IniReadValueString("MODEL", "ModelPath", @"c:\Albatros\system\model\machine.xml");
            SostituisciPathParam(ref _glModelPath);
            // The default is the current field value, still null on the first load, which
            // IniReadValueString turns into "".
            _glCollisionPath = IniReadValueString("MODEL", "CollisionPath", _glCollisionPath);
            SostituisciPathParam(ref _glCollisionPath);
            _glPodsPath = IniReadValueString("MODEL", "PodsPath", _glPodsPath);
            SostituisciPathParam(ref _glPodsPath);
            // Defaults to the model path, which has already been expanded.
            _glToolPath = IniReadValueString("MODEL", "ToolPath", _glModelPath);
            SostituisciPathParam(ref _glToolPath);
            string temp;
            string[] voci;
            string[] campi;
            int i;
            // The format is "GPLName#ModelName" items separated by ';'. Example: "X#AxisX;Y#AxisY"
            // gives NumAssi 2. An item without '#' makes campi[1] throw, and the constructor
            // catches it.
            temp = IniReadValueString("CONFIG", "Axis", "");
            if (temp != null && temp.Length > 0)
            {
                voci = temp.Split(';');
                _mxAssiName = new StrNameAxis[voci.Length];
                NumAssi = voci.Length;
                for (i = 0; i < voci.Length; i++)
                {
                    campi = voci[i].Split('#');
                    _mxAssiName[i] = new StrNameAxis();
                    _mxAssiName[i].GPLName = campi[0];
                    _mxAssiName[i].ModelName = campi[1];
                }
            }
            // Items have the form "GPLName#ModelName[#Type[#Range]]", with the GPL name first.
            // Example: "D1#Head1#2" gives type 2 and range "1-160". A non-numeric type makes
            // Int32.Parse throw.
            temp = IniReadValueString("CONFIG", "Drill", "");
            if (temp != null && temp.Length > 0)
            {
                voci = temp.Split(';');
                _mxDrillName = new StrNameDrill[voci.Length];
                NumDrill = voci.Length;
                for (i = 0; i < voci.Length; i++)
                {
                    campi = voci[i].Split('#');
                    _mxDrillName[i] = new StrNameDrill();
                    _mxDrillName[i].ModelName = campi[1];
                    _mxDrillName[i].GPLName = campi[0];
                    if (campi.Length > 2)
                    {
                        _mxDrillName[i].Type = Int32.Parse(campi[2]);
                    }
                    else
                    {
                        _mxDrillName[i].Type = 1;
                    }
                    if (campi.Length > 3)
                    {
                        _mxDrillName[i].Range = campi[3];
                    }
                    else
                    {
                        _mxDrillName[i].Range = "1-160";
                    }
                }
            }
            // Capped at 32; smaller values, including zero or negatives, are not checked.
            _numDrillsForMask = Int32.Parse(IniReadValueString("CONFIG", "NumDrillsForMask", "32"));
            if (_numDrillsForMask > 32)
            {
                _numDrillsForMask = 32;
            }
            _glToolName = IniReadValueString("CONFIG", "Tool", "");
            _glToolRange = IniReadValueString("CONFIG", "ToolRange", "");
            _IPCAxisName = IniReadValueString("CONFIG", "IPCAxisName", "AXISDATA");
            _IPCDrillName = IniReadValueString("CONFIG", "IPCDrillName", "DRILLDATA");
            _IPCCmdName = IniReadValueString("CONFIG", "IPCCmdName", "3DPREVIEWCOMMAND");
            _IPCAlbatros = IniReadValueString("CONFIG", "IPCAlbatros", "3DPREVIEWRESPONSE");
            // The text goes through DecimalSeparatorManagement so that both "0.5" and "0,5" parse
            // under the current culture.
            _glPrecision = Double.Parse(Utilities.DecimalSeparatorManagement(IniReadValueString("CONFIG", "ModifierPrecision", "1")));
            _glResolution = Int32.Parse(IniReadValueString("CONFIG", "ModifierResolution", "2"));
            _glTmrPeriod = Int32.Parse(IniReadValueString("CONFIG", "TickDuration", "20"));
            // Tick length has a floor of 4, so a configured 1 becomes 4.
            if (_glTmrPeriod < 4)
            {
                _glTmrPeriod = 4;
            }
            _glFrameRate = Int32.Parse(IniReadValueString("CONFIG", "FrameRate", "1"));
            _glSpeed = Int32.Parse(IniReadValueString("CONFIG", "Speed", "1"));
            _MaskAbilitazioni = Int32.Parse(IniReadValueString("CONFIG", "Abilitation", "0"));
            Utilities.AppendToLog("[ReadSimul3dIni] Settings Enabled Mask: " + _MaskAbilitazioni.ToString());
            _glColorCollision = Int64.Parse(IniReadValueString("CONFIG", "ColorCollision", "0"));
            _glToolOrthoTolerance = Double.Parse(Utilities.DecimalSeparatorManagement(IniReadValueString("CONFIG", "ToolOrthoTolerance", "0.01")));
            _glAALevel = Int32.Parse(IniReadValueString("SIMULA", "AALevel", "0"));
            _glBufferType = Int32.Parse(IniReadValueString("SIMULA", "BufferType", "0"));
            // The file's existence is checked only after all the reads, which by then have fallen
            // back to defaults.
            if (!File.Exists(_pathSimulIni))
            {
                MessageBox.Show("Ini File (" + _pathSimulIni + ") not found");
                return;
            }
            _loadOK = true;
        }
        /// <summary>
        /// Each call parses the whole file again. A null result falls back to Default, and a null
        /// Default falls back to "".
        /// </summary>
        private string IniReadValueString(string Section, string Key, string Default)
        {
            string result = File.Exists(_pathSimulIni) ? IniRead()[Section][Key] : null;
            return result ?? Default ?? "";
        }
        /// <summary>
        /// Reads the current file, or starts with empty data when it is absent. It sets the one key
        /// and rewrites the whole file from the parsed data with Encoding.Default.
        /// </summary>
        internal void IniWriteValueString(string Section, string Key, string Value)
        {
            IniData ini = File.Exists(_pathSimulIni) ? IniRead() : new IniData();
            ini[Section][Key] = Value;
            new FileIniDataParser().WriteFile(_pathSimulIni, ini, Encoding.Default);
        }
        /// <summary>
        /// Section and key names match regardless of case, repeated keys do not stop parsing, and
        /// lines the parser cannot read are skipped instead of raising an error.
        /// </summary>
        private IniData IniRead()
        {
            FileIniDataParser parser = new FileIniDataParser();
            parser.Parser.Configuration.CaseInsensitive = true;
            parser.Parser.Configuration.AllowDuplicateKeys = true;
            parser.Parser.Configuration.SkipInvalidLines = true;
            return parser.ReadFile(_pathSimulIni, Encoding.Default);
        }
        /// <summary>
        /// Returns the full path of the folder that contains FileName.
        /// </summary>
        private string GetPathOnly(string FileName)
        {
            FileInfo fi = new FileInfo(FileName);
            return fi.Directory.FullName;
        }
        /// <summary>
        /// Replaces the placeholders [bin], [system], [dircadcfg], [dirreport], [rootmod] and
        /// [dirprod], written in any case, with the directories from PrinefenIni. The lambda form
        /// inserts each path literally, so a '$' in a directory is not read as a substitution.
        /// Example: "[SYSTEM]\model\machine.xml" becomes the system directory followed by
        /// "\model\machine.xml".
        /// </summary>
        private void SostituisciPathParam( ref string strDaVer)
        {
            strDaVer = Regex.Replace(strDaVer, @"\[bin\]", m => PrinefenIni.GetDirBin(), RegexOptions.IgnoreCase);
            strDaVer = Regex.Replace(strDaVer, @"\[system\]", m => PrinefenIni.GetDirSystem(), RegexOptions.IgnoreCase);
            strDaVer = Regex.Replace(strDaVer, @"\[dircadcfg\]", m => PrinefenIni.GetDirCadConfig(), RegexOptions.IgnoreCase);
            strDaVer = Regex.Replace(strDaVer, @"\[dirreport\]", m => PrinefenIni.GetDirReport(), RegexOptions.IgnoreCase);
            strDaVer = Regex.Replace(strDaVer, @"\[rootmod\]", m => PrinefenIni.GetDirModule(0), RegexOptions.IgnoreCase);
            strDaVer = Regex.Replace(strDaVer, @"\[dirprod\]", m => PrinefenIni.GetDirProduct(), RegexOptions.IgnoreCase);
        }
    }
}
