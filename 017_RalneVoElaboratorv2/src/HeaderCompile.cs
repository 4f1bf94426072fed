// HeaderCompile.cs: file di implementazione della classe HeaderCompile
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using RalneVo.ClassLibraries;
using RalneVo.PrinefenMath;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// Holds the fixed-size header of a compiled program file and the code that builds it from
    /// program data, writes it ahead of the output records, reads it back, and compares two headers
    /// to report why a stored compilation no longer matches. AssignHeader or ReadHeader must fill
    /// the fields before WriteHeader, WriteMxPezzoOutBinary or the comparison methods are used.
    /// </summary>
    public class HeaderCompile
    {
        // Costanti
        const Int16 DIMSTRING_VARIABLES = 255;
        /// <summary>
        /// Tag length in characters. The tag is written as ASCII, one byte per character, and read
        /// back with the reader's default UTF-8 decoding, which yields the same characters for
        /// ASCII bytes.
        /// </summary>
        const Int16 DIMSTRING_HEADER = 6;
        /// <summary>
        /// Tag written at byte 0. Readers accept it in any letter case, because they upper-case
        /// what they read before comparing.
        /// </summary>
        const string STRINGHEADER_COMPILED = "TPACMP";
        const double COMPILED_FILE_VERSION = 1.0;
        /// <summary>
        /// Byte size of the whole header, summed in the order WriteHeader emits the fields: 6 tag +
        /// 8 version + 3×8 dimensions + 3×8 offset + 255 variables + 7×4 counters + 2 order mode +
        /// 72 side matrix + 108 code matrix + 4 checksum + 2+4+4 four-axis fields + 40+80 reserved,
        /// 661 in all. It is both the minimum accepted file length and the offset where output
        /// records start, so it must change with any change to the layout.
        /// </summary>
        const int FIELDS_BYTESSIZE = 6 + 8 + 8 + 8 + 8 + 3 * 8 + 255 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 2 + 6 * 6 * 2 + 6 * 9 * 2 + 4 + 2 + 4 + 4 + 10 * 4 + 10 * 8;
        /// <summary>
        /// Suffixes for the compiled file name: Area_Normal gets the first one, and every other
        /// mode gets the second.
        /// </summary>
        const string GMODE_TEXT_NORMAL = "_N";
        const string GMODE_TEXT_MIRROR = "_M";

        // Variabili
        private string _fileHeader;
        private double _fileVersion;
        private double _L;
        private double _H;
        private double _S;
        private Point3D _pgmOffsetPiece;
        private string _pgmVariables;
        private int _progParameter;
        private int _numModify;
        /// <summary>
        /// AssignHeader does not set _numRowsPieceOut, so a header built by AssignHeader alone
        /// writes it as zero. Only ReadHeader fills it.
        /// </summary>
        private Int32 _numRowsPieceIn;
        private Int32 _numColsPieceIn;
        private Int32 _numRowsPieceOut;
        private Int32 _numColsPieceOut;
        private Int32 _numOutfit;
        private Int16 _orderMode;
        private Int16[,] _mxSideOrder;
        private Int16[,] _mxCodeOrder;
        /// <summary>
        /// Value from ComputeChecksum over the input records. A mismatch between two headers is
        /// reported as PgmChanged.
        /// </summary>
        private UInt32 _matCecksum;
        /// <summary>
        /// The four-axis fields are read and written, but AssignHeader does not set them and
        /// CheckHeaderDifference does not compare them. They only carry values through a
        /// read-then-write cycle.
        /// </summary>
        private Int16 _num4AxisProfile;
        private Int32 _numCols4AxisProfile;
        private Int32 _offsetRecord4AxisProfile;
        /// <summary>
        /// Reserved slots, 10 integers and 10 doubles once the constructor has run. They form the
        /// last 120 bytes of the header and are round-tripped unchanged; nothing else reads them.
        /// </summary>
        private Int32[] _futureInt;
        private Double[] _futureDbl;
        // ---------------------------------------------------------------------------------------
        public HeaderCompile()
        {                          
            // These sizes fix how many Int16 values the matrices add to the header (36 and 54,
            // that is 72 and 108 bytes). They also set the bounds walked by every copy, read,
            // write and compare loop, so changing them means changing FIELDS_BYTESSIZE too.
            _mxSideOrder = new Int16[6, 6];
            _mxCodeOrder = new Int16[6, 9];
            _futureInt = new Int32[10];
            _futureDbl = new Double[10];
        }
        // Properties ---------------------------------------------------------------------------
        public double FileVersion { get { return _fileVersion; } }
        public double L { get { return _L; } }
        public double H { get { return _H; } }
        public double S { get { return _S; } }
        public int ProgParameter { get { return _progParameter; } }
        public int NumModify { get { return _numModify; } }
        public string ProgramVariables { get { return _pgmVariables; } }
        public Point3D ProgramOffsetPiece { get { return _pgmOffsetPiece; } }
        public Int32 NumRowsPieceIn { get { return _numRowsPieceIn; } }
        public Int32 NumColsPieceIn { get { return _numColsPieceIn; } }
        public Int32 NumColsPieceOut { get { return _numColsPieceOut; } }
        public Int32 NumOutfit { get { return _numOutfit; } }
        public Int16 OrderMode { get { return _orderMode; } }
        public uint MatrixCecksum { get { return _matCecksum; } }
        public Int16[,] MxSideOrder { get { return _mxSideOrder; } }
        public Int16[,] MxCodeOrder { get { return _mxCodeOrder; } }

        // ---------------------------------------------------------------------------------------
        public void AssignHeader(List<RecMxPezzoIn> pezzoIn, ProgramInfo pgmInfo)
        {
            // Fills every compared field from the current program, so the result can be checked
            // against a header read from an existing compiled file. The tag and version come from
            // the constants, not from pgmInfo.
            _fileHeader = STRINGHEADER_COMPILED;
            _fileVersion = COMPILED_FILE_VERSION;
            _L = pgmInfo.L;
            _H = pgmInfo.H;
            _S = pgmInfo.S;
            _pgmOffsetPiece.X = pgmInfo.pgmOffsetPiece.X;
            _pgmOffsetPiece.Y = pgmInfo.pgmOffsetPiece.Y;
            _pgmOffsetPiece.Z = pgmInfo.pgmOffsetPiece.Z;
            _pgmVariables = pgmInfo.pgmVariables;
            // The external parameter is captured at compile time, so CheckHeaderDifference can
            // report ParamatersChanged when it later differs.
            _progParameter = (int)RalneVo.ClassLibraries.PrinefenIni.GetProgParameter();
            _numRowsPieceIn = pezzoIn.Count;
            // Column counts are fixed here rather than taken from the data. They take part in the
            // PgmChanged comparison.
            _numColsPieceIn = 59;
            _numColsPieceOut = 73;
            _numOutfit = pgmInfo.outfit;
            _numModify = pgmInfo.modifyNum;
            _orderMode = pgmInfo.orderMode;
            // Copies element by element over this instance's 6×6 and 6×9 bounds, so pgmInfo's
            // matrices must be at least that large or indexing throws. Because the values are
            // copied, later edits to pgmInfo's arrays do not reach this header.
            for (int i = _mxSideOrder.GetLowerBound(0); i <= _mxSideOrder.GetUpperBound(0); i++)
                for (int j = _mxSideOrder.GetLowerBound(1); j <= _mxSideOrder.GetUpperBound(1); j++)
                    _mxSideOrder[i, j] = pgmInfo.mxSideOrder[i, j];
            for (int i = _mxCodeOrder.GetLowerBound(0); i <= _mxCodeOrder.GetUpperBound(0); i++)
                for (int j = _mxCodeOrder.GetLowerBound(1); j <= _mxCodeOrder.GetUpperBound(1); j++)
                    _mxCodeOrder[i, j] = pgmInfo.mxCodeOrder[i, j];
            // The checksum covers every input record, so a change to a hashed field can surface as
            // PgmChanged even when the row count stays the same.
            _matCecksum = ComputeChecksum(pezzoIn);
            // Besides building the name, GetFieldStringForCompiledFile sets pgmInfo.compileMode.
            // After this call pgmInfo carries both the compiled file name and the chosen area
            // mode.
            pgmInfo.pgmCompiledName = GetCompiledFileName(pgmInfo.pgmName, pgmInfo);
        }
        // ---------------------------------------------------------------------------------------
        public bool ReadHeader(string fileName)
        {
            FileStream fb = null;
            BinaryReader br = null;
            try
            {
                fb = File.Open(fileName, FileMode.Open);
                // Files shorter than the header are rejected before any read, so the header read
                // cannot run out of bytes.
                if (fb.Length < HeaderCompile.FIELDS_BYTESSIZE)
                    throw new Exception("Invalid Compiled File Dimension");
                br = new BinaryReader(fb);
                string fh = new string(br.ReadChars(DIMSTRING_HEADER));
                // Upper-casing with the invariant culture keeps the check independent of the
                // machine's culture; a tag stored as "tpacmp" is accepted too.
                if (fh.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_COMPILED)
                    throw new Exception("Invalid Compiled File type");
                // Rewinds because ReadHeader(BinaryReader) reads the tag again as its first field.
                fb.Seek(0, SeekOrigin.Begin);
                return this.ReadHeader(br);
            }
            catch (Exception exc)
            {
                // Any failure, including the two checks above, surfaces as a plain Exception
                // carrying only the message; the original exception type is not kept.
                throw new Exception(exc.Message);
            }
            finally
            {
                if (fb != null) fb.Close();
            }
        }
        // ----------------------------
        public bool ReadHeader(BinaryReader br)
        {
            // se riesco a leggere dati corretti-> header valido
            try
            {
                // Reads fields in exactly the order and sizes WriteHeader writes them, so any
                // change on one side must be mirrored on the other. A read failure, such as
                // hitting the end of the stream, returns false instead of throwing, and fields
                // read before the failure keep their new values.
                _fileHeader = new string(br.ReadChars(DIMSTRING_HEADER));
                _fileVersion = br.ReadDouble();
                _L = br.ReadDouble();
                _H = br.ReadDouble();
                _S = br.ReadDouble();
                _pgmOffsetPiece.X = br.ReadDouble();
                _pgmOffsetPiece.Y = br.ReadDouble();
                _pgmOffsetPiece.Z = br.ReadDouble();
                // WriteHeader pads this 255-character block with spaces, and Trim removes the
                // padding. It also drops any leading or trailing spaces the original string had.
                _pgmVariables = new string(br.ReadChars(DIMSTRING_VARIABLES)).Trim();
                _progParameter = br.ReadInt32();
                _numModify = br.ReadInt32();
                _numRowsPieceIn = br.ReadInt32();
                _numColsPieceIn = br.ReadInt32();
                _numRowsPieceOut = br.ReadInt32();
                _numColsPieceOut = br.ReadInt32();
                _numOutfit = br.ReadInt32();
                _orderMode = br.ReadInt16();
                for (int i = _mxSideOrder.GetLowerBound(0); i <= _mxSideOrder.GetUpperBound(0); i++)
                    for (int j = _mxSideOrder.GetLowerBound(1); j <= _mxSideOrder.GetUpperBound(1); j++)
                        _mxSideOrder[i, j] = br.ReadInt16();
                for (int i = _mxCodeOrder.GetLowerBound(0); i <= _mxCodeOrder.GetUpperBound(0); i++)
                    for (int j = _mxCodeOrder.GetLowerBound(1); j <= _mxCodeOrder.GetUpperBound(1); j++)
                        _mxCodeOrder[i, j] = br.ReadInt16();
                _matCecksum = br.ReadUInt32();
                _num4AxisProfile = br.ReadInt16();
                _numCols4AxisProfile = br.ReadInt32();
                _offsetRecord4AxisProfile = br.ReadInt32();
                for (int i = 0; i < _futureInt.Length; i++) _futureInt[i] = br.ReadInt32();
                for (int i = 0; i < _futureInt.Length; i++) _futureDbl[i] = br.ReadDouble();
            }
            catch
            {
                return false;
            }
            // Reaching here only means every field could be read; the values themselves are not
            // checked.
            return true;
        }
        // ---------------------------------------------------------------------------------------
        public bool WriteHeader(BinaryWriter bw)
        {
            // Raw ASCII bytes with no length prefix, so the tag takes exactly its character count.
            // In a new instance _fileHeader and _pgmVariables stay null until AssignHeader or
            // ReadHeader sets them.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_fileHeader));
            bw.Write(_fileVersion);
            bw.Write(_L);
            bw.Write(_H);
            bw.Write(_S);
            bw.Write(_pgmOffsetPiece.X);
            bw.Write(_pgmOffsetPiece.Y);
            bw.Write(_pgmOffsetPiece.Z);
            byte[] bytesStr = System.Text.Encoding.ASCII.GetBytes(_pgmVariables);
            // The variables block always takes exactly 255 bytes: longer text is cut at 255, and
            // shorter text is padded with spaces. Example: a 200-byte string gets 55 spaces
            // appended.
            bw.Write(bytesStr, 0, Math.Min(bytesStr.Length, DIMSTRING_VARIABLES));
            if (bytesStr.Length < DIMSTRING_VARIABLES)
            {
                string strFilling = new string(' ', DIMSTRING_VARIABLES - bytesStr.Length);
                bw.Write(System.Text.Encoding.ASCII.GetBytes(strFilling));
            }
            // Counters, matrices and trailing fields follow in the order ReadHeader expects.
            // BinaryWriter writes fixed sizes: 4 bytes per Int32, 2 per Int16, 8 per double.
            bw.Write(_progParameter);
            bw.Write(_numModify);
            bw.Write(_numRowsPieceIn);
            bw.Write(_numColsPieceIn);
            bw.Write(_numRowsPieceOut);
            bw.Write(_numColsPieceOut);
            bw.Write(_numOutfit);
            bw.Write(_orderMode);
            for (int i = _mxSideOrder.GetLowerBound(0); i <= _mxSideOrder.GetUpperBound(0); i++)
                for (int j = _mxSideOrder.GetLowerBound(1); j <= _mxSideOrder.GetUpperBound(1); j++)
                    bw.Write(_mxSideOrder[i, j]);
            for (int i = _mxCodeOrder.GetLowerBound(0); i <= _mxCodeOrder.GetUpperBound(0); i++)
                for (int j = _mxCodeOrder.GetLowerBound(1); j <= _mxCodeOrder.GetUpperBound(1); j++)
                    bw.Write(_mxCodeOrder[i, j]);
            bw.Write(_matCecksum);
            bw.Write(_num4AxisProfile);
            bw.Write(_numCols4AxisProfile);
            bw.Write(_offsetRecord4AxisProfile);
            for (int i = 0; i < _futureInt.Length; i++) bw.Write(_futureInt[i]);
            for (int i = 0; i < _futureInt.Length; i++) bw.Write(_futureDbl[i]);
            // Always returns true; write errors arrive as exceptions from the writer.
            return true;
        }
        // ---------------------------------------------------------------------------------------
        public bool ReadMxPezzoOutBinary(string fileName, List<RecMxPezzoOut> pezzoOut)
        {
            // The list is emptied first, so after an exception it holds only the records read
            // before the failure.
            pezzoOut.Clear();
            FileStream fb = null;
            BinaryReader br = null;
            try
            {
                fb = File.Open(fileName, FileMode.Open);
                if (fb.Length < HeaderCompile.FIELDS_BYTESSIZE)
                    throw new Exception("Invalid Compiled File Dimension");
                br = new BinaryReader(fb);
                string fh = new string(br.ReadChars(DIMSTRING_HEADER));
                if (fh.ToUpper(CultureInfo.InvariantCulture) != STRINGHEADER_COMPILED)
                    throw new Exception("Invalid Compiled File type");
                // Jumps past the header without loading it into this instance, so call ReadHeader
                // separately to get its values. Records then follow back to back until the end of
                // the file.
                fb.Seek(HeaderCompile.FIELDS_BYTESSIZE, SeekOrigin.Begin);
                while (fb.Length > fb.Position)
                {
                    RecMxPezzoOut pezzo = new RecMxPezzoOut();
                    RecMxPezzoOut.Read(ref pezzo, br);
                    pezzoOut.Add(pezzo);
                    // A start-profile record owns the records after it. Those records go into its
                    // profileList, not the top-level list, up to and including the first
                    // end-profile record, or to the end of the file if none comes.
                    if (RecMxPezzoOut.IsStartProfile(pezzo))
                    {
                        pezzo.profileList = new List<RecMxPezzoOut>();
                        while (fb.Length > fb.Position)
                        {
                            RecMxPezzoOut prfl = new RecMxPezzoOut();
                            RecMxPezzoOut.Read(ref prfl, br);
                            pezzo.profileList.Add(prfl);
                            if (RecMxPezzoOut.IsEndProfile(prfl)) break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            finally
            {
                if (br != null) br.Close();
                if (fb != null) fb.Close();
            }
            return true;
        }
        // ---------------------------------------------------------------------------------------
        public bool WriteMxPezzoOutBinary(string fileName, List<RecMxPezzoOut> pezzoOut)
        {
            FileStream fb = null;
            BinaryWriter br = null;
            try
            {
                // Any existing file is deleted first so CreateNew can create it, which means no
                // bytes from an older, longer file remain.
                if (File.Exists(fileName)) File.Delete(fileName);
                fb = File.Open(fileName, FileMode.CreateNew);
                br = new BinaryWriter(fb);
                // Writes whatever this instance holds, so AssignHeader or ReadHeader must run
                // first. Records start right after the header, at FIELDS_BYTESSIZE, where
                // ReadMxPezzoOutBinary seeks.
                this.WriteHeader(br); // scrivo l'header
                foreach (RecMxPezzoOut pezzo in pezzoOut)
                {
                    RecMxPezzoOut.Write(pezzo, br);
                    // Profile records are written straight after their owner. On reading, they are
                    // regrouped only through IsStartProfile and IsEndProfile, so the owner must
                    // test as a start record and the list must end with an end record. Otherwise
                    // the records come back as top-level records, or absorb the records that
                    // follow.
                    if(pezzo.profileList != null && pezzo.profileList.Count > 0)
                        foreach (RecMxPezzoOut prfl in pezzo.profileList) RecMxPezzoOut.Write(prfl, br);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            finally
            {
                if (br != null) br.Close();
                if (fb != null) fb.Close();
            }
            return true;
        }
        // ---------------------------------------------------------------------------------------
        public static bool IsCompiledHeaderEqual(HeaderCompile hc1, HeaderCompile hc2)
        {
            // True only when every compared group matches; CheckHeaderDifference defines which
            // fields take part.
            return HeaderCompile.CheckHeaderDifference(hc1, hc2) == Optimize.SaveCompiledError.PgmEqual;
        }
        // ---------------------------------------------------------------------------------------
        public static Optimize.SaveCompiledError CheckHeaderDifference(HeaderCompile hc1, HeaderCompile hc2)
        {
            // Dimensioni pezzo
            if ((hc1._L != hc2._L) || (hc1._H != hc2._H) || (hc1._S != hc2._S))
                return Optimize.SaveCompiledError.PgmDimensionsChanged;
            // Offset pezzo
            if ((hc1._pgmOffsetPiece.X != hc2._pgmOffsetPiece.X) ||
                (hc1._pgmOffsetPiece.Y != hc2._pgmOffsetPiece.Y) ||
                (hc1._pgmOffsetPiece.Z != hc2._pgmOffsetPiece.Z))
                return Optimize.SaveCompiledError.PgmOffsetChanged;
            // Checks run in a fixed order, and the first group that differs decides the result:
            // dimensions, offset, variables, outfit, order criteria, program sequence, then the
            // external parameter. Example: if both L and the parameter differ,
            // PgmDimensionsChanged is returned. Doubles are compared exactly, so 100.0 and
            // 100.0000001 differ. The output row count, four-axis and reserved fields are not
            // compared.
            if (!IsVariableHeaderEqual(hc1, hc2)) 
                return Optimize.SaveCompiledError.PgmVarsChanged;
            // Pezzi in buona
            if (hc1._numOutfit != hc2._numOutfit)
                return Optimize.SaveCompiledError.PgmOutfitChanged;
            // Order Mode e Criteria
            for (int i = hc1._mxSideOrder.GetLowerBound(0); i <= hc1._mxSideOrder.GetUpperBound(0); i++)
                for (int j = hc1._mxSideOrder.GetLowerBound(1); j <= hc1._mxSideOrder.GetUpperBound(1); j++)
                    if (hc1._mxSideOrder[i, j] != hc2._mxSideOrder[i, j])
                        return Optimize.SaveCompiledError.PgmOptimizeCriteriaDifferent;
            // Both matrices are walked with hc1's bounds. A differing cell, like a differing order
            // mode below, reports PgmOptimizeCriteriaDifferent.
            for (int i = hc1._mxCodeOrder.GetLowerBound(0); i <= hc1._mxCodeOrder.GetUpperBound(0); i++)
                for (int j = hc1._mxCodeOrder.GetLowerBound(1); j <= hc1._mxCodeOrder.GetUpperBound(1); j++)
                    if (hc1._mxCodeOrder[i, j] != hc2._mxCodeOrder[i, j])
                        return Optimize.SaveCompiledError.PgmOptimizeCriteriaDifferent;
            if (hc1._orderMode != hc2._orderMode) return Optimize.SaveCompiledError.PgmOptimizeCriteriaDifferent;
            // Sequenza del codice
            if ((hc1._numModify != hc2._numModify) ||
                (hc1._numRowsPieceIn != hc2._numRowsPieceIn) ||
                (hc1._numColsPieceIn != hc2._numColsPieceIn) ||
                (hc1._numColsPieceOut != hc2._numColsPieceOut) ||
                (hc1._matCecksum != hc2._matCecksum) ||
                (hc1._fileVersion != hc2._fileVersion))
                return Optimize.SaveCompiledError.PgmChanged;
            // Verifico i parametri esterni per certificare che siano i medesimi
            if (hc1._progParameter != hc2._progParameter)
                return Optimize.SaveCompiledError.ParamatersChanged;
            // Reached only when none of the groups above differ.
            return Optimize.SaveCompiledError.PgmEqual;
        }
        // ---------------------------------------------------------------------------------------
        public static string GetProgramVarsString(string fileName)
        {
            // Returns an empty string unless ReadDataField returns 0. Otherwise it builds one
            // entry per variable as "#" + number + value + "|", with no separator between number
            // and value. Example: variable 3 whose value prints as 12.5 gives "#312.5|".
            string strPgmVars = "";
            VariableList pgmVars = new VariableList();
            string Version = string.Empty;
            string Name = string.Empty;
            string D_Code = string.Empty;
            string Comment = string.Empty;
            string OrdCode = string.Empty;
            string OrdRow = string.Empty;
            string Variables = string.Empty;
            string ExeMode = string.Empty;
            string MachFile = string.Empty;
            string MacMode = string.Empty;
            string DBinfo = string.Empty;
            string OrderImp = string.Empty;
            // Only Variables is used from what ReadDataField fills; the other fields are read and
            // discarded.
            if (RalneVo.StandardOptim.v2.CadOptiClass.ReadDataField(fileName, ref Version, ref Name, ref D_Code, ref Comment,
                 ref OrdCode, ref OrdRow, ref Variables, ref MachFile, ref MacMode, ref DBinfo, ref ExeMode, ref OrderImp) == 0)
            {
                pgmVars = RalneVo.StandardOptim.v2.CadOptiClass.GetVarsR(Variables);
                foreach(Variable var in pgmVars)
                    strPgmVars = strPgmVars + "#" + var.number.ToString() + var.Value.ToString() + "|";
            }
            return strPgmVars;
        }
        //--------------- Private methods and variables --------------------------------------
        private static bool IsVariableHeaderEqual(HeaderCompile hc1, HeaderCompile hc2)
        {
            // Entries are split on '|', so a trailing separator yields an empty last entry:
            // "A=1|B=2|" gives three entries, the third empty. Both strings must have the same
            // entry count.
            string[] vars1 = hc1._pgmVariables.Split('|');
            string[] vars2 = hc2._pgmVariables.Split('|');
            if (vars1.Length != vars2.Length) return false;
            for (int i = 0; i < vars1.Length; i++)
            {
                // An entry that is blank on one side but not the other counts as a difference; two
                // blank entries match.
                if ((vars1[i].Trim() == "" && vars2[i].Trim() != "") || (vars1[i].Trim() != "" && vars2[i].Trim() == "")) return false;
                string[] varvalue1 = vars1[i].Split('=');
                string[] varvalue2 = vars2[i].Split('=');
                if (varvalue1.Length != varvalue2.Length) return false;

                // For entries containing '=', the name text must match exactly, untrimmed, so "A
                // =1" and "A=1" differ. The value is compared as a number via StringToDouble, so
                // "A=1" and "A=1.0" match when both convert to 1. Entries without '=' only pass
                // the blank test, and any parts after a second '=' are ignored.
                if (varvalue1.Length >= 2)
                {
                    if ((varvalue1[0] != varvalue2[0]) || 
                        (RalneVo.ClassLibraries.Conversion.StringToDouble(varvalue1[1]) != RalneVo.ClassLibraries.Conversion.StringToDouble(varvalue2[1]))) return false;
                }
            }
            return true;
        }
        // ---------------------------------------------------------------------------------------
        UInt32 ComputeChecksum(List<RecMxPezzoIn> pezzoIn)
        {
            // The capacity is only an initial size; the stream grows as needed.
            MemoryStream ms = new MemoryStream(pezzoIn.Count * 8 * 59);
            BinaryWriter bw = new BinaryWriter(ms);
            // Fields are written in a fixed order. Those cast to double are hashed as 8-byte
            // doubles whatever their declared type, so the checksum depends on the field values
            // and this order. Reordering or adding writes changes the checksum of existing
            // programs, and their compiled files then report PgmChanged.
            foreach (RecMxPezzoIn rind in pezzoIn)
            {
                bw.Write((double)rind.CodOp);
                bw.Write((double)rind.Side);
                bw.Write((double)rind.NProg);
                bw.Write((double)rind.WorkType);
                bw.Write((double)rind.SubWorkType);
                bw.Write(rind.FieldO);
                bw.Write(rind.FieldL);
                bw.Write(rind.FieldK);
                bw.Write(rind.FieldM);
                bw.Write((double)rind.SubGroupType);
                bw.Write((double)rind.Machine);
                bw.Write((double)rind.Group);
                bw.Write((double)rind.SubGroup);
                bw.Write((double)rind.Tool);
                bw.Write((double)rind.ToolType);
                bw.Write(rind.ToolFi);
                bw.Write((double)rind.CRF);
                bw.Write(rind.ValCRF);
                bw.Write(rind.ToolUsura);
                bw.Write(rind.CentreX);
                bw.Write(rind.CentreY);
                bw.Write(rind.CentreZ);
                bw.Write(rind.QX1);
                bw.Write(rind.QY1);
                bw.Write(rind.QZ1);
                bw.Write(rind.QuotaX);
                bw.Write(rind.QuotaY);
                bw.Write(rind.QuotaZ);
                bw.Write(rind.QuotaC);
                bw.Write(rind.QuotaB);
                bw.Write((double)rind.Tool2);
                bw.Write((double)rind.Tool3);
                bw.Write((double)rind.Tool4);
                bw.Write((double)rind.Tool5);
                bw.Write((double)rind.Tool6);
                bw.Write(rind.QRe);
                bw.Write(rind.QRu);
                bw.Write((double)rind.VRe);
                bw.Write((double)rind.VRot);
                bw.Write((double)rind.Pistoni);
                bw.Write((double)rind.Gen1);
                bw.Write((double)rind.Gen2);
                bw.Write(rind.FieldS);
                bw.Write(rind.FlagOptiS);
                bw.Write(rind.FieldS1);
                bw.Write(rind.FlagOptiS1);
                bw.Write(rind.FieldS2);
                bw.Write(rind.FlagOptiS2);
                bw.Write(rind.FieldS3);
                bw.Write(rind.FlagOptiS3);
                bw.Write(rind.FieldS4);
                bw.Write(rind.FlagOptiS4);
                bw.Write(rind.M1);
                bw.Write(rind.M2);
                bw.Write(rind.M3);
                bw.Write(rind.Rotation);
                bw.Write(rind.Gen3);
                bw.Write(rind.Gen4);
            }
            // The checksum comes from the single static _crc object, which all instances share.
            return _crc.GetCrc32(ms);
        }
        // ---------------------------------------------------------------------------------------
        private string GetCompiledFileName(string fileName, ProgramInfo pgmInfo)
        {
            // Joins directory + "\" + base name + "_" + field code and mode suffix + ".BIN".
            // Example: D:\work\part.pgm with an S field in normal mode gives D:\work\part_S_N.BIN.
            string str = Path.GetDirectoryName(fileName) + @"\" + Path.GetFileNameWithoutExtension(fileName) + "_" + 
                GetFieldStringForCompiledFile(pgmInfo) + ".BIN";
            return str;
        }
        // ---------------------------------------------------------------------------------------
        private string GetFieldStringForCompiledFile(ProgramInfo pgmInfo)
        {
            string str = "";
            // The field chooses both a short code for the name and a default area mode. Fields not
            // listed leave the code empty and the mode at Area_Normal.
            AreaMode compileMode = AreaMode.Area_Normal;
            switch (pgmInfo.pgmField)
            {
                // Sup anteriore                
                case ExeField.N_Field:
                case ExeField.S_Field:
                case ExeField.NC_Field:
                case ExeField.SC_Field:
                case ExeField.NC0_Field:
                case ExeField.SC0_Field:
                    str = "S";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.A_Field:
                case ExeField.AC_Field:
                case ExeField.AC0_Field:
                    str = "A";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Inf anteriore         
                case ExeField.T_Field:
                case ExeField.TC_Field:
                case ExeField.TC0_Field:
                    str = "T";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.M_Field:
                case ExeField.R_Field:
                case ExeField.MC_Field:
                case ExeField.RC_Field:
                case ExeField.MC0_Field:
                case ExeField.RC0_Field:
                    str = "R";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Sup posteriore        
                case ExeField.N1_Field:
                case ExeField.S1_Field:
                case ExeField.N1C_Field:
                case ExeField.S1C_Field:
                case ExeField.NC1_Field:
                case ExeField.SC1_Field:
                    str = "S1";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.A1_Field:
                case ExeField.A1C_Field:
                case ExeField.AC1_Field:
                    str = "A1";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Inf posteriore        
                case ExeField.T1_Field:
                case ExeField.T1C_Field:
                case ExeField.TC1_Field:
                    str = "T1";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.M1_Field:
                case ExeField.R1_Field:
                case ExeField.M1C_Field:
                case ExeField.R1C_Field:
                case ExeField.MC1_Field:
                case ExeField.RC1_Field:
                    str = "R1";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Sup anteriore bis   
                case ExeField.Nbis_Field:
                case ExeField.Sbis_Field:
                case ExeField.NCbis_Field:
                case ExeField.SCbis_Field:
                case ExeField.NC0bis_Field:
                case ExeField.SC0bis_Field:
                    str = "SX";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.Abis_Field:
                case ExeField.ACbis_Field:
                case ExeField.AC0bis_Field:
                    str = "AX";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Inf anteriore bis        
                case ExeField.Tbis_Field:
                case ExeField.TCbis_Field:
                case ExeField.TC0bis_Field:
                    str = "TX";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.Mbis_Field:
                case ExeField.Rbis_Field:
                case ExeField.MCbis_Field:
                case ExeField.RCbis_Field:
                case ExeField.MC0bis_Field:
                case ExeField.RC0bis_Field:
                    str = "RX";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Sup posteriore bis   
                case ExeField.N1bis_Field:
                case ExeField.S1bis_Field:
                case ExeField.N1Cbis_Field:
                case ExeField.S1Cbis_Field:
                case ExeField.NC1bis_Field:
                case ExeField.SC1bis_Field:
                    str = "S1X";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.A1bis_Field:
                case ExeField.A1Cbis_Field:
                case ExeField.AC1bis_Field:
                    str = "A1X";
                    compileMode = AreaMode.Area_Mirror;
                    break;
                // Inf posteriore bis        
                case ExeField.T1bis_Field:
                case ExeField.T1Cbis_Field:
                case ExeField.TC1bis_Field:
                    str = "T1X";
                    compileMode = AreaMode.Area_Normal;
                    break;
                case ExeField.M1bis_Field:
                case ExeField.R1bis_Field:
                case ExeField.M1Cbis_Field:
                case ExeField.R1Cbis_Field:
                case ExeField.MC1bis_Field:
                case ExeField.RC1bis_Field:
                    str = "R1X";
                    compileMode = AreaMode.Area_Mirror;
                    break;
            }
            // An explicit gplExecutionMode overrides the mode chosen from the field; only
            // Area_NoDefined keeps the field's mode. The result is stored in pgmInfo.compileMode
            // and selects the suffix: Area_Normal adds "_N", and any other mode adds "_M".
            // Example: A_Field with Area_NoDefined gives "A_M", and with Area_Normal gives "A_N".
            // An unlisted field gives "_N", so the file name ends in "__N.BIN".
            pgmInfo.compileMode = pgmInfo.gplExecutionMode == AreaMode.Area_NoDefined ? compileMode : pgmInfo.gplExecutionMode;
            if (pgmInfo.compileMode == AreaMode.Area_Normal) str += GMODE_TEXT_NORMAL;
            else str += GMODE_TEXT_MIRROR;
            return str;
        }
        // ---------------------------------------------------------------------------------------
        static Crc32 _crc = new Crc32();
        // ---------------------------------------------------------------------------------------
    }
}
