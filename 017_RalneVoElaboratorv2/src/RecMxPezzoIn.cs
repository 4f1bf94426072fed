/*
 * Parses one row of a piece-input matrix into a flat record. The row comes either as strings or as
 * one row of a two-dimensional object array, and its first column, CodOp, decides which other
 * columns are read. Building a record also feeds static state that every record shares: a message
 * table filled from delay-message rows, a map from NProg to work name, and a nesting counter plus
 * current name for complex works, which open with WorkType 5 and close with COPIN_ENDCOMPLEX. Rows
 * must therefore be built in matrix order, and ResetMatrixInfo must run before a new matrix is
 * parsed. Static helpers then scan parsed lists for diameter-programmed drilling and bind them to
 * an UltraGrid for display.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using RalneVo.ClassLibraries;
using static RalneVo.ClassLibraries.Conversion;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// Summary description for RecMxPezzoIn.
    /// </summary>
    public class RecMxPezzoIn
    {
        #region public members

        /// <summary>
        /// Codes from 2500 upward describe piece, side and definition rows. The constructors
        /// compare them against CodOp, and the name-storing step runs only for CodOp below
        /// COPIN_AUXILIARY.
        /// </summary>
        public const int COPIN_AUXILIARY = 2500;
        public const int COPIN_DEFPIECE = 2501;
        public const int COPIN_DEFSIDE = 2502;
        public const int COPIN_DEFVAR0 = 2503;
        public const int COPIN_DEFVARV = 2504;
        public const int COPIN_DEFVARR = 2505;
        public const int COPIN_DEFSPEC = 2507;
        public const int COPIN_DEFOPT = 2508;
        public const int COPIN_DEFVINCOLI = 2509;
        public const int COPIN_DEFINFO = 2510;

        /// <summary>
        /// Operation codes compared against CodOp. Several of these constants, from COPIN_INSERT to
        /// COPIN_MASCHIATORE, are also used below as column indices and as grid positions, so
        /// fields[COPIN_BUSSOLA] reads column 52. Changing one of these values also moves the
        /// column it reads and the grid position it sets.
        /// </summary>
        public const int COPIN_INSERT = 50;
        public const int COPIN_BASETTA = 51;
        public const int COPIN_BUSSOLA = 52;
        public const int COPIN_CERNIERA = 53;
        public const int COPIN_REGGIRIPIANO = 54;
        public const int COPIN_SPINA = 55;
        public const int COPIN_COLLA = 56;
        public const int COPIN_PERNO = 58;
        public const int COPIN_MASCHIATORE = 62;
        public const int COPIN_DELAY_MSG = 4; // Attesa in sec + Messaggio
        public const int COPIN_DRILL = 81;
        public const int COPIN_POLARDRILL = 83;
        public const int COPIN_DRILL_WITHDUMP = 85;
        public const int COPIN_SETMILL = 89;
        public const int COPIN_SETMILLORIENTED = 91;
        public const int COPIN_POLARSETMILLORIENTED = 92;
        public const int COPIN_POLARSETMILL = 93;
        public const int COPIN_SETSAW = 95;
        public const int COPIN_SETMILLORIENTEDSAW = 96;
        public const int COPIN_SETMILLORIENTEDSAW_CAD = 201;
        public const int COPIN_SETMILLORIENTED4AX = 203;

        public const int COPIN_SETMILLGENERATRICE = 204;

        public const int COPIN_DELAY = 100;
        public const int COPIN_MESSAGE = 101;
        public const int COPIN_RAPID = 102;
        public const int COPIN_RAPID2 = 110;

        public const int COPIN_MISUREL = 104;
        public const int COPIN_MISUREH = 105;
        public const int COPIN_MISURES = 106;
        public const int COPIN_RESETMILL = 250;
        public const int COPIN_RESETSAW = 251;
        public const int COPIN_SPLINE5AXIS = 323;
        public const int COPIN_CURVE5AXIS = 60;
        public const int COPIN_LINEARSAW = 2301;
        public const int COPIN_LINEAR = 2412;
        public const int COPIN_ELIC = 2413;
        public const int COPIN_SAWLINEAR = 2450;
        public const int COPIN_SUBCALL = 1050;
        public const int COPIN_ENDCOMPLEX = 2520;
        public const int COPIN_ENDPIECE = 32000;
        /// <summary>
        /// Compared against WorkType, not CodOp. A row with WorkType 5 opens a complex work, is
        /// marked InvalidRow and has no further columns read.
        /// </summary>
        public const int COMPLEX_WORK_TYPE = 5;

        /// <summary>
        /// The string constructor pads short rows up to this many columns. It is also the index of
        /// the FourAxisNew column and that column's grid position, so a row needs at least 60
        /// columns for FourAxisNew to be read.
        /// </summary>
        public const int NUMFIELDS_MXPEZZOIN = 59;
        public Int16 CodOp;
        public Int16 Side;
        public int NProg;
        public Int16 WorkType;
        public Int16 SubWorkType;
        public double FieldO;
        public double FieldL;
        public double FieldK;
        public double FieldM;
        public Int16 SubGroupType;
        public Int16 Machine;
        public Int16 Group;
        public int SubGroup;
        public int Tool;
        public Int16 ToolType;
        public double ToolFi;
        public Int16 CRF;
        public double ValCRF;
        public double ToolUsura;
        public double CentreX;
        public double CentreY;
        public double CentreZ;
        public double QX1;
        public double QY1;
        public double QZ1;
        public double QuotaX;
        public double QuotaY;
        public double QuotaZ;
        public double QuotaC;
        public double QuotaB;
        public int Tool2;
        public int Tool3;
        public int Tool4;
        public int Tool5;
        public int Tool6;
        public double QRe;
        public double QRu;
        public float VRe;
        public float VRot;
        public Int16 Pistoni;
        public float Gen1;
        public float Gen2;
        public double FieldS;
        public double FlagOptiS;
        public double FieldS1;
        public double FlagOptiS1;
        public double FieldS2;
        public double FlagOptiS2;
        public double FieldS3;
        public double FlagOptiS3;
        public double FieldS4;
        public double FlagOptiS4;
        public double M1;
        public double M2;
        public double M3;
        public double Rotation;
        public float Gen3;
        public float Gen4;
        public float Gen5;
        /// <summary>
        /// Left at 0 unless the row has a column at index 59.
        /// </summary>
        public int FourAxisNew; // 0 or 1

        // Next fields are added after version v0.98.75
        public double ZLayer;
        /// <summary>
        /// ZLayer, ZAbs and CorrOriented are filled only when the row reaches column 62; shorter
        /// rows leave them at 0.
        /// </summary>
        public int ZAbs;
        public int CorrOriented;


        // Campo per revisione Simopt-Elaborator (v02)
        // Non associato, e perciò non aggiunto di default, nel costruttore

        public bool InvalidRow = false;
        #endregion public members

        #region Construnctors

        /// <summary>
        /// Constructor
        /// </summary>
        public RecMxPezzoIn()
        {
        }

        /// <summary>
        /// With string
        /// </summary>
        public RecMxPezzoIn(string[] fields)
        {
            // Set explicitly because the branches below may set it to true. True marks rows that
            // open or close a complex work and carry no machining data.
            InvalidRow = false;
            // CodOp selects the branch. StringToShort comes from the statically imported
            // Conversion class, and the other columns are read only after this choice.
            CodOp = StringToShort(fields[0]);
            switch (CodOp)
            {
                // Closing a complex work lowers the shared nesting level. The remembered complex
                // name is cleared only when the outermost level closes and the level returns to 0,
                // so rows after a nested end still take the outer name.
                case COPIN_ENDCOMPLEX:
                    InvalidRow = true;
                    if (--_counterComplexWorkLevel == 0)
                    {
                        _lastComplexWorkName = string.Empty;
                    }
                    break;
                // Delay-with-message row. The column 21 text goes into the shared message table,
                // and NProg holds the key StoreMsg returns, for example 1 for the first message
                // after a reset. M1 to M3 come from columns 52, 53 and 54.
                case COPIN_DELAY_MSG:
                    Side = StringToShort(fields[1]);
                    FieldO = StringToDouble(fields[20]);
                    NProg = StoreMsg(fields[21]);
                    M1 = StringToDouble(fields[COPIN_BUSSOLA]);
                    M2 = StringToDouble(fields[COPIN_CERNIERA]);
                    M3 = StringToDouble(fields[COPIN_REGGIRIPIANO]);
                    break;
                // Piece definition. Only the side, columns 6 to 8 into FieldL, FieldK and FieldM,
                // and column 38 into VRot are read; every other field keeps its default.
                case COPIN_DEFPIECE:
                    Side = StringToShort(fields[1]);
                    FieldL = StringToDouble(fields[6]);
                    FieldK = StringToDouble(fields[7]);
                    FieldM = StringToDouble(fields[8]);
                    VRot = StringToFloat(fields[38]);
                    break;
                // Side definition reads columns 1 to 4 and 18 to 23. NProg ends as the StringToInt
                // value of column 2.
                case COPIN_DEFSIDE:
                    Side = StringToShort(fields[1]);
                    NProg = StringToShort(fields[2]);
                    WorkType = StringToShort(fields[3]);
                    SubWorkType = StringToShort(fields[4]);
                    ToolUsura = StringToDouble(fields[18]);
                    CentreX = StringToDouble(fields[19]);
                    CentreY = StringToDouble(fields[20]);
                    CentreZ = StringToDouble(fields[21]);
                    QX1 = StringToDouble(fields[22]);
                    QY1 = StringToDouble(fields[23]);
                    NProg = StringToInt(fields[2]);
                    break;
                // Auxiliary and end-of-piece rows keep only CodOp. This overload does not list the
                // definition codes 2503 to 2510, so they go through the default branch here.
                case COPIN_AUXILIARY:
                case COPIN_ENDPIECE:
                    // Ignorati al momento
                    break;
                default:
                    // Empty cells become "0" before any conversion. This writes into the caller's
                    // array, and it is why IsValidWorkName rejects "0" as a name.
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (fields[i] == "")
                        {
                            fields[i] = "0";
                        }
                    }
                    // Short rows are copied into a 59-slot array padded with "0". For example, a
                    // 54-column row gains indices 54 to 58 as "0", so every read up to index 58
                    // stays in range. Rows with 59 or more columns are left as they are.
                    if (fields.Length < RecMxPezzoIn.NUMFIELDS_MXPEZZOIN)
                    {
                        // I campi a NULL sull'ultimo campo VantaggioU, provocano fields.Lenght == 54 
                        // Allora devo fare un ridimensionamento e inserire i dati mancanti
                        string[] tmpFields = new string[RecMxPezzoIn.NUMFIELDS_MXPEZZOIN];
                        for (int i = 0; i < fields.Length; i++)
                        {
                            tmpFields[i] = fields[i];
                        }
                        for (int i = fields.Length; i < tmpFields.Length; i++)
                        {
                            tmpFields[i] = "0";
                        }
                        fields = tmpFields;
                    }
                    // Side, NProg and WorkType are read before the complex-work check, so
                    // complex-work rows keep these three values.
                    Side = StringToShort(fields[1]);
                    NProg = StringToInt(fields[2]);
                    WorkType = StringToShort(fields[3]);

                    // workType = 5 is a complex work, that hasn't subwork
                    if (WorkType == COMPLEX_WORK_TYPE)
                    {
                        // Each complex-work start raises the shared nesting level. Its name is
                        // taken from column 63 with the first and last characters removed, and
                        // only when no complex name is already held, so a nested complex work
                        // keeps the outer name.
                        _counterComplexWorkLevel++;
                        if (IsEnabledworksName(fields) && IsValidWorkName(fields) && string.IsNullOrEmpty(_lastComplexWorkName))
                        {
                            _lastComplexWorkName = Format(fields[63].Substring(1, fields[63].Length - 2));      // Toggle single quote English quoting
                        }
                        // The flagged row stops here, before SubWorkType and the later columns are
                        // read.
                        InvalidRow = true;
                        break;
                    }
                    SubWorkType = StringToShort(fields[4]);
                    FieldO = StringToDouble(fields[5]);
                    FieldL = StringToDouble(fields[6]);
                    FieldK = StringToDouble(fields[7]);
                    FieldM = StringToDouble(fields[8]);
                    SubGroupType = StringToShort(fields[9]);
                    Machine = StringToShort(fields[10]);
                    Group = StringToShort(fields[11]);
                    SubGroup = StringToInt(fields[12]);
                    Tool = StringToInt(fields[13]);
                    ToolType = StringToShort(fields[14]);
                    ToolFi = StringToDouble(fields[15]);
                    CRF = StringToShort(fields[16]);
                    ValCRF = StringToDouble(fields[17]);
                    ToolUsura = StringToDouble(fields[18]);
                    CentreX = StringToDouble(fields[19]);
                    CentreY = StringToDouble(fields[20]);
                    CentreZ = StringToDouble(fields[21]);
                    QX1 = StringToDouble(fields[22]);
                    QY1 = StringToDouble(fields[23]);
                    QZ1 = StringToDouble(fields[24]);
                    QuotaX = StringToDouble(fields[25]);
                    QuotaY = StringToDouble(fields[26]);
                    QuotaZ = StringToDouble(fields[27]);
                    QuotaC = StringToDouble(fields[28]);
                    QuotaB = StringToDouble(fields[29]);
                    // If a conversion here throws, the error is ignored. A failure on column 30
                    // leaves both Tool2 and Tool3 at 0; a failure on column 31 keeps Tool2 and
                    // leaves Tool3 at 0.
                    try
                    {
                        Tool2 = StringToInt(fields[30]);
                        Tool3 = StringToInt(fields[31]);
                    }
                    catch (Exception)
                    {
                        // qui il campo N. contiene un path
                    }
                    Tool4 = StringToInt(fields[32]);
                    Tool5 = StringToInt(fields[33]);
                    Tool6 = StringToInt(fields[34]);
                    QRe = StringToDouble(fields[35]);
                    QRu = StringToDouble(fields[36]);
                    VRe = StringToFloat(fields[37]);
                    VRot = StringToFloat(fields[38]);
                    Pistoni = StringToShort(fields[39]);
                    Gen1 = StringToFloat(fields[40]);
                    Gen2 = StringToFloat(fields[41]);
                    FieldS = StringToDouble(fields[42]);
                    FlagOptiS = StringToDouble(fields[43]);
                    FieldS1 = StringToDouble(fields[44]);
                    FlagOptiS1 = StringToDouble(fields[45]);
                    FieldS2 = StringToDouble(fields[46]);
                    FlagOptiS2 = StringToDouble(fields[47]);
                    FieldS3 = StringToDouble(fields[48]);
                    FlagOptiS3 = StringToDouble(fields[49]);
                    // Columns 50 and 51 are addressed through COPIN_INSERT and COPIN_BASETTA,
                    // whose values are 50 and 51.
                    FieldS4 = StringToDouble(fields[COPIN_INSERT]);
                    FlagOptiS4 = StringToDouble(fields[COPIN_BASETTA]);
                    // A failed conversion of columns 52 to 54 is ignored the same way; the M
                    // values not yet assigned keep their previous values, which are 0 in a new
                    // record.
                    try
                    {
                        M1 = StringToDouble(fields[COPIN_BUSSOLA]);
                        M2 = StringToDouble(fields[COPIN_CERNIERA]);
                        M3 = StringToDouble(fields[COPIN_REGGIRIPIANO]);
                    }
                    catch (Exception)
                    {
                        // qui il campo N. contiene un path
                    }
                    // Columns 55, 56 and 58 are read through constants as well; column 57 is a
                    // literal.
                    Rotation = StringToDouble(fields[COPIN_SPINA]);
                    Gen3 = StringToFloat(fields[COPIN_COLLA]);
                    Gen4 = StringToFloat(fields[57]);
                    Gen5 = StringToFloat(fields[COPIN_PERNO]);
                    // GetUpperBound(0) is the length minus one, so FourAxisNew is read only from
                    // rows with 60 or more columns. The padding above stops at 59 columns, so a
                    // padded row leaves it at 0.
                    if (fields.GetUpperBound(0) >= NUMFIELDS_MXPEZZOIN)
                    {
                        FourAxisNew = StringToInt(fields[NUMFIELDS_MXPEZZOIN]);
                    }

                    // Next fields are added after version v0.98.75
                    if (fields.GetUpperBound(0) >= COPIN_MASCHIATORE)
                    {
                        // Rows with at least 63 columns (upper bound 62) also carry ZLayer at
                        // column 60, ZAbs at 61 and CorrOriented at 62.
                        ZLayer = StringToDouble(fields[COPIN_CURVE5AXIS]);
                        ZAbs = StringToInt(fields[61]);
                        CorrOriented = StringToInt(fields[COPIN_MASCHIATORE]);

                    }

                    // Store work's name
                    if (CodOp < 2500 && IsEnabledworksName(fields) && !_worksName.ContainsKey(NProg))
                    {
                        // Reached only for CodOp below 2500, rows of at least 64 columns and an
                        // NProg not yet named, so the first row with a given NProg fixes its name.
                        // Inside an open complex work, the complex name takes the place of the
                        // row's own column 63.
                        if (!string.IsNullOrEmpty(_lastComplexWorkName))
                        {
                            // COMPLEX_WORK_NAME : work name replaced by complex work name
                            _worksName.Add(NProg, _lastComplexWorkName);
                        }
                        else
                        {
                            // Outside a complex work, column 63 is used when it is neither empty
                            // nor "0". For example, "'Foro~1 '" loses its outer characters to give
                            // "Foro~1 ", and Format turns that into "Foro 1".
                            if (IsValidWorkName(fields))
                            {
                                string name = Format(fields[63].Substring(1, fields[63].Length - 2));      // Toggle single quote English quoting
                                _worksName.Add(NProg, name);
                            }
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// With object
        /// </summary>
        public RecMxPezzoIn(object[,] fields, int nRow)
        {
            // Same dispatch as the string overload, but values come from row nRow of a
            // two-dimensional array. A cell read with a (double) cast must hold a boxed double,
            // because unboxing to double throws for any other type; the Convert calls accept any
            // convertible value. This overload does no padding and no empty-cell handling.
            InvalidRow = false;
            CodOp = System.Convert.ToInt16(fields[nRow, 0]);
            switch (CodOp)
            {
                // Same nesting bookkeeping as the string overload, using the same static counter
                // and name.
                case COPIN_ENDCOMPLEX:
                    InvalidRow = true;
                    if (--_counterComplexWorkLevel == 0)
                    {
                        _lastComplexWorkName = string.Empty;
                    }
                    break;
                // Column 21 must hold a string for the cast. The message key from StoreMsg becomes
                // NProg.
                case COPIN_DELAY_MSG:
                    Side = System.Convert.ToInt16(fields[nRow, 1]);
                    FieldO = (double)fields[nRow, 20];
                    NProg = StoreMsg((string)fields[nRow, 21]);
                    M1 = (double)fields[nRow, COPIN_BUSSOLA];
                    M2 = (double)fields[nRow, COPIN_CERNIERA];
                    M3 = (double)fields[nRow, COPIN_REGGIRIPIANO];
                    break;
                // Column 38 is unboxed as a double and then narrowed to float for VRot.
                case COPIN_DEFPIECE:
                    Side = System.Convert.ToInt16(fields[nRow, 1]);
                    FieldL = (double)fields[nRow, 6];
                    FieldK = (double)fields[nRow, 7];
                    FieldM = (double)fields[nRow, 8];
                    VRot = System.Convert.ToSingle((double)fields[nRow, 38]);
                    break;
                // Unlike the string overload, this reads SubGroupType from column 8 and the
                // FieldS/FlagOptiS pairs from columns 9 to 17.
                case COPIN_DEFSIDE:
                    Side = System.Convert.ToInt16(fields[nRow, 1]);
                    NProg = System.Convert.ToInt16(fields[nRow, 2]);
                    WorkType = System.Convert.ToInt16(fields[nRow, 3]);
                    SubWorkType = System.Convert.ToInt16(fields[nRow, 4]);
                    SubGroupType = System.Convert.ToInt16(fields[nRow, 8]);
                    FieldS = (double)fields[nRow, 9];
                    FlagOptiS = (double)fields[nRow, 10];
                    FieldS1 = (double)fields[nRow, 11];
                    FlagOptiS1 = (double)fields[nRow, 12];
                    FieldS2 = (double)fields[nRow, 13];
                    FlagOptiS2 = (double)fields[nRow, 14];
                    FieldS3 = (double)fields[nRow, 15];
                    FlagOptiS3 = (double)fields[nRow, 16];
                    FieldS4 = (double)fields[nRow, 17];
                    ToolUsura = (double)fields[nRow, 18];
                    CentreX = (double)fields[nRow, 19];
                    CentreY = (double)fields[nRow, 20];
                    CentreZ = (double)fields[nRow, 21];
                    QX1 = (double)fields[nRow, 22];
                    QY1 = (double)fields[nRow, 23];
                    NProg = System.Convert.ToInt32(fields[nRow, 2]);
                    break;
                // Definition, auxiliary and end-of-piece rows keep only CodOp in this overload.
                case COPIN_DEFVAR0:
                case COPIN_DEFVARV:
                case COPIN_DEFVARR:
                case COPIN_DEFSPEC:
                case COPIN_DEFOPT:
                case COPIN_DEFVINCOLI:
                case COPIN_DEFINFO:
                case COPIN_AUXILIARY:
                case COPIN_ENDPIECE:
                    // Ignorati al momento
                    break;
                default:
                    Side = System.Convert.ToInt16(fields[nRow, 1]);
                    NProg = System.Convert.ToInt32(fields[nRow, 2]);
                    WorkType = System.Convert.ToInt16(fields[nRow, 3]);

                    // workType = 5 is a complex work, that hasn't subwork
                    if (WorkType == COMPLEX_WORK_TYPE)
                    {
                        // As in the string overload, except that the column 63 name is passed to
                        // Format without removing its first and last characters.
                        _counterComplexWorkLevel++;
                        if (IsEnabledworksName(fields, nRow) && IsValidWorkName(fields, nRow) && string.IsNullOrEmpty(_lastComplexWorkName))
                        {
                            _lastComplexWorkName = Format((string)fields[nRow, 63]);
                        }
                        InvalidRow = true;
                        break;
                    }
                    SubWorkType = System.Convert.ToInt16(fields[nRow, 4]);
                    FieldO = (double)fields[nRow, 5];
                    FieldL = (double)fields[nRow, 6];
                    FieldK = (double)fields[nRow, 7];
                    FieldM = (double)fields[nRow, 8];
                    SubGroupType = System.Convert.ToInt16(fields[nRow, 9]);
                    Machine = System.Convert.ToInt16(fields[nRow, 10]);
                    Group = System.Convert.ToInt16(fields[nRow, 11]);
                    SubGroup = System.Convert.ToInt32(fields[nRow, 12]);
                    Tool = System.Convert.ToInt32(fields[nRow, 13]);
                    ToolType = System.Convert.ToInt16(fields[nRow, 14]);
                    ToolFi = (double)fields[nRow, 15];
                    CRF = System.Convert.ToInt16(fields[nRow, 16]);
                    ValCRF = (double)fields[nRow, 17];
                    ToolUsura = (double)fields[nRow, 18];
                    CentreX = (double)fields[nRow, 19];
                    CentreY = (double)fields[nRow, 20];
                    CentreZ = (double)fields[nRow, 21];
                    QX1 = (double)fields[nRow, 22];
                    QY1 = (double)fields[nRow, 23];
                    QZ1 = (double)fields[nRow, 24];
                    QuotaX = (double)fields[nRow, 25];
                    QuotaY = (double)fields[nRow, 26];
                    QuotaZ = (double)fields[nRow, 27];
                    QuotaC = (double)fields[nRow, 28];
                    QuotaB = (double)fields[nRow, 29];
                    Tool2 = System.Convert.ToInt32(fields[nRow, 30]);
                    // Stays 0 unless the Tool3 handler below assigns a code; it then decides
                    // whether Pistoni is read from column 39.
                    int newCode = 0;
                    // When column 31 cannot be converted to an integer, its cell is cast to text.
                    // For a COPIN_CURVE5AXIS row whose text has no "*", the code from
                    // FiveAxis.GetNewISOCode goes into Pistoni and is passed with the text to
                    // FiveAxis.AddPathSubISO. Any other failure only leaves Tool3 at 0.
                    try
                    {
                        Tool3 = System.Convert.ToInt32(fields[nRow, 31]);
                    }
                    catch (Exception)
                    {
                        // Qui il campo Tool3 contiene un path, se la macchina non è a 5 assi
                        if (CodOp == COPIN_CURVE5AXIS && !((string)fields[nRow, 31]).Contains("*"))
                        {
                            // Aggiorna nome Iso!!!
                            newCode = FiveAxis.GetNewISOCode();
                            this.Pistoni = System.Convert.ToInt16(newCode);
                            FiveAxis.AddPathSubISO(
                                this.Pistoni,
                                (string)fields[nRow, 31]);
                        }
                    }

                    Tool4 = System.Convert.ToInt32(fields[nRow, 32]);
                    Tool5 = System.Convert.ToInt32(fields[nRow, 33]);
                    Tool6 = System.Convert.ToInt32(fields[nRow, 34]);
                    QRe = (double)fields[nRow, 35];
                    QRu = (double)fields[nRow, 36];
                    VRe = System.Convert.ToSingle(fields[nRow, 37]);
                    VRot = System.Convert.ToSingle(fields[nRow, 38]);
                    // Pistoni comes from column 39 only when no code was assigned above, so a code
                    // set in the handler is kept.
                    if (newCode == 0)
                    {
                        this.Pistoni = System.Convert.ToInt16(fields[nRow, 39]);
                    }
                    Gen1 = System.Convert.ToSingle(fields[nRow, 40]);
                    Gen2 = System.Convert.ToSingle(fields[nRow, 41]);
                    FieldS = (double)fields[nRow, 42];
                    FlagOptiS = (double)fields[nRow, 43];
                    FieldS1 = (double)fields[nRow, 44];
                    FlagOptiS1 = (double)fields[nRow, 45];
                    FieldS2 = (double)fields[nRow, 46];
                    FlagOptiS2 = (double)fields[nRow, 47];
                    FieldS3 = (double)fields[nRow, 48];
                    FlagOptiS3 = (double)fields[nRow, 49];
                    FieldS4 = (double)fields[nRow, COPIN_INSERT];
                    FlagOptiS4 = (double)fields[nRow, COPIN_BASETTA];
                    // Each M column is read in its own try block, so a cell that is not a boxed
                    // double leaves only that value at 0 and the others are still read.
                    try
                    {
                        this.M1 = (double)fields[nRow, COPIN_BUSSOLA];
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.M2 = (double)fields[nRow, COPIN_CERNIERA];
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        M3 = (double)fields[nRow, COPIN_REGGIRIPIANO];
                    }
                    catch (Exception)
                    {
                    }
                    Rotation = (double)fields[nRow, COPIN_SPINA];
                    Gen3 = System.Convert.ToSingle(fields[nRow, COPIN_COLLA]);
                    Gen4 = System.Convert.ToSingle(fields[nRow, 57]);
                    Gen5 = System.Convert.ToSingle(fields[nRow, COPIN_PERNO]);
                    // GetUpperBound(1) is the column count minus one. These optional columns
                    // therefore depend on the array's width, which is the same for every row, not
                    // on the row's content.
                    if (fields.GetUpperBound(1) >= NUMFIELDS_MXPEZZOIN)
                    {
                        FourAxisNew = System.Convert.ToInt32(fields[nRow, NUMFIELDS_MXPEZZOIN]);
                    }

                    // Next fields are added after version v0.98.75
                    if (fields.GetUpperBound(1) >= COPIN_MASCHIATORE)
                    {
                        ZLayer = (double)fields[nRow, COPIN_CURVE5AXIS];
                        ZAbs = System.Convert.ToInt32(fields[nRow, 61]);
                        CorrOriented = System.Convert.ToInt32(fields[nRow, COPIN_MASCHIATORE]);

                    }
                    
                    // Store work's name
                    if (RecMxPezzoIn.COPIN_AUXILIARY > CodOp ) {
                        // Name storing follows the string overload: CodOp below 2500, at least 64
                        // columns, and the first row for each NProg decides its name.
                        if (IsEnabledworksName(fields, nRow) && !_worksName.ContainsKey(NProg))
                        {
                            if (!string.IsNullOrEmpty(_lastComplexWorkName))
                            {
                                // COMPLEX_WORK_NAME : work name replaced by complex work name
                                _worksName.Add(NProg, _lastComplexWorkName);
                            }
                            else
                            {
                                // Here any non-empty string cell counts as a valid name; "0" is
                                // not rejected, and the text goes through Format only.
                                if (IsValidWorkName(fields, nRow))
                                {
                                    string name = Format((string)fields[nRow, 63]);
                                    _worksName.Add(NProg, name);
                                }
                            }

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns every "~" into a space and trims spaces at both ends while inner spaces stay, so
        /// "~A~B~" becomes "A B".
        /// </summary>
        private string Format(string name)
        {
            name = name.Replace("~", " ");

            name = name.TrimEnd(' ');
            name = name.TrimStart(' ');
            return name;
        }

        #endregion Constructors

        #region property

        /// <summary>
        /// Returns the shared table itself, keyed by the integers from StoreMsg (1, 2, ...), so
        /// callers see later additions and the clearing done by ResetMatrixInfo.
        /// </summary>
        public static Hashtable MsgTable
        {
            get
            {
                return _msgTable;
            }
        }

        /// <summary>
        /// Maps NProg to work name. The constructors fill it and ResetMatrixInfo empties it.
        /// </summary>
        public static Hashtable WorksName
        {
            get
            {
                return _worksName;
            }
        }


        #endregion

        #region private member

        /// <summary>
        /// Static state shared by every record and both constructors. It carries over between rows,
        /// and between matrices, until ResetMatrixInfo runs.
        /// </summary>
        private static Hashtable _msgTable = new Hashtable();
        private static Hashtable _worksName = new Hashtable();
        /// <summary>
        /// Last message key handed out. Keys start at 1 because StoreMsg increments before adding.
        /// </summary>
        private static int _counterMsg = 0;
        /// <summary>
        /// Depth of open complex works: raised by WorkType 5 rows and lowered by COPIN_ENDCOMPLEX
        /// rows.
        /// </summary>
        private static int _counterComplexWorkLevel = 0;
        /// <summary>
        /// Name of the outermost open complex work, or empty when none is held. While set, it
        /// becomes the stored name for every newly named NProg.
        /// </summary>
        private static string _lastComplexWorkName = string.Empty;

        #endregion private member

        #region private metods



        /// <summary>
        /// Add new message
        /// </summary>
        private int StoreMsg(string msg)
        {
            // Tildes become spaces, without trimming, and the text is stored under the next key,
            // which is returned. Hashtable.Add throws on a duplicate key, so the counter and the
            // table must be reset together, as ResetMatrixInfo does.
            msg = msg.Replace("~", " ");
            _msgTable.Add(++_counterMsg, msg);
            return _counterMsg;
        }

        /// <summary>
        /// The "0" check catches cells that the string constructor turned from empty into "0".
        /// </summary>
        private bool IsValidWorkName(string[] fields)
        {
            return (!string.IsNullOrEmpty(fields[63]) && fields[63] != "0");
        }

        /// <summary>
        /// True when the row has an index 63, meaning at least 64 columns; the 59-column padding
        /// never reaches it.
        /// </summary>
        private bool IsEnabledworksName(string[] fields)
        {
            return (fields.GetUpperBound(0) >= 63);
        }

        /// <summary>
        /// Requires a string cell. A numeric cell fails the type check, and so does a null cell,
        /// for which GetTypeCode gives TypeCode.Empty.
        /// </summary>
        private bool IsValidWorkName(object[,] fields, int nRow)
        {
            return (System.Convert.GetTypeCode(fields[nRow, 63]) == TypeCode.String && !string.IsNullOrEmpty((string)fields[nRow, 63]));
        }

        private bool IsEnabledworksName(object[,] fields, int nRow)
        {
            return (fields.GetUpperBound(1) >= 63);
        }

        #endregion private metods

        #region public methods

        /// <summary>
        /// Clears all shared state. Call it before parsing a new matrix; otherwise message keys
        /// continue from the old count, and work names and complex-work nesting carry over.
        /// </summary>
        public static void ResetMatrixInfo()
        {
            _msgTable.Clear();
            _worksName.Clear();
            _counterMsg = 0;
            _counterComplexWorkLevel = 0;
            _lastComplexWorkName = string.Empty;
        }

        /// <summary>
        /// Copies field by field into a record made with the parameterless constructor, so cloning
        /// touches no static state. Every public instance field is copied, InvalidRow included.
        /// </summary>
        public RecMxPezzoIn Clone()
        {
            RecMxPezzoIn newRecord = new RecMxPezzoIn();

            newRecord.CodOp = CodOp;
            newRecord.Side = Side;
            newRecord.NProg = NProg;
            newRecord.WorkType = WorkType;
            newRecord.SubWorkType = SubWorkType;
            newRecord.FieldO = FieldO;
            newRecord.FieldL = FieldL;
            newRecord.FieldK = FieldK;
            newRecord.FieldM = FieldM;
            newRecord.SubGroupType = SubGroupType;
            newRecord.Machine = Machine;
            newRecord.Group = Group;
            newRecord.SubGroup = SubGroup;
            newRecord.Tool = Tool;
            newRecord.ToolType = ToolType;
            newRecord.ToolFi = ToolFi;
            newRecord.CRF = CRF;
            newRecord.ValCRF = ValCRF;
            newRecord.ToolUsura = ToolUsura;
            newRecord.CentreX = CentreX;
            newRecord.CentreY = CentreY;
            newRecord.CentreZ = CentreZ;
            newRecord.QX1 = QX1;
            newRecord.QY1 = QY1;
            newRecord.QZ1 = QZ1;
            newRecord.QuotaX = QuotaX;
            newRecord.QuotaY = QuotaY;
            newRecord.QuotaZ = QuotaZ;
            newRecord.QuotaC = QuotaC;
            newRecord.QuotaB = QuotaB;
            newRecord.Tool2 = Tool2;
            newRecord.Tool3 = Tool3;
            newRecord.Tool4 = Tool4;
            newRecord.Tool5 = Tool5;
            newRecord.Tool6 = Tool6;
            newRecord.QRe = QRe;
            newRecord.QRu = QRu;
            newRecord.VRe = VRe;
            newRecord.VRot = VRot;
            newRecord.Pistoni = Pistoni;
            newRecord.Gen1 = Gen1;
            newRecord.Gen2 = Gen2;
            newRecord.FieldS = FieldS;
            newRecord.FlagOptiS = FlagOptiS;
            newRecord.FieldS1 = FieldS1;
            newRecord.FlagOptiS1 = FlagOptiS1;
            newRecord.FieldS2 = FieldS2;
            newRecord.FlagOptiS2 = FlagOptiS2;
            newRecord.FieldS3 = FieldS3;
            newRecord.FlagOptiS3 = FlagOptiS3;
            newRecord.FieldS4 = FieldS4;
            newRecord.FlagOptiS4 = FlagOptiS4;
            newRecord.M1 = M1;
            newRecord.M2 = M2;
            newRecord.M3 = M3;
            newRecord.Rotation = Rotation;
            newRecord.Gen3 = Gen3;
            newRecord.Gen4 = Gen4;
            newRecord.Gen5 = Gen5;
            newRecord.FourAxisNew = FourAxisNew;
            newRecord.ZLayer = ZLayer;
            newRecord.ZAbs = ZAbs;
            newRecord.CorrOriented = CorrOriented;
            newRecord.InvalidRow = InvalidRow;
            return newRecord;
        }

        /// <summary>
        /// Returns true as soon as one drilling row (codes 81, 83 or 85) has Tool 0 and a positive
        /// ToolFi. For example, Tool 0 with ToolFi 8 gives true, while Tool 5 with ToolFi 8 does
        /// not. A null or empty list, or one with no such row, gives false.
        /// </summary>
        public static bool IsProgrammedForDiameter(List<RecMxPezzoIn> mxPezzoIn)
        {
            if (mxPezzoIn == null || mxPezzoIn.Count == 0)
            {
                return false;
            }
            foreach (RecMxPezzoIn row in mxPezzoIn)
            {
                if (row.CodOp == COPIN_DRILL || row.CodOp == COPIN_POLARDRILL || row.CodOp == COPIN_DRILL_WITHDUMP)
                {
                    if (row.Tool == 0 && row.ToolFi > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps each record in a MxPezzoInTable whose idx follows list order starting at 1, so the
        /// first record gets idx 1.
        /// </summary>
        public static ArrayList FillArrayList(List<RecMxPezzoIn> records)
        {
            ArrayList gridArrayList = new ArrayList();
            MxPezzoInTable mxPezzoInTableField;
            int index = 0;

            foreach (RecMxPezzoIn rmpi in records)
            {
                mxPezzoInTableField = new MxPezzoInTable(rmpi);
                mxPezzoInTableField.idx = ++index;
                gridArrayList.Add(mxPezzoInTableField);
            }
            return gridArrayList;
        }

        /// <summary>
        /// Binds the list to the grid, then fixes the column order by giving headers positions 0 to
        /// 59; the constants 50 to 59 serve here only as positions. Every cell is disabled, so
        /// editing is off, and selection is limited to a single cell or row.
        /// </summary>
        public static void FillUltraGrid(
            UltraGrid grid,
            ArrayList table)
        {
            grid.DataSource = table;
            grid.DisplayLayout.Bands[0].Columns["Row"].Header.VisiblePosition = 0;
            grid.DisplayLayout.Bands[0].Columns["CodOp"].Header.VisiblePosition = 1;
            grid.DisplayLayout.Bands[0].Columns["Side"].Header.VisiblePosition = 2;
            grid.DisplayLayout.Bands[0].Columns["NProg"].Header.VisiblePosition = 3;
            grid.DisplayLayout.Bands[0].Columns["WorkType"].Header.VisiblePosition = 4;
            grid.DisplayLayout.Bands[0].Columns["SubWorkType"].Header.VisiblePosition = 5;
            grid.DisplayLayout.Bands[0].Columns["FieldO"].Header.VisiblePosition = 6;
            grid.DisplayLayout.Bands[0].Columns["FieldL"].Header.VisiblePosition = 7;
            grid.DisplayLayout.Bands[0].Columns["FieldK"].Header.VisiblePosition = 8;
            grid.DisplayLayout.Bands[0].Columns["FieldM"].Header.VisiblePosition = 9;
            grid.DisplayLayout.Bands[0].Columns["SubGroupType"].Header.VisiblePosition = 10;
            grid.DisplayLayout.Bands[0].Columns["Machine"].Header.VisiblePosition = 11;
            grid.DisplayLayout.Bands[0].Columns["Group"].Header.VisiblePosition = 12;
            grid.DisplayLayout.Bands[0].Columns["SubGroup"].Header.VisiblePosition = 13;
            grid.DisplayLayout.Bands[0].Columns["Tool"].Header.VisiblePosition = 14;
            grid.DisplayLayout.Bands[0].Columns["ToolType"].Header.VisiblePosition = 15;
            grid.DisplayLayout.Bands[0].Columns["ToolFi"].Header.VisiblePosition = 16;
            grid.DisplayLayout.Bands[0].Columns["CRF"].Header.VisiblePosition = 17;
            grid.DisplayLayout.Bands[0].Columns["ValCRF"].Header.VisiblePosition = 18;
            grid.DisplayLayout.Bands[0].Columns["ToolUsura"].Header.VisiblePosition = 19;
            grid.DisplayLayout.Bands[0].Columns["CentreX"].Header.VisiblePosition = 20;
            grid.DisplayLayout.Bands[0].Columns["CentreY"].Header.VisiblePosition = 21;
            grid.DisplayLayout.Bands[0].Columns["CentreZ"].Header.VisiblePosition = 22;
            grid.DisplayLayout.Bands[0].Columns["QX1"].Header.VisiblePosition = 23;
            grid.DisplayLayout.Bands[0].Columns["QY1"].Header.VisiblePosition = 24;
            grid.DisplayLayout.Bands[0].Columns["QZ1"].Header.VisiblePosition = 25;
            grid.DisplayLayout.Bands[0].Columns["QuotaX"].Header.VisiblePosition = 26;
            grid.DisplayLayout.Bands[0].Columns["QuotaY"].Header.VisiblePosition = 27;
            grid.DisplayLayout.Bands[0].Columns["QuotaZ"].Header.VisiblePosition = 28;
            grid.DisplayLayout.Bands[0].Columns["QuotaC"].Header.VisiblePosition = 29;
            grid.DisplayLayout.Bands[0].Columns["QuotaB"].Header.VisiblePosition = 30;
            grid.DisplayLayout.Bands[0].Columns["Tool2"].Header.VisiblePosition = 31;
            grid.DisplayLayout.Bands[0].Columns["Tool3"].Header.VisiblePosition = 32;
            grid.DisplayLayout.Bands[0].Columns["Tool4"].Header.VisiblePosition = 33;
            grid.DisplayLayout.Bands[0].Columns["Tool5"].Header.VisiblePosition = 34;
            grid.DisplayLayout.Bands[0].Columns["Tool6"].Header.VisiblePosition = 35;
            grid.DisplayLayout.Bands[0].Columns["QRe"].Header.VisiblePosition = 36;
            grid.DisplayLayout.Bands[0].Columns["QRu"].Header.VisiblePosition = 37;
            grid.DisplayLayout.Bands[0].Columns["VRe"].Header.VisiblePosition = 38;
            grid.DisplayLayout.Bands[0].Columns["VRot"].Header.VisiblePosition = 39;
            grid.DisplayLayout.Bands[0].Columns["Pistoni"].Header.VisiblePosition = 40;
            grid.DisplayLayout.Bands[0].Columns["Gen1"].Header.VisiblePosition = 41;
            grid.DisplayLayout.Bands[0].Columns["Gen2"].Header.VisiblePosition = 42;
            grid.DisplayLayout.Bands[0].Columns["FieldS"].Header.VisiblePosition = 43;
            grid.DisplayLayout.Bands[0].Columns["FlagOptiS"].Header.VisiblePosition = 44;
            grid.DisplayLayout.Bands[0].Columns["FieldS1"].Header.VisiblePosition = 45;
            grid.DisplayLayout.Bands[0].Columns["FlagOptiS1"].Header.VisiblePosition = 46;
            grid.DisplayLayout.Bands[0].Columns["FieldS2"].Header.VisiblePosition = 47;
            grid.DisplayLayout.Bands[0].Columns["FlagOptiS2"].Header.VisiblePosition = 48;
            grid.DisplayLayout.Bands[0].Columns["FieldS3"].Header.VisiblePosition = 49;
            grid.DisplayLayout.Bands[0].Columns["FlagOptiS3"].Header.VisiblePosition = COPIN_INSERT;
            grid.DisplayLayout.Bands[0].Columns["FieldS4"].Header.VisiblePosition = COPIN_BASETTA;
            grid.DisplayLayout.Bands[0].Columns["FlagOptiS4"].Header.VisiblePosition = COPIN_BUSSOLA;
            grid.DisplayLayout.Bands[0].Columns["M1"].Header.VisiblePosition = COPIN_CERNIERA;
            grid.DisplayLayout.Bands[0].Columns["M2"].Header.VisiblePosition = COPIN_REGGIRIPIANO;
            grid.DisplayLayout.Bands[0].Columns["M3"].Header.VisiblePosition = COPIN_SPINA;
            grid.DisplayLayout.Bands[0].Columns["Rotation"].Header.VisiblePosition = COPIN_COLLA;
            grid.DisplayLayout.Bands[0].Columns["Gen3"].Header.VisiblePosition = 57;
            grid.DisplayLayout.Bands[0].Columns["Gen4"].Header.VisiblePosition = COPIN_PERNO;
            grid.DisplayLayout.Bands[0].Columns["Gen5"].Header.VisiblePosition = NUMFIELDS_MXPEZZOIN;
            foreach (UltraGridColumn ugc in grid.DisplayLayout.Bands[0].Columns)
            {
                ugc.CellActivation = Activation.Disabled;
            }
            grid.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
            grid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            grid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;

            // Grid funge anche da cursore. Inizialmente imposto una riga selezionata
            grid.Rows[0].Cells[grid.DisplayLayout.Bands[0].Columns["Row"]].Activated = true;
            grid.Rows[0].Cells[grid.DisplayLayout.Bands[0].Columns["Row"]].Selected = true;

        }

        #endregion public methods
    }
}
