/*
 * Turns a machining program file into an in-memory list of work records (`RecMxPezzoIn`) plus a
 * table of side faces keyed by side number, writing the piece data it meets into the shared
 * `ProgramInfo`. `LoadPieceInfo` reads only the header: dimensions, unit, offsets, outfit, vices
 * flag and optimisation settings. It takes the `.CNC` route or, for any other extension, the TCN
 * route. `LoadMxPezzoIn` does the full load: it checks the outfit against the technology and runs
 * the CAD optimiser, which yields a raw matrix and the working faces. It rebuilds the side table,
 * turns matrix rows (or, in debug mode, trace-file lines) into records, and then may rotate the
 * piece by 90 degrees, swap in mirror tools and mirror coordinates on normalised sides 1, 4 and 6.
 * Rotation reads the side table already rotated, so sides must be turned before works. Failures
 * return false, with a message in `compileError` where one is written.
 */
namespace RalneVo.Elaborator.v2
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using RalneVo.CadGeos.v2;
    using RalneVo.ClassLibraries;
    using RalneVo.StandardOptim.v2;
    using RalneVo.Tecno.v2;
    using RalneVo.PrinefenMath;

    /// <summary>
    /// Holds a single program's load state: the shared `ProgramInfo`, the raw optimiser matrix and
    /// the decoded record list. Each `LoadMxPezzoIn` call rebuilds this state from the start.
    /// </summary>
    internal class Piece
    {
        // Methods
        public Piece(Technology tecno, ProgramInfo pgmInfo, short passwordLevel, RalneVo.ClassLibraries.PrinefenLanguage lang)
        {
            // The `ProgramInfo` instance is kept by reference and written by every loading stage.
            // After each call the caller therefore sees `L`, `H`, `S`, `unit`, `outfit` and
            // `compileError` as the last stage left them.
            this._tecno = tecno;
            this._pgmInfo = pgmInfo;
            this._lang = lang;
        }
        // Properties
        public Hashtable WorksName
        {
            get
            {
                // Stays null until a non-read-only `LoadMxPezzoIn` succeeds, because the table is
                // only copied from `RecMxPezzoIn.WorksName` at the end of that path.
                return this._worksName;
            }
        }

        /// <summary>
        /// Copied from the static `RecMxPezzoIn.MsgTable` at the end of a full load. It is null
        /// before that, and read-only loads do not refresh it.
        /// </summary>
        public Hashtable MsgTable
        {
            get
            {
                return this._msgTable;
            }
        }
        /// <summary>
        /// When true, `CreatePezzoIn` passes the trace option to the optimiser and `LoadMxPezzoIn`
        /// reads the records back from the report file instead of from the in-memory matrix.
        /// </summary>
        public bool DebugActive
        {
            get
            {
                return this._debug;
            }
            set
            {
                this._debug = value;
            }
        }

        /// <summary>
        /// Returns the field itself, so removals made here (for example by `RemoveDisabledWorks`)
        /// and changes made by the caller are seen on both sides.
        /// </summary>
        public List<RecMxPezzoIn> MxPezzoIn
        {
            get
            {
                return this._mxPezzoIn;
            }
        }

        /// <summary>
        /// Holds whatever `CadOptiClass.Optmize` wrote into it by ref. After a read-only load it
        /// still holds that matrix for the caller. After a full in-memory load it is null, because
        /// `LoadPezzoInFromMemory` drops it.
        /// </summary>
        internal object MxPezzoInObject
        {
            get
            {
                return this._mxDouble;
            }
            set
            {
                this._mxDouble = value;
            }
        }

        /// <summary>
        /// Reads only the program header into `_pgmInfo` and builds no work records. A `.CNC` file
        /// goes through `Utility.FileEvolutionInfo`; every other extension goes through
        /// `CadOptiClass.ReadDataField` and its parsers. Both routes end by reading the
        /// optimisation settings and, if the technology asks for it, the program variable string.
        /// </summary>
        public bool LoadPieceInfo()
        {
            int outfit;
            string reslinkpt = string.Empty;
            string cadop = string.Empty;
            string fields = string.Empty;
            string limitpt = string.Empty;
            string pathfile = string.Empty;
            string optimize = string.Empty;
            // `attr` starts as "ATTR" and is passed by ref to `ReadDataField`; whatever it holds
            // afterwards is what `GetSpecFields` parses.
            string attr = "ATTR";
            string ptrefpt = string.Empty;
            string mainop = string.Empty;
            string option = string.Empty;
            string vicesEnabled = string.Empty;
            // Any records from an earlier load are dropped, so a header reload never leaves a
            // stale list behind.
            this._mxPezzoIn.Clear();
            // TCN is the default type; only an extension that upper-cases to ".CNC" switches it,
            // so "part.cnc" and "PART.CNC" both take the CNC branch.
            this._pgmInfo.pgmType = ProgramType.programTCN;
            if (Path.GetExtension(this._pgmInfo.pgmName).ToUpper(CultureInfo.InvariantCulture) == ".CNC")
            {
                this._pgmInfo.pgmType = ProgramType.programCNC;
                VariableList variables = new VariableList();
                int[] npps;
                string compiledBy;
                // The header values go straight into `_pgmInfo` through the out parameters. If the
                // call returns false, the method returns false without writing `compileError`
                // itself.
                if (Utility.FileEvolutionInfo(this._pgmInfo.pgmName, out this._pgmInfo.comment, out this._pgmInfo.L, out this._pgmInfo.H, out this._pgmInfo.S, out this._pgmInfo.pgmOffsetPiece.X, out this._pgmInfo.pgmOffsetPiece.Y, out this._pgmInfo.pgmOffsetPiece.Z, out outfit, out this._pgmInfo.unit, variables, out npps, out compiledBy))
                {
                    this._pgmInfo.outfit = (short)outfit;
                    this._pgmInfo.modifyNum = 0;
                    // The second entry of `npps` becomes the modify number only when the array has
                    // at least two entries; otherwise `modifyNum` stays 0.
                    if (npps.Length >= 2)
                    {
                        this._pgmInfo.modifyNum = npps[1];
                    }
                    // A configured vices mode always wins. Only when it is undefined does the file
                    // decide: the entry at index 0x13 (the twentieth) enables vices when nonzero,
                    // and arrays shorter than 20 leave vices disabled.
                    if (this._pgmInfo.gplEnabledVices == VicesMode.Vice_NoDefined)
                    {
                        this._pgmInfo.enabledVices = false;
                        if (npps.Length >= 20)
                        {
                            this._pgmInfo.enabledVices = npps[0x13] != 0;
                        }
                    }
                    else
                    {
                        this._pgmInfo.enabledVices = this._pgmInfo.gplEnabledVices == VicesMode.Vice_Enabled;
                    }
                    // The CNC branch passes the compiler string in both argument positions. A
                    // false result aborts the load before the variable string is read.
                    if (!this._pgmInfo.ReadOptSettings(this._pgmInfo.pgmName, compiledBy, compiledBy))
                    {
                        return false;
                    }
                    // `pgmVariables` is filled only when the technology saves compile data.
                    // `CreatePezzoIn` later reads this string, so it must already hold a value
                    // when that method runs.
                    if (this._tecno.SaveCompile)
                    {
                        this._pgmInfo.pgmVariables = HeaderCompile.GetProgramVarsString(this._pgmInfo.pgmName);
                    }
                    return true;
                }
                return false;
            }
            // TCN route: every field string below is filled by `ReadDataField` through ref
            // parameters.
            attr = "ATTR";
            // The editor type picks the key list handed in through `optimize`. The `PrinefenCad`
            // list has a base group plus five groups suffixed _1 to _5; the other list has six
            // groups numbered 1 to 6.
            if (CadOptiClass.EdiType == EditorType.PrinefenCad)
            {
                optimize = "OPTIMIZE SEQSIDE11 SEQSIDE12 SEQSIDE13 SEQSIDE14 SEQSIDE15 SEQSIDE16 SEQCODE11 SEQCODE12 SEQCODE13 SEQCODE14 MINCHTOOL ORDX11 SEQSIDE11_1 SEQSIDE12_1 SEQSIDE13_1 SEQSIDE14_1 SEQSIDE15_1 SEQSIDE16_1 SEQCODE11_1 SEQCODE12_1 SEQCODE13_1 SEQCODE14_1 MINCHTOOL_1 ORDX11_1 SEQSIDE11_2 SEQSIDE12_2 SEQSIDE13_2 SEQSIDE14_2 SEQSIDE15_2 SEQSIDE16_2 SEQCODE11_2 SEQCODE12_2 SEQCODE13_2 SEQCODE14_2 MINCHTOOL_2 ORDX11_2 SEQSIDE11_3 SEQSIDE12_3 SEQSIDE13_3 SEQSIDE14_3 SEQSIDE15_3 SEQSIDE16_3 SEQCODE11_3 SEQCODE12_3 SEQCODE13_3 SEQCODE14_3 MINCHTOOL_3 ORDX11_3 SEQSIDE11_4 SEQSIDE12_4 SEQSIDE13_4 SEQSIDE14_4 SEQSIDE15_4 SEQSIDE16_4 SEQCODE11_4 SEQCODE12_4 SEQCODE13_4 SEQCODE14_4 MINCHTOOL_4 ORDX11_4 SEQSIDE11_5 SEQSIDE12_5 SEQSIDE13_5 SEQSIDE14_5 SEQSIDE15_5 SEQSIDE16_5 SEQCODE11_5 SEQCODE12_5 SEQCODE13_5 SEQCODE14_5 MINCHTOOL_5 ORDX11_5 ";
            }
            else
            {
                optimize = "OPTIMIZE SEQSIDE1 SEQCODE1 MINCHTOOL1 ORDX1 SEQSIDE2 SEQCODE2 MINCHTOOL2 ORDX2 SEQSIDE3 SEQCODE3 MINCHTOOL3 ORDX3 SEQSIDE4 SEQCODE4 MINCHTOOL4 ORDX4 SEQSIDE5 SEQCODE5 MINCHTOOL5 ORDX5 SEQSIDE6 SEQCODE6 MINCHTOOL6 ORDX6 ";
            }
            // A nonzero return means failure. `compileError` is passed by ref so the reader can
            // leave its own message there.
            if (CadOptiClass.ReadDataField(this._pgmInfo.pgmName, ref reslinkpt, ref cadop, ref fields, ref limitpt, ref pathfile, ref ptrefpt, ref mainop, ref attr, ref optimize, ref option, ref vicesEnabled, ref this._pgmInfo.compileError) != 0)
            {
                return false;
            }
            short aUnit = 0;
            // The dimensions are kept in the file's own unit here. Conversion to millimetres only
            // happens in `CreatePezzoIn`, after the optimiser has run with the raw values.
            if (CadOptiClass.GetDims(limitpt, out aUnit, out this._pgmInfo.L, out this._pgmInfo.H, out this._pgmInfo.S) != 0)
            {
                this._pgmInfo.compileError = "Dimensions Data in Program File Corrupted!";
                return false;
            }
            // A unit code of 0 means millimetres; any other value means inches.
            this._pgmInfo.unit = (aUnit == 0) ? measureUnit.millimeter : measureUnit.inchs;
            // The offset is parsed from the `pathfile` string straight into `pgmOffsetPiece`;
            // corrupt text stops the load with a fixed English message.
            if (CadOptiClass.GetOffset(pathfile, out this._pgmInfo.pgmOffsetPiece.X, out this._pgmInfo.pgmOffsetPiece.Y, out this._pgmInfo.pgmOffsetPiece.Z) != 0)
            {
                this._pgmInfo.compileError = "Offset Data in Program File Corrupted!";
                return false;
            }
            List<FieldSpec> specFields;
            if (CadOptiClass.GetSpecFields(attr, out specFields) != 0)
            {
                this._pgmInfo.compileError = "Special Data in Program File Corrupted!";
                return false;
            }
            this._pgmInfo.outfit = 0;
            // The outfit comes from spec fields whose name contains "ATTR". If several match, the
            // last one wins. A value that does not parse as an `Int16` makes `Convert.ToInt16`
            // throw, and nothing here catches it.
            if (specFields.Count > 0)
            {
                foreach (FieldSpec fspec in specFields)
                {
                    if (fspec.name.Contains("ATTR"))
                    {
                        this._pgmInfo.outfit = Convert.ToInt16(fspec.value.ToString());
                    }
                }
            }
            this._pgmInfo.modifyNum = 0;
            // The cast unboxes, so the second spec value must be a boxed `int`. With fewer than
            // two spec fields, `modifyNum` stays 0.
            if (specFields.Count >= 2)
            {
                this._pgmInfo.modifyNum = (int)specFields[1].value;
            }
            // Same vices rule as the CNC branch, but it reads the twentieth spec field instead of
            // `npps`.
            if (this._pgmInfo.gplEnabledVices == VicesMode.Vice_NoDefined)
            {
                this._pgmInfo.enabledVices = false;
                if (specFields.Count >= 20)
                {
                    this._pgmInfo.enabledVices = ((int)specFields[0x13].value) != 0;
                }
            }
            else
            {
                this._pgmInfo.enabledVices = this._pgmInfo.gplEnabledVices == VicesMode.Vice_Enabled;
            }
            // The TCN route passes the `optimize` key list, as returned by `ReadDataField`, to the
            // settings reader.
            if (!this._pgmInfo.ReadOptSettings(this._pgmInfo.pgmName, optimize))
            {
                return false;
            }
            if (this._tecno.SaveCompile)
            {
                this._pgmInfo.pgmVariables = HeaderCompile.GetProgramVarsString(this._pgmInfo.pgmName);
            }
            return true;
        }

        /// <summary>
        /// Empties the decoded record list only. The raw matrix in `MxPezzoInObject` and the side
        /// tables are left as they are.
        /// </summary>
        public void ClearMxPezzoIn()
        {
            this._mxPezzoIn.Clear();
        }

        /// <summary>
        /// Full load without work descriptions and without collecting the original side faces.
        /// </summary>
        public bool LoadMxPezzoIn(string fileName, Hashtable sideInfoList, bool computeRF, bool readOnlyMxObject)
        {
            return this.LoadMxPezzoIn(fileName, sideInfoList, computeRF, readOnlyMxObject, false, null);
        }

        /// <summary>
        /// Same as above, but it collects the original faces of sides 1, 4 and 6 into `sideCustom`
        /// when they get normalised.
        /// </summary>
        public bool LoadMxPezzoIn(string fileName, Hashtable sideInfoList, bool computeRF, bool readOnlyMxObject, Hashtable sideCustom)
        {
            return this.LoadMxPezzoIn(fileName, sideInfoList, computeRF, readOnlyMxObject, false, sideCustom);
        }

        /// <summary>
        /// The order of steps is fixed. It validates the outfit, runs the optimiser (which also
        /// rebuilds `sideInfoList`), decodes the records, optionally rotates, swaps mirror tools,
        /// and finally mirrors coordinates on sides marked `Quadrante` 1. With `readOnlyMxObject`
        /// true, it stops once the matrix and side table exist.
        /// </summary>
        public bool LoadMxPezzoIn(string fileName, Hashtable sideInfoList, bool computeRF, bool readOnlyMxObject, bool worksName, Hashtable sideCustom)
        {
            this._mxPezzoIn.Clear();
            // The previous list was just cleared, and the optimiser is about to allocate a new
            // matrix, so a collection is requested here.
            GC.Collect();
            this._pgmInfo.pgmType = ProgramType.programTCN;
            // The type comes from the `fileName` argument, while `CheckTecno` and `CreatePezzoIn`
            // read `_pgmInfo.pgmName`; callers keep the two names pointing to the same program.
            if (Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".CNC")
            {
                this._pgmInfo.pgmType = ProgramType.programCNC;
            }
            DateTime now = DateTime.Now;
            // Resets the static state shared by all `RecMxPezzoIn` rows, including the message and
            // work-name tables copied out at the end of this method.
            RecMxPezzoIn.ResetMatrixInfo();
            if (!this.CheckTecno())
            {
                return false;
            }
            // On success, `_mxDouble` holds the optimiser matrix and `sideInfoList` holds one
            // `RecMxDefSide` per working face. Both are needed by the decoding and rotation steps
            // below.
            if (this.CreatePezzoIn(sideInfoList, computeRF, worksName, sideCustom))
            {
                // A read-only call leaves `_mxPezzoIn` empty and skips the quadrant mirroring too.
                // Only the raw matrix and the side table are produced.
                if (!readOnlyMxObject)
                {
                    bool returnValue;
                    // The result of the settings read is not checked, so a failure here does not
                    // stop the load.
                    this.ReadOptimizeSettings(fileName);
                    FiveAxis.ClearFiveAxisData();
                    if (this._debug)
                    {
                        // This is the same report path that `CreatePezzoIn` passed to the
                        // optimiser with trace storing on, so the file just written is read back.
                        string exportFileName = Optimize.SimulatedSystem ? (PrinefenIni.GetDirReport() + @"\" + DEF_MXPEZZOIN_SIM) : (PrinefenIni.GetDirReport() + @"\" + DEF_MXPEZZOIN);
                        returnValue = this.LoadPezzoInFromDisk(exportFileName);
                    }
                    else
                    {
                        returnValue = this.LoadPezzoInFromMemory();
                    }
                    if (!returnValue)
                    {
                        return false;
                    }
                    // The whole record list is checked before anything changes, so a rejected
                    // rotation leaves both the sides and the works unrotated.
                    if (this._pgmInfo.rotationPiece != PieceRotation.RotationNone)
                    {
                        if (!this.CheckConditionForRotatePiece(sideInfoList))
                        {
                            return false;
                        }
                        this.RotatePiece(sideInfoList);
                    }
                    // Mirror-tool swapping runs after rotation, so it sees the final sides and
                    // codes.
                    this.ManageMirrorTool();
                    this._msgTable = RecMxPezzoIn.MsgTable;
                    this._worksName = RecMxPezzoIn.WorksName;
                }
            }
            else
            {
                return false;
            }
            // Sides 1, 4 and 6 get `Quadrante` 1 in `CreatePezzoIn` when the face's `P0.Y` equals
            // `H`. Their frame was reset to the origin there, so the coordinates of works on them
            // are mirrored here. This uses `H` after any rotation has swapped `L` and `H`.
            if (!readOnlyMxObject)
            {
                if (((sideInfoList.Count > 0) && sideInfoList.ContainsKey((short)1)) && ((((RecMxDefSide)sideInfoList[(short)1]).Quadrante == 1) && ((this._mxPezzoIn != null) && (this._mxPezzoIn.Count > 0))))
                {
                    RecMxPezzoIn prevxlc = null;
                    foreach (RecMxPezzoIn xlc in this._mxPezzoIn)
                    {
                        // `prevxlc` tracks the record just before this one in list order, whatever
                        // its side. That lets a linear record be mirrored only when it directly
                        // follows a saw setup.
                        if ((xlc.Side == 1) && ((xlc.CodOp >= 50) && (xlc.CodOp <= 0x55)))
                        {
                            // With `H` = 600, a Y coordinate of 100 becomes 500.
                            xlc.QuotaY = this._pgmInfo.H - xlc.QuotaY;
                        }
                        else if ((xlc.Side == 1) && (xlc.CodOp == RecMxPezzoIn.COPIN_SETSAW))
                        {
                            xlc.QuotaY = this._pgmInfo.H - xlc.QuotaY;
                        }
                        else if (((xlc.Side == 1) && (xlc.CodOp == RecMxPezzoIn.COPIN_LINEAR)) && ((prevxlc != null) && (prevxlc.CodOp == RecMxPezzoIn.COPIN_SETSAW)))
                        {
                            xlc.QuotaY = this._pgmInfo.H - xlc.QuotaY;
                        }
                        prevxlc = xlc;
                    }
                }
                // On side 4 the X coordinate is the one measured along `H`, so X is mirrored
                // against `H`. For example, 150 becomes 450 when `H` is 600.
                if (((sideInfoList.Count > 0) && sideInfoList.ContainsKey((short)4)) && ((((RecMxDefSide)sideInfoList[(short)4]).Quadrante == 1) && ((this._mxPezzoIn != null) && (this._mxPezzoIn.Count > 0))))
                {
                    foreach (RecMxPezzoIn xor in this._mxPezzoIn)
                    {
                        if ((xor.Side == 4) && ((xor.CodOp >= 50) && (xor.CodOp <= 0x55)))
                        {
                            xor.QuotaX = this._pgmInfo.H - xor.QuotaX;
                        }
                    }
                }
                // Side 6 follows the same rule as side 4: X is mirrored against `H` for codes 50
                // to 0x55.
                if (((sideInfoList.Count > 0) && sideInfoList.ContainsKey((short)6)) && ((((RecMxDefSide)sideInfoList[(short)6]).Quadrante == 1) && ((this._mxPezzoIn != null) && (this._mxPezzoIn.Count > 0))))
                {
                    foreach (RecMxPezzoIn xor in this._mxPezzoIn)
                    {
                        if ((xor.Side == 6) && ((xor.CodOp >= 50) && (xor.CodOp <= 0x55)))
                        {
                            xor.QuotaX = this._pgmInfo.H - xor.QuotaX;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every record whose `FieldS` value appears in `disabledWorks`. When the removed
        /// record is one of the mill setup codes, the run of codes 2412, 2301, 2450 and 2413 that
        /// directly follows it goes too, whatever `FieldS` those records have.
        /// </summary>
        internal void RemoveDisabledWorks(List<int> disabledWorks)
        {
            if (this._mxPezzoIn != null)
            {
                for (int x = 0; x < this._mxPezzoIn.Count; x++)
                {
                    if (disabledWorks.Contains((int)this._mxPezzoIn[x].FieldS))
                    {
                        // The type of the record is read before `RemoveAt`, because afterwards
                        // index `x` holds the next record.
                        bool isToRemove = ((this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILLGENERATRICE) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILL) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_POLARSETMILL) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_POLARSETMILLORIENTED) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED4AX) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTEDSAW) ||
                                           (this._mxPezzoIn[x].CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTEDSAW_CAD));
                        this._mxPezzoIn.RemoveAt(x);
                        if (isToRemove)
                        {
                            // Removal keeps going at the same index while the record that slid
                            // into slot `x` is a follow-up code. It stops at the first other code
                            // or at the end of the list.
                            while (x < this._mxPezzoIn.Count &&
                                   (this._mxPezzoIn[x].CodOp == 2412 ||
                                   this._mxPezzoIn[x].CodOp == 2301 ||
                                   this._mxPezzoIn[x].CodOp == 2450 ||
                                   this._mxPezzoIn[x].CodOp == 2413))
                            {
                                this._mxPezzoIn.RemoveAt(x);
                            }
                        }
                        // Steps back so that the `x++` of the loop revisits slot `x`, which now
                        // holds an unchecked record. Example: for [setmill with `FieldS` 3, 2412,
                        // 2301, drill] and disabled {3}, the first three records go and `x`
                        // returns to 0, so the drill is checked next.
                        x--;
                    }
                }
            }
        }


        /// <summary>
        /// Scans all records and refuses rotation at the first one it cannot support. It writes a
        /// localised message into `compileError` and returns false. Records of other codes pass
        /// without checks.
        /// </summary>
        private bool CheckConditionForRotatePiece(Hashtable sideInfoList)
        {
            string errorString = "";
            int sawId = 0, mil = 0, centr = 0, lam = 0;
            foreach (RecMxPezzoIn rec in this._mxPezzoIn)
            {
                // Five-axis and four-axis oriented or generatrix records block rotation outright.
                if ((rec.CodOp == RecMxPezzoIn.COPIN_SPLINE5AXIS) || (rec.CodOp == RecMxPezzoIn.COPIN_CURVE5AXIS) || (rec.CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED4AX) || (rec.CodOp == RecMxPezzoIn.COPIN_SETMILLGENERATRICE))
                {
                    this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_NOPIECEROT_IN5AXIS);
                    return false;
                }
                if (rec.CodOp == RecMxPezzoIn.COPIN_SETSAW)
                {
                    // `CheckTools` validates the saw record and returns the saw tool id through
                    // `sawId`. Its message uses $1 and $2, which are replaced by the side and the
                    // `NProg` value.
                    if (!Milling.CheckTools(rec, ref errorString, ref sawId, ref mil, ref centr, ref lam))
                    {
                        this._pgmInfo.compileError = errorString.Replace("$1", rec.Side.ToString()).Replace("$2", rec.NProg.ToString());
                        return false;
                    }
                    // The tool is looked up by machine, group and the `sawId` just returned. A
                    // missing entry, or one without a tool, refuses rotation.
                    ToolInfo toolinfo = this._tecno.tecnoManager.GetToolInfo(rec.Machine, rec.Group, sawId);
                    if ((toolinfo == null) || (toolinfo.tool == null))
                    {
                        this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_TOOL_NOTFOUND);
                        return false;
                    }
                    // Tools of type 3 with subtype 80 or 0x51 refuse rotation; other saw tools
                    // pass.
                    if ((toolinfo.type == 3) &&
                         ((toolinfo.subType == 80) || (toolinfo.subType == 0x51)))
                    {
                        this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_NOPIECEROT_ONFIXEDBLADE);
                        return false;
                    }
                    continue;
                }
                if ((rec.CodOp == RecMxPezzoIn.COPIN_DRILL) || (rec.CodOp == RecMxPezzoIn.COPIN_DRILL_WITHDUMP))
                {
                    // Sides above 6 are mapped to the standard side they are parallel to through
                    // `sideInfoList`. The table is keyed by boxed `short`, which matches
                    // `rec.Side`.
                    short realSide = rec.Side;
                    if (rec.Side > 6)
                    {
                        RecMxDefSide recDefSide = (RecMxDefSide)sideInfoList[rec.Side];
                        realSide = recDefSide.NumSimilSide;
                    }
                    // Drills on side 1, or on a face parallel to it, never block rotation.
                    if (realSide == 1)
                    {
                        continue;
                    }
                    // On standard sides 2 to 6, only drills with a positive tool number block
                    // rotation; a tool of 0 or less passes.
                    if ((rec.Side <= 6) && (rec.Tool > 0))
                    {
                        this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_NOPIECEROT_ORIZDRILL);
                        return false;
                    }
                    // Any drill on an added face that is not parallel to side 1 blocks rotation.
                    if (rec.Side > 6)
                    {
                        this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_NOPIECEROT_ORIZDRILL_ONFITSIDE);
                        return false;
                    }
                    continue;
                }
                // Both measure codes block rotation.
                if ((rec.CodOp == RecMxPezzoIn.COPIN_MISUREL) || (rec.CodOp == RecMxPezzoIn.COPIN_MISUREH))
                {
                    this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_NOPIECEROT_MISUREL_MISUREH);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rotates the whole piece by 90 degrees in place. It swaps `L` and `H`, then rewrites
        /// every side face in `sideInfoList`, and only then transforms each record. The record
        /// routines look up their face after the side change, so the faces must already be rotated
        /// when they run.
        /// </summary>
        private void RotatePiece(Hashtable sideInfoList)
        {
            // From here on, `L` and `H` are the rotated sizes. For example, a 1000 × 600 piece
            // becomes `L` = 600, `H` = 1000, and every formula below uses these new values.
            double pom = this._pgmInfo.L;
            this._pgmInfo.L = this._pgmInfo.H;
            this._pgmInfo.H = pom;
            RecMxDefSide defside = new RecMxDefSide();
            foreach (RecMxDefSide recSide in sideInfoList.Values)
            {
                // Rotazioni delle fiancate classiche ed aggiuntive
                if ((recSide.NumSide > 0) && (recSide.NumSide <= 6))
                {
                    // Standard sides 1 to 6 keep their number, and their corner coordinates are
                    // reset to the new sizes. The `continue` keeps them out of the parallel and
                    // free-face branches.
                    switch (recSide.NumSide)
                    {
                        case 1:// rotazione lato 1 (ovvero H senso orario) senza scambio fiancate adiacenti
                            recSide.P1.X = this._pgmInfo.L;
                            recSide.P2.Y = this._pgmInfo.H;
                            break;

                        case 2:// rotazione lato 2 (ovvero H senso antiorario) senza scambio fiancate adiacenti
                            recSide.P1.X = this._pgmInfo.L;
                            recSide.P2.Y = this._pgmInfo.H;
                            break;

                        case 3:
                            recSide.P1.X = this._pgmInfo.L;
                            break;

                        // Side 4 lies at X = `L`, so all of its X values move to the new `L` and
                        // its far corner takes the new `H`.
                        case 4:
                            recSide.P0.X = this._pgmInfo.L;
                            recSide.P1.X = this._pgmInfo.L;
                            recSide.P1.Y = this._pgmInfo.H;
                            recSide.P2.X = this._pgmInfo.L;
                            break;

                        // Side 5 lies at Y = `H`, so its Y values move to the new `H`.
                        case 5:
                            recSide.P0.Y = this._pgmInfo.H;
                            recSide.P1.X = this._pgmInfo.L;
                            recSide.P1.Y = this._pgmInfo.H;
                            recSide.P2.Y = this._pgmInfo.H;
                            break;

                        case 6:
                            recSide.P1.Y = this._pgmInfo.H;
                            break;
                    }
                    // The `Face` is rebuilt from the updated points, keeping the old `Sx` flag,
                    // because it is not updated by the point assignments above.
                    recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, recSide.Face.Sx);
                    continue;
                }
                // Rotazioni delle facce parallele classiche ed aggiuntive
                if ((recSide.NumSimilSide <= 6) && (recSide.NumSimilSide > 0))
                {
                    // The formulas below read the old vertices through `defside` while overwriting
                    // `recSide` in place.
                    defside.P0 = recSide.P0;
                    defside.P1 = recSide.P1;
                    defside.P2 = recSide.P2;
                    switch (recSide.NumSimilSide)
                    {
                        case 1:		// rotazione bordo 1
                            // The clockwise branch builds each vertex in the pattern x' = `L` − y,
                            // y' = x, using the new `L`. For example, with `L` = 600 an old
                            // coordinate pair (200, 100) maps to (500, 200).
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                recSide.P0.X = this._pgmInfo.L - defside.P2.Y;
                                recSide.P0.Y = defside.P2.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P1.Y = defside.P0.X;
                                recSide.P2.X = this._pgmInfo.L - defside.P2.Y;
                                recSide.P2.Y = defside.P1.X;
                            }
                            else // senso antiorario
                            {
                                // The counter-clockwise branch uses x' = y, y' = `H` − x. With `H`
                                // = 1000, an old pair (200, 100) maps to (100, 800).
                                recSide.P0.X = defside.P1.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P1.X = defside.P2.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = defside.P0.Y;
                                recSide.P2.Y = this._pgmInfo.H - defside.P0.X;
                            }
                            break;

                        case 2: // rotazione bordo 2
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                recSide.P0.X = this._pgmInfo.L - defside.P2.Y;
                                recSide.P0.Y = defside.P2.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P1.Y = defside.P0.X;
                                recSide.P2.X = this._pgmInfo.L - defside.P2.Y;
                                recSide.P2.Y = defside.P1.X;
                            }
                            else // senso antiorario
                            {
                                recSide.P0.X = defside.P1.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P1.X = defside.P2.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = defside.P0.Y;
                                recSide.P2.Y = this._pgmInfo.H - defside.P0.X;
                            }
                            break;

                        case 3: // rotazione bordo 3
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                // A face parallel to side 3 becomes parallel to side 4 after a
                                // clockwise turn. `P2` is then set equal to the new `P0`.
                                recSide.NumSimilSide = 4;
                                recSide.P0.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P0.Y = defside.P0.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P1.Y;
                                recSide.P1.Y = defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            else // senso antiorario
                            {
                                // Counter-clockwise, a face parallel to side 3 gets `NumSimilSide`
                                // 0, so later lookups no longer treat it as parallel to any
                                // standard side.
                                recSide.NumSimilSide = 0;
                                recSide.P0.X = defside.P0.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P0.X;
                                recSide.P1.X = defside.P1.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            break;

                        case 4: // rotazione bordo 4
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                // Clockwise, a face parallel to side 4 gets `NumSimilSide` 0.
                                recSide.NumSimilSide = 0;
                                recSide.P0.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P0.Y = defside.P0.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P1.Y;
                                recSide.P1.Y = defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            else // senso antiorario
                            {
                                // Counter-clockwise, a face parallel to side 4 becomes parallel to
                                // side 3.
                                recSide.NumSimilSide = 3;
                                recSide.P0.X = defside.P0.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P0.X;
                                recSide.P1.X = defside.P1.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            break;

                        case 5:	// rotazione bordo 5
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                // Clockwise, a face parallel to side 5 becomes parallel to side 6.
                                recSide.NumSimilSide = 6;
                                recSide.P0.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P0.Y = defside.P0.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P1.Y;
                                recSide.P1.Y = defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            else // senso antiorario
                            {
                                recSide.NumSimilSide = 0;
                                recSide.P0.X = defside.P0.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P0.X;
                                recSide.P1.X = defside.P1.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            break;

                        case 6: // rotazione bordo 6
                            if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)	// senso orario
                            {
                                // Clockwise, a face parallel to side 6 gets `NumSimilSide` 0;
                                // counter-clockwise it becomes parallel to side 5.
                                recSide.NumSimilSide = 0;
                                recSide.P0.X = this._pgmInfo.L - defside.P0.Y;
                                recSide.P0.Y = defside.P0.X;
                                recSide.P1.X = this._pgmInfo.L - defside.P1.Y;
                                recSide.P1.Y = defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            else // senso antiorario
                            {
                                recSide.NumSimilSide = 5;
                                recSide.P0.X = defside.P0.Y;
                                recSide.P0.Y = this._pgmInfo.H - defside.P0.X;
                                recSide.P1.X = defside.P1.Y;
                                recSide.P1.Y = this._pgmInfo.H - defside.P1.X;
                                recSide.P2.X = recSide.P0.X;
                                recSide.P2.Y = recSide.P0.Y;
                            }
                            break;
                    }

                    recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, recSide.Face.Sx);
                    continue;
                }
                // rotazione definitiva delle fiancate non rientrati nelle classiche
                CAD_FACE3D origFace, rotatedFace;
                CadPnt.LicenseKey = RegistrationKey.cad_licencekey;
                origFace = new CAD_FACE3D();
                rotatedFace = new CAD_FACE3D();
                // Any other face is rotated with the CAD library. It is built from its three
                // points and its orientation flag.
                CAD_PNT3D p0 = new CAD_PNT3D(recSide.P0.X, recSide.P0.Y, recSide.P0.Z);
                CAD_PNT3D p1 = new CAD_PNT3D(recSide.P1.X, recSide.P1.Y, recSide.P1.Z);
                CAD_PNT3D p2 = new CAD_PNT3D(recSide.P2.X, recSide.P2.Y, recSide.P2.Z);
                CadFace.FaceSet(recSide.Orientation, p0, p1, p2, ref origFace);
                if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)
                {
                    // rotazione di 90 gradi in senso orario
                    CadFace.FaceRotate(CAD_ANGLE.CAD_ROT_ZYX, CAD_ABS_SDR, 90.0, CAD_ROT_AXE, origFace, ref rotatedFace);
                    // `dx` and `dy` carry `origFace.p1` to (`L` − p1.y, p1.x), the clockwise
                    // mapping used above. The same offsets are added to all three rotated
                    // vertices, which are then stored as `P0`, `P1` and `P2`.
                    double dx = -origFace.p1.x + this._pgmInfo.L - origFace.p1.y;
                    double dy = -origFace.p1.y + origFace.p1.x;
                    recSide.P0.X = rotatedFace.p1.x + dx;
                    recSide.P0.Y = rotatedFace.p1.y + dy;
                    recSide.P1.X = rotatedFace.p2.x + dx;
                    recSide.P1.Y = rotatedFace.p2.y + dy;
                    recSide.P2.X = rotatedFace.p3.x + dx;
                    recSide.P2.Y = rotatedFace.p3.y + dy;
                }
                else
                {
                    // rotazione di 90 gradi in senso antiorario
                    CadFace.FaceRotate(CAD_ANGLE.CAD_ROT_ZYX, CAD_ABS_SDR, -90.0, CAD_ROT_AXE, origFace, ref rotatedFace);
                    // Counter-clockwise, the offsets carry `origFace.p1` to (p1.y, `H` − p1.x),
                    // matching the counter-clockwise mapping of the parallel faces.
                    double dx = -origFace.p1.x + origFace.p1.y;
                    double dy = -origFace.p1.y + this._pgmInfo.H - origFace.p1.x;
                    recSide.P0.X = rotatedFace.p1.x + dx;
                    recSide.P0.Y = rotatedFace.p1.y + dy;
                    recSide.P1.X = rotatedFace.p2.x + dx;
                    recSide.P1.Y = rotatedFace.p2.y + dy;
                    recSide.P2.X = rotatedFace.p3.x + dx;
                    recSide.P2.Y = rotatedFace.p3.y + dy;
                }
                // Z values are not touched by any branch, so only the X and Y coordinates of a
                // face change.
                recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, recSide.Face.Sx);
            }
            // Rotazioni delle lavorazioni
            foreach (RecMxPezzoIn rec in this._mxPezzoIn)
            {
                // Each operation code picks the set of fields that is rotated. Codes not listed
                // here are left as they are.
                switch (rec.CodOp)
                {
                    case 50:
                    case 81:
                    case 85:
                    case 102:
                    case 106:
                    case 110:
                        this.RotatePunctual(rec, sideInfoList);
                        break;

                    case 89:
                    case 91:
                    case 96:
                    case 201:
                        this.RotateSetMill(rec, sideInfoList);
                        break;

                    case 95:
                        this.RotateSetSaw(rec, sideInfoList);
                        break;

                    case 2413:
                        this.RotateArc(rec, sideInfoList);
                        break;

                    case 2501:
                        // This record simply takes the swapped piece sizes.
                        rec.FieldL = this._pgmInfo.L;
                        rec.FieldK = this._pgmInfo.H;
                        break;

                    case 2502:
                        this.RotateDefSide(rec, sideInfoList);
                        break;

                    case 2412:
                        this.RotatePunctual(rec, sideInfoList);
                        break;

                    case 2301:
                        this.RotateLinearSaw(rec, sideInfoList);
                        break;
                }
            }
        }

        private void RotateDefSide(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            // Besides the side change, it rotates two value pairs as if they were X/Y coordinates:
            // (`ToolUsura`, `CentreY`) and (`CentreX`, `CentreZ`).
            this.RotateSide(rec);
            this.RotatePoint(ref rec.ToolUsura, ref rec.CentreY, rec, sideInfoList);
            this.RotatePoint(ref rec.CentreX, ref rec.CentreZ, rec, sideInfoList);
        }

        private void RotateSide(RecMxPezzoIn rec)
        {
            // Clockwise, sides 3 to 6 move up by one and 6 wraps to 3. Counter-clockwise, they
            // move down by one and 3 wraps to 6. Sides 1, 2 and those above 6 keep their number.
            if ((this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos) && ((rec.Side > 2) && (rec.Side <= 6)))
            {		// devo aumentare di 1 il lato ( mantengo la stessa faccia )
                rec.Side = (short)(rec.Side + 1);
                if (rec.Side == 7)
                {
                    rec.Side = 3;
                }
            }
            else if ((this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg) && ((rec.Side > 2) && (rec.Side <= 6)))
            {	// devo diminuire di 1 il lato ( mantengo la stessa faccia )
                rec.Side = (short)(rec.Side - 1);
                if (rec.Side == 2)
                {
                    rec.Side = 6;
                }
            }
        }

        /// <summary>
        /// Rotates one coordinate pair in the frame of the record's side face, which `RotatePiece`
        /// has already rotated. `dist1` and `dist2` are the lengths of that face's edges from `P0`
        /// to `P1` and from `P0` to `P2`.
        /// </summary>
        private void RotatePoint(ref double quotaX, ref double quotaY, RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            double xx = quotaX;
            double yy = quotaY;
            // The face is looked up after `RotateSide`, so the new side number is used. The key
            // must be a `short` for the `Hashtable` lookup to match.
            RecMxDefSide recside = (RecMxDefSide)sideInfoList[rec.Side];
            int simside = recside.NumSimilSide;
            double dist1 = recside.P0.DistanceFromPoint(recside.P1);
            double dist2 = recside.P0.DistanceFromPoint(recside.P2);
            // On faces parallel to sides 1 or 2: clockwise maps (x, y) to (`dist1` − y, x),
            // counter-clockwise maps it to (y, `dist2` − x). For example, with `dist1` = 600,
            // (200, 100) becomes (500, 200).
            if ((simside == 1) || (simside == 2))
            {
                if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)
                {
                    quotaX = dist1 - yy;
                    quotaY = xx;
                }
                else
                {
                    quotaX = yy;
                    quotaY = dist2 - xx;
                }
            }
            else if ((((simside == 6) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                ((simside == 5) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos))) ||
                ((((simside == 4) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                ((simside == 3) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)))))
            {
                // For these side and direction pairs only X flips across the face width: with
                // `dist1` = 1000, X = 300 becomes 700. Every other pair keeps both values.
                quotaX = dist1 - xx;
            }
        }

        private void RotatePunctual(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            // Rotates the side number and then the main position (`QuotaX`, `QuotaY`).
            this.RotateSide(rec);
            this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
        }

        /// <summary>
        /// Rotates the position, then (`CentreX`, `CentreZ`) and (`CentreY`, `QX1`), each as a
        /// coordinate pair in the new face frame.
        /// </summary>
        private void RotateSetMill(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            this.RotateSide(rec);
            this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
            this.RotatePoint(ref rec.CentreX, ref rec.CentreZ, rec, sideInfoList);
            this.RotatePoint(ref rec.CentreY, ref rec.QX1, rec, sideInfoList);
            // Only oriented mills and oriented saws turn their C angle. It goes down by 90
            // counter-clockwise and up by 90 otherwise, so 30 becomes 120 after a clockwise turn.
            if ((rec.CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED) || (rec.CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTEDSAW))
            {
                rec.QuotaC = (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg) ? (rec.QuotaC - 90.0) : (rec.QuotaC + 90.0);
            }
        }

        private void RotateSetSaw(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            this.RotateSide(rec);
            this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
            // Saw setups always turn their C angle, by the same ±90 rule.
            rec.QuotaC = (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg) ? (rec.QuotaC - 90.0) : (rec.QuotaC + 90.0);
        }

        private void RotateArc(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            this.RotateSide(rec);
            // The `Machine` value picks the angle routine. For 1 and 2 the angle and sense change
            // before the points rotate; for other values the points rotate first. That second
            // routine reads `rec.Side`, which neither step changes.
            if (rec.Machine == 1)
            {
                this.RotateAngleAndSenseXZ(ref rec, sideInfoList);
                this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
                this.RotatePoint(ref rec.CentreX, ref rec.CentreY, rec, sideInfoList);
            }
            else if (rec.Machine == 2)
            {
                this.RotateAngleAndSenseYZ(ref rec, sideInfoList);
                this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
                this.RotatePoint(ref rec.CentreX, ref rec.CentreY, rec, sideInfoList);
            }
            else
            {
                this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
                this.RotatePoint(ref rec.CentreX, ref rec.CentreY, rec, sideInfoList);
                this.RotateAngleAndSenseXY(ref rec, sideInfoList);
            }
        }

        private void RotateAngleAndSenseXY(ref RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            RecMxDefSide recside = (RecMxDefSide)sideInfoList[rec.Side];
            int simside = recside.NumSimilSide;
            // On faces parallel to side 1, `ValCRF` turns by ±90: minus counter-clockwise, plus
            // otherwise.
            if (simside == 1)
            {
                rec.ValCRF = (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg) ? (rec.ValCRF - 90.0) : (rec.ValCRF + 90.0);
            }
            if ((((simside == 6) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                            ((simside == 5) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos))) ||
                            ((((simside == 4) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                                ((simside == 3) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)))))
            {
                // `Group` toggles between 0 and 1, and the angle is reflected: 30 becomes 150.
                rec.Group = (short)(1 - rec.Group);
                rec.ValCRF = 180.0 - rec.ValCRF;
            }
        }

        private void RotateAngleAndSenseYZ(ref RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            RecMxDefSide recside = (RecMxDefSide)sideInfoList[rec.Side];
            int simside = recside.NumSimilSide;
            if (simside == 1)
            {
                // On faces parallel to side 1, `Machine` switches from 2 to 1. Only a clockwise
                // turn also toggles `Group` and reflects `ValCRF`.
                rec.Machine = 1;
                if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)
                {
                    rec.Group = (short)(1 - rec.Group);
                    rec.ValCRF = 180.0 - rec.ValCRF;
                }
            }
        }

        private void RotateAngleAndSenseXZ(ref RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            RecMxDefSide recside = (RecMxDefSide)sideInfoList[rec.Side];
            int simside = recside.NumSimilSide;
            if (simside == 1)
            {
                // On faces parallel to side 1, `Machine` switches from 1 to 2. Only a
                // counter-clockwise turn also toggles `Group` and reflects `ValCRF`.
                rec.Machine = 2;
                if (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)
                {
                    rec.Group = (short)(1 - rec.Group);
                    rec.ValCRF = 180.0 - rec.ValCRF;
                }
            }
            else if ((((simside == 6) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                ((simside == 5) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos))) ||
                ((((simside == 4) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Neg)) ||
                ((simside == 3) && (this._pgmInfo.rotationPiece == PieceRotation.Rotation90Pos)))))
            {
                // On side faces the flip occurs for the same side and direction pairs that mirror
                // X in `RotatePoint`.
                rec.Group = (short)(1 - rec.Group);
                rec.ValCRF = 180.0 - rec.ValCRF;
            }
        }

        private void RotateLinearSaw(RecMxPezzoIn rec, Hashtable sideInfoList)
        {
            // Linear saw records rotate only their side and main position.
            this.RotateSide(rec);
            this.RotatePoint(ref rec.QuotaX, ref rec.QuotaY, rec, sideInfoList);
        }

        private void ManageMirrorTool()
        {
            // Either the compile mode or the execution mode being mirror is enough here, whereas
            // `CreatePezzoIn` lets a defined execution mode override the compile mode.
            if ((this._pgmInfo.compileMode == AreaMode.Area_Mirror) || (this._pgmInfo.gplExecutionMode == AreaMode.Area_Mirror))
            {
                foreach (RecMxPezzoIn rec in this._mxPezzoIn)
                {
                    if ((((rec.CodOp == RecMxPezzoIn.COPIN_SETMILL) || (rec.CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED)) || (rec.CodOp == RecMxPezzoIn.COPIN_SETMILLORIENTED4AX)) ||
                        ((rec.CodOp == RecMxPezzoIn.COPIN_POLARSETMILL) || (rec.CodOp == RecMxPezzoIn.COPIN_POLARSETMILLORIENTED)))
                    {
                        Tool tool = this._tecno.tecnoManager.GetTool(rec.Machine, rec.Group, rec.Tool);
                        // A tool is swapped only when it has a `mirrorToolID` field holding a
                        // value of at least 0x3e8; lower values, null values and tools that are
                        // not found keep the original tool.
                        if (((tool != null) && tool.ContainsField("mirrorToolID")) && (((tool["mirrorToolID"].Value != null) && (Convert.ToInt32(tool["mirrorToolID"].Value) >= 0x3e8))))
                        {
                            rec.Tool = Convert.ToInt32(tool["mirrorToolID"].Value);
                            tool = this._tecno.tecnoManager.GetTool(rec.Machine, rec.Group, rec.Tool);
                            if (tool != null)
                            {
                                // The diameter is refreshed from the first element of the mirror
                                // tool's diameter array. If the mirror tool is not found, the new
                                // id is kept with the old diameter.
                                rec.ToolFi = ((double[])tool["diameter"].Value)[0];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the outfit and the vices flag in the same way as `LoadPieceInfo`, but without
        /// touching dimensions or offsets, and then asks the technology whether the outfit is
        /// allowed.
        /// </summary>
        private bool CheckTecno()
        {
            int[] npps = null;
            List<FieldSpec> specFields;
            string attr = "ATTR";
            string ext = Path.GetExtension(this._pgmInfo.pgmName);
            // Spec fields are read for `.CNC` and `.TCN` files. Any other extension gets an empty
            // list, which gives outfit 0 and, unless configured, vices disabled.
            if ((ext.ToUpper(CultureInfo.InvariantCulture) == ".CNC") || (ext.ToUpper(CultureInfo.InvariantCulture) == ".TCN"))
            {
                if (CadOptiClass.ReadDataFieldSpec(this._pgmInfo.pgmName, ref attr, ref this._pgmInfo.compileError) != 0)
                {
                    return false;
                }
                if (CadOptiClass.GetSpecFields(attr, out specFields) != 0)
                {
                    return false;
                }
            }
            else
            {
                specFields = new List<FieldSpec>();
            }
            if (Path.GetExtension(this._pgmInfo.pgmName).ToUpper(CultureInfo.InvariantCulture) == ".CNC")
            {
                this._pgmInfo.pgmType = ProgramType.programCNC;
                VariableList variables = new VariableList();
                int outfit;
                measureUnit viceType;
                string comment, compby;
                double L, H, S;
                double xOffset, yOffset, zOffset;
                // For CNC files the outfit comes from the file header; if that read fails, the
                // earlier `outfit` value stays.
                if (Utility.FileEvolutionInfo(this._pgmInfo.pgmName, out comment, out L, out H, out S, out xOffset, out yOffset, out zOffset, out outfit, out viceType, variables, out npps, out compby))
                {
                    this._pgmInfo.outfit = (short)outfit;
                }
            }
            else
            {
                this._pgmInfo.outfit = 0;
                // Outside the CNC branch the last spec field whose name contains "ATTR" gives the
                // outfit, as in `LoadPieceInfo`.
                if (specFields.Count > 0)
                {
                    foreach (FieldSpec fspec in specFields)
                    {
                        if (fspec.name.Contains("ATTR"))
                        {
                            this._pgmInfo.outfit = Convert.ToInt16(fspec.value.ToString());
                        }
                    }
                }
            }
            // The vices rule has a fallback: the twentieth spec field when there are at least 20,
            // otherwise the twentieth `npps` entry. `npps` stays null outside the CNC branch.
            if (this._pgmInfo.gplEnabledVices == VicesMode.Vice_NoDefined)
            {
                this._pgmInfo.enabledVices = false;
                if (specFields.Count >= 20)
                {
                    this._pgmInfo.enabledVices = ((int)specFields[0x13].value) != 0;
                }
                else if (npps != null)
                {
                    if (npps.Length >= 20)
                    {
                        this._pgmInfo.enabledVices = npps[0x13] != 0;
                    }
                }
            }
            else
            {
                this._pgmInfo.enabledVices = this._pgmInfo.gplEnabledVices == VicesMode.Vice_Enabled;
            }
            if (!this._tecno.CheckOutfit(this._pgmInfo.outfit))
            {
                // Message 0x2c from the language table is the rejection text for an outfit the
                // technology does not accept.
                this._pgmInfo.compileError = this._lang.GetMessage(0x2c);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the CAD optimiser on the program with the current sizes, offset and variables. The
        /// raw matrix goes into `_mxDouble` and the working faces into a local list. It then
        /// re-reads the unit, converts inch sizes to millimetres and rebuilds `sideInfoList` from
        /// the faces.
        /// </summary>
        private bool CreatePezzoIn(Hashtable sideInfoList, bool computeRF, bool worksName, Hashtable sideCustom)
        {
            List<WorkingFace> workingFaces = new List<WorkingFace>();
            // Same report path that `LoadMxPezzoIn` reads in debug mode; the name depends on
            // whether the system is simulated.
            string exportFilename = Optimize.SimulatedSystem ? (PrinefenIni.GetDirReport() + @"\" + DEF_MXPEZZOIN_SIM) : (PrinefenIni.GetDirReport() + @"\" + DEF_MXPEZZOIN);
            short outfit = 0;
            short siderotation = 0;
            // A defined execution mode overrides the compile mode. Mirror gives the run-mode flag
            // 1, anything else gives 0. This local `outfit` is not `_pgmInfo.outfit`.
            AreaMode emode = this._pgmInfo.compileMode;
            if (this._pgmInfo.gplExecutionMode != AreaMode.Area_NoDefined)
            {
                emode = this._pgmInfo.gplExecutionMode;
            }
            if (emode == AreaMode.Area_Mirror)
            {
                outfit = 1;
            }
            else
            {
                outfit = 0;
            }
            // `pgmField` is passed as the side rotation into the run-mode string.
            siderotation = (short)this._pgmInfo.pgmField;
            CadOptiClass.SetDebug(this._debug);
            // The trace option is sent only in debug mode. That is what makes the report file
            // exist for `LoadPezzoInFromDisk`.
            string modeTrace = !this._debug ? string.Empty : "store=1 tipstore=0";
            string compmode = "/empty=1";
            string runMode = CadOptiClass.SetModeExe(outfit, siderotation);
            string dimensions = CadOptiClass.SetDims(this._pgmInfo.L, this._pgmInfo.H, this._pgmInfo.S);
            string sideOffset = CadOptiClass.SetOffset(this._pgmInfo.pgmOffsetPiece.X, this._pgmInfo.pgmOffsetPiece.Y, this._pgmInfo.pgmOffsetPiece.Z);
            // Spaces become '~' first, then '|' becomes the separator space. The order matters:
            // "A=1 B|C=2" turns into "A=1~B C=2", and reversing the steps would turn the new
            // separator into '~'.
            string variables = this._pgmInfo.pgmVariables.Replace(" ", "~");
            variables = variables.Replace("|", " ");
            string emptyParam = "//sideempty=1";
            // Work descriptions are requested only when the caller asked for work names.
            emptyParam = emptyParam + (worksName ? " //lavdescr=1 //prgstc=1" : string.Empty);
            CadOptiClass.InitMode(string.Empty, string.Empty, emptyParam);
            try
            {
                // A nonzero result is a failure and the optimiser's message is already in
                // `compileError`. Only a missing file is caught here; other exceptions reach the
                // caller.
                if (CadOptiClass.Optmize(this._pgmInfo.pgmName, modeTrace, compmode, exportFilename, runMode, dimensions, sideOffset, string.Empty, variables, string.Empty, string.Empty,
                                         string.Empty, string.Empty, string.Empty, ref this._pgmInfo.compileError, ref this._mxDouble, ref workingFaces) != 0)
                {
                    return false;
                }
            }
            catch (FileNotFoundException ff)
            {
                this._pgmInfo.compileError = ff.Message;
                return false;
            }
            string dimString = string.Empty;
            // The dimension field is read again after the optimiser run to learn the unit. The
            // result of `GetDims` is not checked, so `aUnit` decides the unit as parsed.
            if (CadOptiClass.ReadDataFieldDims(this._pgmInfo.pgmName, ref dimString, ref this._pgmInfo.compileError) != 0)
            {
                return false;
            }
            short aUnit;
            double aL, aH, aS;
            CadOptiClass.GetDims(dimString, out aUnit, out aL, out aH, out aS);
            this._pgmInfo.unit = (aUnit == 0) ? measureUnit.millimeter : measureUnit.inchs;
            // Inch programs are converted once, after the optimiser has run with the file's
            // values: `L` = 20 becomes 508. All later steps, including rotation and quadrant
            // mirroring, work in millimetres.
            if (this._pgmInfo.unit == measureUnit.inchs)
            {
                this._pgmInfo.pgmOffsetPiece.X *= 25.4;
                this._pgmInfo.pgmOffsetPiece.Y *= 25.4;
                this._pgmInfo.pgmOffsetPiece.Z *= 25.4;
                this._pgmInfo.L *= 25.4;
                this._pgmInfo.H *= 25.4;
                this._pgmInfo.S *= 25.4;
            }
            // The side table is emptied and refilled. Each face is keyed by its `short` id, and a
            // duplicate id makes `Hashtable.Add` throw. Each face gets
            // `CompileParallelInformation` with only the faces added before it.
            sideInfoList.Clear();
            foreach (WorkingFace wFace in workingFaces)
            {
                // setting RecMxDefside 
                RecMxDefSide recSide = new RecMxDefSide();
                recSide.Orientation = (short)(wFace.IsLeftSDR ? 1 : 0);
                recSide.P0.X = wFace.P0.x;
                recSide.P0.Y = wFace.P0.y;
                recSide.P0.Z = wFace.P0.z;
                recSide.P1.X = wFace.P1.x;
                recSide.P1.Y = wFace.P1.y;
                recSide.P1.Z = wFace.P1.z;
                recSide.P2.X = wFace.P2.x;
                recSide.P2.Y = wFace.P2.y;
                recSide.P2.Z = wFace.P2.z;
                // The id is stored as both the key and `NumSide`. Faces above 6 get the standard
                // side they are parallel to from their geometry; standard faces are parallel to
                // themselves.
                short side = recSide.NumSide = wFace.Id;
                recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, (recSide.Orientation == 0) ? false : true);
                if (side > 6)
                {
                    recSide.NumSimilSide = recSide.Face.GetSimilParassialFace();
                }
                else
                {
                    recSide.NumSimilSide = side;
                }
                // Side 1
                if ((side == 1) && (recSide.P0.Y == this._pgmInfo.H))
                {
                    // The comparison with `H` is exact, so only a face starting exactly at Y = `H`
                    // is normalised. Before it is reset to the frame (0,0), (`L`,0), (0,`H`), a
                    // clone of the original goes into `sideCustom`. `sideCustom` must not already
                    // hold side 1, or `Add` throws.
                    if (sideCustom != null)
                    {
                        // save original face
                        RecMxDefSide recSideHorizontal = recSide.Clone();
                        sideCustom.Add(side, recSideHorizontal);
                    }
                    // `Quadrante` 1 tells `LoadMxPezzoIn` to mirror the Y coordinates of this
                    // side's works against `H`.
                    recSide.Quadrante = 1;
                    recSide.P0.X = 0;
                    recSide.P0.Y = 0;
                    recSide.P1.X = this._pgmInfo.L;
                    recSide.P1.Y = 0;
                    recSide.P2.X = 0;
                    recSide.P2.Y = this._pgmInfo.H;
                    recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, (recSide.Orientation == 0) ? false : true);
                }
                // Side 4
                if ((side == 4) && (recSide.P0.Y == this._pgmInfo.H))
                {
                    // Side 4 follows the same rule: the original is kept in `sideCustom`, and the
                    // face is reset to lie at X = `L`.
                    if (sideCustom != null)
                    {
                        // save original face
                        RecMxDefSide recSideOrizzontale = recSide.Clone();
                        sideCustom.Add(side, recSideOrizzontale);
                    }
                    recSide.Quadrante = 1;
                    recSide.P0.X = this._pgmInfo.L;
                    recSide.P0.Y = 0;
                    recSide.P1.X = this._pgmInfo.L;
                    recSide.P1.Y = this._pgmInfo.H;
                    recSide.P2.X = this._pgmInfo.L;
                    recSide.P2.Y = 0;
                    recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, (recSide.Orientation == 0) ? false : true);
                }
                // Side 6
                if ((side == 6) && (recSide.P0.Y == this._pgmInfo.H))
                {
                    if (sideCustom != null)
                    {
                        // save original face
                        RecMxDefSide recSideOrizzontale = recSide.Clone();
                        sideCustom.Add(side, recSideOrizzontale);
                    }
                    // Side 6 is reset to lie at X = 0, with its edge from `P0` to `P1` running
                    // along `H`.
                    recSide.Quadrante = 1;
                    recSide.P0.X = 0;
                    recSide.P0.Y = 0;
                    recSide.P1.X = 0;
                    recSide.P1.Y = this._pgmInfo.H;
                    recSide.P2.X = 0;
                    recSide.P2.Y = 0;
                    recSide.Face = new Face(recSide.P0, recSide.P1, recSide.P2, (recSide.Orientation == 0) ? false : true);
                }
                // compile parallel information
                recSide.CompileParallelInformation(sideInfoList);
                // add record in "sideinfoList"
                sideInfoList.Add(side, recSide);
            }
            return true;
        }

        /// <summary>
        /// The result is returned, but `LoadMxPezzoIn` does not check it.
        /// </summary>
        private bool ReadOptimizeSettings(string filename)
        {
            return this._pgmInfo.ReadOptSettings(filename);
        }

        /// <summary>
        /// Reads the trace file, which the optimiser wrote in debug mode, line by line into
        /// `_mxPezzoIn`. Any exception becomes a localised message in `compileError` and a false
        /// result.
        /// </summary>
        private bool LoadPezzoInFromDisk(string fileName)
        {
            try
            {
                using (StreamReader srMxPezzoIn = new StreamReader(fileName))
                {
                    // The first two lines are skipped, and every remaining line becomes one
                    // record.
                    srMxPezzoIn.ReadLine();
                    srMxPezzoIn.ReadLine();
                    while (srMxPezzoIn.Peek() >= 0)
                    {
                        this.ReadMxPezzoInLine(srMxPezzoIn.ReadLine());
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file reports its full path after the message.
                this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_FILE_NOTFOUND) + " " + fileName;
                return false;
            }
            catch (Exception es)
            {
                this._pgmInfo.compileError = this._lang.GetMessage(Optimize.ERR_FILE_NOTLOAD) + " " + es.Message;
                return false;
            }
            return true;
        }

        private void ReadMxPezzoInLine(string line)
        {
            // Fields are separated by ';'. The record constructor decides validity, and invalid
            // rows are dropped without a message.
            string[] campi = line.Split(new char[] { ';' });
            RecMxPezzoIn temp = new RecMxPezzoIn(campi);
            if (!temp.InvalidRow)
            {
                this._mxPezzoIn.Add(temp);
            }
        }

        /// <summary>
        /// Decodes the optimiser matrix one row at a time and keeps only rows the record
        /// constructor accepts. It always returns true.
        /// </summary>
        private bool LoadPezzoInFromMemory()
        {
            // The cast needs the object `Optmize` stored; the initial plain object would fail with
            // an `InvalidCastException`.
            object[,] mxDouble = (object[,])this._mxDouble;
            // The bounds are read from the array rather than assumed to start at 0.
            for (int j = mxDouble.GetLowerBound(0); j <= mxDouble.GetUpperBound(0); j++)
            {
                RecMxPezzoIn temp = new RecMxPezzoIn(mxDouble, j);
                if (!temp.InvalidRow)
                {
                    this._mxPezzoIn.Add(temp);
                }
            }
            // The matrix is released once decoded, so `MxPezzoInObject` is null after a full
            // in-memory load.
            this._mxDouble = null;
            GC.Collect();
            return true;
        }

        // Fields
        private const short CAD_ABS_SDR = 1;
        /// <summary>
        /// Passed together with `CAD_ABS_SDR` to `CadFace.FaceRotate` in `RotatePiece`.
        /// </summary>
        private const short CAD_ROT_AXE = 2;
        /// <summary>
        /// Report file name used outside simulation, both as the optimiser's export path and as the
        /// debug source of `LoadPezzoInFromDisk`.
        /// </summary>
        public const string DEF_MXPEZZOIN = @"MXPEZZOIN.TXN";
        /// <summary>
        /// Report file name used instead when `Optimize.SimulatedSystem` is true.
        /// </summary>
        public const string DEF_MXPEZZOIN_SIM = @"MXPEZZOIN_SIMULATION.TXN";
        public const string DEF_MXPEZZOBIN = @"MXPEZZOBIN$1.BIN";
        private Technology _tecno;
        private ProgramInfo _pgmInfo;
        private bool _debug;
        private RalneVo.ClassLibraries.PrinefenLanguage _lang;
        private Hashtable _msgTable;
        private Hashtable _worksName;
        public const int MatrixColumns = 0x40;
        /// <summary>
        /// Starts as a plain object; only after `CreatePezzoIn` does it hold the matrix that
        /// `LoadPezzoInFromMemory` casts.
        /// </summary>
        private object _mxDouble = new object();
        /// <summary>
        /// The initial capacity of 0x3e8 only reserves space, and the list grows past it as needed.
        /// </summary>
        private List<RecMxPezzoIn> _mxPezzoIn = new List<RecMxPezzoIn>(0x3e8);
    }
}
