/*
 * Compiles five-axis, tilted four-axis and wrapped or projected milling records into output
 * records (RecMxPezzoOut) and writes the tool path as a binary spline file. Each compiler loads
 * the aggregate and tool data, builds a list of tool-centre rows, and turns each row into a head
 * fulcrum position through inverse kinematics or a straight offset along the tool. It then checks
 * the X/Y/Z extents and the rotary ranges against the machine axis limits and stores the start
 * point and corrections in the output record. All state is static: callers must set Language,
 * Technology, SideInfoList, ProgramInfo and MxPezzoIn before compiling. CompileSetMillGeneratrice
 * must run before CompileSetMillWrap, because it builds _gen and _genInX. _lastQuotaC, _lastQuotaB
 * and _lastFeed are shared between a compiler and the point-building helpers it calls, so only one
 * compile may run at a time.
 */
using System;
using RalneVo.PrinefenMath;
using RalneVo.ClassLibraries;
using RalneVo.Tecno.v2;
using RalneVo.ElabSpline.v2;
using RalneVo.ElabProfiles.v2;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// Summary description for FiveAxis.
    /// </summary>
    internal class FiveAxis
    {
        /// <summary>
        /// Added to generatrix and wrap error codes to form language message ids. For example, a
        /// wrap result of errNotOverCad becomes message 5 + 400 = 405, and a generatrix result of
        /// -3 becomes message 3 + 400 = 403.
        /// </summary>
        const int BASE_ID_ERR_GEN = 400;
        // input variables
        static RalneVo.ClassLibraries.TpaLanguage _lang = null;
        /// <summary>
        /// Read for the tool manager, axis limits, machine parameters and the EnableZ2 /
        /// EnableTestLimit5Axis / MaxLengthIsoLine flags, so it must be set before any compile
        /// call.
        /// </summary>
        static Technology _tecno = null;
        /// <summary>
        /// Keyed by side number; the 4-axis and wrap compilers cast the entry for rec.Side to
        /// RecMxDefSide and pass it on to the air-quota computation.
        /// </summary>
        static System.Collections.Hashtable _sideInfoList = null;
        /// <summary>
        /// Supplies program name, compile mode (area mirror), mirrorY, thickness S, length L and
        /// total program offsets to every compiler and helper in this class.
        /// </summary>
        static ProgramInfo _pgmInfo = null;
        /// <summary>
        /// The 4-axis, wrap and generatrix compilers read the records that follow the current one
        /// by index, so each profile must end with a record that is neither a segment (2412) nor an
        /// arc (2413) before the list ends.
        /// </summary>
        static System.Collections.Generic.List<RecMxPezzoIn> _records = null;

        /// <summary>
        /// Negative ids for generated profiles. It starts at -1 and is decremented after each
        /// CompileSetMill4Axis / CompileSetMillWrap call and by GetNewISOCode, giving -1, -2, -3
        /// and so on. Each compiler stores the current value in Gint1 and uses it in the spline
        /// file name before decrementing.
        /// </summary>
        static int AutomaticIdISO = -1;
        /// <summary>
        /// Maps a short curve number to the ISO file of a sub-profile. CompileFiveAxis looks it up
        /// with a negative Pistoni value. Keys are boxed shorts, so lookups must also use short
        /// values, because a boxed int with the same number does not match.
        /// </summary>
        static System.Collections.Hashtable PathSubISO = new System.Collections.Hashtable();
        /// <summary>
        /// Generatrix built by CompileSetMillGeneratrice and consumed by WrapProfile/ProjectProfile
        /// in CompileSetMillWrap; ClearFiveAxisData replaces it with an empty one.
        /// </summary>
        static Generatrice _gen;
        /// <summary>
        /// True when the generatrix was defined on side 4 or 6; passed to the wrap/projection call
        /// alongside _gen.
        /// </summary>
        static bool _genInX;
        /// <summary>
        /// Cached result of ReadHardwareKey; once true, CompileSetMillGeneratrice stops querying
        /// the key.
        /// </summary>
        static bool _wrapEnabled = false;
        /// <summary>
        /// Set from rec.Gen1 by the 4-axis and wrap compilers; SetInterpolationSpeed uses it as the
        /// arc feed when it is above 0.001.
        /// </summary>
        static float _feedInsertArc;

        // last setup info
        static double _lastQuotaB = 0;
        /// <summary>
        /// With _lastQuotaB above, holds the current C (row A) and tilt (row B) angles in degrees
        /// while a profile is built. AggiungiPuntoAlProfilo reads both for the orientation offset.
        /// Arcs and AddAngledPoint advance C, and CheckLimitRotantAxis shifts C and may flip the
        /// sign of B.
        /// </summary>
        static double _lastQuotaC = 0;
        /// <summary>
        /// C angle as given in the editor, before mirroring. The 4-axis loop adds each corner or
        /// arc delta to it, so at the end it holds the exit direction used for the oriented exit
        /// point.
        /// </summary>
        static double _lastQuotaBeditor = 0;
        /// <summary>
        /// Editor B with its sign inverted; used for the oriented approach distance, the approach
        /// and exit points and the under-pod height check.
        /// </summary>
        static double _lastQuotaCeditor = 0;
        /// <summary>
        /// Current feed: reset to 0 at the start of each compile, set from rec.VRe, then updated
        /// per segment by SetInterpolationSpeed and copied into every added row.
        /// </summary>
        static float _lastFeed = 0;
        /// <summary>
        /// Side setup looked up from SideInfoList for rec.Side at the start of the 4-axis and wrap
        /// compilers.
        /// </summary>
        static RecMxDefSide _setupSide;
        /// <summary>
        /// Filled as an out parameter by Milling.ComputeAirQuoteNormal in the 4-axis and wrap
        /// compilers.
        /// </summary>
        static LocalSystem _localCosDir;

        #region Public Properties

        /// <summary>
        /// Reference to the TpaLanguage class
        /// </summary>
        public static RalneVo.ClassLibraries.TpaLanguage Language
        {
            set { _lang = value; }
            get { return _lang; }
        }
        /// <summary>
        /// Reference to the Technology class
        /// </summary>
        public static Technology Technology
        {
            set { _tecno = value; }
            get { return _tecno; }
        }
        /// <summary>
        /// List of the side info (RecMxDefSide) [max 4] in HashTable
        /// </summary>
        public static System.Collections.Hashtable SideInfoList
        {
            set { _sideInfoList = value; }
            get { return _sideInfoList; }
        }
        /// <summary>
        /// Information about the program (ProgramInfo)
        /// </summary>
        public static ProgramInfo ProgramInfo
        {
            set { _pgmInfo = value; }
            get { return _pgmInfo; }
        }
        /// <summary>
        /// List of assemblied XST instructions (RecMxPezzoIn) 
        /// </summary>
        public static System.Collections.Generic.List<RecMxPezzoIn> MxPezzoIn
        {
            set { _records = value; }
            get { return _records; }
        }

        #endregion

        #region 'Set/Mill 5 AXIS' HOLES
        /// <summary>
        /// Generate a 5 axis CNC spline
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="debug"></param>
        /// <param name="errorMessage"></param>
        /// <returns>Return an istance of RecMxPezzoOut if true, otherwise null</returns>
        public static RecMxPezzoOut CompileFiveAxis(RecMxPezzoIn rec, bool debug, ref string errorMessage)
        {
            // A zero Group or Machine means "default 1". They are defaulted before the range test,
            // so 0 passes while any other out-of-range value fails.
            if (rec.Group == 0)
                rec.Group = 1;
            if (rec.Machine == 0)
                rec.Machine = 1;
            // Accepted ranges are inclusive: machine 1..32, group 1..4, tool id 1000..10000.
            if (rec.Machine < 1 || rec.Machine > 32 ||
                rec.Group < 1 || rec.Group > 4 ||
                rec.Tool < 1000 || rec.Tool > 10000)
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }
            // Both product subfolders are created on demand, because later steps read ISO files
            // and write spline files into them.
            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Iso5"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Iso5");
            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Tab5Axis"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Tab5Axis");

            int side = rec.Side;
            int toolID = rec.Tool;
            int group = rec.Group;
            // A tool position of 0 means the tool id is not mounted in this group.
            int toolPos = _tecno.tecnoManager.FromToolIdToToolPos(toolID, group);
            if (toolPos == 0)
            {
                errorMessage = _lang.GetMessage(37);
                return null;
            }
            int toolPos2 = 0;
            // The second tool is optional. Its bounds are exclusive, so a Tool2 of 0, 1000 or
            // 10000 leaves toolPos2 at 0 without an error.
            if (rec.Tool2 > 1000 && rec.Tool2 < 10000)
            {
                toolPos2 = _tecno.tecnoManager.FromToolIdToToolPos(rec.Tool2, group);
                if (toolPos2 == 0)
                {
                    errorMessage = _lang.GetMessage(37);
                    return null;
                }
            }
            // Pistoni is reused as the profile id. A negative value selects a sub-ISO registered
            // in PathSubISO, while zero or a positive value builds the ISO name from the program
            // name. It also keys the spline cache file and is echoed in Gint1.
            short prePistone = rec.Pistoni;
            // The axis limits found for the tool position also supply the machine id used for the
            // output record and the machine parameters.
            AxisParam axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(toolPos);
            if (axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int machine = axisLimit.machineID;

            // The T array carries: [0] tool position, [1] second tool position, [6] 0, [9]
            // reference aggregate, [10] tool id, [16]/[17] tool type/subtype. Linea is 0 for
            // FourAxisNew records and 2 otherwise.
            RecMxPezzoOut item = new RecMxPezzoOut();
            item.CodOp = 323;
            item.Faccia = side;
            item.Nmacch = machine;
            item.Ngroup = group;
            item.T[0] = toolPos;
            item.T[6] = 0;
            item.T[1] = toolPos2;
            item.Linea = rec.FourAxisNew > 0 ? 0 : 2;
            item.T[10] = toolID;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            item.Gint1 = prePistone;

            // Only side 1 is accepted. The check runs after the record is filled, but the record
            // is discarded because null is returned.
            if (item.Faccia != 1)
            {
                errorMessage = _lang.GetMessage(6);
                return null;
            }

            // Group and machine are 1-based in records; the parameter getters take 0-based
            // indexes.
            ParCorrectorStruct parCorrector = _tecno.tecPar.GetParCorrector(group - 1);
            ParMachineStruct parMachine = _tecno.tecPar.GetParMachine(machine - 1);
            //To compute RPM from xml the following  needed informations.
            Aggregat aggregat = new Aggregat();
            // LoadAggregat resolves the spindle for this tool; ReferenceAggragat is a 1-based
            // index into parCorrector.Spindle and is used that way throughout.
            if (!aggregat.LoadAggregat(side, machine, group, toolID, (int)rec.Gen2, _pgmInfo, ref errorMessage))
                return null;

            aggregat.CheckIgnoreCOffset(false);
            // FourAxisNew records need a milling tool (type 2) on a TT or PP spindle; any other
            // combination is rejected with message 12.
            if (rec.FourAxisNew > 0)
            {
                if (aggregat.ToolDataInfo.type != 2 ||
                  (parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.TT &&
                  parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.PP))
                {
                    errorMessage = _lang.GetMessage(12);
                    return null;
                }
            }
            item.T[9] = aggregat.ReferenceAggragat;
            item.Diametro = aggregat.toolDiameter;
            item.T[16] = aggregat.ToolDataInfo.type;
            item.T[17] = aggregat.ToolDataInfo.subType;
            // Fills the spindle speed and acceleration data into item from the tool record; a
            // false result already carries its own errorMessage.
            if (!Aggregat.ComputeRPMAccDec(rec, item, aggregat.ToolDataInfo.tool, aggregat._toolUsed, true, ref errorMessage))
                return null;

            // The head origin offset for this group, added with the tool corrections, the program
            // offset and the record position into cox/coy/coz. These are the totals that move
            // profile-relative extents into machine coordinates.
            Point3D CentroUtensile = new Point3D(parMachine.ParHead[group - 1].Offs0X, parMachine.ParHead[group - 1].Offs0Y, parMachine.ParHead[group - 1].Offs0Z);
            double cox = aggregat.ToolDataInfo.f_corX;
            double coy = aggregat.ToolDataInfo.f_corY;
            double coz = aggregat.ToolDataInfo.f_corZ;
            // The X position is negated when pgmField is odd. Example: pgmField 3, QuotaX 100, all
            // offsets 0, f_corX 5 gives 3 % 2 = 1, so cox = 5 + 100 * -1 = -95.
            cox += _pgmInfo.pgmOffsetTotal.X + CentroUtensile.X + rec.QuotaX * (((short)_pgmInfo.pgmField % 2) == 0 ? 1 : -1);
            coy += _pgmInfo.pgmOffsetTotal.Y + CentroUtensile.Y + rec.QuotaY;
            coz += _pgmInfo.pgmOffsetTotal.Z + CentroUtensile.Z + rec.QuotaZ;

            // generatore is used in both branches. In the Gen1 > 0 branch it reads centre points
            // from the ISO file; in the other branch it builds the whole five-axis table.
            Create5AxCurve generatore = new Create5AxCurve();
            Header5Axis Header = new Header5Axis();
            Punto5Assi Punto = new Punto5Assi();
            Utensile datiUtensile = new Utensile();
            generatore.InDebug = debug;
            // Gen1 > 0 takes the centre-point path, with header tag "TPA5AXFW" and WriteSplineFW.
            // The else branch uses Create5AxTab with header tag "TPA5AXIS" and WriteSpline.
            if (rec.Gen1 > 0)
            {
                string isoFile = prePistone < 0 ? Header5Axis.GetIsoPathFileName((string)PathSubISO[prePistone])
                                      : Header5Axis.GetIsoPathFileName(_pgmInfo.pgmName, prePistone);
                // Unlike the table branch, this path also requires the ISO file to exist on disk.
                if (isoFile == "" || !System.IO.File.Exists(isoFile))
                {
                    errorMessage = _lang.GetMessage(1000) + " " + isoFile;
                    return null;
                }
                // Binary spline file that doubles as a cache: its header is compared with the
                // current tool data to decide whether the path can be reused.
                string curFile = Header5Axis.GetBinarySplineFileName(_pgmInfo.pgmName, _pgmInfo.compileMode, prePistone);
                generatore.TecnologiaTesta = (EnumTecnoTesta)(parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType);
                // A spindle type of Nothing falls back to NormaleCB only for records without
                // FourAxisNew.
                if (generatore.TecnologiaTesta == EnumTecnoTesta.Nothing && rec.FourAxisNew == 0)
                    generatore.TecnologiaTesta = EnumTecnoTesta.NormaleCB;
                generatore.MirrorX = _pgmInfo.compileMode == AreaMode.Area_Mirror;
                generatore.MirrorY = _pgmInfo.mirrorY;
                generatore.PathReport = TpaIni.GetDirReport();

                //dati utensile per la tecnologia
                datiUtensile.Diametro = aggregat.toolDiameter;
                // These tool and spindle values feed the kinematics and are also compared one by
                // one with the cached header below.
                datiUtensile.Lunghezza = aggregat.toolLength;
                datiUtensile.NasoFulcro = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
                datiUtensile.Disassamento1 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
                datiUtensile.Disassamento2 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
                datiUtensile.Disassamento3 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
                datiUtensile.Disassamento4 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
                // Z2 fulcrum handling is on only when the technology enables Z2 and the spindle's
                // third custom parameter is positive; the flag is forwarded to every Z limit test.
                bool bPuntaFulcro = _tecno.EnableZ2 ? parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[2] > 0 : false;
                generatore.DatiUtensile = datiUtensile;

                // ricalcola ends true only when the cached file matches the current setup, and
                // then the cached path and start point are reused instead of being generated
                // again.
                bool ricalcola = false;
                // The cache is consulted only for profile ids of zero or more; sub-ISO profiles
                // (negative ids) always regenerate.
                if (System.IO.File.Exists(curFile) && prePistone >= 0)
                {
                    if (!Header.ReadHeader(curFile))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + curFile;
                        return null;
                    }
                    // Exact equality on doubles: any change in tool data, panel thickness S,
                    // program Z offset, limit-test flag or tool id forces regeneration. Compiling
                    // from the editor always regenerates.
                    ricalcola =
                        (Header.FileHeader == "TPA5AXFW") &&
                         (datiUtensile.Diametro == Header.Diameter) &&
                         (datiUtensile.Lunghezza == Header.Length) &&
                         (datiUtensile.NasoFulcro == Header.NasoFulcro) &&
                         (datiUtensile.Disassamento1 == Header.Disassamento1) &&
                         (datiUtensile.Disassamento2 == Header.Disassamento2) &&
                         (datiUtensile.Disassamento3 == Header.Disassamento3) &&
                         (datiUtensile.Disassamento4 == Header.Disassamento4) &&
                         (_pgmInfo.S == Header.gSpessorePannello) &&
                         (_pgmInfo.pgmOffsetTotal.Z == Header.gOffSetTotaleZ) &&
                         (_tecno.EnableTestLimit5Axis == (Header.EnableTestLimits == 1)) &&
                         (toolID == Header.ToodID) &&
                         (!Optimize.fromEditor);
                    // On reuse, the start point and the two approach Z values come from the
                    // header, because no centre-point list is computed in this case.
                    if (ricalcola)
                    {
                        Punto.PointXYZ.X = Header.XP1;
                        Punto.PointXYZ.Y = Header.YP1;
                        Punto.PointXYZ.Z = Header.ZP1;
                        Punto.A = Header.CP1;
                        Punto.B = Header.AP1;
                        item.gDouble1 = Header.gDouble1;
                        item.gDouble5 = Header.gDouble5;
                    }
                }
                System.Collections.ArrayList mxCentersPoint = new System.Collections.ArrayList();
                // This block computes the centre points, extents, approach heights and start
                // point, then writes everything to the spline file for later reuse.
                if (!ricalcola)
                {
                    // A configured maximum ISO line length above 0.0001 caps the segment length
                    // the generator produces.
                    if (_tecno.MaxLengthIsoLine > 0.0001)
                        generatore.MaxDXYZ = _tecno.MaxLengthIsoLine;
                    DateTime dtStart = DateTime.Now;
                    if (!generatore.GetMxCenterFromFile(isoFile, out mxCentersPoint))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + isoFile;
                        return null;
                    }
                    // Elapsed time of the centre-point extraction is written to the console only.
                    TimeSpan eTime = DateTime.Now - dtStart;
                    Console.WriteLine("Tempo GetMatrixCenter: " + eTime.TotalMilliseconds + "ms");

                    // The header is filled with the same values that the reuse test compares, so
                    // the next compile with unchanged data can skip this block.
                    Header.Diameter = datiUtensile.Diametro;
                    Header.Length = datiUtensile.Lunghezza;
                    Header.NasoFulcro = datiUtensile.NasoFulcro;
                    Header.Disassamento1 = datiUtensile.Disassamento1;
                    Header.Disassamento2 = datiUtensile.Disassamento2;
                    Header.Disassamento3 = datiUtensile.Disassamento3;
                    Header.Disassamento4 = datiUtensile.Disassamento4;
                    Header.gTotalProfLength = generatore.IngombriCentriFresa.profileLength;
                    Header.gSpessorePannello = _pgmInfo.S;
                    Header.gOffSetTotaleZ = _pgmInfo.pgmOffsetTotal.Z;
                    Header.ToodID = toolID;
                    Header.EnableTestLimits = _tecno.EnableTestLimit5Axis ? 1 : 0;
                    // Extents are in profile coordinates. When EnableTestLimit5Axis is off, only
                    // the C and A ranges are filled, and MinX..MaxZ stay at positive and negative
                    // infinity.
                    if (!CalcMinMaxFiveAxis(mxCentersPoint, datiUtensile, generatore.TecnologiaTesta, _tecno.EnableTestLimit5Axis,
                                            out Header.MinX, out Header.MaxX, out Header.MinY, out Header.MaxY, out Header.MinZ, out Header.MaxZ,
                                            out Header.MinC, out Header.MaxC, out Header.MinA, out Header.MaxA))
                    {
                        errorMessage = _lang.GetMessage(206);
                        return null;
                    }
                    //calcolo Z minimo e massimo in assoluto del posizionale da mandare al programma pezzo per fare le verifiche asse Z (aggiungendo lo zero e la correzione)
                    double minZrel = Header.MinZ + coz;
                    // Adding coz gives the absolute Z range of the head; it is returned in
                    // gDouble15/gDouble16 whether or not limit tests are enabled.
                    double maxZrel = Header.MaxZ + coz;
                    if (_tecno.EnableTestLimit5Axis)
                    {
                        // Each bound is tested separately and the first failure returns. The
                        // message ids are 100 for X, 101 for Y, 102 for Z, 105 for A and 104 for
                        // C. A is the row B (tilt) range and C is the row A range.
                        double minX = Header.MinX + cox;
                        double maxX = Header.MaxX + cox;
                        double minY = Header.MinY + coy;
                        double maxY = Header.MaxY + coy;
                        double minC = Header.MinC;
                        double maxC = Header.MaxC;
                        double minA = Header.MinA;
                        double maxA = Header.MaxA;

                        if (!axisLimit.TestLimiteX(minX))
                        {
                            errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteX(maxX))
                        {
                            errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteY(minY))
                        {
                            errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteY(maxY))
                        {
                            errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteZ(minZrel, bPuntaFulcro))
                        {
                            errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteZ(maxZrel, bPuntaFulcro))
                        {
                            errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteA(minA))
                        {
                            errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteA(maxA))
                        {
                            errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteC(minC))
                        {
                            errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteC(maxC))
                        {
                            errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        // For one configured customer type on a non-MT machine with a non-zero
                        // under-pod space, every centre point's lowest tool edge must stay at or
                        // above that space. Example: Z 5, QuotaZ 0, program Z offset 10, diameter
                        // 20 gives 5 + 0 + 10 - 10 = 5; with an under-pod space of 8 this fails
                        // with message 39.
                        if (Optimize.customerID == CustomerType.Bratelix)
                            if (!Optimize.IsMTMachine())
                                if (_tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod != 0)
                                {
                                    for (int k = 0; k < mxCentersPoint.Count; k++)
                                    {
                                        RowIsoProfile point = (RowIsoProfile)mxCentersPoint[k];
                                        double quota = point.PointXYZ.Z + rec.QuotaZ + _pgmInfo.pgmOffsetTotal.Z - (datiUtensile.Diametro / 2);
                                        if (quota < _tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod)
                                        {
                                            errorMessage = _lang.GetMessage(39);
                                            return null;
                                        }
                                    }
                                }
                    }

                    // Absolute head Z range, stored whether or not limit tests ran.
                    item.gDouble15 = minZrel;
                    item.gDouble16 = maxZrel;
                    // Receive the X and Y fulcrum outputs of GetFulcro, which are not needed for
                    // the approach heights.
                    double dummy1, dummy2; //esito non ininfluente perchè casomai dovrei uscire comunque

                    //ATTENZIONE C'E' UN FORTE PROBLEMA sul valore restituito nei try di GetFulcro di InverseKinematic
                    //perchè se restituisco invece di quota mirata un errore diventa molto probabile un sgambo che non viene
                    //visto dopo sul posizionamento xyz dei max e min xyz

                    double PuntaU = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
                    // Spindle Offset2 is passed as the prism angle, and Offset3 and Offset4 as
                    // head length terms, to GetAirPosition5Axis to lift the approach point clear
                    // of the panel.
                    double OffsetU = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset3;
                    double ElaOffset = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset4;
                    // The approach height is taken from an air point above the first centre point,
                    // always with prismatic kinematics regardless of head type. Only its fulcrum Z
                    // is kept, in gDouble1.
                    RowIsoProfile Punto1 = GetAirPosition5Axis((RowIsoProfile)mxCentersPoint[0], datiUtensile, parMachine.DefaultAir.DefaultAirRouter, PuntaU, OffsetU, ElaOffset);
                    if (!GetFulcro(Punto1, datiUtensile, EnumTecnoTesta.Prismatica, out dummy1, out dummy2, out item.gDouble1))
                    {
                        errorMessage = _lang.GetMessage(206);
                        return null;
                    }
                    // Moved into machine Z with coz before the Z limit test; gDouble5 below does
                    // the same for the last centre point (the exit).
                    item.gDouble1 += coz;
                    if (!axisLimit.TestLimiteZ(item.gDouble1, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }

                    Punto1 = GetAirPosition5Axis((RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1], datiUtensile, parMachine.DefaultAir.DefaultAirRouter, PuntaU, OffsetU, ElaOffset);
                    if (!GetFulcro(Punto1, datiUtensile, EnumTecnoTesta.Prismatica, out dummy1, out dummy2, out item.gDouble5))
                    {
                        errorMessage = _lang.GetMessage(206);
                        return null;
                    }
                    item.gDouble5 += coz;

                    if (!axisLimit.TestLimiteZ(item.gDouble5, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }

                    // Stored in the header so a later reuse can restore the approach heights
                    // without recomputing them.
                    Header.gDouble1 = item.gDouble1;
                    Header.gDouble5 = item.gDouble5;

                    //punto di partenza, calcolo dalla formula cinematica l'XYZ del punto testa
                    if (!GetFulcro((RowIsoProfile)mxCentersPoint[0], datiUtensile, generatore.TecnologiaTesta, out Punto.PointXYZ.X, out Punto.PointXYZ.Y, out Punto.PointXYZ.Z))
                    {
                        errorMessage = _lang.GetMessage(206);
                        return null;
                    }
                    // The start point is the fulcrum of the first centre point under the real head
                    // technology. Its C comes from row A and its tilt from row B, and the header
                    // keeps all five values for reuse.
                    Punto.A = ((RowIsoProfile)mxCentersPoint[0]).A;
                    Punto.B = ((RowIsoProfile)mxCentersPoint[0]).B;
                    Header.XP1 = Punto.PointXYZ.X;
                    Header.YP1 = Punto.PointXYZ.Y;
                    Header.ZP1 = Punto.PointXYZ.Z;
                    Header.CP1 = Punto.A;
                    Header.AP1 = Punto.B;
                    // Row count of the written path, returned to the caller in Gint2.
                    Header.MatrixRows = mxCentersPoint.Count;
                    if (!Header.WriteSplineFW(mxCentersPoint, curFile))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + curFile;
                        return null;
                    }
                }
                else //se recpost.xml non cambiato rivaluto le Min e Max in funzione del CorX,CorY,CorZ dell'utensile corrente, in alternativa bisogna ricalcolare
                {
                    // Reuse branch: the cached extents are relative, so adding the current
                    // cox/coy/coz lets a tool-correction change still be checked without
                    // regenerating.
                    double minZrel = Header.MinZ + coz;
                    double maxZrel = Header.MaxZ + coz;
                    // Only X, Y and Z are rechecked here; the C and A ranges are not tested on
                    // reuse.
                    if (_tecno.EnableTestLimit5Axis)
                    {
                        //calcolo Z minimo e massimo in assoluto del posizionale da mandare al programma pezzo per fare la verifiche asse Z (aggiungendo lo zero e la correzione)
                        double minX = Header.MinX + cox;
                        double maxX = Header.MaxX + cox;
                        double minY = Header.MinY + coy;
                        double maxY = Header.MaxY + coy;

                        if (!axisLimit.TestLimiteX(minX))
                        {
                            errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteX(maxX))
                        {
                            errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteY(minY))
                        {
                            errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteY(maxY))
                        {
                            errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteZ(minZrel, bPuntaFulcro))
                        {
                            errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        if (!axisLimit.TestLimiteZ(maxZrel, bPuntaFulcro))
                        {
                            errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                            return null;
                        }
                    }

                    item.gDouble15 = minZrel;
                    item.gDouble16 = maxZrel;
                }
                // Total profile length from the header (fresh or cached); it is assigned again in
                // the common tail of the method.
                item.qRu = Header.gTotalProfLength;
            }

            else
            {
                // Table branch (Gen1 == 0): the spindle type is used as the head technology
                // without the NormaleCB fallback.
                generatore.TecnologiaTesta = (EnumTecnoTesta)(parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType);

                //dati dinamici ASSE
                DatiAsse assex = new DatiAsse((int)axisLimit.accMaxX, (int)axisLimit.acciMaxX, axisLimit.velMaxX, axisLimit.velMaxiX);
                // Each axis gets its maximum acceleration values cast to int (fractions are
                // dropped) plus its two maximum velocities, for the generator's dynamic table.
                DatiAsse assey = new DatiAsse((int)axisLimit.accMaxY, (int)axisLimit.acciMaxY, axisLimit.velMaxY, axisLimit.velMaxiY);
                DatiAsse assez = new DatiAsse((int)axisLimit.accMaxZ, (int)axisLimit.acciMaxZ, axisLimit.velMaxZ, axisLimit.velMaxiZ);
                DatiAsse assec = new DatiAsse((int)axisLimit.accMaxC, (int)axisLimit.acciMaxC, axisLimit.velMaxC, axisLimit.velMaxiC);
                DatiAsse assea = new DatiAsse((int)axisLimit.accMaxA, (int)axisLimit.acciMaxA, axisLimit.velMaxA, axisLimit.velMaxiA);
                DatiAssi dinamico = new DatiAssi(assex, assey, assez, assec, assea);
                generatore.DatiDinamiciAssi = dinamico;


                // Only X mirroring is set in this branch; MirrorY is left at the generator's
                // default.
                generatore.MirrorX = _pgmInfo.compileMode == AreaMode.Area_Mirror;
                generatore.PathReport = TpaIni.GetDirReport();

                // The tool's default work feed is the interpolation velocity, and the X axis
                // maximum velocity is used as the rapid velocity.
                generatore.VelDefInterp = (float)aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
                generatore.VelDefRapid = axisLimit.velMaxX;
                //dati utensile
                datiUtensile.Diametro = aggregat.toolDiameter;// diametro utensile
                // Only diameter, length, NasoFulcro and Disassamento1 are set for this branch, and
                // only those are compared on reuse.
                datiUtensile.Lunghezza = aggregat.toolLength;    //lunghezza utensile                
                datiUtensile.NasoFulcro = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1; // dall'estremo superiore dell'elettromandrino [o elettro-testa] al centro dell'elettromandrino [o elettro-testa]

                datiUtensile.Disassamento1 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;     // Lunghezza testa
                bool bPuntaFulcro = _tecno.EnableZ2 ? parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[2] > 0 : false;
                generatore.DatiUtensile = datiUtensile;
                // Only an empty file name is rejected here.
                string isoFile = Header5Axis.GetIsoPathFileName(_pgmInfo.pgmName, prePistone);
                if (isoFile == "")
                {
                    errorMessage = _lang.GetMessage(1000) + " " + isoFile;
                    return null;
                }

                string curFile = Header5Axis.GetBinarySplineFileName(_pgmInfo.pgmName, _pgmInfo.compileMode, prePistone);
                bool ricalcola = false;
                // The same cache rule as the other branch: the spline file is reused only for ids
                // of zero or more when the header matches.
                if (System.IO.File.Exists(curFile) && prePistone >= 0)
                {
                    if (!Header.ReadHeader(curFile))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + curFile;
                        return null;
                    }
                    // Fewer fields are compared than in the Gen1 branch: header tag, the four tool
                    // values and the tool id. Editor compiles always regenerate.
                    ricalcola =
                        (Header.FileHeader == "TPA5AXIS") &&
                         (datiUtensile.Diametro == Header.Diameter) &&
                         (datiUtensile.Lunghezza == Header.Length) &&
                          (datiUtensile.NasoFulcro == Header.NasoFulcro) &&
                          (datiUtensile.Disassamento1 == Header.Disassamento1) &&
                          (toolID == Header.ToodID) &&
                         (!Optimize.fromEditor);
                    // Only the start point is restored from the header; gDouble1 and gDouble5 are
                    // not set in this branch.
                    if (ricalcola)
                    {
                        Punto.PointXYZ.X = Header.XP1;
                        Punto.PointXYZ.Y = Header.YP1;
                        Punto.PointXYZ.Z = Header.ZP1;
                        Punto.A = Header.CP1;
                        Punto.B = Header.AP1;
                    }
                }

                if (!ricalcola)
                {
                    // Create5AxTab produces TabellaFinale (Punto5Assi rows) plus the profile
                    // extents in IngombriProfilo.
                    if (!generatore.Create5AxTab(isoFile))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + isoFile;
                        return null;
                    }
                    System.Collections.ArrayList lstPs = generatore.TabellaFinale;
                    // The first table row is the start point returned in qX..qB.
                    Punto = (Punto5Assi)lstPs[0];

                    // The extents are shifted by the total corrections. The generator's A range is
                    // tested as C and its B range as A.
                    double minX = generatore.IngombriProfilo.minX + cox;
                    double maxX = generatore.IngombriProfilo.maxX + cox;
                    double minY = generatore.IngombriProfilo.minY + coy;
                    double maxY = generatore.IngombriProfilo.maxY + coy;
                    double minZ = generatore.IngombriProfilo.minZ + coz;
                    double maxZ = generatore.IngombriProfilo.maxZ + coz;
                    // These rotary values are tested as they come, without any offset or retry,
                    // unlike the C-offset search done for the 4-axis compilers.
                    double minC = generatore.IngombriProfilo.minA;
                    double maxC = generatore.IngombriProfilo.maxA;
                    double minA = generatore.IngombriProfilo.minB;
                    double maxA = generatore.IngombriProfilo.maxB;

                    // axis (current) limits checking(depending on program setup: first position!!)
                    if (!axisLimit.TestLimiteX(minX))
                    {
                        errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteX(maxX))
                    {
                        errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteY(minY))
                    {
                        errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteY(maxY))
                    {
                        errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteZ(minZ, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteZ(maxZ, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }

                    if (!axisLimit.TestLimiteA(minA))
                    {
                        errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteA(maxA))
                    {
                        errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteC(minC))
                    {
                        errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteC(maxC))
                    {
                        errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    // Absolute Z range including coz, returned to the caller.
                    item.gDouble15 = minZ;
                    item.gDouble16 = maxZ;

                    // The header stores the raw extents, without cox/coy/coz, so the reuse branch
                    // can add the corrections that apply at that time.
                    Header.Diameter = datiUtensile.Diametro;
                    Header.Length = datiUtensile.Lunghezza;
                    Header.NasoFulcro = datiUtensile.NasoFulcro;
                    Header.Disassamento1 = datiUtensile.Disassamento1;
                    Header.ToodID = toolID;
                    Header.XP1 = Punto.PointXYZ.X;
                    Header.YP1 = Punto.PointXYZ.Y;
                    Header.ZP1 = Punto.PointXYZ.Z;
                    Header.CP1 = Punto.A;
                    Header.AP1 = Punto.B;
                    Header.MatrixRows = lstPs.Count;
                    Header.MinX = generatore.IngombriProfilo.minX;
                    Header.MaxX = generatore.IngombriProfilo.maxX;
                    Header.MinY = generatore.IngombriProfilo.minY;
                    Header.MaxY = generatore.IngombriProfilo.maxY;
                    Header.MinZ = generatore.IngombriProfilo.minZ;
                    Header.MaxZ = generatore.IngombriProfilo.maxZ;
                    Header.gTotalProfLength = generatore.IngombriCentriFresa.profileLength;

                    // The table rows are written with the non-FW writer, matching the "TPA5AXIS"
                    // tag checked on reuse.
                    if (!Header.WriteSpline(lstPs, curFile))
                    {
                        errorMessage = _lang.GetMessage(1001) + " " + curFile;
                        return null;
                    }
                }

                else //se recpost.xml non cambiato rivaluto le Min e Max in funzione del CorX,CorY,CorZ dell'utensile corrente, in alternativa bisogna ricalcolare
                {
                    // Reuse: the cached raw extents plus the current corrections; only X, Y and Z
                    // are checked.
                    double minX = Header.MinX + cox;
                    double maxX = Header.MaxX + cox;
                    double minY = Header.MinY + coy;
                    double maxY = Header.MaxY + coy;
                    double minZ = Header.MinZ + coz;
                    double maxZ = Header.MaxZ + coz;

                    // Unlike the Gen1 reuse branch, this branch does not set gDouble15/gDouble16.
                    if (!axisLimit.TestLimiteX(minX))
                    {
                        errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteX(maxX))
                    {
                        errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteY(minY))
                    {
                        errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteY(maxY))
                    {
                        errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteZ(minZ, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!axisLimit.TestLimiteZ(maxZ, bPuntaFulcro))
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                }
            }

            // Common tail: the start point from whichever branch (computed or cached) becomes the
            // head position of the output record.
            item.qX = Punto.PointXYZ.X;
            item.qY = Punto.PointXYZ.Y;
            item.qZ = Punto.PointXYZ.Z;
            item.qA = Punto.A;
            item.qB = Punto.B;

            // Tool length and the spindle's Offset1 go into gDouble2/gDouble3 for the machine
            // program.
            item.gDouble2 = aggregat.toolLength;
            item.gDouble3 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
            // gDouble4 is 90 for NormaleCB heads and the spindle Offset2 for prismatic heads;
            // gDouble9..11 are only filled for prismatic heads.
            if (generatore.TecnologiaTesta == EnumTecnoTesta.NormaleCB)
            {
                item.gDouble4 = 90;
            }
            else if (generatore.TecnologiaTesta == EnumTecnoTesta.Prismatica)
            {
                item.gDouble4 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
                item.gDouble9 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
                item.gDouble10 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
                item.gDouble11 = parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
            }
            // The total corrections are returned so the machine program can add them to the
            // profile-relative spline.
            item.qI = cox;
            item.qJ = coy;
            item.qK = coz;

            // Row count from the header, fresh or cached. nSubGru carries Gen1, so it is 0 for
            // table-branch records.
            item.Gint2 = Header.MatrixRows;
            item.nSubGru = (int)rec.Gen1;
            item.qRu = Header.gTotalProfLength;
            return item;
        }
        #endregion

        #region 'Set/Mill 4 AXIS' HOLES
        //-------------------------------------------------------------
        /// <summary>
        /// Compile a program for execute a long hole, with time axis
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static RecMxPezzoOut CompileSetMill4Axis(RecMxPezzoIn rec, ref int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // C difference between the second and first prism solution, found only for positioning
            // heads with a non-zero tilt. CheckLimitRotantAxis adds it in tries 5..9.
            double offsetC2Sol = 0.0;
            // Approach air distance: the machine router default (10 when that is under 0.001),
            // overridden by a positive AriaTool. It is finally replaced by the free air value from
            // the air computation.
            double offsetAria = 0.0;// if needed set air value (this type of job >= 0)
            int toolID = 0;
            int toolPos2 = 0;
            int toolPos3 = 0;
            int toolPos4 = 0;
            int toolPos = 0;
            // Spindle or tool position the cinematic must ignore; written to T[13].
            int ignoreToolID = 0;

            // Only side 1 can carry a 4-axis profile.
            if (rec.Side != 1)
            {
                errorMessage = _lang.GetMessage(6);
                return null;
            }

            // The tool id is kept for the RPM, header and tool-count checks; CheckTools resolves
            // the four tool positions from the record.
            toolID = rec.Tool;

            // check tools
            if (!Milling.CheckTools(rec, ref errorMessage, ref toolPos, ref toolPos2, ref toolPos3, ref toolPos4, _pgmInfo, _tecno)) return null;

            // Both product subfolders are needed for the spline file written at the end.
            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Iso5"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Iso5");
            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Tab5Axis"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Tab5Axis");

            int side = rec.Side;
            // A missing side entry yields null from the Hashtable, and the cast keeps it null.
            _setupSide = (RecMxDefSide)_sideInfoList[rec.Side];
            int group = rec.Group;
            // eventually force a real assembly (if two heads or three spindles are available)
            AxisParam axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(toolPos);
            if (axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            // The machine id comes from the tool's axis limits, not from the record.
            int machine = axisLimit.machineID;

            //To compute RPM from xml the following  needed informations.
            Aggregat aggregat = new Aggregat();
            // Loads spindle, tool and machine data into aggregat; its ReferenceAggragat is used as
            // a 1-based spindle index below.
            if (!aggregat.LoadAggregat(side, machine, group, toolID, (int)rec.Gen2, _pgmInfo, ref errorMessage))
                return null;

            // A non-zero Gen5 (face print) makes the aggregate ignore its C offset.
            aggregat.CheckIgnoreCOffset(rec.Gen5 != 0);

            // A five-motion-plus aggregate ignores its configured spindle. When the tool itself is
            // marked FiveMotion = 1, the tool position is ignored instead, which overrides the
            // aggregate value.
            ignoreToolID = aggregat.bFiveMotionPlus ? aggregat.nFiveMotionPlusSpindle : 0;
            if (aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
                ignoreToolID = toolPos; //  tool moves 5 axis, ignored by cinematic
            // check towels max depth
            if (!Milling.CheckMaxDepth(toolPos, aggregat.parCorrector, _pgmInfo))
            { errorMessage = _lang.GetMessage(34 + 9); return null; }
            // A tool deeper than the allowed maximum is rejected with message 34 + 9 = 43.
            int referenceToGroupAggregat = aggregat.ReferenceAggragat;
            // Type and subtype decide the allowed spindles, the multi-profile length adjustment
            // and the chip-deflector handling below.
            int type = aggregat.ToolDataInfo.type;// 2=UT_FRESATURA
            ToolCodSubWork typeSub = (ToolCodSubWork)aggregat.ToolDataInfo.subType;
            // head positioning data
            RecMxPezzoOut item;
            // Output record: T[0]/T[1] hold the tool positions, T[9] the reference aggregate,
            // T[10] the tool id and T[16]/T[17] the tool type and subtype. qLav and qRe echo the
            // record's B and C.
            item = new RecMxPezzoOut();
            item.CodOp = 323;
            item.Faccia = rec.Side;
            item.Nmacch = machine;
            item.Ngroup = group;
            item.Orig = (int)rec.FieldO;
            item.nSubGru = 1;
            item.T[0] = toolPos;
            item.T[1] = toolPos2;
            item.Linea = 1;
            // Bit flags: Gen3 sets 1, Gen4 sets 2, so both set gives 3.
            item.T[4] = (rec.Gen3 == 0 ? 0 : 1 /*NC_ID_X5CINAA_RIV3_LUNATA*/)
                        + (rec.Gen4 == 0 ? 0 : 2/*NC_ID_X5CINAA_RIV4_LUNATA*/);
            item.T[5] = rec.Gen5 == 0 ? 0 : 1;// (short)NC_ID_X5CINAA_IMPRONTA_FACCIA
            item.T[6] = 0;
            item.T[9] = referenceToGroupAggregat;
            item.T[10] = toolID;
            item.T[13] = ignoreToolID;
            item.Diametro = aggregat.toolDiameter;
            item.T[16] = aggregat.ToolDataInfo.type;
            item.T[17] = aggregat.ToolDataInfo.subType;
            item.gDouble14 = rec.ValCRF;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            // The current negative profile id, also used below for the spline file name before it
            // is decremented.
            item.Gint1 = AutomaticIdISO;
            item.qLav = rec.QuotaB;
            item.qRe = rec.QuotaC;

            // very high feed insert arc 
            _feedInsertArc = rec.Gen1;

            // For one customer type, M2 selects edge (52) or inner edge (51) behaviour. An edge
            // operation skips the corner rotation points, and an inner edge skips the C limit
            // tests in CheckLimitRotantAxis.
            bool operationEdge = false;
            if (Optimize.customerID == CustomerType.Bratelix && item.M2 == 52)
                operationEdge = true;
            bool operationInnerEdge = false;
            if (Optimize.customerID == CustomerType.Bratelix && item.M2 == 51)
                operationInnerEdge = true;

            // Needs a milling tool on a TT or PP spindle, or on a spindle whose rotation info is
            // one of the chuck variants; anything else gives message 12.
            if (aggregat.ToolDataInfo.type != 2 ||
              (aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.TT &&
              aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.PP &&
              aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].RotationInfo != RotationInfoEnum.CHUCK_LEFT_RIGHT &&
              aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].RotationInfo != RotationInfoEnum.CHUCK_LEFT &&
              aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].RotationInfo != RotationInfoEnum.CHUCK_RIGHT))
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }
            // A tool of subtype enFRESALAMAROTANTE is accepted only when the tool manager reports
            // exactly one such tool.
            if (typeSub == ToolCodSubWork.enFRESALAMAROTANTE && _tecno.tecnoManager.GetNtool(toolID) != 1)
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // NormalizeAlfaBeta may rewrite the record's B and C, and the negative-B check and
            // everything after it use the normalized values.
            Milling.NormalizeAlfaBeta(rec, _pgmInfo);

            // check/set on minimun angle values
            double alfaGradiTemp = rec.QuotaB;

            // A negative tilt is rejected after normalization with message 1.
            if (rec.QuotaB < 0)
            {
                errorMessage = _lang.GetMessage(1);
                return null;
            }
            // The feed is reset so no value from an earlier compile leaks into this profile.
            _lastFeed = 0f;

            #region Set XML PARAMETERS (old ptp eredity ...)
            // Editor does not have defaults for tecnology fields
            offsetAria = aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ? 10 : aggregat.parMachine.DefaultAir.DefaultAirRouter;
            // A positive AriaTool overrides the machine default air distance.
            if ((double)aggregat.ToolDataInfo.tool["AriaTool"].Value > 0)
                offsetAria = (double)aggregat.ToolDataInfo.tool["AriaTool"].Value;

            #endregion Set XML PARAMETERS (old ptp eredity ...) 

            // Compute RPM
            if (!Aggregat.ComputeRPMAccDec(rec, item, aggregat.ToolDataInfo.tool, aggregat._toolUsed, true, ref errorMessage))
                return null;

            // in 4 assi sono 3 assi per cui modifico solo alfa
            // carico i dati del profilo
            double ofs3;// mandrino orizzontale
            // ofsz is the fulcrum length projected on Z, including the unused length for
            // multi-profile tools. Agg4Assi adds the radius lift of the tilted tool. Example:
            // fulcrum 100, B 30, diameter 20 gives ofsz = 86.6 and Agg4Assi = 10 * 0.5 + 86.6 =
            // 91.6.
            double ofsz = aggregat.toolFulcrum; //offset mandrino verticale
            double airUnderPod = 0;
            if (typeSub == ToolCodSubWork.enFRESAMULTIPROFILO)
                ofsz += aggregat.toolLength - aggregat.toolLengthUsed;
            ofsz *= Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            double Agg4Assi = (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
            Agg4Assi += ofsz;
            // ofs3 keeps the projected length for the chip-deflector test, while ofsz is zeroed so
            // the air computation receives no vertical spindle offset.
            ofs3 = ofsz;
            ofsz = 0;
            // correzione di riferimento, si no collisioni in bassa con aria da sotto
            double correctorZrif = Math.Max((double)aggregat.ToolDataInfo.tool["correctorZAria"].Value, Agg4Assi);
            // The reference point for the air computation is the profile start as written in the
            // record, before any mirroring.
            Point3D riferimento = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
            Point3D puntoAria;

            double deltaV, deltaG, airFree;
            double airValue = 0;
            // The air exit height is the higher of the record Z and the air distance.
            double airExpire = Math.Max(rec.QuotaZ, offsetAria);
            Face airTopFace;

            // find air quotas normal (add underpodZ to point if needed)
            Milling.ComputeAirQuoteNormal(riferimento, airExpire, offsetAria, ofsz, aggregat.toolDiameter, (double)aggregat.ToolDataInfo.tool["correctorZAria"].Value,
                                          _pgmInfo.GetMaxHeightQAria(aggregat.parMachine.DefaultAir), _setupSide, aggregat, _pgmInfo,
                                          out puntoAria, out airValue, out deltaV, out deltaG, out _localCosDir, out airTopFace, out airFree);

            // sotto piano same do ptp
            if (rec.Gen5 != 0 && Optimize.customerID == CustomerType.Bratelix && (typeSub == ToolCodSubWork.enFRESAMULTIPROFILO ||
                                                                                typeSub == ToolCodSubWork.enFRESAMULTIFRESA ||
                                                                                typeSub == ToolCodSubWork.enFRESATOROIDALE ||
                                                                                typeSub == ToolCodSubWork.enFRESAPASSANTE ||
                                                                                typeSub == ToolCodSubWork.enFRESAGENERICO ||
                                                                                typeSub == ToolCodSubWork.enFRESASAGOMATA ||
                                                                                typeSub == ToolCodSubWork.enFRESATAGLIO))
            {
                // Face-print work for one customer type with these milling subtypes: the deflector
                // diameter is compared with ofs3 (less the spindle Offset1) plus the air. Any
                // excess is added to the free air and remembered for the pod check. Example:
                // deflector 120, ofs3 60, air 40 gives 20 extra.
                int iTool = _tecno.tecnoManager.FromToolIdToToolPos(toolID, group);
                int idSpindle = _tecno.tecPar.GetParCorrector(group - 1).Corrector[iTool - 1].RelativeSpindle;
                ofs3 -= _tecno.tecPar.GetParCorrector(group - 1).Spindle[idSpindle - 1].Offset1;
                double diameterOut;
                if (Milling.GetChipDeflectorData(out diameterOut, group, _pgmInfo.outfit, aggregat, _tecno))
                {
                    if (diameterOut > ofs3 + offsetAria)
                    {
                        airUnderPod = diameterOut - (ofs3 + offsetAria);
                        airFree += airUnderPod;
                    }
                }
            }

            // From here on, offsetAria is the free air value, which sets the oriented approach
            // distance and the approach Z in gDouble1.
            offsetAria = airFree; // i setted the free value

            // qB and qA start from the record's B and C and are overwritten below when the head
            // needs prism angles or offsets.
            item.qB = rec.QuotaB;
            item.qA = rec.QuotaC;

            // valori precedenti soggetti a specchiatura
            _lastQuotaCeditor = rec.QuotaC;		// riferimenti al display X-Y-C -B
            // The editor B is stored with its sign inverted, and the orientation helpers expect
            // that sign.
            _lastQuotaBeditor = rec.QuotaB * -1;	// riferimenti al display X-Y-C -B

            // Area mirror negates X of the profile points and swaps the arc direction in the loop
            // below.
            bool AreaMirror = (_pgmInfo.compileMode == AreaMode.Area_Mirror);

            // mancherebbe la specchiatura anche di B

            // per giusto conteggio della correzione X,Y,Z, normalizzo B prima di fare lo specchio
            // specchiatura A (mirror == area mirror)
            SpeculaAlfa(AreaMirror, _pgmInfo.mirrorY, ref item.qA);
            // SpeculaAlfa has already mirrored C here, so the point rows start from the mirrored
            // angle.
            _lastQuotaC = item.qA;
            _lastQuotaB = item.qB;

            // punti normali - ora uso C B
            if (IsFiveAxisPositioning(aggregat) && _lastQuotaB != 0)
            {
                // For positioning heads with a tilt, the tool direction is converted into the two
                // prism solutions with angle Offset2. The first solution is used, and offsetC2Sol
                // remembers how far the second one is in C.
                Vector3D vers = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(_lastQuotaB * -1), Angle.DegreesToRadian(_lastQuotaC));
                double cF, bF, cF2, bF2;
                Angle.Get2SolCAAxisPrismaFromVector(vers, Angle.DegreesToRadian(aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2),
                                                    out bF, out cF, out bF2, out cF2);
                _lastQuotaC = Angle.RadianToDegrees(cF);
                _lastQuotaB = Angle.RadianToDegrees(bF);
                cF2 = Angle.RadianToDegrees(cF2);
                bF2 = Angle.RadianToDegrees(bF2);
                item.qA = _lastQuotaC;
                item.qB = _lastQuotaB;
                offsetC2Sol = cF2 - _lastQuotaC;
            }
            // Zero-positioning heads and aggregates on a normal spindle work with no tilt and
            // shift C by the tool alpha offset. Other tools shift C only when they have C
            // rotation.
            if (IsFiveAxisZeroPositioning(aggregat) || AggregateOnNormalSpindle(aggregat))
            {
                _lastQuotaB = 0;
                item.qA = _lastQuotaC = _lastQuotaC + aggregat.toolAlfaOffset;
            }
            else if ((byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0)// in 4th axis angle C need temp space between angle, angle correction is subtract
            {
                item.qA = _lastQuotaC = _lastQuotaC + aggregat.toolAlfaOffset;
            }

            // si e' qui i settaggi standard di tvelin lavorazi
            if (rec.VRe < 0.001)
                rec.VRe = (float)(aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value);
            // The feed comes from the record, then from the tool's default penetration feed, and
            // finally falls back to 0.5.
            if (rec.VRe < 0.001)
                rec.VRe = 0.5f; // default velin...

            _lastFeed = rec.VRe;

            #region GENERATE TEMP FILE (PATH)

            // Rows are filled in path order and later written as the spline matrix, so their order
            // is the machine motion order.
            System.Collections.ArrayList mxCentersPoint = new System.Collections.ArrayList();
            Header5Axis Header = new Header5Axis();
            Punto5Assi Punto = new Punto5Assi();
            Utensile datiUtensile = new Utensile();

            // iNext tracks the index in _records of the record after rec1. The loop reads
            // _records[iNext + 1] each step, so the record after the last segment or arc must
            // exist.
            int iNext = nRec + 1;
            // rec2 is the previous element (start point for arcs) and rec1 the element being
            // added.
            RecMxPezzoIn rec2 = rec;
            RecMxPezzoIn rec1 = recNext;
            // Profile X values are negated under area mirror, and arc centres are negated in the
            // loop too.
            rec2.QuotaX = AreaMirror ? -rec2.QuotaX : rec2.QuotaX;

            // oriented approach distance from the panel surface
            double distanceOrientation = (_pgmInfo.S + offsetAria) / Math.Cos(Angle.DegreesToRadian(_lastQuotaBeditor));
            // For oriented entry and exit, a point is placed along the tool direction at
            // distanceOrientation. Example: S 18, free air 20, editor B -30 gives 38 / cos 30 =
            // 43.88.
            double orientedX, orientedY, orientedZ;
            if (rec.Pistoni > 0)
            {
                // Pistoni > 0 requests the oriented approach: the point above the start along the
                // tool direction is added twice before the profile start.
                CalcPointOriented(rec2.QuotaX, rec2.QuotaY, rec2.QuotaZ, _lastQuotaCeditor, _lastQuotaBeditor, distanceOrientation, out orientedX, out orientedY, out orientedZ);
                AggiungiPuntoAlProfilo(ref mxCentersPoint, rec2.QuotaX, rec2.QuotaY, orientedZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
                AggiungiPuntoAlProfilo(ref mxCentersPoint, rec2.QuotaX, rec2.QuotaY, orientedZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
            }
            // profile start point
            AggiungiPuntoAlProfilo(ref mxCentersPoint, rec2.QuotaX, rec2.QuotaY, rec2.QuotaZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
            // The start is added twice as well, so ChangeAngleXYLinToLin always has two earlier
            // rows to read.
            AggiungiPuntoAlProfilo(ref mxCentersPoint, rec2.QuotaX, rec2.QuotaY, rec2.QuotaZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);

            bool firstStep = true;
            double deltaAngle = 0;
            double lastArcAngle = 0;
            bool previousLinear = false;
            double arcAngle, arcStartAngle, arcEndAngle;
            double[,] arcPoints;
            double angleStep, arcSign;
            // Consumes consecutive segment (2412) and arc (2413) records; the first other code
            // ends the profile.
            while (rec1.CodOp == 2412 || rec1.CodOp == 2413)
            {
                if (rec1.CodOp == 2412) // segment
                {
                    deltaAngle = 0;
                    // The feed is resolved per element and saved in _lastFeed, which every row
                    // added below records.
                    SetInterpolationSpeed(rec1, rec1.CodOp, rec2.CodOp, ref _lastFeed, aggregat);
                    rec1.QuotaX = AreaMirror ? -rec1.QuotaX : rec1.QuotaX;
                    // At a corner the XY direction change becomes pure C rotation rows at the
                    // previous point, added by AddAngledPoint. This is skipped for the first
                    // element and for edge operations.
                    if (previousLinear && !firstStep && !operationEdge && ChangeAngleXYLinToLin(mxCentersPoint, rec1.QuotaX, rec1.QuotaY, ref deltaAngle))
                        AddAngledPoint(mxCentersPoint, deltaAngle, rec.ToolUsura == 0);
                    else if (!previousLinear && !firstStep && !operationEdge && ChangeAngleXYArcToLin(mxCentersPoint, rec1.QuotaX, rec1.QuotaY, lastArcAngle, ref deltaAngle))
                        AddAngledPoint(mxCentersPoint, deltaAngle, rec.ToolUsura == 0);
                    // Segment end point at the C accumulated so far, so the rotation at the corner
                    // comes before the straight move.
                    AggiungiPuntoAlProfilo(ref mxCentersPoint, rec1.QuotaX, rec1.QuotaY, rec1.QuotaZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
                    previousLinear = true;
                }
                else // arc
                {
                    deltaAngle = 0;
                    SetInterpolationSpeed(rec1, rec1.CodOp, rec2.CodOp, ref _lastFeed, aggregat);
                    rec1.QuotaX = AreaMirror ? -rec1.QuotaX : rec1.QuotaX;
                    rec1.CentreX = AreaMirror ? -rec1.CentreX : rec1.CentreX;
                    // The arc direction flag is swapped under area mirror: 1 becomes 0 and 0
                    // becomes 1.
                    rec1.Group = AreaMirror ? (short)(1 - rec1.Group) : rec1.Group;
                    // LinearizedArcIn returns point rows plus the sweep and the start/end angles.
                    // The first two rows are not added here.
                    arcPoints = Milling.LinearizedArcIn(rec2, rec1, out arcAngle, out arcStartAngle, out arcEndAngle);
                    // The sweep is spread evenly over the added rows. Example: sweep 90 with 11
                    // rows gives rows 2..10, that is 9 points at 10 degrees each.
                    angleStep = arcAngle / (arcPoints.GetLength(0) - 2);
                    arcSign = rec1.Group == 1 ? 1 : -1;
                    deltaAngle = arcAngle * arcSign;
                    // deltaAngle was signed before the mirrorY flip, so the editor C follows the
                    // unmirrored direction while the row C follows the mirrored one.
                    arcSign = _pgmInfo.mirrorY ? -arcSign : arcSign;
                    for (int iPoint = 2; iPoint < arcPoints.GetLength(0); iPoint++)
                    {
                        // The corner check runs only before the first arc point, comparing the
                        // incoming direction with the arc start angle.
                        if (iPoint == 2)
                        {
                            if (previousLinear && !firstStep && !operationEdge && ChangeAngleXYLinToArc(mxCentersPoint, arcPoints[iPoint, 0], arcPoints[iPoint, 1], arcStartAngle, ref deltaAngle))
                                AddAngledPoint(mxCentersPoint, deltaAngle, rec.ToolUsura == 0);
                            else if (!previousLinear && !firstStep && !operationEdge && ChangeAngleXYArcToArc(mxCentersPoint, arcPoints[iPoint, 0], arcPoints[iPoint, 1], lastArcAngle, arcStartAngle, ref deltaAngle))
                                AddAngledPoint(mxCentersPoint, deltaAngle, rec.ToolUsura == 0);
                        }
                        // C advances one step per arc point so the tool keeps its angle relative
                        // to the arc.
                        _lastQuotaC += angleStep * arcSign;
                        AggiungiPuntoAlProfilo(ref mxCentersPoint, arcPoints[iPoint, 0], arcPoints[iPoint, 1], arcPoints[iPoint, 2], _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
                    }
                    previousLinear = false;
                    // The arc end angle becomes the incoming direction for the next corner check.
                    lastArcAngle = arcEndAngle;
                }
                // Holds the last corner rotation for segments or the signed sweep for arcs, so the
                // editor C follows the profile for the exit orientation.
                _lastQuotaCeditor += deltaAngle;
                rec2 = rec1;
                // Advances to the next record and updates iNext in one step.
                rec1 = _records[iNext = iNext + 1];
                firstStep = false;
            }

            // oriented exit point
            if (rec.Pistoni > 0)
            {
                // The last profile record; the oriented exit point is added twice above its
                // position, like the approach.
                RecMxPezzoIn recLast = _records[iNext - 1];
                CalcPointOriented(recLast.QuotaX, recLast.QuotaY, recLast.QuotaZ, _lastQuotaCeditor, _lastQuotaBeditor, distanceOrientation, out orientedX, out orientedY, out orientedZ);
                AggiungiPuntoAlProfilo(ref mxCentersPoint, recLast.QuotaX, recLast.QuotaY, orientedZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
                AggiungiPuntoAlProfilo(ref mxCentersPoint, recLast.QuotaX, recLast.QuotaY, orientedZ, _pgmInfo.S, _lastQuotaC, _lastQuotaB, _lastFeed, rec.ToolUsura == 0);
            }

            // tilted tool: apply orientation, layer and correction offsets
            if (rec.QuotaB > 0 && Optimize.customerID == CustomerType.Bratelix)
            {
                // For one customer type with a tilted tool, each row gets orientation, layer and
                // correction offsets computed from its own C and B angles.
                double angleCRad = 0;
                double angleBRad = 0;
                for (int iP = 0; iP < mxCentersPoint.Count; iP++)
                {
                    RowIsoProfile row = (RowIsoProfile)mxCentersPoint[iP];
                    angleCRad = Angle.DegreesToRadian(row.A - aggregat.toolAlfaOffset);
                    angleBRad = Angle.DegreesToRadian(row.B);
                    // Prism angles are converted back to C/B form so the offset formulas work with
                    // the real tool direction.
                    if (IsFiveAxisPositioning(aggregat))
                    {
                        Vector3D dirTool = Angle.GetVersorFromCAAxisPrisma(angleBRad, angleCRad, Angle.DegreesToRadian(aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2));
                        Angle.GetCBAxisFromVector(dirTool, out angleBRad, out angleCRad);
                    }
                    // Zero-positioning and normal-spindle aggregates use the normalized record
                    // tilt, negated, and remove the alpha offset a second time.
                    if (IsFiveAxisZeroPositioning(aggregat) || AggregateOnNormalSpindle(aggregat))
                    {
                        angleBRad = -Angle.DegreesToRadian(alfaGradiTemp);
                        angleCRad -= Angle.DegreesToRadian(aggregat.toolAlfaOffset);
                    }
                    // The oriented depth and layer offsets are skipped at 90 degrees; the layer
                    // formula uses the tangent of B.
                    if (rec.ZAbs == 0 && alfaGradiTemp != 90)
                        CalcolaOffsetsZOrientata(_pgmInfo.S, ref row.PointXYZ.X, ref row.PointXYZ.Y, ref row.PointXYZ.Z, angleCRad, angleBRad);
                    if (alfaGradiTemp != 90)
                        CalcolaOffsetsZLayer(row, rec.ZLayer, _pgmInfo.S, rec.ZAbs == 0, ref row.PointXYZ.X, ref row.PointXYZ.Y, ref row.PointXYZ.Z, angleCRad, angleBRad);
                    if (rec.CorrOriented > 0)
                        CalcolaOffsetsCorrezione(aggregat.toolDiameter / 2.0, rec.CorrOriented, ref row.PointXYZ.X, ref row.PointXYZ.Y, ref row.PointXYZ.Z, angleCRad, angleBRad);
                    // The modified row is written back at the same index.
                    mxCentersPoint.RemoveAt(iP);
                    mxCentersPoint.Insert(iP, row);
                }
            }

            // compute ptp specific heights for air
            double heightPodWithAngle;
            // Pod clearance for one customer type on a non-MT machine with under-pod space: each
            // row's Z, lowered by radius * sin|B| and the deflector excess and raised by the
            // program Z offset, must stay at or above that space.
            if (Optimize.customerID == CustomerType.Bratelix)
                if (!Optimize.IsMTMachine())
                    if (_tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod != 0)
                    {
                        heightPodWithAngle = (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(Math.Abs(_lastQuotaBeditor)));
                        for (int k = 0; k < mxCentersPoint.Count; k++)
                        {
                            RowIsoProfile point = (RowIsoProfile)mxCentersPoint[k];
                            double quota = point.PointXYZ.Z - heightPodWithAngle;
                            quota += _pgmInfo.pgmOffsetTotal.Z;
                            quota -= airUnderPod;
                            // CheckOAZTool lowers the checked height further when the tool's
                            // configured Z air exceeds the projected tool length.
                            CheckOAZTool(_lastQuotaBeditor, ref quota, aggregat, heightPodWithAngle);
                            if (quota < _tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod)
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }
                    }

            // posizionamenti x,y,c,(b) mi manca solo la a finale
            nRec = iNext - 1;	// salto fino alla fine 

            // nRec was just moved to the last consumed record so the caller continues after the
            // profile. The tool values below are the same ones the kinematics and the header use.
            datiUtensile.Diametro = aggregat.toolDiameter;
            datiUtensile.Lunghezza = aggregat.toolLength;
            datiUtensile.NasoFulcro = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
            datiUtensile.Disassamento1 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
            datiUtensile.Disassamento2 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
            datiUtensile.Disassamento3 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
            datiUtensile.Disassamento4 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
            Header.Diameter = datiUtensile.Diametro;
            Header.Length = datiUtensile.Lunghezza;
            Header.NasoFulcro = datiUtensile.NasoFulcro;
            Header.Disassamento1 = datiUtensile.Disassamento1;
            Header.Disassamento2 = datiUtensile.Disassamento2;
            Header.Disassamento3 = datiUtensile.Disassamento3;
            Header.Disassamento4 = datiUtensile.Disassamento4;
            Header.ToodID = toolID;
            Header.EnableTestLimits = _tecno.EnableTestLimit5Axis ? 1 : 0;

            // Grant that in half-guided (z axis frozen) or normal spindle, we use the same axis for distances compute before the exsolution inverse kinematics  
            EnumTecnoTesta theTech = (EnumTecnoTesta)aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType;
            // Extra parameters used only for zero-positioning heads and aggregates on a normal
            // spindle, which go through GetFulcroUNIVER.
            double theUnivOffX = 0;
            double theUnivOffZ = 0;
            double theUnivAlpha = 0;
            double theUnivBeta = 0;

            if (IsFiveAxisZeroPositioning(aggregat) || AggregateOnNormalSpindle(aggregat))
            {
                // Example: fulcrum 150 and tool length 100 give an extra length of 50 along the
                // tool; alpha is 90 minus the tool alpha offset.
                theUnivOffX = aggregat.toolFulcrum - aggregat.toolLength;
                theUnivOffZ = (double)aggregat.ToolDataInfo.tool["offsetZ"].Value;
                theUnivAlpha = 90 - aggregat.toolAlfaOffset;
                theUnivBeta = item.qB;
                // Extents are computed with limit testing forced on, so X/Y/Z bounds are always
                // real values here.
                if (!CalcMinMaxFiveAxis(mxCentersPoint, datiUtensile,
                                    theTech, true, out Header.MinX, out Header.MaxX,
                                    out Header.MinY, out Header.MaxY, out Header.MinZ, out Header.MaxZ,
                                    out Header.MinC, out Header.MaxC, out Header.MinA, out Header.MaxA,
                                    true, theUnivOffX, theUnivOffZ, theUnivAlpha, theUnivBeta))
                {
                    errorMessage = _lang.GetMessage(206);
                    return null;
                }
            }
            else
                if (!CalcMinMaxFiveAxis(mxCentersPoint, datiUtensile,
                                    theTech, true, out Header.MinX, out Header.MaxX,
                                    out Header.MinY, out Header.MaxY, out Header.MinZ, out Header.MaxZ,
                                    out Header.MinC, out Header.MaxC, out Header.MinA, out Header.MaxA))
            {
                errorMessage = _lang.GetMessage(206);
                return null;
            }

            // axis limits check (global min and max, just File content )
            //  attenzione che se ci sono C vincolanti allora devono perlomeno contenere C di partenza per il profilo
            // perchè altrimenti se arrotondo C inizio profilo a 360, poi controlli limiti con C iniziali e fallisce
            if (!CheckLimitRotantAxis(ref mxCentersPoint, axisLimit, Header, _lang, aggregat, operationInnerEdge, offsetC2Sol, ref item, ref _lastQuotaC, ref _lastQuotaB, ref errorMessage))
            {
                return null;
            }


            // and compute the inverse fulcro position to locate in relation at quota XYZ and verify overall limits
            int idPistone = 1;

            // With any piston length configured, up to eight piston settings are tried and the
            // first that fits the Z limits wins. X or Y failures end the compile at once, while Z
            // failures move on to the next setting.
            int piEnd = aggregat.pistone1Length != 0 || aggregat.pistone2Length != 0 || aggregat.pistone3Length != 0 ? 8 : 1;
            double htPovera = 0;
            Point3D offsPistone = new Point3D();
            for (int ip = 1; ip <= piEnd; ip++)
            {
                // ComputePistoneData fills the head lift and piston id for a setting; a false
                // result skips that setting.
                if (piEnd > 1)
                {
                    if (!Milling.ComputePistoneData(ip, aggregat, ref htPovera, ref idPistone))
                        continue;
                }

                // nuovo metodo quote di arrivo NO angolo BZ, scelte direttamente
                offsPistone = new Point3D(aggregat.parMachine.ParHead[group - 1].Offs0X,
                              aggregat.parMachine.ParHead[group - 1].Offs0Y,
                              aggregat.parMachine.ParHead[group - 1].Offs0Z + htPovera);

                // The approach Z is the sum of the air corrector (at least Agg4Assi), the free
                // air, the tool Z correction, thickness S, the program Z offset, the head Z with
                // piston lift and the tool offsetZ.
                item.gDouble1 = correctorZrif + offsetAria + aggregat.ToolDataInfo.f_corZ + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + offsPistone.Z
                                + (double)aggregat.ToolDataInfo.tool["offsetZ"].Value;
                // Zero-positioning and normal-spindle aggregates add the spindle Offset1, and
                // positioning heads add Offset5.
                if (IsFiveAxisZeroPositioning(aggregat) || AggregateOnNormalSpindle(aggregat))
                    item.gDouble1 += aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
                if (IsFiveAxisPositioning(aggregat))
                    item.gDouble1 += aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;

                if (!axisLimit.TestLimiteZ(item.gDouble1))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }
                // Entry and exit use the same approach height in the 4-axis case.
                item.gDouble5 = item.gDouble1;
                // The relative extents plus head, tool and program offsets give the machine range
                // tested for this piston setting.
                double minX = Header.MinX + offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
                double maxX = Header.MaxX + offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
                double minY = Header.MinY + offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
                double maxY = Header.MaxY + offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
                double minZ = Header.MinZ + offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;
                double maxZ = Header.MaxZ + offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;

                if (!axisLimit.TestLimiteX(minX))
                {
                    errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteX(maxX))
                {
                    errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteY(minY))
                {
                    errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteY(maxY))
                {
                    errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteZ(minZ))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }

                if (!axisLimit.TestLimiteZ(maxZ))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }
                // Absolute Z range of the accepted setting, returned to the caller.
                item.gDouble15 = minZ;
                item.gDouble16 = maxZ;
                break;
            }

            // Piston id of the last setting examined.
            item.T[8] = idPistone;

            #region Punto di partenza, calcolo dalla formula cinematica l'XYZ del punto testa

            // The start point's Z is raised by S before the kinematics, matching how the other
            // rows store Z above the panel.
            RowIsoProfile firstPoint = (RowIsoProfile)mxCentersPoint[0];
            firstPoint.PointXYZ.Z += _pgmInfo.S;
            // The same choice between UNIVER and standard kinematics as the extents, so the start
            // point and the limits come from the same model.
            if (IsFiveAxisZeroPositioning(aggregat) || AggregateOnNormalSpindle(aggregat))
            {
                if (!GetFulcroUNIVER(firstPoint, datiUtensile, theTech, theUnivOffX, theUnivOffZ, theUnivAlpha, theUnivBeta, out Punto.PointXYZ.X, out Punto.PointXYZ.Y, out Punto.PointXYZ.Z))
                {
                    errorMessage = _lang.GetMessage(206);
                    return null;
                }
            }
            else
                if (!GetFulcro(firstPoint, datiUtensile, theTech, out Punto.PointXYZ.X, out Punto.PointXYZ.Y, out Punto.PointXYZ.Z))
            {
                errorMessage = _lang.GetMessage(206);
                return null;
            }
            // The start angles are taken after CheckLimitRotantAxis, so they include any C offset
            // and B flip it applied.
            Punto.A = ((RowIsoProfile)mxCentersPoint[0]).A;
            Punto.B = ((RowIsoProfile)mxCentersPoint[0]).B;
            Header.XP1 = Punto.PointXYZ.X;
            Header.YP1 = Punto.PointXYZ.Y;
            Header.ZP1 = Punto.PointXYZ.Z;
            Header.CP1 = Punto.A;
            Header.AP1 = Punto.B;
            #endregion

            // Row count written to the header and returned in Gint2.
            Header.MatrixRows = mxCentersPoint.Count;

            // The file name uses the current negative id, the same value stored in Gint1, before
            // it is decremented.
            string curFile = Header5Axis.GetBinarySplineFileName(_pgmInfo.pgmName, _pgmInfo.compileMode, AutomaticIdISO);
            if (!Header.WriteSplineFW(mxCentersPoint, curFile))
            {
                errorMessage = _lang.GetMessage(1001) + " " + curFile;
                return null;
            }

            #endregion GENERATE TEMP FILE (PATH)

            // punto di partenza, calcolo dalla formula cinematica l'XYZ del punto testa
            item.qX = Punto.PointXYZ.X;
            item.qY = Punto.PointXYZ.Y;
            // The head Z is raised by the radius lift of the final tilt.
            item.qZ = Punto.PointXYZ.Z + (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(_lastQuotaB));
            // Multi-profile tools report the used length rather than the full length.
            if (typeSub == ToolCodSubWork.enFRESAMULTIPROFILO)
                item.gDouble2 = aggregat.toolLengthUsed;
            else
                item.gDouble2 = aggregat.toolLength;
            item.gDouble3 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
            // gDouble4 is 90 for NormaleCB and Offset2 for prismatic heads. Prismatic
            // zero-positioning heads and normal-spindle aggregates also return the UNIVER values
            // in gDouble12/13, rf and qUsp.
            if (theTech == EnumTecnoTesta.NormaleCB) // lato lungo prisma
            {
                item.gDouble4 = 90;
            }
            else if (theTech == EnumTecnoTesta.Prismatica)
            {
                item.gDouble4 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
                item.gDouble9 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
                item.gDouble10 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
                item.gDouble11 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
                if (IsFiveAxisZeroPositioning(aggregat))
                {
                    item.gDouble12 = theUnivOffX;
                    item.gDouble13 = theUnivOffZ;
                    item.rf = theUnivAlpha;
                    item.qUsp = theUnivBeta;
                }
                else
                {
                    item.gDouble12 = item.gDouble13 = item.rf = item.qUsp = 0.0;
                }
            }
            else if (AggregateOnNormalSpindle(aggregat))
            {
                item.gDouble12 = theUnivOffX;
                item.gDouble13 = theUnivOffZ; // not used in current exsolution
                item.rf = theUnivAlpha;
                item.qUsp = theUnivBeta;
            }

            // The total offsets applied to the relative extents are returned so the machine
            // program can place the spline.
            item.qI = offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
            item.qJ = offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
            item.qK = offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;

            item.Gint2 = Header.MatrixRows;
            // Moves the counter on so the next generated profile gets a new id.
            AutomaticIdISO--;
            // Running total collected by ProfileLengthCalculation.AddLine for every row added to
            // this profile.
            item.qRu = ProfileLengthCalculation.TotalProfileLength;

            return item;
        }
        //-------------------------------------------------------------
        #endregion
        #region TOOLS UTILITY
        /// <summary>
        /// Check if the Orientation Axe is present, for the entity.
        /// </summary>
        /// <param name="aggregat"></param>
        /// <returns></returns>
        public static bool AggregateOnNormalSpindle(Aggregat aggregat)
        {
            // True only for an SS spindle whose tool side code is one of 63, 61 or 60.
            if (aggregat.ReferenceAggragat > 0 &&
                aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType == ElectroSpindleType.SS)
            {
                short nSide = (short)aggregat.ToolDataInfo.tool["codSide"].Value;
                // reference holes, rifilature is false
                if (aggregat.ReferenceAggragat == 0 || nSide == 63 || nSide == 61 || nSide == 60)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Compute the point of orientation
        /// </summary>
        /// <param name="pXs"></param>
        /// <param name="pYs"></param>
        /// <param name="pZs"></param>
        /// <param name="pC"></param>
        /// <param name="pB"></param>
        /// <param name="distance"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pz"></param>
        private static void CalcPointOriented(double pXs, double pYs, double pZs, double pC, double pB, double distance, out double px, out double py, out double pz)
        {
            // Moves the point along the tool direction given by B and C (degrees) by the given
            // distance; the direction vector comes from Angle.GetVersorFromCBAxis.
            Vector3D dirTool = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(pB), Angle.DegreesToRadian(pC));
            px = pXs + dirTool.X * distance;
            py = pYs + dirTool.Y * distance;
            pz = pZs + dirTool.Z * distance;
        }
        /// <summary>
        /// Add interpolation points for orientation axis
        /// </summary>
        /// <param name="mxCentersPoint"></param>
        /// <param name="deltaAngle"></param>
        /// <param name="bOriented"></param>
        private static void AddAngledPoint(System.Collections.ArrayList mxCentersPoint, double deltaAngle, bool bOriented)
        {
            // Adds rotation-only rows at the last point, stepping C from _lastQuotaC by 1 degree
            // toward _lastQuotaC + deltaAngle, then stores the new C. deltaAngle must be non-zero,
            // and callers pass it only after CalceAngleDiff returned true.
            double angleNew, angleCur, angleAbs, anglePrevious;
            angleNew = _lastQuotaC;
            anglePrevious = 0;
            double passoMax = 1;
            angleAbs = deltaAngle;
            // Example: C 10 and delta 2.5 add rows at 10, 11 and 12, then the exact end row at
            // 12.5 below, and _lastQuotaC becomes 12.5.
            for (angleCur = _lastQuotaC; deltaAngle > 0 ? angleCur <= _lastQuotaC + angleAbs : angleCur >= _lastQuotaC + angleAbs; angleCur = angleCur + Math.Sign(deltaAngle) * passoMax)
            {
                angleNew = angleCur;
                RowIsoProfile lastPoint = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1];
                // S is subtracted because AggiungiPuntoAlProfilo adds it back. With bOriented, the
                // orientation offset uses _lastQuotaC, which is unchanged inside this loop.
                AggiungiPuntoAlProfilo(ref mxCentersPoint, lastPoint.PointXYZ.X, lastPoint.PointXYZ.Y,
         lastPoint.PointXYZ.Z - _pgmInfo.S, _pgmInfo.S, angleNew, _lastQuotaB, _lastFeed, bOriented);
                anglePrevious = angleNew;
            }
            // Adds the exact end angle when the 1-degree steps did not land on it.
            if (anglePrevious != _lastQuotaC + deltaAngle)
            {
                RowIsoProfile lastPoint = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1];
                AggiungiPuntoAlProfilo(ref mxCentersPoint, lastPoint.PointXYZ.X, lastPoint.PointXYZ.Y,
         lastPoint.PointXYZ.Z - _pgmInfo.S, _pgmInfo.S, _lastQuotaC + deltaAngle, _lastQuotaB, _lastFeed, bOriented);
            }
            // Later rows and the next corner test start from the rotated C.
            _lastQuotaC += deltaAngle;
        }
        #endregion
        #region 'Set/Mill 4 AXIS Milling'
        /// <summary>
        /// Compile a program for execute a milling with 4 axis (2 for translation, 1 for the arc and 1 the Z tilt)
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        internal static RecMxPezzoOut CompileSetMillWrap(RecMxPezzoIn rec, ref int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Wrap/projection compile: the profile is built as a Profile3D, wrapped onto or
            // projected along the generatrix, then converted to rows and checked like the 4-axis
            // path.
            double offsetAria = 0.0;// if needed set air value (this type of job >= 0)
            int toolID = 0;
            int toolPos2 = 0;
            int toolPos3 = 0;
            int toolPos4 = 0;
            int toolPos = 0;
            int ignoreToolID = 0;

            // Only side 1 can carry the wrapped profile; the generatrix itself lives on sides
            // 3..6.
            if (rec.Side != 1)
            {
                errorMessage = _lang.GetMessage(6);
                return null;
            }

            toolID = rec.Tool;

            // check tools
            if (!Milling.CheckTools(rec, ref errorMessage, ref toolPos, ref toolPos2, ref toolPos3, ref toolPos4, _pgmInfo, _tecno)) return null;

            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Iso5"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Iso5");
            if (!System.IO.Directory.Exists(TpaIni.GetDirProduct() + "\\Tab5Axis"))
                System.IO.Directory.CreateDirectory(TpaIni.GetDirProduct() + "\\Tab5Axis");

            int side = rec.Side;
            // A missing side entry yields null from the Hashtable.
            _setupSide = (RecMxDefSide)_sideInfoList[rec.Side];
            int group = rec.Group;
            // eventually force a real assembly (if two heads or three spindles are available)
            AxisParam axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(toolPos);
            if (axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int machine = axisLimit.machineID;

            //To compute RPM from xml the following  needed informations.
            Aggregat aggregat = new Aggregat();
            // The aggregate data loaded here drives all the tool, spindle and axis checks below.
            if (!aggregat.LoadAggregat(side, machine, group, toolID, (int)rec.Gen2, _pgmInfo, ref errorMessage))
                return null;

            // check/set axis for profile end
            aggregat.CheckIgnoreCOffset(false);

            // Same ignore rule as the 4-axis path; a tool marked FiveMotion = 1 overrides the
            // aggregate value.
            ignoreToolID = aggregat.bFiveMotionPlus ? aggregat.nFiveMotionPlusSpindle : 0;
            if (aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
                ignoreToolID = toolPos; //  tool moves 5 axis, ignored by cinematic
            // check towels max depth
            if (!Milling.CheckMaxDepth(toolPos, aggregat.parCorrector, _pgmInfo))
            { errorMessage = _lang.GetMessage(34 + 9); return null; }
            int referenceToGroupAggregat = aggregat.ReferenceAggragat;
            int type = aggregat.ToolDataInfo.type;// 2=UT_FRESATURA
            // The tool side code is checked below: bit 0 must be set.
            ToolCodSide typeSide = (ToolCodSide)(aggregat.ToolDataInfo.nSide);
            ToolCodSubWork typeSub = (ToolCodSubWork)aggregat.ToolDataInfo.subType;
            // head positioning data
            RecMxPezzoOut item;
            item = new RecMxPezzoOut();
            item.CodOp = 323;
            item.Faccia = rec.Side;
            item.Nmacch = machine;
            item.Ngroup = group;
            item.Orig = (int)rec.FieldO;
            item.nSubGru = 1;
            item.T[0] = toolPos;
            item.T[1] = toolPos2;
            // T[6] is 1 and Linea is 0 for wrapped profiles, where the 4-axis path uses T[6] 0 and
            // Linea 1.
            item.T[6] = 1;
            item.T[9] = referenceToGroupAggregat;
            item.T[4] = (rec.Gen3 == 0 ? 0 : 1 /*NC_ID_X5CINAA_RIV3_LUNATA*/)
                        + (rec.Gen4 == 0 ? 0 : 2/*NC_ID_X5CINAA_RIV4_LUNATA*/);
            item.T[5] = rec.Gen5 == 0 ? 0 : 1;// (short)NC_ID_X5CINAA_IMPRONTA_FACCIA
            item.T[10] = toolID;
            item.Linea = 0;
            item.T[13] = ignoreToolID;
            item.Diametro = aggregat.toolDiameter;
            item.T[16] = aggregat.ToolDataInfo.type;
            item.T[17] = aggregat.ToolDataInfo.subType;
            item.gDouble14 = rec.ValCRF;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            // The current negative profile id, reused for the spline file name before it is
            // decremented.
            item.Gint1 = AutomaticIdISO;

            // very high feed insert arc 
            _feedInsertArc = rec.Gen1;

            // external end requested
            double zLayer = rec.ZLayer;

            // set wrap or projection on tool central line
            WrapProjection workType = (WrapProjection)rec.FourAxisNew;

            // do not use orientation axes for profile
            bool OverStationaryHead = rec.ZAbs == 1;

            // 5 axis not coerent values
            if (aggregat.ToolDataInfo.type != 2 ||
                (OverStationaryHead &&
              (aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.TT &&
               aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType != ElectroSpindleType.PP)))
            {
                // Requires a milling tool; when the head stays fixed (ZAbs == 1) the spindle must
                // also be TT or PP.
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // angle C is not used in 'theta' spindles
            if ((byte)aggregat.ToolDataInfo.tool["nWithRotationB"].Value != 0)
            {
                // Tools with B rotation are rejected for wrapping.
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // The tool side code must have bit 0 set.
            if (!BitUtils.IsBitSetUInt16((UInt16)typeSide, 0))
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // The feed is reset before the default chain below fills it.
            _lastFeed = 0f;

            #region Set XML PARAMETERS (old ptp eredity ...)
            // Editor does not have defaults for tecnology fields
            offsetAria = aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ? 10 : aggregat.parMachine.DefaultAir.DefaultAirRouter;
            // A positive AriaTool overrides the machine default air distance.
            if ((double)aggregat.ToolDataInfo.tool["AriaTool"].Value > 0)
                offsetAria = (double)aggregat.ToolDataInfo.tool["AriaTool"].Value;

            #endregion Set XML PARAMETERS (old ptp eredity ...) 

            // Compute RPM
            if (!Aggregat.ComputeRPMAccDec(rec, item, aggregat.ToolDataInfo.tool, aggregat._toolUsed, true, ref errorMessage))
                return null;

            // in 4 assi sono 3 assi per cui modifico solo alfa
            // carico i dati del profilo
            double ofsz = aggregat.toolFulcrum; //offset mandrino verticale
            // The same projected fulcrum length and radius lift as the 4-axis path. Only Agg4Assi
            // is used afterwards, through correctorZrif.
            if (typeSub == ToolCodSubWork.enFRESAMULTIPROFILO)
                ofsz += aggregat.toolLength - aggregat.toolLengthUsed;
            ofsz *= Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            double Agg4Assi = (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
            Agg4Assi += ofsz;
            // ofsz is zeroed so the air computation gets no vertical spindle offset.
            ofsz = 0;

            // correzione di riferimento, si no collisioni in bassa con aria da sotto
            double correctorZrif = Math.Max((double)aggregat.ToolDataInfo.tool["correctorZAria"].Value, Agg4Assi);
            // Reference point for the air computation, and also the Z reference for detecting Z
            // changes in the loop.
            Point3D riferimento = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
            Point3D puntoAria;

            double deltaV, deltaG, airFree;
            double airValue = 0;

            // Profile start and end are locked at the higher of the record Z and the air distance.
            double airExpire = Math.Max(rec.QuotaZ, offsetAria);
            Face airTopFace;

            // find air quotas normal (add underpodZ to point if needed)
            Milling.ComputeAirQuoteNormal(riferimento, airExpire, offsetAria, ofsz, aggregat.toolDiameter, (double)aggregat.ToolDataInfo.tool["correctorZAria"].Value,
                                          _pgmInfo.GetMaxHeightQAria(aggregat.parMachine.DefaultAir), _setupSide, aggregat, _pgmInfo,
                                          out puntoAria, out airValue, out deltaV, out deltaG, out _localCosDir, out airTopFace, out airFree);

            // From here on, offsetAria is the free air value used for the approach Z and the start
            // point.
            offsetAria = airFree; // i setted the free value

            // si e' qui i settaggi standard di tvelin lavorazi
            if (rec.VRe < 0.001)
                rec.VRe = (float)(aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value);
            if (rec.VRe < 0.001)
                rec.VRe = 0.5f; // default velin...

            // The first profile element uses this feed; later elements get theirs from
            // SetInterpolationSpeed.
            _lastFeed = rec.VRe;

            #region GENERATE TEMP FILE (PATH)

            System.Collections.ArrayList mxCentersPoint = new System.Collections.ArrayList();
            Header5Axis Header = new Header5Axis();
            Punto5Assi Punto = new Punto5Assi();
            Utensile datiUtensile = new Utensile();
            // The profile is given in flat coordinates and only becomes 3D with angles after
            // wrapping or projection.
            Profile3D profile = new Profile3D();
            Point3D pointProfile;
            Point2D pointArcProfile;
            // iNext is the index of rec1's successor; the loop reads records past it, so the list
            // must continue after the profile.
            int iNext = nRec + 1;
            RecMxPezzoIn recPrevious;
            RecMxPezzoIn rec2 = rec;
            RecMxPezzoIn rec1 = recNext;
            bool orientationPoint = false;

            // insert lock point at the profile star (expire Z is 0, and is for stat)
            profile.StartPointOfProfile(new Point3D(rec.QuotaX, rec.QuotaY, airExpire));
            // The start is a locked point at the air height, then a forced orientation point at
            // the record position.
            pointProfile = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
            profile.AddLinear(pointProfile, _lastFeed, true);

            double heightPodWithAngle;
            // Consumes consecutive segment (2412) and arc (2413) records.
            while (rec1.CodOp == 2412 ||
                  rec1.CodOp == 2413)
            {
                pointProfile = new Point3D(rec1.QuotaX, rec1.QuotaY, rec1.QuotaZ);
                // refine last point
                recPrevious = _records[iNext + 1];
                // Despite its name, recPrevious is read at index iNext + 1, which is checked to
                // see whether the profile ends after the current element.
                orientationPoint = recPrevious.CodOp != 2412 &&
                                   recPrevious.CodOp != 2413;
                // An element is also marked as an orientation point when its Z differs from the
                // previous point by more than 0.001.
                orientationPoint = orientationPoint || Math.Abs(pointProfile.Z - riferimento.Z) > 0.001;

                if (rec1.CodOp == 2412) // segment
                {
                    SetInterpolationSpeed(rec1, rec1.CodOp, rec2.CodOp, ref _lastFeed, aggregat);
                    // A positive record feed overrides the value SetInterpolationSpeed chose.
                    _lastFeed = rec1.VRe > 0.001 ? rec1.VRe : _lastFeed;
                    profile.AddLinear(pointProfile, _lastFeed, orientationPoint);
                }
                else // arc
                {
                    SetInterpolationSpeed(rec1, rec1.CodOp, rec2.CodOp, ref _lastFeed, aggregat);
                    _lastFeed = rec1.VRe > 0.001 ? rec1.VRe : _lastFeed;
                    // Arcs must be given by centre (Machine == 0); other forms are rejected with
                    // the text "Not Valid Arc".
                    if (rec1.Machine == 0)
                        pointArcProfile = new Point2D(rec1.CentreX, rec1.CentreY);
                    else
                    {
                        errorMessage = "Not Valid Arc";
                        return null;
                    }
                    // Group 1 selects one arc direction; no mirroring is applied to this profile
                    // before wrapping.
                    profile.AddArc(pointProfile, pointArcProfile, rec1.Group == 1, _lastFeed, orientationPoint);
                }

                rec2 = rec1;
                rec1 = _records[iNext = iNext + 1];
                // The point just added becomes the Z reference for the next element.
                riferimento = pointProfile;
            }

            // add point in air free under pod
            pointProfile = new Point3D(pointProfile.X, pointProfile.Y, airExpire);
            // The profile ends with a forced point at the air height above the last position.
            profile.AddLinear(pointProfile, _lastFeed, true);
            // harmonize profile to working start, distances less 0.001 mm
            bool errorGenerativeRight;
            System.Collections.Generic.List<PointOut> profileProcessed;
            // Initialised so that a failure without a specific code maps to message 406.
            EnTpaCodErrWrap errorCodeWrap = EnTpaCodErrWrap.errNormalNotFound;
            // FourAxisNew selects wrapping onto the generatrix or projection along it; both use
            // the generatrix from CompileSetMillGeneratrice.
            if (workType == WrapProjection.Wrap)
                errorGenerativeRight = profile.WrapProfile(_genInX, OverStationaryHead, zLayer, _gen, out profileProcessed, ref errorCodeWrap);
            else
                errorGenerativeRight = profile.ProjectProfile(_genInX, OverStationaryHead, zLayer, _gen, out profileProcessed, ref errorCodeWrap);
            if (!errorGenerativeRight)
            {
                // The known wrap errors map to messages 405 and 406; any other code is reported by
                // its enum name.
                if (errorCodeWrap == EnTpaCodErrWrap.errNotOverCad)
                    errorMessage = _lang.GetMessage(5 + BASE_ID_ERR_GEN);
                else if (errorCodeWrap == EnTpaCodErrWrap.errNormalNotFound)
                    errorMessage = _lang.GetMessage(6 + BASE_ID_ERR_GEN);
                else
                    errorMessage = errorCodeWrap.ToString();
                return null;
            }

            // compute ptp specific heights for air
            if (Optimize.customerID == CustomerType.Bratelix)
                if (!Optimize.IsMTMachine())
                    if (_tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod != 0)
                        for (int k = 0; k < profileProcessed.Count; k++)
                        {
                            // The pod clearance check here uses each processed point's own tilt,
                            // since wrapping changes B along the path.
                            PointOut point = profileProcessed[k];
                            heightPodWithAngle = (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(Math.Abs(point.B)));
                            double quota = point.PuntoXYZ.Z - heightPodWithAngle;
                            quota += _pgmInfo.pgmOffsetTotal.Z;
                            CheckOAZTool(point.B, ref quota, aggregat, heightPodWithAngle);
                            if (quota < _tecno.tecPar.ParMachine[machine - 1].DefaultAir.FreeSpaceUnderPod)
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }

            // Converts the processed points into rows, adding prism angles, mirroring and
            // duplicate rows for stops and the first point.
            CopyProfileAndConvertAngles(profileProcessed, ref mxCentersPoint, aggregat);

            // posizionamenti x,y,c,(b) mi manca solo la a finale
            nRec = iNext - 1;	// salto fino alla fine 

            // nRec already points at the last consumed record. The tool and spindle values here
            // feed both the kinematics and the header.
            datiUtensile.Diametro = aggregat.toolDiameter;
            datiUtensile.Lunghezza = aggregat.toolLength;
            datiUtensile.NasoFulcro = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
            datiUtensile.Disassamento1 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
            datiUtensile.Disassamento2 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
            datiUtensile.Disassamento3 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
            datiUtensile.Disassamento4 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
            Header.Diameter = datiUtensile.Diametro;
            Header.Length = datiUtensile.Lunghezza;
            Header.NasoFulcro = datiUtensile.NasoFulcro;
            Header.Disassamento1 = datiUtensile.Disassamento1;
            Header.Disassamento2 = datiUtensile.Disassamento2;
            Header.Disassamento3 = datiUtensile.Disassamento3;
            Header.Disassamento4 = datiUtensile.Disassamento4;
            Header.ToodID = toolID;
            Header.EnableTestLimits = _tecno.EnableTestLimit5Axis ? 1 : 0;

            // Grant that in half-guided (z axis frozen), we use the same axis for distances compute before the exsolution inverse kinematics  
            EnumTecnoTesta theTech = (EnumTecnoTesta)aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType;
            double theUnivOffX = 0;
            double theUnivOffZ = 0;
            double theUnivAlpha = 0;
            double theUnivBeta = 0;

            // Only zero-positioning heads use UNIVER kinematics here; aggregates on a normal
            // spindle do not, unlike the 4-axis path.
            if (IsFiveAxisZeroPositioning(aggregat))
            {
                // Example: fulcrum 150 and length 100 give 50. The beta is the record's B, not the
                // output qB.
                theUnivOffX = aggregat.toolFulcrum - aggregat.toolLength;
                theUnivOffZ = (double)aggregat.ToolDataInfo.tool["offsetZ"].Value;
                theUnivAlpha = 90 - aggregat.toolAlfaOffset;
                theUnivBeta = rec.QuotaB;
                if (!CalcMinMaxFiveAxis(mxCentersPoint, datiUtensile,
                                    theTech, true, out Header.MinX, out Header.MaxX,
                                    out Header.MinY, out Header.MaxY, out Header.MinZ, out Header.MaxZ,
                                    out Header.MinC, out Header.MaxC, out Header.MinA, out Header.MaxA,
                                    true, theUnivOffX, theUnivOffZ, theUnivAlpha, theUnivBeta))
                {
                    errorMessage = _lang.GetMessage(206);
                    return null;
                }
            }
            else if (!CalcMinMaxFiveAxis(mxCentersPoint, datiUtensile,
                                    theTech, true, out Header.MinX, out Header.MaxX,
                                    out Header.MinY, out Header.MaxY, out Header.MinZ, out Header.MaxZ,
                                    out Header.MinC, out Header.MaxC, out Header.MinA, out Header.MaxA))
            {
                errorMessage = _lang.GetMessage(206);
                return null;
            }

            // axis limits check (global min and max, just File content )
            //  attenzione che se ci sono C vincolanti allora devono perlomeno contenere C di partenza per il profilo
            // perchè altrimenti se arrotondo C inizio profilo a 360, poi controlli limiti con C iniziali e fallisce
            if (!CheckLimitRotantAxis(ref mxCentersPoint, axisLimit, Header, _lang, aggregat, true, 0, ref item, ref _lastQuotaC, ref _lastQuotaB, ref errorMessage))
            {
                // C limits are skipped and no second-solution offset is given, so the first try
                // (offset 0, factor 1) always passes and the rows keep their angles.
                return null;
            }

            // and compute the inverse fulcro position to locate in relation at quota XYZ and verify overall limits
            int idPistone = 1;

            // The same piston search as the 4-axis path: X/Y failures end the compile, and Z
            // failures try the next setting.
            int piEnd = aggregat.pistone1Length != 0 || aggregat.pistone2Length != 0 || aggregat.pistone3Length != 0 ? 8 : 1;
            double htPovera = 0;
            Point3D offsPistone = new Point3D();
            for (int ip = 1; ip <= piEnd; ip++)
            {
                if (piEnd > 1)
                {
                    if (!Milling.ComputePistoneData(ip, aggregat, ref htPovera, ref idPistone))
                        continue;
                }

                // nuovo metodo quote di arrivo NO angolo BZ, scelte direttamente
                offsPistone = new Point3D(aggregat.parMachine.ParHead[group - 1].Offs0X,
                              aggregat.parMachine.ParHead[group - 1].Offs0Y,
                              aggregat.parMachine.ParHead[group - 1].Offs0Z + htPovera);

                // The same approach Z composition as the 4-axis path.
                item.gDouble1 = correctorZrif + offsetAria + aggregat.ToolDataInfo.f_corZ + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + offsPistone.Z
                                + (double)aggregat.ToolDataInfo.tool["offsetZ"].Value;
                // Only zero-positioning heads add Offset1 here; positioning heads add Offset5.
                if (IsFiveAxisZeroPositioning(aggregat))
                    item.gDouble1 += aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
                if (IsFiveAxisPositioning(aggregat))
                    item.gDouble1 += aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
                if (!axisLimit.TestLimiteZ(item.gDouble1))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }
                item.gDouble5 = item.gDouble1;
                double minX = Header.MinX + offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
                double maxX = Header.MaxX + offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
                double minY = Header.MinY + offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
                double maxY = Header.MaxY + offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
                double minZ = Header.MinZ + offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;
                double maxZ = Header.MaxZ + offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;

                if (!axisLimit.TestLimiteX(minX))
                {
                    errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteX(maxX))
                {
                    errorMessage = _lang.GetMessage(100) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteY(minY))
                {
                    errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteY(maxY))
                {
                    errorMessage = _lang.GetMessage(101) + axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!axisLimit.TestLimiteZ(minZ))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }

                if (!axisLimit.TestLimiteZ(maxZ))
                {
                    if (ip >= piEnd)
                    {
                        errorMessage = _lang.GetMessage(102) + axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;// next slave piston value
                }
                item.gDouble15 = minZ;
                item.gDouble16 = maxZ;
                break;
            }

            // Piston id of the last setting examined.
            item.T[8] = idPistone;

            #region Punto di partenza, calcolo dalla formula cinematica l'XYZ del punto testa

            RowIsoProfile firstPoint = (RowIsoProfile)mxCentersPoint[0];
            // The start row's Z is set absolutely to S plus the free air, so the start position
            // sits in the air above the panel.
            firstPoint.PointXYZ.Z = _pgmInfo.S + offsetAria;
            // The same kinematics choice as the extents above.
            if (IsFiveAxisZeroPositioning(aggregat))
            {
                if (!GetFulcroUNIVER(firstPoint, datiUtensile, theTech, theUnivOffX, theUnivOffZ, theUnivAlpha, theUnivBeta,
                                     out Punto.PointXYZ.X, out Punto.PointXYZ.Y, out Punto.PointXYZ.Z))
                {
                    errorMessage = _lang.GetMessage(206);
                    return null;
                }
            }
            else if (!GetFulcro(firstPoint, datiUtensile, theTech, out Punto.PointXYZ.X, out Punto.PointXYZ.Y, out Punto.PointXYZ.Z))
            {
                errorMessage = _lang.GetMessage(206);
                return null;
            }
            Punto.A = ((RowIsoProfile)mxCentersPoint[0]).A;
            Punto.B = ((RowIsoProfile)mxCentersPoint[0]).B;
            Header.XP1 = Punto.PointXYZ.X;
            Header.YP1 = Punto.PointXYZ.Y;
            Header.ZP1 = Punto.PointXYZ.Z;
            Header.CP1 = Punto.A;
            Header.AP1 = Punto.B;
            #endregion

            Header.MatrixRows = mxCentersPoint.Count;
            // The file name uses the current negative id, as stored in Gint1.
            string curFile = Header5Axis.GetBinarySplineFileName(_pgmInfo.pgmName, _pgmInfo.compileMode, AutomaticIdISO);
            if (!Header.WriteSplineFW(mxCentersPoint, curFile))
            {
                errorMessage = _lang.GetMessage(1001) + " " + curFile;
                return null;
            }

            #endregion GENERATE TEMP FILE (PATH)

            // punto di partenza, calcolo dalla formula cinematica l'XYZ del punto testa
            item.qX = Punto.PointXYZ.X;
            item.qY = Punto.PointXYZ.Y;
            // The head Z is lifted by the radius times the sine of _lastQuotaB, which is left from
            // earlier compiles and only changed here by CheckLimitRotantAxis.
            item.qZ = Punto.PointXYZ.Z + (aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(_lastQuotaB));
            // The start angles come from the first converted row, after any C offset applied by
            // CheckLimitRotantAxis.
            item.qA = Punto.A;
            item.qB = Punto.B;
            item.gDouble2 = aggregat.toolLength;
            item.gDouble3 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset1;
            if (theTech == EnumTecnoTesta.NormaleCB) // lato lungo prisma
            {
                item.gDouble4 = 90;
            }
            else if (theTech == EnumTecnoTesta.Prismatica)
            {
                item.gDouble4 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2;
                item.gDouble9 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset5;
                item.gDouble10 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[0];
                item.gDouble11 = aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].CustParam[1];
                if (IsFiveAxisZeroPositioning(aggregat))
                {
                    item.gDouble12 = theUnivOffX;
                    item.gDouble13 = theUnivOffZ;
                    item.rf = theUnivAlpha;
                    item.qUsp = theUnivBeta;
                }
                else
                {
                    item.gDouble12 = item.gDouble13 = item.rf = item.qUsp = 0.0;
                }
            }

            // The total offsets are returned for placing the relative spline on the machine.
            item.qI = offsPistone.X + aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X;
            item.qJ = offsPistone.Y + aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y;
            item.qK = offsPistone.Z + aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z;

            item.Gint2 = Header.MatrixRows;
            // Moves the counter on so the next generated profile gets a new id.
            AutomaticIdISO--;
            // Running total collected while CopyProfileAndConvertAngles added the rows.
            item.qRu = ProfileLengthCalculation.TotalProfileLength;

            return item;
        }
        //-------------------------------------------------------------
        #endregion
        #region 'Set/Mill Generatrice'
        //--------------------------------------------------------------
        /// <summary>
        /// Define the generatrix profile used by the wrapping/projection workings
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="nRec"></param>
        /// <param name="errorMessage"></param>
        /// <returns>Return true if the generatrix has been created</returns>
        public static bool CompileSetMillGeneratrice(RecMxPezzoIn rec, ref int nRec, ref string errorMessage)
        {
            // The hardware key is read only until it once enables wrapping.
            if (!_wrapEnabled)
            {
                if (!ReadHardwareKey(ref errorMessage))
                    return false;
            }
            // The generatrix may only be defined on sides 3 to 6.
            if (rec.Side < 3 || rec.Side > 6)
            {
                errorMessage = _lang.GetMessage(6);
                return false;
            }
            Profile3D prof = new Profile3D();
            // A new generatrix replaces any earlier one, so the latest definition applies to all
            // later wrap compiles.
            _gen = new Generatrice();
            _gen.Reference = rec.FourAxisNew;
            // Sides 4 and 6 mark the generatrix as running along X.
            _genInX = rec.Side == 4 || rec.Side == 6;
            prof.StartPointOfProfile(new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ));
            Point3D pAttuale;
            Point2D pCentro = new Point2D(0, 0);
            // Consumes the following segment and arc records starting at nRec + 1; the list must
            // continue past the profile.
            RecMxPezzoIn item = _records[nRec += 1];
            while (item.CodOp == 2412 ||
                   item.CodOp == 2413)
            {
                pAttuale = new Point3D(item.QuotaX, item.QuotaY, item.QuotaZ);
                if (item.CodOp == 2412)
                    prof.AddLinear(pAttuale);
                else
                {
                    // Arcs must be given by centre; any other form fails with message 404.
                    if (item.Machine == 0)
                        pCentro = new Point2D(item.CentreX, item.CentreY);
                    else
                    {
                        int iErr = 4 + BASE_ID_ERR_GEN;
                        errorMessage = _lang.GetMessage(iErr);
                        return false;
                    }
                    prof.AddArc(pAttuale, pCentro, item.Group == 1);
                }
                item = _records[nRec += 1];
            }
            // nRec is left on the last profile record so the caller resumes just after it.
            nRec -= 1;
            ErrorsGeneratrice res = _gen.Create(prof);
            if (res != ErrorsGeneratrice.ok)
            {
                // Generatrix errors are negative codes; their absolute value plus 400 gives the
                // message id, for example -2 becomes 402.
                int iErr = Math.Abs((int)res) + BASE_ID_ERR_GEN;
                errorMessage = _lang.GetMessage(iErr);
                return false;
            }
            return true;
        }
        #endregion
        #region Computation Kinematic Functions
        /// <summary>
        /// Dummy exsastant call for Milling.cs generation
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static RowIsoProfile InverseKinematic(Utensile toolsData, RowIsoProfile point)
        {
            // With all extra parameters zero this is the standard prismatic fulcrum computation.
            return InverseKinematic(toolsData, point, 0, 0, 0, 0);
        }
        /// <summary>
        /// Exsastant kinematic inverse axes transformation 
        /// </summary>
        /// <param name="toolsData"></param>
        /// <param name="point"></param>
        /// <param name="univerLA"></param>
        /// <param name="univerOfsZ"></param>
        /// <param name="univerAlfa"></param>
        /// <param name="univerBeta"></param>
        /// <returns></returns>
        public static RowIsoProfile InverseKinematic(Utensile toolsData, RowIsoProfile point, double univerLA, double univerOfsZ, double univerAlfa, double univerBeta)
        {
            // The prism angle is Disassamento1 minus 180. Disassamento3 and Disassamento2 are the
            // lateral head offsets, NasoFulcro the offset along the head, and Disassamento4 the
            // tip offset.
            double gammaCB = -180 + toolsData.Disassamento1;
            double offsx = 0;
            double offsy = 0;
            double offsz = 0;
            double disx = toolsData.Disassamento3;
            double disy = toolsData.Disassamento2;
            double disz = toolsData.NasoFulcro;
            double puntaUtensile = toolsData.Disassamento4;
            // The extra aggregate length lengthens the tool vector.
            double lUT = toolsData.Lunghezza + univerLA;
            // C is measured with a -90 degree offset, so a C of 0 enters the formula as 90.
            double delta = -90;
            double angleAlphatInTheFormula = univerAlfa;
            double angleBetaTInTheFormula = univerBeta;
            double puntaFulcro = 0;
            double offsetZ = univerOfsZ;

            // Arguments are positional: puntaFulcro fills the puY slot and offsetZ the puZ slot of
            // the core overload.
            return InverseKinematic(gammaCB, offsx, offsy, offsz, disx, disy, disz, puntaUtensile,
                                    lUT, delta, angleAlphatInTheFormula, angleBetaTInTheFormula,
                                    puntaFulcro, offsetZ,
                                    point);
        }
        /// <summary>
        /// Exsastant kinematic inverse axes overloaded transformation
        /// </summary>
        /// <param name="toolsData"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static RowIsoProfile InverseKinematic(Aggregat aggregat, RowIsoProfile pOperative, double gammaCB, bool IgnoraPuntaFulcro)
        {
            // Same model, driven by aggregate head offsets, with zero tool length and no extra
            // angles.
            double gammaA = -180 + gammaCB;
            double offsx = 0;
            double offsy = 0;
            double offsz = 0;
            double disx = aggregat.offsetHeadY1;
            double disy = aggregat.offsetHeadX;
            // The fulcrum length can be left out for callers that want the head point without it.
            double disz = IgnoraPuntaFulcro ? 0 : aggregat.toolFulcrum;
            double puntaUtensile = aggregat.offsetHeadY2;
            double lUT = 0;
            double delta = -90;
            double angleAlphatInTheFormula = 0;
            double angleBetaTInTheFormula = 0;
            double puntaFulcro = 0;
            double offsetZ = 0;

            return InverseKinematic(gammaA, offsx, offsy, offsz, disx, disy, disz, puntaUtensile,
                               lUT, delta, angleAlphatInTheFormula, angleBetaTInTheFormula,
                               puntaFulcro, offsetZ,
                               pOperative);
        }
        /// <summary>
        /// Kinematic inverse transformation: from the tool tip point to the head fulcrum
        /// </summary>
        /// <param name="gamma">prism angle [deg]</param>
        /// <param name="offsX"></param>
        /// <param name="offsY"></param>
        /// <param name="offsZ"></param>
        /// <param name="disX"></param>
        /// <param name="disY"></param>
        /// <param name="disZ"></param>
        /// <param name="puX"></param>
        /// <param name="lUT">tool length</param>
        /// <param name="delta">C axis offset [deg]</param>
        /// <param name="alpha">tool alpha [deg]</param>
        /// <param name="beta">tool beta [deg]</param>
        /// <param name="puY"></param>
        /// <param name="puZ"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private static RowIsoProfile InverseKinematic(double gamma, double offsX, double offsY, double offsZ, double disX, double disY, double disZ, double puX,
                                                      double lUT, double delta, double alpha, double beta, double puY, double puZ, RowIsoProfile point)
        {
            // Inputs are in degrees and converted once here; the returned A and B stay in radians.
            gamma = Angle.DegreesToRadian(gamma);
            delta = Angle.DegreesToRadian(delta);
            alpha = Angle.DegreesToRadian(alpha);
            beta = Angle.DegreesToRadian(beta);
            double angleC = Angle.DegreesToRadian(point.A);
            double angleB = Angle.DegreesToRadian(point.B);
            double sinB = Math.Sin(angleB);
            double cosB = Math.Cos(angleB);
            // C is measured from delta, so the -90 degree delta rotates the C reference by a
            // quarter turn.
            double angleCDelta = angleC - delta;
            double cosG = Math.Cos(gamma);
            double sinG = Math.Sin(gamma);
            double cosGsinG = cosG * sinG;
            double sinG2 = sinG * sinG;
            double cosG2 = cosG * cosG;
            double cosAlpha = Math.Cos(alpha);
            double sinAlpha = Math.Sin(alpha);
            double cosBeta = Math.Cos(beta);
            double sinBeta = Math.Sin(beta);
            double cosC = Math.Cos(angleCDelta);
            double sinC = Math.Sin(angleCDelta);

            // All offsets are negated once, so the formula below subtracts the rotated head vector
            // from the point.
            offsX *= -1;
            offsY *= -1;
            offsZ *= -1;
            disX *= -1;
            disY *= -1;
            disZ *= -1;
            puX *= -1;
            puY *= -1;
            puZ *= -1;
            lUT *= -1;

            // The point is shifted by the head origin offsets before the rotation is applied.
            double pointX = point.PointXYZ.X - offsX;
            double pointY = point.PointXYZ.Y - offsY;
            double pointZ = point.PointXYZ.Z - offsZ;

            // rotation matrix and translation of the head
            double r11 = cosC * cosB - sinB * sinC * cosG;
            // Rotation of a prism head: B spins about an axis tilted by gamma, then C rotates
            // about Z. At B = 0 the third row becomes (0, 0, 1), so only disZ and the tool Z move
            // the point vertically.
            double r12 = -cosC * sinB * cosG - sinC * sinG2 - sinC * cosB * cosG2;
            double r13 = cosC * sinB * sinG - sinC * cosGsinG + sinC * cosGsinG * cosB;
            double t1 = disX * cosC + disY * r12 + disZ * r13;
            double r21 = sinC * cosB + sinB * cosC * cosG;
            double r22 = -sinC * sinB * cosG + cosC * sinG2 + cosC * cosB * cosG2;
            double r23 = sinC * sinB * sinG + cosC * cosGsinG - cosC * cosB * cosGsinG;
            double t2 = disX * sinC + disY * r22 + disZ * r23;
            double r31 = -sinB * sinG;
            double r32 = cosGsinG * (1 - cosB);
            double r33 = sinG2 * cosB + cosG * cosG;
            // The vertical translation has no disX term, since the C rotation does not affect Z.
            double t3 = disY * r32 + disZ * r33;

            // tool vector
            double toolX = lUT * (cosAlpha * sinBeta) + puX;
            // The tool vector comes from the alpha/beta aggregate angles and the tool length, plus
            // the tip offsets.
            double toolY = lUT * (sinAlpha * sinBeta) + puY;
            double toolZ = lUT * cosBeta + puZ;

            // Example: B 0, no extra angles, length 100, NasoFulcro 50, other offsets 0 gives a
            // result Z of point Z + 150.
            RowIsoProfile result = new RowIsoProfile();
            result.PointXYZ.X = -(r11 * toolX + r12 * toolY + r13 * toolZ + t1) + pointX;
            result.PointXYZ.Y = -(r21 * toolX + r22 * toolY + r23 * toolZ + t2) + pointY;
            result.PointXYZ.Z = -(r31 * toolX + r32 * toolY + r33 * toolZ + t3) + pointZ;
            // The angles returned are the converted radians, not the degree inputs.
            result.A = angleC;
            result.B = angleB;
            return result;
        }
        /// <summary>
        /// Compute min and max of the head positions and of the rotant axes for the profile
        /// </summary>
        private static bool CalcMinMaxFiveAxis(System.Collections.ArrayList mxCentersPoint, Utensile toolsData, EnumTecnoTesta techHead, bool testLimit,
                                               out double minX, out double maxX, out double minY, out double maxY, out double minZ, out double maxZ,
                                               out double minC, out double maxC, out double minA, out double maxA)
        {
            // Same extents without UNIVER kinematics.
            return CalcMinMaxFiveAxis(mxCentersPoint, toolsData, techHead, testLimit, out minX, out maxX, out minY, out maxY, out minZ, out maxZ,
                                      out minC, out maxC, out minA, out maxA, false, 0, 0, 0, 0);
        }
        /// <summary>
        /// Compute min and max of the head positions and of the rotant axes for the profile
        /// </summary>
        private static bool CalcMinMaxFiveAxis(System.Collections.ArrayList mxCentersPoint, Utensile toolsData, EnumTecnoTesta techHead, bool testLimit,
                                               out double minX, out double maxX, out double minY, out double maxY, out double minZ, out double maxZ,
                                               out double minC, out double maxC, out double minA, out double maxA,
                                               bool b5AxZeroPos, double univerLA, double univerOfsx, double univeralfa, double univerBeta)
        {
            // Starts at plus and minus infinity: an empty list, or testLimit false for X/Y/Z,
            // leaves those bounds at infinity while still returning true.
            minC = minA = minX = minY = minZ = Double.PositiveInfinity;
            maxC = maxA = maxX = maxY = maxZ = Double.NegativeInfinity;
            double fulcroX, fulcroY, fulcroZ;
            for (int i = 0; i < mxCentersPoint.Count; i++)
            {
                RowIsoProfile row = (RowIsoProfile)mxCentersPoint[i];
                // Only with testLimit are the fulcrum positions computed, and any kinematic
                // failure aborts with false.
                if (testLimit)
                {
                    if (b5AxZeroPos)
                    {
                        if (!GetFulcroUNIVER(row, toolsData, techHead, univerLA, univerOfsx, univeralfa, univerBeta, out fulcroX, out fulcroY, out fulcroZ))
                            return false;
                    }
                    else if (!GetFulcro(row, toolsData, techHead, out fulcroX, out fulcroY, out fulcroZ))
                        return false;
                    if (fulcroX < minX) minX = fulcroX;
                    if (fulcroY < minY) minY = fulcroY;
                    if (fulcroZ < minZ) minZ = fulcroZ;
                    if (fulcroX > maxX) maxX = fulcroX;
                    if (fulcroY > maxY) maxY = fulcroY;
                    if (fulcroZ > maxZ) maxZ = fulcroZ;
                }
                // Row B gives the A range and row A gives the C range, the naming used by the
                // limit tests.
                if (row.B < minA) minA = row.B;
                if (row.A < minC) minC = row.A;
                if (row.B > maxA) maxA = row.B;
                if (row.A > maxC) maxC = row.A;
            }
            return true;
        }
        /// <summary>
        /// Compute the head fulcrum position for a profile point
        /// </summary>
        private static bool GetFulcro(RowIsoProfile point, Utensile toolsData, EnumTecnoTesta techHead, out double giuntoX, out double giuntoY, out double giuntoZ)
        {
            // Prismatic heads use the full inverse kinematics, and an exception there becomes a
            // false result with zero outputs.
            if (techHead == EnumTecnoTesta.Prismatica)
            {
                try
                {
                    RowIsoProfile fulcro = InverseKinematic(toolsData, point);
                    giuntoX = fulcro.PointXYZ.X;
                    giuntoY = fulcro.PointXYZ.Y;
                    giuntoZ = fulcro.PointXYZ.Z;
                }
                catch
                {
                    giuntoX = 0;
                    giuntoY = 0;
                    giuntoZ = 0;
                    return false;
                }
            }
            else
            {
                // Other heads place the fulcrum straight along the tool direction, at the tool
                // length plus NasoFulcro from the point.
                Vector3D dirTool = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(point.B), Angle.DegreesToRadian(point.A));
                giuntoX = point.PointXYZ.X + dirTool.X * (toolsData.Lunghezza + toolsData.NasoFulcro);
                giuntoY = point.PointXYZ.Y + dirTool.Y * (toolsData.Lunghezza + toolsData.NasoFulcro);
                giuntoZ = point.PointXYZ.Z + dirTool.Z * (toolsData.Lunghezza + toolsData.NasoFulcro);
            }
            return true;
        }
        /// <summary>
        /// Compute the head fulcrum position for a profile point, with universal aggregate data
        /// </summary>
        private static bool GetFulcroUNIVER(RowIsoProfile point, Utensile toolsData, EnumTecnoTesta techHead, double univerLA, double univerOfsZ, double univerAlfa, double univerBeta,
                                            out double giuntoX, out double giuntoY, out double giuntoZ)
        {
            // Prismatic heads pass the UNIVER parameters into the full inverse kinematics.
            if (techHead == EnumTecnoTesta.Prismatica)
            {
                try
                {
                    RowIsoProfile fulcro = InverseKinematic(toolsData, point, univerLA, univerOfsZ, univerAlfa, univerBeta);
                    giuntoX = fulcro.PointXYZ.X;
                    giuntoY = fulcro.PointXYZ.Y;
                    giuntoZ = fulcro.PointXYZ.Z;
                }
                catch
                {
                    giuntoX = 0;
                    giuntoY = 0;
                    giuntoZ = 0;
                    return false;
                }
            }
            else
            {
                // Other heads place the fulcrum at (length + extra) along the beta tilt, rotated
                // in plan by alfa - 90 + C. Example: length 100, extra 50, beta 90, alfa 90, C 0
                // gives X - 150, the same Y and almost the same Z.
                double lengthOnPlane = (toolsData.Lunghezza + univerLA) * Math.Sin(Angle.DegreesToRadian(univerBeta));
                giuntoX = point.PointXYZ.X - lengthOnPlane * Math.Cos(Angle.DegreesToRadian(univerAlfa - 90 + point.A));
                giuntoY = point.PointXYZ.Y - lengthOnPlane * Math.Sin(Angle.DegreesToRadian(univerAlfa - 90 + point.A));
                giuntoZ = point.PointXYZ.Z + (toolsData.Lunghezza + univerLA) * Math.Cos(Angle.DegreesToRadian(univerBeta));
            }
            return true;
        }
        /// <summary>
        /// Return the air point (over the panel) for the head orientation of the row
        /// </summary>
        private static RowIsoProfile GetAirPosition5Axis(RowIsoProfile row, Utensile toolsData, double airPosition, double ofs2, double ofs3, double ofs4)
        {
            // The absolute tilt is recovered from the prism angles so the height terms use the
            // real tool inclination.
            double angleB = Angle.DegreesToRadian(GetBValueFromAC(row.A, row.B, ofs2));
            // The height is the largest of the tilted tool radius and two head-clearance terms.
            double heightTool = toolsData.Diametro / 2.0 * Math.Sin(angleB);
            double heightHead = ofs4 * Math.Sin(angleB) - toolsData.Lunghezza * Math.Cos(angleB);
            double heightHeadOffset = ofs4 * Math.Sin(angleB) - (toolsData.Lunghezza + ofs3) * Math.Cos(angleB);
            // Example: at tilt 0 the radius term is 0 and both head terms are negative lengths, so
            // the height is 0 and Z = S + air.
            heightTool = Math.Max(heightTool, Math.Max(heightHead, heightHeadOffset));
            RowIsoProfile airRow = new RowIsoProfile(row);
            // Only Z matters to callers; X and Y are set to 0 and the angles are copied from the
            // row.
            airRow.PointXYZ = new Point3D(0, 0, _pgmInfo.S + airPosition + heightTool);
            return airRow;
        }
        /// <summary>
        /// Return the absolute tilt of the tool [deg] from the prism head axes
        /// </summary>
        private static double GetBValueFromAC(double valueC, double valueB, double gamma)
        {
            // Converts prism angles into a C/B direction and returns the absolute B in degrees, so
            // left and right tilts give the same height.
            valueB = Angle.DegreesToRadian(valueB);
            valueC = Angle.DegreesToRadian(valueC);
            gamma = Angle.DegreesToRadian(gamma);
            double angleB, angleC;
            Vector3D dirTool = Angle.GetVersorFromCAAxisPrisma(valueB, valueC, gamma);
            Angle.GetCBAxisFromVector(dirTool, out angleB, out angleC);
            return Math.Abs(Angle.RadianToDegrees(angleB));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clear FiveAxis cache informations
        /// </summary>
        public static void ClearFiveAxisData()
        {
            // Resets the profile id counter, the sub-ISO table and the generatrix before a new
            // program is compiled.
            AutomaticIdISO = -1;
            PathSubISO = new System.Collections.Hashtable();
            _gen = new Generatrice();
        }
        /// <summary>
        /// Return the new ISOCode for sub-profile 
        /// </summary>
        /// <returns></returns>
        public static int GetNewISOCode()
        {
            // Returns the current id and moves the counter on: the first call returns -1 and
            // leaves -2.
            AutomaticIdISO--;
            return AutomaticIdISO + 1;
        }
        /// <summary>
        /// Add an hash entry for subprofile
        /// </summary>
        /// <param name="numeroCurva"></param>
        /// <param name="fileNameCurva"></param>
        public static void AddPathSubISO(short numeroCurva, string fileNameCurva)
        {
            // Hashtable.Add throws if the curve number is already registered.
            PathSubISO.Add(numeroCurva, fileNameCurva);
        }
        /// <summary>
        /// Return the file name for the requested sub-profile ISO
        /// </summary>
        /// <param name="numCurva"></param>
        /// <returns></returns>
        public static string GetPathSubISO(short numCurva)
        {
            // Returns null when the curve number is not registered.
            return (string)PathSubISO[numCurva];
        }
        /// <summary>
        /// Decide if the working head has head positioning
        /// </summary>
        /// <param name="aggregat"></param>
        /// <returns></returns>
        public static bool IsFiveAxisPositioning(Aggregat aggregat)
        {
            // For one customer type the answer depends on work and side codes: code 2 is
            // positioning except for reference aggregate 0 and side codes 63/61/60; code 3 is
            // positioning except subwork codes 84 and 68.
            if (Optimize.customerID == CustomerType.Bratelix)
            {
                short codwork = (short)aggregat.ToolDataInfo.tool["codWork"].Value;
                if (codwork == 2)
                {
                    // side locati on XST 
                    short nSide = (short)aggregat.ToolDataInfo.tool["codSide"].Value;
                    // reference holes, rifilature is false
                    if (aggregat.ReferenceAggragat == 0 || nSide == 63 || nSide == 61 || nSide == 60)
                    {
                        return false;
                    }
                    return true;
                }
                else if (codwork == 3)
                {
                    // The existing note lists related subwork codes; only 84 and 68 are excluded
                    // here.
                    short nSubWork = (short)aggregat.ToolDataInfo.tool["codSubWork"].Value;
                    // note that TEDGE_WITH_MINIAGG = 86,  TEDGES_INCLINED_TOOL = 87
                    if (nSubWork == 84 || nSubWork == 68) return false;
                    return true;
                }
                return false;
            }
            else return aggregat.ReferenceAggragat > 0 &&
                    aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType == ElectroSpindleType.PP &&
                    (byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 &&
                    (byte)aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0;
        }
        /// <summary>
        /// Decide if the working head has head positioning
        /// </summary>
        /// <param name="aggregat"></param>
        /// <returns></returns>
        public static bool IsFiveAxisZeroPositioning(Aggregat aggregat)
        {
            // The counterpart for PP spindles: positioning with no rotation flags, zero
            // positioning when either C or B rotation is set. For one customer type it is simply
            // every PP spindle that is not positioning.
            if (Optimize.customerID == CustomerType.Bratelix)
                return aggregat.ReferenceAggragat > 0 &&
                         aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType == ElectroSpindleType.PP &&
                         !IsFiveAxisPositioning(aggregat);
            else return aggregat.ReferenceAggragat > 0 &&
                    aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].SpindleType == ElectroSpindleType.PP &&
                    ((byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0 ||
                           (byte)aggregat.ToolDataInfo.tool["nWithRotationB"].Value != 0);
        }
        /// <summary>
        /// Check if the heralding point is under animation working area
        /// </summary>
        /// <param name="axisLimit"></param>
        /// <param name="lang"></param>
        /// <param name="aggregat"></param>
        /// <param name="lastQuotaC"></param>
        /// <param name="lastQuotaB"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool CheckLimitRotantAxis(AxisParam axisLimit, RalneVo.ClassLibraries.TpaLanguage lang, Aggregat aggregat, ref double lastQuotaC, ref double lastQuotaB, ref string errorMessage)
        {
            // Checks a single head position instead of a whole profile: B against the A limits,
            // then C against the C limits with 360-degree offsets.
            if (!axisLimit.TestLimiteA(lastQuotaB))
            {
                errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                return false;
            }
            if (!axisLimit.TestLimiteA(lastQuotaB))
            {
                errorMessage = _lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                return false;
            }
            // try max 5 offsets anti-clock in resolution I dont know why is best an offset under anti, in case of work with B I must have better exclusion for new EC1 factor !!!
            int offsetNTry = IsFiveAxisPositioning(aggregat) ? 10 : 5;
            // Set by GetTryOffset; tries 5 to 9 would flip the sign of B, but here the second
            // solution offset is 0.
            double factorB = 0;
            double currentOffsetC = 0;
            for (int i = 0; i < offsetNTry; i++)
            {
                // Example: C -90 with C limits 0..720 fails at try 0 and passes at try 1 (+360),
                // so C becomes 270.
                currentOffsetC = GetTryOffset(i, lastQuotaC, 0, ref factorB);
                if (!axisLimit.TestLimiteC(lastQuotaC + currentOffsetC))
                {
                    errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                    continue;// next aiOffsetNTry
                }
                if (!axisLimit.TestLimiteC(lastQuotaC + currentOffsetC))
                {
                    errorMessage = _lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                    continue;// next aiOffsetNTry
                }
                // Only on success are B scaled and C shifted; when every try fails the values stay
                // as they were and errorMessage holds the C message.
                lastQuotaB *= factorB;
                lastQuotaC += currentOffsetC;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checking oaz tool
        /// </summary>
        /// <param name="quotaAxeB"></param>
        /// <param name="position"></param>
        /// <param name="aggregat"></param>
        private static void CheckOAZTool(double quotaAxeB, ref double position, Aggregat aggregat, double toolRadiusComp)
        {
            // A non-positive tool air corrector disables this adjustment.
            double oazTool = (double)aggregat.ToolDataInfo.tool["correctorZAria"].Value;
            if (oazTool <= 0) return;// if zero or unconfigured avoid

            // lunghezza utensile * costheta + raggio utensile
            double lengthTool = aggregat.toolFulcrum * Math.Cos(Angle.DegreesToRadian(quotaAxeB)) + toolRadiusComp;

            // Example: corrector 120, fulcrum 100, B 0, radius term 0 gives 120 - 100 = 20, so the
            // checked height drops by 20.
            double oazOld = oazTool - lengthTool;
            if (oazOld > 0)// if low updated do nothing
                position -= oazOld;
        }
        /// <summary>
        /// Compute the working speed for cutting
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="code"></param>
        /// <param name="codePrevious"></param>
        /// <param name="vLavPrev"></param>
        /// <param name="aggregat"></param>
        private static void SetInterpolationSpeed(RecMxPezzoIn rec, int code, int codePrevious, ref float vLavPrev, Aggregat aggregat)
        {
            // Decides the feed for one element and also stores it as the new previous feed.
            float feed;
            // Arcs of tool 1 use the insertion-arc feed: the record's Gen1 value, else the tool
            // fillet feed, else a percentage of the machine insertion speed.
            if (rec.Tool == 1 /*contornatore (1)*/&& code == 2413)
            {
                // very high feed insert arc 
                if (_feedInsertArc <= 0.001)
                {
                    if (aggregat.ToolDataInfo.tool.ContainsField("defaultFilletFeed") &&
                                  (float)aggregat.ToolDataInfo.tool["defaultFilletFeed"].Value > 0)
                        feed = (float)aggregat.ToolDataInfo.tool["defaultFilletFeed"].Value;
                    else
                    {
                        // Example: machine insertion speed 20 with ToolUsura 50 gives 20 * 50 /
                        // 100 = 10; a result of 0 becomes 1.
                        feed = (float)(aggregat.parMachine.Speed.VelInsertedArc * rec.ToolUsura) / 100;
                        if (feed == 0)
                            feed = 1;
                    }
                }
                else
                    feed = _feedInsertArc;
            }
            else
            {
                // Other elements use the record feed, then the previous feed when the element
                // follows a segment or arc, then the tool work feed, then the machine router
                // speed, and finally 1.
                feed = rec.VRe;
                if (rec.VRe < 0.001)
                {
                    if ((codePrevious == 2412) ||
                            (codePrevious == 2413))
                        feed = vLavPrev;
                    else if ((float)aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value > 0.001)
                        feed = (float)aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
                    else if (aggregat.parMachine.Speed.VelInterpRouter > 0.001)
                        feed = aggregat.parMachine.Speed.VelInterpRouter;
                    else
                        feed = 1;
                }
            }
            // The chosen feed becomes the previous feed for the next element.
            vLavPrev = feed;
        }
        /// <summary>
        /// Read the HW master key, for check the wrapping/projection functions
        /// </summary>
        /// <param name="errorDescription"></param>
        /// <returns></returns>
        private static bool ReadHardwareKey(ref string errorDescription)
        {
            // Checks the hardware key and caches in _wrapEnabled whether wrapping and projection
            // are enabled.
            TpaUBQ.HWKeysQueryClass KeysQuery = new TpaUBQ.HWKeysQueryClass();

            Int32 Result;
            Int32 ProKeyID = 0;

            // A zero result from the presence query counts as the key being found.
            Result = KeysQuery.CheckHardwareKeyPresence(16034);
            if (Result == 0)
                ProKeyID = 16034;
            else if (KeysQuery.CheckHardwareKeyPresence(0) != 0)
            {
                errorDescription = "Wrapping and Projection Profiles ERROR : Hardware Key not present, please contact your supplier";
                return false;
            }
            //Read Hardware Key
            byte[] rwKeyBuffer = (byte[])KeysQuery.ReadHardwareKey(ProKeyID);
            // Wrapping is enabled by a flag bit in the key buffer; the cached value lets later
            // calls skip the key.
            _wrapEnabled = ((rwKeyBuffer[34] & 0x10) == 0x10);
            if (!_wrapEnabled)
            {
                errorDescription = "Wrapping and Projection Profiles ERROR : Hardware Key Code invalid, please contact your supplier";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Z oriented Polar transformation
        /// </summary>
        /// <param name="s"></param>
        /// <param name="XVal"></param>
        /// <param name="YVal"></param>
        /// <param name="ZVal"></param>
        /// <param name="CRad"></param>
        /// <param name="BRad"></param>
        private static void CalcolaOffsetsZOrientata(double s, ref double XVal, ref double YVal, ref double ZVal, double CRad, double BRad)
        {
            // Works with depth below the surface: X/Y move by depth * sin B along C and the depth
            // shrinks by cos B. Example: S 18, Z 8, C 0, B 30 gives depth -10, X - 5, Z = -8.66 +
            // 18 = 9.34.
            ZVal = ZVal - s;
            XVal = XVal + Math.Cos(CRad) * (ZVal * Math.Sin(BRad));
            YVal = YVal + Math.Sin(CRad) * (ZVal * Math.Sin(BRad));
            ZVal = ZVal * Math.Cos(BRad);
            ZVal = ZVal + s;
        }
        /// <summary>
        /// Z oriented Polar transformation
        /// </summary>
        /// <param name="s"></param>
        /// <param name="XVal"></param>
        /// <param name="YVal"></param>
        /// <param name="ZVal"></param>
        /// <param name="CRad"></param>
        /// <param name="BRad"></param>
        private static void CalcolaOffsetsZLayer(RowIsoProfile line, double zLayer, double s, bool relProg, ref double XVal, ref double YVal, ref double ZVal, double CRad, double BRad)
        {
            // The layer offset is -zLayer for relative programs, otherwise the depth below the
            // surface minus zLayer. X/Y move by offset * tan B along C, and Z is unchanged.
            double offsetZ = relProg ? -zLayer : (ZVal - s) - zLayer;
            XVal = XVal + Math.Cos(CRad) * (offsetZ * Math.Tan(BRad));
            YVal = YVal + Math.Sin(CRad) * (offsetZ * Math.Tan(BRad));
        }
        /// <summary>
        /// Correction Polar transformation
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="correction"></param>
        /// <param name="XVal"></param>
        /// <param name="YVal"></param>
        /// <param name="ZVal"></param>
        /// <param name="CRad"></param>
        /// <param name="BRad"></param>
        private static void CalcolaOffsetsCorrezione(double radius, int correction, ref double XVal, ref double YVal, ref double ZVal, double CRad, double BRad)
        {
            // Correction 1 pushes one way and any other value the other. Example: radius 10,
            // correction 1, B 30, C 0 gives X - 8.66 and Z + 5.
            double verso = correction == 1 ? 1 : -1;
            XVal = XVal + verso * Math.Cos(CRad) * (-Math.Sign(BRad) * radius * Math.Cos(BRad));
            YVal = YVal + verso * Math.Sin(CRad) * (-Math.Sign(BRad) * radius * Math.Cos(BRad));
            ZVal = ZVal + verso * radius * Math.Abs(Math.Sin(BRad));
        }
        /// <summary>
        /// Turns wrapped or projected points into spline rows, converting angles for positioning
        /// heads, applying mirroring and adding the length of every row.
        /// </summary>
        private static void CopyProfileAndConvertAngles(System.Collections.Generic.List<PointOut> profileProcessed, ref System.Collections.ArrayList mxCentersPoint, Aggregat aggregat)
        {
            // The first row and every stop row are added twice.
            bool first = true;
            RowIsoProfile newRowProfile;
            double previousC = 0;
            double previousB = 0;
            foreach (PointOut pointOut in profileProcessed)
            {
                newRowProfile = new RowIsoProfile();
                newRowProfile.PointXYZ = new Point3D(pointOut.PuntoXYZ);
                // Positioning heads need prism angles: of the two solutions, the one closest to
                // the previous row is kept, with the first row compared against zero.
                if (IsFiveAxisPositioning(aggregat))
                {
                    Vector3D dirTool = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(pointOut.B), Angle.DegreesToRadian(pointOut.A));
                    double cF, rad, cF2, rad2;
                    Angle.Get2SolCAAxisPrismaFromVector(dirTool, Angle.DegreesToRadian(aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset2),
                                                        out rad, out cF, out rad2, out cF2);
                    // choose the solution nearest to the previous point
                    double distance1 = Math.Abs(rad - previousB) + Math.Abs(cF - previousC);
                    // Distances are sums of absolute radian differences in tilt and C.
                    double distance2 = Math.Abs(rad2 - previousB) + Math.Abs(cF2 - previousC);
                    if (distance2 < distance1)
                    {
                        cF = cF2;
                        rad = rad2;
                    }
                    // With almost no tilt C is undetermined, so the previous C is kept to avoid a
                    // spurious spin.
                    if (Math.Abs(rad) < 0.001)
                        cF = previousC;
                    newRowProfile.A = Angle.RadianToDegrees(cF);
                    newRowProfile.B = Angle.RadianToDegrees(rad);
                    // Tools with C rotation add the alpha offset after the choice, so the
                    // nearest-solution test uses the raw C.
                    if ((byte)aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0)
                        newRowProfile.A += aggregat.toolAlfaOffset;
                    previousC = cF;
                    previousB = rad;
                }
                else
                {
                    newRowProfile.A = pointOut.A;
                    newRowProfile.B = pointOut.B;
                }
                // Row feed comes from the processed point's velocity; area mirror then shifts X by
                // the panel length.
                newRowProfile.F = (float)pointOut.Vel;
                // mirror on profile not working mirror!!!!
                if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
                    newRowProfile.PointXYZ.X -= _pgmInfo.L;

                // live computations
                ProfileLengthCalculation.AddLine(newRowProfile.PointXYZ.X, newRowProfile.PointXYZ.Y, newRowProfile.PointXYZ.Z);
                // Each row's length is added before storing, so TotalProfileLength covers the rows
                // written.
                mxCentersPoint.Add(newRowProfile);
                // Stop points are repeated, giving a duplicate row at each stop.
                if (pointOut.bStop)
                    mxCentersPoint.Add(newRowProfile);
                // The first row is repeated once.
                if (first)
                {
                    first = false;
                    mxCentersPoint.Add(newRowProfile);
                }
            }
        }
        /// <summary>
        /// Check if the heralding point is under animation working area
        /// </summary>
        /// <param name="mxCentersPoint"></param>
        /// <param name="axisLimit"></param>
        /// <param name="header"></param>
        /// <param name="lang"></param>
        /// <param name="aggregat"></param>
        /// <param name="escludiTestLimitiAsseC"></param>
        /// <param name="offsetC2Sol"></param>
        /// <param name="item"></param>
        /// <param name="lastQuotaC"></param>
        /// <param name="lastQuotaB"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private static bool CheckLimitRotantAxis(ref System.Collections.ArrayList mxCentersPoint, AxisParam axisLimit, Header5Axis header, RalneVo.ClassLibraries.TpaLanguage lang, Aggregat aggregat, bool escludiTestLimitiAsseC, double offsetC2Sol, ref RecMxPezzoOut item, ref double lastQuotaC, ref double lastQuotaB, ref string errorMessage)
        {
            // The tilt range is tested once; only C gets the offset search.
            if (!axisLimit.TestLimiteA(header.MinA))
            {
                errorMessage = lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                return false;
            }
            if (!axisLimit.TestLimiteA(header.MaxA))
            {
                errorMessage = lang.GetMessage(105) + axisLimit.ExtraLimitInfo;
                return false;
            }
            // try max 5 offsets anti-clock in resolution I dont know why is best an offset under anti, in case of work with B I must have better exclusion for new EC1 factor !!!
            int offsetNTry = IsFiveAxisPositioning(aggregat) ? 10 : 5;
            // Filled by GetTryOffset: 1 keeps B and -1 flips it for the second solution tries.
            double factorB = 0;
            double currentOffsetC = 0;
            // Tries 0 to 4 shift C by 0, +360, -360, +720 and -720; positioning heads also try 5
            // to 9 with B flipped and offsetC2Sol added.
            for (int aiOffsetNTry = 0; aiOffsetNTry < offsetNTry; aiOffsetNTry++)
            {
                // Example: C range -90..30 with limits 0..720 fails at try 0 and passes at try 1
                // (+360), so every row's C moves to the 270..390 range.
                currentOffsetC = GetTryOffset(aiOffsetNTry, header.MinC, offsetC2Sol, ref factorB);
                // When excluded, the first try always passes and the rows keep their angles.
                if (!escludiTestLimitiAsseC)
                {
                    if (!axisLimit.TestLimiteC(header.MinC + currentOffsetC))
                    {
                        errorMessage = lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                        continue;// next aiOffsetNTry
                    }
                    if (!axisLimit.TestLimiteC(header.MaxC + currentOffsetC))
                    {
                        errorMessage = lang.GetMessage(104) + axisLimit.ExtraLimitInfo;
                        continue;// next aiOffsetNTry
                    }
                }
                // Se è una testa 5 assi devo allineare gli angoli affinchè posso rimanere nel dominio di ricerca 0;720
                // Devo ruotare anche tutti gli angoli precedenti (questo è il motivo per ui non funzionava l'algoritmo del CPG che fa rientrare gli assi)
                AdjustAnglesToProfile(ref mxCentersPoint, currentOffsetC, factorB);
                // The output record and the shared current angles are shifted like the rows, so
                // the start point and later points stay consistent.
                item.qB *= factorB;
                _lastQuotaB *= factorB;
                item.qA += currentOffsetC;
                _lastQuotaC += currentOffsetC;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ajust C and B value to work in 0;360
        /// </summary>
        /// <param name="mxCentersPoint"></param>
        /// <param name="offsetC"></param>
        /// <param name="factorB"></param>
        private static void AdjustAnglesToProfile(ref System.Collections.ArrayList mxCentersPoint, double offsetC, double factorB)
        {
            // Shifts C and scales B on every row into a new list that replaces the caller's list.
            System.Collections.ArrayList mxCentersPointNew = new System.Collections.ArrayList(mxCentersPoint.Count);
            for (int curP = 0; curP < mxCentersPoint.Count; curP++)
            {
                RowIsoProfile MxCentersPoint = (RowIsoProfile)mxCentersPoint[curP];
                MxCentersPoint.A += offsetC;
                MxCentersPoint.B *= factorB;
                mxCentersPointNew.Add(MxCentersPoint);
            }
            // The ref parameter makes the caller's variable point to the new list.
            mxCentersPoint = mxCentersPointNew;
        }
        /// <summary>
        /// Return the offset for the NZ tangency for a 180 degree rotation 
        /// </summary>
        /// <param name="nTry"></param>
        /// <param name="cValue"></param>
        /// <param name="offsetC2Sol"></param>
        /// <param name="factorB"></param>
        /// <returns></returns>
        private static double GetTryOffset(int nTry, double cValue, double offsetC2Sol, ref double factorB)
        {
            // Tries 0 to 4 keep B and move C by whole turns; tries 5 to 9 flip B and add the
            // second-solution offset. Any other index gives no change.
            double response = 0;
            switch (nTry)
            {
                case 0: factorB = 1; response = 0; break; //rimango tra -360<=gradi<0 
                case 1: factorB = 1; response = 360; break;//vado 0<=gradi<360
                case 2: factorB = 1; response = -360; break;//vado a -720<=gradi<-360
                case 3: factorB = 1; response = 720; break;//vado 360<=gradi<720
                case 4: factorB = 1; response = -720; break;//vado a -1080<=gradi<-720
                case 5: factorB = -1; response = offsetC2Sol; break;// passo dalla 2 soluzione
                case 6: factorB = -1; response = 360 + offsetC2Sol; break;// passo dalla 2 soluzione
                case 7: factorB = -1; response = -360 + offsetC2Sol; break;// passo dalla 2 soluzione
                case 8: factorB = -1; response = 720 + offsetC2Sol; break;// passo dalla 2 soluzione
                case 9: factorB = -1; response = -720 + offsetC2Sol; break;// passo dalla 2 soluzione
                default: factorB = 1; response = 0; break;
            }
            return response;
        }
        /// <summary>
        /// Returns the corner angle between the last segment and a new segment ending at (xVal,
        /// yVal).
        /// </summary>
        private static bool ChangeAngleXYLinToLin(System.Collections.ArrayList mxCentersPoint, double xVal, double yVal, ref double deltaAngle)
        {
            // A zero-length segment (within 0.0001 in X and Y) has no direction, so no rotation is
            // added.
            RowIsoProfile PPrev1 = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1];
            if (Math.Abs(PPrev1.PointXYZ.X - xVal) < 0.0001 && Math.Abs(PPrev1.PointXYZ.Y - yVal) < 0.0001)
                return false;
            // Needs at least two rows; the profile start is always added twice before the loop.
            RowIsoProfile PPrev2 = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 2];
            double angle1 = Math.Atan2(PPrev1.PointXYZ.Y - PPrev2.PointXYZ.Y, PPrev1.PointXYZ.X - PPrev2.PointXYZ.X);
            double angle2 = Math.Atan2(yVal - PPrev1.PointXYZ.Y, xVal - PPrev1.PointXYZ.X);
            angle1 = Angle.RadianToDegrees(angle1);
            angle2 = Angle.RadianToDegrees(angle2);
            return CalceAngleDiff(angle1, angle2, ref deltaAngle);
        }
        /// <summary>
        /// The incoming direction is the angle passed by the caller (the last arc end angle),
        /// compared with the direction of the new segment.
        /// </summary>
        private static bool ChangeAngleXYArcToLin(System.Collections.ArrayList mxCentersPoint, double xVal, double yVal, double AnglePrev, ref double deltaAngle)
        {
            RowIsoProfile PPrev1 = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1];
            double angle2 = Math.Atan2(yVal - PPrev1.PointXYZ.Y, xVal - PPrev1.PointXYZ.X);
            angle2 = Angle.RadianToDegrees(angle2);
            return CalceAngleDiff(AnglePrev, angle2, ref deltaAngle);
        }
        /// <summary>
        /// Compares the last segment direction with the arc start angle, ignoring a zero-length
        /// step.
        /// </summary>
        private static bool ChangeAngleXYLinToArc(System.Collections.ArrayList mxCentersPoint, double xVal, double yVal, double AngleNext, ref double deltaAngle)
        {
            RowIsoProfile PPrev1 = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 1];
            if (Math.Abs(PPrev1.PointXYZ.X - xVal) < 0.0001 && Math.Abs(PPrev1.PointXYZ.Y - yVal) < 0.0001)
                return false;
            RowIsoProfile PPrev2 = (RowIsoProfile)mxCentersPoint[mxCentersPoint.Count - 2];
            double angle1 = Math.Atan2(PPrev1.PointXYZ.Y - PPrev2.PointXYZ.Y, PPrev1.PointXYZ.X - PPrev2.PointXYZ.X);
            angle1 = Angle.RadianToDegrees(angle1);
            return CalceAngleDiff(angle1, AngleNext, ref deltaAngle);
        }
        /// <summary>
        /// Both directions are given, so only the angle difference is computed.
        /// </summary>
        private static bool ChangeAngleXYArcToArc(System.Collections.ArrayList mxCentersPoint, double xVal, double yVal, double AnglePrev, double AngleNext, ref double deltaAngle)
        {
            return CalceAngleDiff(AnglePrev, AngleNext, ref deltaAngle);
        }
        /// <summary>
        /// Maps both angles into 0..360, treats values within 0.001 of 360 as 0, and returns the
        /// shortest signed change. Example: previous 350 and next 10 give -340, which wraps to +20.
        /// </summary>
        private static bool CalceAngleDiff(double AnglePrev, double AngleNext, ref double deltaAngle)
        {
            // Example: an atan2 result of -90 becomes 270.
            AnglePrev = AnglePrev < 0 ? AnglePrev + 360 : AnglePrev;
            AngleNext = AngleNext < 0 ? AngleNext + 360 : AngleNext;

            if (Math.Abs(AnglePrev - 360) < 0.001)
                AnglePrev = 0;
            if (Math.Abs(AngleNext - 360) < 0.001)
                AngleNext = 0;

            // Differences of 0.001 degrees or less count as no corner and leave deltaAngle
            // unchanged.
            if (Math.Abs(AnglePrev - AngleNext) > 0.001)
            {
                deltaAngle = AngleNext - AnglePrev;
                // Wrapping to -180..180 makes the head turn the short way.
                if (deltaAngle > 180)
                    deltaAngle -= 360;
                if (deltaAngle < -180)
                    deltaAngle += 360;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mirror computation for the alfa clockwise rotation [mirror on x]
        /// </summary>
        /// <param name="mirrorX"></param>
        /// <param name="mirrorY"></param>
        /// <param name="alfa"></param>
        private static void SpeculaAlfa(bool mirrorX, bool mirrorY, ref double alfa)
        {
            // Example: mirroring in X turns 30 into 150 and -45 into -135.
            if (mirrorX)
            {
                if (alfa >= 0) alfa = 180 - alfa; else alfa = -180 - alfa;
            }
            // Mirroring in Y negates the angle after any X mirroring.
            if (mirrorY) alfa = alfa * -1;

        }

        /// <summary>
        /// Definisce i parametri per un punto
        /// </summary>
        /// <param name="QuotaX"></param>
        /// <param name="QuotaY"></param>
        /// <param name="QuotaZ"></param>
        /// <param name="S"></param>
        /// <param name="QuotaC"></param>
        /// <param name="QuotaB"></param>
        private static void AggiungiPuntoAlProfilo(ref System.Collections.ArrayList mxCentersPoint, double QuotaX, double QuotaY, double QuotaZ, double S, double QuotaC, double QuotaB, double feed, bool bOrientation)
        {
            // Appends one row with the given C and B. With orientation, QuotaZ is a length along
            // the tool direction taken from _lastQuotaB and _lastQuotaC, not from the
            // QuotaC/QuotaB arguments.
            RowIsoProfile singolaRigaIso = new RowIsoProfile();
            if (bOrientation)
            {
                Vector3D dirTool = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(_lastQuotaB * -1), Angle.DegreesToRadian(_lastQuotaC));
                Vector3D OffsetOrientamento = new Vector3D(dirTool.X * QuotaZ, dirTool.Y * QuotaZ, dirTool.Z * QuotaZ);// QuotaZ è lunghezza
                QuotaX += OffsetOrientamento.X;
                QuotaY += OffsetOrientamento.Y;
                // Subtracting S here and adding it back below makes the stored Z equal to the
                // direction Z times the length, without adding S.
                QuotaZ = OffsetOrientamento.Z - S;
            }
            // Without orientation the stored Z is QuotaZ plus the thickness S.
            singolaRigaIso.PointXYZ = new Point3D(QuotaX, QuotaY, QuotaZ + S);
            singolaRigaIso.B = QuotaB;
            singolaRigaIso.A = QuotaC;
            singolaRigaIso.F = (float)feed;
            // Every added row counts toward the total profile length.
            ProfileLengthCalculation.AddLine(singolaRigaIso.PointXYZ.X, singolaRigaIso.PointXYZ.Y, singolaRigaIso.PointXYZ.Z);
            mxCentersPoint.Add(singolaRigaIso);
        }

        #endregion

    }
}
