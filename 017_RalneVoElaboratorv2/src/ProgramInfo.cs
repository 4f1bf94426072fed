/*
 * Holds the settings of one machining program, from name, offsets and piece dimensions to the
 * area, vice and orientation modes, plus the optimisation order: orderMode, a 6 by 6 side table
 * and a 6 by 9 code table. ReadOptSettings fills the order from a value in a .CNC file header,
 * from a default string passed in, or from the string that CadOptiClass.ReadDataFieldOpti leaves.
 * Default strings go to one of the two static KEY=value parsers, while file values go to a flat
 * positional reader. The tables are created before Reset runs, because ResetOptSettings zeroes
 * them, and the two GetMaxHeightQAria variants derive a height from S, the clamp thickness and the
 * piece Z offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RalneVo.PrinefenMath;
using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;

namespace RalneVo.Elaborator.v2
{
    public class ProgramInfo
    {
        public const int NUM_OTHERINFO = 14;

        public string pgmName;
        public string pgmCompiledName;
        public string comment;
        public ProgramType pgmType;
        public BetaProgMode betaProgrammerMode;
        public measureUnit unit;
        public short outfit;
        public string pgmVariables;
        public Point3D pgmOffsetPiece;
        public Point3D pgmOffsetField;
        public Point3D pgmOffsetTotal;
        public int modifyNum;
        public double L, H, S;
        public ExeField pgmField;
        public int FieldsMask;
        public AreaMode compileMode;
        public AreaMode gplExecutionMode;
        public AreaType yAreaType;
        /// <summary>
        /// When greater than zero, replaces whatever orderMode ReadOptSettings parsed, as the last
        /// step of a successful read; Reset leaves it unchanged.
        /// </summary>
        public short gplOrderMode;
        public short orderMode;
        /// <summary>
        /// Six by six. GetOptimizeSettings fills row = side minus one and column = position in the
        /// sequence, while GetCADOptimizeSettings fills row = group and column = side minus one.
        /// </summary>
        public short[,] mxSideOrder;
        /// <summary>
        /// Six rows of nine: columns 0 to 6 take code entries, column 7 the MINCHTOOL value and
        /// column 8 the ORDX value; the SEQCODE check in GetOptimizeSettings keeps sequences to
        /// seven entries, so they never reach those two columns.
        /// </summary>
        public short[,] mxCodeOrder;
        public int selectedMachine;
        public bool enabledVices;
        public VicesMode gplEnabledVices;
        public int forMachine;
        public string compileError;
        /// <summary>
        /// Static and shared by every instance: a SEQCODE value is used as an index into this
        /// array, and the element found there is what gets stored in mxCodeOrder, so SEQCODE values
        /// must be 0 to 6. For example SEQCODE1=0%2 stores 95 and 91 in row 0.
        /// </summary>
        public static short[] m_CodeCorrespondences = new short[] { 95, 89, 91, 81, 56, 55, 50 };
        public PieceRotation rotationPiece;
        public bool mirrorY;
        public bool compileWithNames;
        public double ticknessClamp;
        public bool skipNextErrorBackMachine;

        public ProgramInfo()
        {
            // The tables are created before Reset because Reset ends in ResetOptSettings, which
            // walks their bounds and would throw on a null array.
            mxSideOrder = new short[6, 6];
            mxCodeOrder = new short[6, 9];
            Reset();
        }

        /// <summary>
        /// Clears only the per-run values and the optimisation tables; name, dimensions, offsets
        /// and modes keep their values, unlike in Reset.
        /// </summary>
        public void MinimalReset()
        {
            comment = "";
            modifyNum = 0;
            selectedMachine = 0;
            forMachine = 0;
            ResetOptSettings();
        }

        /// <summary>
        /// pgmType, FieldsMask, yAreaType, gplOrderMode and enabledVices are not touched here, so
        /// they keep their current values, or their defaults on a new object.
        /// </summary>
        public void Reset()
        {
            pgmName = "";
            pgmCompiledName = "";
            unit = 0;
            betaProgrammerMode = BetaProgMode.betaPositiveValue;
            outfit = 0;
            pgmVariables = "";
            pgmOffsetPiece.X = 0.0; pgmOffsetPiece.Y = 0.0; pgmOffsetPiece.Z = 0.0;
            pgmOffsetField.X = 0.0; pgmOffsetField.Y = 0.0; pgmOffsetField.Z = 0.0;
            pgmOffsetTotal.X = 0.0; pgmOffsetTotal.Y = 0.0; pgmOffsetTotal.Z = 0.0;
            L = 0.0; H = 0.0; S = 0.0;
            pgmField = ExeField.N_Field;
            compileMode = AreaMode.Area_NoDefined;
            gplExecutionMode = AreaMode.Area_NoDefined;
            gplEnabledVices = VicesMode.Vice_NoDefined;
            orderMode = 0;
            compileError = "";
            mirrorY = false;
            rotationPiece = PieceRotation.RotationNone;
            compileWithNames = false;
            ticknessClamp = 0.0;
            skipNextErrorBackMachine = false;
            // Called last, so comment, modifyNum, the machine numbers, orderMode and both tables
            // end up cleared as well.
            MinimalReset();
        }

        public void ResetOptSettings()
        {
            orderMode = 0;
            // Bounds are read from the arrays themselves, so the loops follow the actual size of
            // whatever tables the fields hold.
            for (int i = mxSideOrder.GetLowerBound(0); i <= mxSideOrder.GetUpperBound(0); i++)
                for (int j = mxSideOrder.GetLowerBound(1); j <= mxSideOrder.GetUpperBound(1); j++)
                    mxSideOrder[i, j] = 0;
            for (int i = mxCodeOrder.GetLowerBound(0); i <= mxCodeOrder.GetUpperBound(0); i++)
                for (int j = mxCodeOrder.GetLowerBound(1); j <= mxCodeOrder.GetUpperBound(1); j++)
                    mxCodeOrder[i, j] = 0;
        }

        /// <summary>
        /// Parses space-separated KEY=value tokens into the per-side layout. A token is used only
        /// if splitting on '=' gives exactly two non-empty parts, so SEQSIDE1= or A=B=C is ignored.
        /// The side number is the digits after the key name minus one and must be 1 to 6 to stay
        /// inside the tables. Returns false with compileError set on a bad side or code sequence;
        /// earlier tokens may already have been written by then.
        /// </summary>
        public static bool GetOptimizeSettings(string optSect, ref short orderMode, ref short[,] mxCodeOrder, ref short[,] mxSideOrder, ref string compileError)
        {
            string[] k;
            foreach (string s in optSect.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                k = s.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (k.Length == 2)
                {
                    if (k[0] == "OPTIMIZE")
                    {
                        // With a ';' the value is replaced by its split parts and the second part
                        // is used, so OPTIMIZE=2;3 gives orderMode 3.
                        if (k[1].Contains(";"))
                            k = k[1].Split(new char[] { ';' });
                        orderMode = Convert.ToInt16(k[1]);
                        // Any mode other than 3 ends parsing at once and returns true, so the
                        // sequence keys are read only in mode 3 and only when OPTIMIZE comes
                        // before them.
                        if (orderMode != 3)
                            break;
                    }
                    else if (k[0].StartsWith("SEQSIDE"))
                    {
                        if (k[1] != "")
                        {
                            short iSide = Convert.ToInt16(k[0].Substring("SEQSIDE".Length));
                            iSide--;
                            // Example: SEQSIDE2=3;1;2 writes 3, 1 and 2 into row 1, columns 0 to
                            // 2; more than six entries or a non-numeric one fails with Invalid
                            // Side Sequence!
                            string[] mxCombo = k[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (mxCombo.Length > 6)
                            {
                                compileError = "Invalid Side Sequence!";
                                return false;
                            }
                            short valInt;
                            for (short j = 0; j < mxCombo.Length; j++)
                            {
                                if (!Int16.TryParse(mxCombo[j], out valInt))
                                {
                                    compileError = "Invalid Side Sequence!";
                                    return false;
                                }
                                mxSideOrder[iSide, j] = valInt;
                            }
                        }
                    }
                    else if (k[0].StartsWith("SEQCODE"))
                    {
                        if (k[1] == "")
                            k[1] = "0%1%2%3%4%5%6";
                        short iSide = Convert.ToInt16(k[0].Substring("SEQCODE".Length));
                        iSide--;
                        string[] mxCombo = k[1].Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
                        // Allows at most seven entries, which is nine columns less the two kept
                        // for MINCHTOOL and ORDX.
                        if (mxCombo.Length > mxCodeOrder.GetLength(1) - 2)
                        {
                            compileError = "Invalid Code Sequence!";
                            return false;
                        }
                        short valInt;
                        for (short j = 0; j < mxCombo.Length; j++)
                        {
                            // Convert.ToInt16 throws on a non-numeric entry instead of returning
                            // false, and an entry outside 0 to 6 falls outside
                            // m_CodeCorrespondences.
                            valInt = Convert.ToInt16(mxCombo[j]);
                            mxCodeOrder[iSide, j] = m_CodeCorrespondences[valInt];
                        }
                    }
                    else if (k[0].StartsWith("MINCHTOOL"))
                    {
                        if (k[1] != "")
                        {
                            short iSide = Convert.ToInt16(k[0].Substring("MINCHTOOL".Length));
                            iSide--;
                            // As with OPTIMIZE, a value containing ';' keeps only its second part;
                            // MINCHTOOL1=4 puts 4 in row 0, column 7.
                            if (k[1].Contains(";"))
                                k = k[1].Split(new char[] { ';' });
                            mxCodeOrder[iSide, 7] = Convert.ToInt16(k[1]);
                        }
                    }
                    else if (k[0].StartsWith("ORDX"))
                    {
                        if (k[1] != "")
                        {
                            short iSide = Convert.ToInt16(k[0].Substring("ORDX".Length));
                            iSide--;
                            if (k[1].Contains(";"))
                                k = k[1].Split(new char[] { ';' });
                            // ORDXn goes to column 8 of row n minus one.
                            mxCodeOrder[iSide, 8] = Convert.ToInt16(k[1]);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Parses the same KEY=value tokens, but each SEQSIDE or SEQCODE token carries one value,
        /// and the key encodes both side and group. A trailing _g gives group g and the digit three
        /// places from the end gives the side; otherwise the group is 0 and the last digit gives
        /// the side. For example SEQSIDE13_2=4 sets mxSideOrder[2, 2] to 4, and SEQSIDE13=4 sets
        /// mxSideOrder[0, 2]. OPTIMIZE is handled as in GetOptimizeSettings.
        /// </summary>
        public static bool GetCADOptimizeSettings(string optSect, ref short orderMode, ref short[,] mxCodeOrder, ref short[,] mxSideOrder, ref string compileError)
        {
            string[] k;
            foreach (string s in optSect.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                k = s.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (k.Length == 2)
                {
                    if (k[0] == "OPTIMIZE")
                    {
                        if (k[1].Contains(";"))
                            k = k[1].Split(new char[] { ';' });
                        orderMode = Convert.ToInt16(k[1]);
                        if (orderMode != 3)
                            break;
                    }
                    else if (k[0].StartsWith("SEQSIDE"))
                    {
                        if (k[1] != "")
                        {
                            short nGroup = k[0].Contains("_") ? Convert.ToInt16(k[0].Substring(k[0].Length - 1)) : (short)0;
                            short nSide;
                            if (k[0].Contains("_"))
                                nSide = (short)(Convert.ToInt16(k[0].Substring(k[0].Length - 3, 1)) - 1);
                            else
                                nSide = (short)(Convert.ToInt16(k[0].Substring(k[0].Length - 1)) - 1);

                            short valInt;
                            valInt = Convert.ToInt16(k[1]);
                            // Side values must be 0 to 6, so SEQSIDE11=7 fails with Invalid Side
                            // Sequence!
                            if (valInt > 6 || valInt < 0)
                            {
                                compileError = "Invalid Side Sequence!";
                                return false;
                            }
                            mxSideOrder[nGroup, nSide] = valInt;
                        }
                    }
                    else if (k[0].StartsWith("SEQCODE"))
                    {
                        short nGroup = k[0].Contains("_") ? Convert.ToInt16(k[0].Substring(k[0].Length - 1)) : (short)0;
                        short nSide;
                        if (k[0].Contains("_"))
                            nSide = (short)(Convert.ToInt16(k[0].Substring(k[0].Length - 3, 1)) - 1);
                        else
                            nSide = (short)(Convert.ToInt16(k[0].Substring(k[0].Length - 1)) - 1);
                        short valInt;
                        valInt = Convert.ToInt16(k[1]);
                        // The value picks an element of m_CodeCorrespondences, so SEQCODE12_1=3
                        // stores 81 in mxCodeOrder[1, 1].
                        mxCodeOrder[nGroup, nSide] = m_CodeCorrespondences[valInt];
                    }
                    else if (k[0].StartsWith("MINCHTOOL"))
                    {
                        if (k[1] != "")
                        {
                            // Only the group is read from the key: the last character of
                            // MINCHTOOL_3 gives row 3, and a key without an underscore gives row
                            // 0.
                            short nGroup = k[0].Contains("_") ? Convert.ToInt16(k[0].Substring(k[0].Length - 1)) : (short)0;
                            mxCodeOrder[nGroup, 7] = Convert.ToInt16(k[1]);
                        }
                    }
                    else if (k[0].StartsWith("ORDX"))
                    {
                        if (k[1] != "")
                        {
                            short nGroup = k[0].Contains("_") ? Convert.ToInt16(k[0].Substring(k[0].Length - 1)) : (short)0;
                            // ORDX11_4 writes row 4, column 8; without an underscore the value
                            // goes to row 0.
                            mxCodeOrder[nGroup, 8] = Convert.ToInt16(k[1]);
                        }
                    }
                }
            }
            return true;
        }

        public bool ReadOptSettings(string filename)
        {
            // An empty default makes the three-argument overload look up the default through
            // CadOptiClass.
            return ReadOptSettings(filename, string.Empty);
        }

        public bool ReadOptSettings(string filename, string szCstOpti)
        {
            string FileCncOptiValue = string.Empty;
            // Only files whose extension is .CNC in any letter case are opened; for other files
            // the file value stays empty.
            if (Path.GetExtension(filename).ToUpper(CultureInfo.InvariantCulture) == ".CNC")
            {
                VariableList lVariables = new VariableList();
                int nSide;
                measureUnit unit;
                int[] mxProfilo = null;
                string fileHeader, optiValue;

                double vtStLh, vtStSpVLh, vtStRpSp, spH, padH, spSporg;
                // Only optiValue is kept and the other header values read here are discarded; if
                // the call returns false, the file value stays empty.
                if (Utility.FileEvolutionInfo(filename, out fileHeader, out vtStLh, out vtStSpVLh, out vtStRpSp, out spH,
                    out padH, out spSporg, out nSide, out unit, lVariables, out mxProfilo,
                    out optiValue))
                {
                    FileCncOptiValue = optiValue;
                }
            }
            return ReadOptSettings(filename, szCstOpti, FileCncOptiValue);
        }

        public bool ReadOptSettings(string filename, string szCstOpti, string FileCncOptiValue)
        {
            // Starts as the list of keys to look up; it is passed by ref to ReadDataFieldOpti, and
            // whatever that call leaves in it becomes the default string. The PrinefenCad editor
            // type swaps in the grouped key list with _1 to _5 suffixes.
            string sqlDBWHE = "OPTIMIZE SEQSIDE1 SEQCODE1 MINCHTOOL1 ORDX1 SEQSIDE2 SEQCODE2 MINCHTOOL2 ORDX2 SEQSIDE3 SEQCODE3 MINCHTOOL3 ORDX3 SEQSIDE4 SEQCODE4 MINCHTOOL4 ORDX4 SEQSIDE5 SEQCODE5 MINCHTOOL5 ORDX5 SEQSIDE6 SEQCODE6 MINCHTOOL6 ORDX6 ";
            if (RalneVo.StandardOptim.v2.CadOptiClass.EdiType == RalneVo.StandardOptim.v2.EditorType.PrinefenCad)
                sqlDBWHE = "OPTIMIZE SEQSIDE11 SEQSIDE12 SEQSIDE13 SEQSIDE14 SEQSIDE15 SEQSIDE16 SEQCODE11 SEQCODE12 SEQCODE13 SEQCODE14 MINCHTOOL ORDX11 SEQSIDE11_1 SEQSIDE12_1 SEQSIDE13_1 SEQSIDE14_1 SEQSIDE15_1 SEQSIDE16_1 SEQCODE11_1 SEQCODE12_1 SEQCODE13_1 SEQCODE14_1 MINCHTOOL_1 ORDX11_1 SEQSIDE11_2 SEQSIDE12_2 SEQSIDE13_2 SEQSIDE14_2 SEQSIDE15_2 SEQSIDE16_2 SEQCODE11_2 SEQCODE12_2 SEQCODE13_2 SEQCODE14_2 MINCHTOOL_2 ORDX11_2 SEQSIDE11_3 SEQSIDE12_3 SEQSIDE13_3 SEQSIDE14_3 SEQSIDE15_3 SEQSIDE16_3 SEQCODE11_3 SEQCODE12_3 SEQCODE13_3 SEQCODE14_3 MINCHTOOL_3 ORDX11_3 SEQSIDE11_4 SEQSIDE12_4 SEQSIDE13_4 SEQSIDE14_4 SEQSIDE15_4 SEQSIDE16_4 SEQCODE11_4 SEQCODE12_4 SEQCODE13_4 SEQCODE14_4 MINCHTOOL_4 ORDX11_4 SEQSIDE11_5 SEQSIDE12_5 SEQSIDE13_5 SEQSIDE14_5 SEQSIDE15_5 SEQSIDE16_5 SEQCODE11_5 SEQCODE12_5 SEQCODE13_5 SEQCODE14_5 MINCHTOOL_5 ORDX11_5 ";
            // Clearing first means keys absent from the source stay 0 rather than keeping values
            // from an earlier read; a false return can leave the tables partly filled.
            ResetOptSettings();
            if (string.IsNullOrEmpty(szCstOpti))        //Se non passato nessun default specifico, ne cerco uno da DB
            {
                // A non-zero result ends the read with false, leaving compileError as that call
                // set it.
                if (RalneVo.StandardOptim.v2.CadOptiClass.ReadDataFieldOpti(filename, ref sqlDBWHE, ref compileError) != 0)
                    return false;
                szCstOpti = sqlDBWHE;
            }
            // An empty result becomes "0", which does not start with OPTIMIZE= and so goes to the
            // positional branch below.
            if (szCstOpti == null || szCstOpti == "")
                szCstOpti = "0";
            // A file value takes precedence: the default string is parsed only when it starts with
            // OPTIMIZE= and the .CNC header gave nothing.
            if (szCstOpti.StartsWith("OPTIMIZE=") && string.IsNullOrEmpty(FileCncOptiValue))
            {
                if(RalneVo.StandardOptim.v2.CadOptiClass.EdiType==RalneVo.StandardOptim.v2.EditorType.PrinefenCad)
                {
                    // With the PrinefenCad editor type the per-side parser is called, otherwise
                    // the grouped one.
                    if (!GetOptimizeSettings(szCstOpti, ref orderMode, ref mxCodeOrder, ref mxSideOrder, ref compileError))
                        return false;
                }
                else
                {
                    if (!GetCADOptimizeSettings(szCstOpti, ref orderMode, ref mxCodeOrder, ref mxSideOrder, ref compileError))
                        return false;
                }
            }
            else
            {
                // Entry 0 is orderMode, entries 1 to 36 fill mxSideOrder row by row, and from
                // entry 37 each of the six code rows takes seven entries, so at least 79 entries
                // are needed once more than one is present.
                string[] szMulti = FileCncOptiValue.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // An empty value becomes one empty entry, which fails TryParse and gives orderMode
                // 0.
                if (szMulti.Length == 0)
                    szMulti = new string[] { "" };
                // A single numeric entry also ends in the else branch, so on its own it yields
                // orderMode 0 rather than its value.
                if (Int16.TryParse(szMulti[0], out orderMode) && szMulti.Length > 1)
                {
                    int upP = mxSideOrder.GetUpperBound(0), upQ = mxSideOrder.GetUpperBound(1);
                    for (short i = 0; i <= upP; i++)
                        for (short j = 0; j <= upQ; j++)
                            mxSideOrder[i, j] = Convert.ToInt16(szMulti[i * (upQ + 1) + j + 1]);

                    // offQ is 37: one mode entry plus the 36 side entries.
                    int offQ = (upP + 1) * (upQ + 1) + 1;
                    // upQ is 6, so each code row takes seven entries; row i reads entries 37 + 7i
                    // to 43 + 7i, so row 1 reads 44 to 50.
                    upP = mxCodeOrder.GetUpperBound(0); upQ = mxCodeOrder.GetUpperBound(1) - 2;
                    for (short i = 0; i <= upP; i++)
                    {
                        for (short j = 0; j <= upQ; j++)
                            mxCodeOrder[i, j] = Convert.ToInt16(szMulti[i * (upQ + 1) + j + offQ]);
                        // The last two of each row's seven entries move to columns 7 and 8, where
                        // the parsers keep MINCHTOOL and ORDX, and their old columns are cleared;
                        // file values are stored as read, not through m_CodeCorrespondences.
                        mxCodeOrder[i, 7] = mxCodeOrder[i, 5];
                        mxCodeOrder[i, 8] = mxCodeOrder[i, 6];
                        mxCodeOrder[i, 5] = 0;
                        mxCodeOrder[i, 6] = 0;
                    }
                }
                else orderMode = 0;
            }
            // Reached on every successful path, so a positive gplOrderMode always wins over the
            // parsed mode.
            if (gplOrderMode > 0)
                orderMode = gplOrderMode;
            return true;
        }

        /// <summary>
        /// With vices enabled, returns clamp thickness plus S when a thickness is set, else the
        /// default vice height plus S when that is positive; otherwise returns MaxStopHeight.
        /// Example: ticknessClamp 20 and S 18 give 38.
        /// </summary>
        public double GetMaxHeightQAria(DefaultAirQuotaStruct defaultAir)
        {
            if (enabledVices)
            {
                if (ticknessClamp > 0.0)
                    return ticknessClamp + S;
                else if (defaultAir.MaxVicesHeight > 0.0)
                    return (defaultAir.MaxVicesHeight + S);
            }
            return defaultAir.MaxStopHeight;
        }
        /// <summary>
        /// Makes the same choice as GetMaxHeightQAria with pgmOffsetPiece.Z added to each result,
        /// but the fallback is S plus that offset instead of MaxStopHeight. With vices off, S 18
        /// and a Z offset of 5 give 23.
        /// </summary>
        public double GetMaxHeightQAriaMinHead(DefaultAirQuotaStruct defaultAir)
        {
            if (enabledVices)
            {
                if (ticknessClamp > 0.0)
                    return ticknessClamp + S + pgmOffsetPiece.Z;
                else if (defaultAir.MaxVicesHeight > 0.0)
                    return (defaultAir.MaxVicesHeight + S)+pgmOffsetPiece.Z;
            }
            return (S + pgmOffsetPiece.Z);
        }

        /// <summary>
        /// Builds one readable line per setting for reporting; pgmCompiledName, pgmType,
        /// betaProgrammerMode, FieldsMask, modifyNum, forMachine, compileWithNames and
        /// skipNextErrorBackMachine are not included.
        /// </summary>
        public string[] ToStrings()
        {
            List<string> ls = new List<string>();

            ls.Add("Program " + pgmName);
            ls.Add("   comment: " + comment);
            ls.Add("      unit: " + unit);
            ls.Add("    outfit: " + outfit);
            ls.Add("      varR: " + pgmVariables);
            ls.Add("  ofsPiece: " + ReportPoint(pgmOffsetPiece));
            ls.Add("  ofsField: " + ReportPoint(pgmOffsetField));
            ls.Add("  ofsTotal: " + ReportPoint(pgmOffsetTotal));
            ls.Add("      dims: (L=" + L + "; H=" + H + ";S=" + S + ")");
            ls.Add("     field: " + pgmField);
            ls.Add("  compMode: " + compileMode);
            ls.Add("   gplMode: " + gplExecutionMode);
            ls.Add(" yAreaType: " + yAreaType);
            ls.Add(" gplOrderM: " + gplOrderMode);
            ls.Add(" OrderMode: " + orderMode);
            ls.Add(" SideOrder: " + ReportArray(mxSideOrder));
            ls.Add(" CodeOrder: " + ReportArray(mxCodeOrder));
            ls.Add("   machine: " + selectedMachine);
            ls.Add("  VicesEna: " + enabledVices);
            ls.Add("  ViceMode: " + gplEnabledVices);
            ls.Add(" comileErr: " + compileError);
            ls.Add("  rotation: " + rotationPiece);
            ls.Add("   mirrorY: " + mirrorY);
            ls.Add(" tickClamp: " + ticknessClamp);

            return ls.ToArray();
        }

        /// <summary>
        /// Writes each row in parentheses with ';' between values, dropping the trailing ';'; a 2
        /// by 2 table holding 1,2 and 3,4 gives [(1;2)(3;4)].
        /// </summary>
        object ReportArray(short[,] array)
        {
            string s = "[";
            for (int i = 0; i <= array.GetUpperBound(0); i++)
            {
                s += "(";
                for (int j = 0; j <= array.GetUpperBound(1); j++)
                    s += array[i, j] + ";";
                s = s.Substring(0, s.Length - 1);
                s += ")";
            }
            return s + "]";
        }

        /// <summary>
        /// The doubles are concatenated with the current culture's formatting, so decimals may
        /// appear with a comma.
        /// </summary>
        string ReportPoint(Point3D pnt)
        {
            return "(X=" + pnt.X + "; Y=" + pnt.Y + ";Z=" + pnt.Z + ")";
        }
    }
}
