/*
 * Translates the contour-milling rows of a part program (RecMxPezzoIn) into machine output rows
 * (RecMxPezzoOut) and checks axis, depth and collision limits along the way. All state is static,
 * so callers set Language, Technology, SideInfoList, SideCustom and ProgramInfo first and then
 * call one of the CompileSetMill variants for the row that opens a profile. That setup call loads
 * a fresh Aggregat, computes the approach position with a ComputeAirQuote method and retries the
 * limit tests over up to eight piston configurations. It then stores the origin, feed, safety Z
 * and angles in static fields. CompileLinearMill and CompileHelicMill read those fields to express
 * each following segment relative to the setup point. Whichever row is followed by a non-segment
 * row also builds the closing row through CompileResetMill, so the rows of one profile must be
 * compiled in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RalneVo.ClassLibraries;
using RalneVo.CadGeos.v2;
using RalneVo.PrinefenMath;
using RalneVo.Tecno.v2;
using RalneVo.ElabProfiles.v2;
using RalneVo.ElabSpline.v2;
using RalneVo.DBConf.v2;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// Every member is static, so only one profile is compiled at a time, and each setup call
    /// overwrites what the previous profile left in the fields below.
    /// </summary>
    class Milling
    {
        #region Costanti.

        /// <summary>
        /// Fallback air height used wherever the machine's DefaultAirRouter is below 0.001. A
        /// positive AriaTool value on the tool then overrides either value.
        /// </summary>
        public const double DEF_QARIAFRESE = 10.0;
        /// <summary>
        /// Last fallback for the penetration feed. The setup methods use it only when both rec.VRe
        /// and the tool's defaultPenetrationFeed are below 0.001, and they write the chosen value
        /// back into rec.VRe.
        /// </summary>
        public const float  VENFRESE       = 0.5f;            // Avanzamento fresatura di default.
        public const float  VLAVFRESE      = 1.0f;            // Avanzamento lavoro fresatura di default.

        /// <summary>
        /// Margin kept from the positive Y2 limit when CompileSetMill computes how far a tool may
        /// be shifted along Y2. See the yToolAjustement example there.
        /// </summary>
        private const double DistanceFromY2Limit = 1.0;
        private const double CORDAMIN            = 5.0;
        private const float VELPERRAGGIOMINIMO  = 2.0f;
        private const short ORARIO      = 0;                    // Verso di rotazione orario.
        private const short ANTIORARIO  = 1;                    // Verso di rotazione antiorario.
        private const short ESTERNO     = 1;                    // Registro settato con fresa esterna.
        private const short INTERNO     = 2;                    // Registro settato con fresa interna.

        private const short NOCORR      = 0;                    // Indica che la fresa è di centro.
        private const short CORRSX      = 1;                    // Indica che la fresa è a sinistra.
        private const short CORRDX      = 2;                    // Indica che la fresa è a destra.

        #endregion


        #region Campi interni e property.

        private static PrinefenLanguage _lang = null;
        /// <summary>
        /// Message source for every error produced here. Each failing check calls GetMessage on it,
        /// so it must be assigned before any compile method runs.
        /// </summary>
        public static PrinefenLanguage Language
        {
            get
            {
                return Milling._lang;                
            }
            set
            {
                Milling._lang = value;
            }
        }

        private static Technology _tecno = null;
        /// <summary>
        /// Tool database, axis limits and machine parameters. GetChipDeflectorData fills its
        /// outfits collection from file the first time it finds it null, so that call modifies this
        /// shared object.
        /// </summary>
        public static Technology Technology
        {
            get
            {
                return Milling._tecno;
            }
            set
            {
                Milling._tecno = value;
            }
        }

        private static Hashtable _sideInfoList = null;
        /// <summary>
        /// Side definitions keyed by side number, each cast to RecMxDefSide. The setup methods read
        /// the entry for rec.Side, and FaceSimilTo reads two entries to compare their faces.
        /// </summary>
        public static Hashtable SideInfoList
        {
            get
            {
                return Milling._sideInfoList;
            }
            set
            {
                Milling._sideInfoList = value;
            }
        }

        private static Hashtable _sideCustom = null;
        /// <summary>
        /// Alternate side definitions keyed by side number. CompileSetMill and
        /// CompileSetMillOriented switch to the entry here when the SideInfoList entry has
        /// Quadrante equal to 1.
        /// </summary>
        public static Hashtable SideCustom
        {
            get
            {
                return Milling._sideCustom;
            }
            set
            {
                Milling._sideCustom = value;
            }
        }

        private static ProgramInfo _pgmInfo = null;
        /// <summary>
        /// Program-wide settings read throughout: thickness S, program and field offsets, mirror
        /// modes (compileMode, mirrorY), program type and skipNextErrorBackMachine. The
        /// back-collision tests update that last flag by reference.
        /// </summary>
        public static ProgramInfo ProgramInfo
        {
            get
            {
                return Milling._pgmInfo;
            }
            set
            {
                Milling._pgmInfo = value;
            }
        }

        private static List<RecMxPezzoIn> _records = null;
        /// <summary>
        /// Input rows edited in place by MirrorXProfilo and MirrorXYProfilo, which walk from a
        /// given index through the line and arc rows that follow it.
        /// </summary>
        public static List<RecMxPezzoIn> MxPezzoIn
        {
            get
            {
                return Milling._records;
            }
            set
            {
                Milling._records = value;
            }
        }


        /// <summary>
        /// Inclination feed taken from rec.Gen1 at each setup. SetInterpolationSpeed uses it for
        /// arc rows when rec.Tool is 1 and the value exceeds 0.001.
        /// </summary>
        private static float _feedInsertArc = 0.0f;
        /// <summary>
        /// Most recent work feed. Every setup first zeroes it and then stores the penetration feed.
        /// SetInterpolationSpeed updates it for ordinary segments and reuses it when a segment has
        /// no feed of its own. CompileResetMill copies it into the reset row.
        /// </summary>
        private static float _lastFeed;
        /// <summary>
        /// Set true only by CompileSetMill4Axis; the other setups and the four-axis branch of
        /// CompileResetMill clear it. While it is set, segments mark T[12] and carry a C value, and
        /// the reset row gets the tool-vector offsets instead of the plain safety lift.
        /// </summary>
        private static bool _interpolationWithC;
        /// <summary>
        /// Safety height written into the reset row's gDouble1. Most setups store the larger of the
        /// setup row's gDouble1 and qZ, while CompileSetMillCnc90 stores gDouble1 alone.
        /// </summary>
        private static double _ZSicurezza;
        /// <summary>
        /// Side definition used by the current profile. Later checks read its P0, and the oriented
        /// air-quote methods read its Face.
        /// </summary>
        private static RecMxDefSide _setupSide;
        /// <summary>
        /// Limits of the tool position chosen at setup. Every X, Y, Z, head, rotary and
        /// back-collision test in this class goes through it, so a setup must load it before any
        /// segment is compiled.
        /// </summary>
        private static AxisParam _axisLimit;
        /// <summary>
        /// Setup start point in side coordinates. Segment rows subtract its X and Y from their
        /// target and its Z from rec.QuotaZ, so their qX, qY and qLav are moves relative to the
        /// setup.
        /// </summary>
        private static Point3D _originPoint;
        /// <summary>
        /// Setup point in machine coordinates (qX, qY, qZ of the setup row). The segment Z-limit
        /// and back-collision checks use it as the origin of the local face.
        /// </summary>
        private static Point3D _originPointMachine;
        /// <summary>
        /// Tool and head data. Each setup method replaces it with a freshly loaded Aggregat, and
        /// the segment and reset methods read whatever the last setup loaded.
        /// </summary>
        private static Aggregat _aggregat;
        /// <summary>
        /// Difference between the programmed C and the C recomputed for five-axis positioning in
        /// CompileSetMill4Axis. CompileHelicMill subtracts it from each interpolated C so that arcs
        /// continue from the corrected angle.
        /// </summary>
        private static double _lastDeltaC4Assi;
        /// <summary>
        /// Direction cosines of the current setup, produced by the air-quote method. Depth, limit
        /// and collision checks on later segments transform their points with it.
        /// </summary>
        private static LocalSystem _localCosDir;

        /// <summary>
        /// Depth subtracted from absolute Z in ComputeMaxDepthPoint and ComputeMaxDepthArc, and
        /// added to the tool reach in CheckOAZTool. It is set to diameterMax / 2 × sin(B) only
        /// inside the customer-specific branch of each setup.
        /// </summary>
        private static double _radiusCorrectionDepth = 0.0;
        /// <summary>
        /// Side-1 air offsets computed by CompileSetMillCnc90 as air × cos(alfa) and air ×
        /// sin(alfa). CompileResetMill writes them negated into gDouble11 and gDouble12 for face 1.
        /// </summary>
        private static double _deltaXside1 = 0.0;
        private static double _deltaYside1 = 0.0;
        /// <summary>
        /// Side-2 offsets from CompileSetMillOriented: X is −fulcrum × cos(alfa), and Y is stored
        /// already negated. CompileResetMill writes them unchanged for face 2, and that setup tests
        /// X and Y with them added.
        /// </summary>
        private static double _deltaXside2 = 0.0;
        private static double _deltaYside2 = 0.0;
        /// <summary>
        /// Written by every setup, but set true only by CompileSetMillOriented when rec.Side is
        /// above 6. It enables the extra Z-limit checks in CompileLinearMill and CompileHelicMill,
        /// which also require the customer-specific check.
        /// </summary>
        private static bool _bOriginMachine = false;
        /// <summary>
        /// B and C of the last four-axis setup, taken after mirroring and before toolAlfaOffset.
        /// CompileHelicMill advances _lastQuotaC arc by arc, CompileResetMill uses both to compute
        /// the retraction vector, and segments pass _lastQuotaB to CheckOAZTool.
        /// </summary>
        private static double _lastQuotaB = 0.0;
        private static double _lastQuotaC = 0.0;
        /// <summary>
        /// A and B of the last CompileSetMill setup. They are reused unchanged when a side above 6
        /// returns to the safety point without recomputing the orientation.
        /// </summary>
        private static double _lastQa = 0.0;
        private static double _lastQb = 0.0;
        /// <summary>
        /// Feed put on the reset row instead of _lastFeed when the row's T[14] is non-zero.
        /// </summary>
        private static float _penetrationFeed = 0.0f;
        /// <summary>
        /// CRF of the four-axis setup row. ComputeCforFourAxis swaps its Area1/Area2 value under
        /// each mirror to choose which way the centre-to-point vector is taken.
        /// </summary>
        private static short _crfFourAxis = 0;
        /// <summary>
        /// Set true after ComputeMaxDepthSetup has checked all eight boundary points of a side up
        /// to 6. Segments skip their own depth checks while it is set, and setups clear it before
        /// their depth checks.
        /// </summary>
        private static bool _avoidMaxDepthTest = false;


        #endregion


        #region Metodi pubblici.
        /// <summary>
        /// Scans tool positions 0 to 1999 of the outfit and group for the first tool whose
        /// codSubWork is the chip deflector, then returns its effective length plus air through
        /// chipDefAir. Example: toolLength 200, corrector Z 50 and spindle CorrectorZ 80 give 200 −
        /// (80 − 50) = 170, and a default air of 10 makes 180. It returns false with chipDefAir 0
        /// when no position matches. nGroup is 1-based.
        /// </summary>
        public static bool GetChipDeflectorData(out double chipDefAir, int nGroup, short nOutfit ,Aggregat aggregat, Technology tecno)
        {
            // Machine default air, or DEF_QARIAFRESE when the configured value is below 0.001. The
            // deflector's own AriaTool replaces it further down when positive.
            double defaultAir = (aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ?
                                    DEF_QARIAFRESE : aggregat.parMachine.DefaultAir.DefaultAirRouter);

            chipDefAir = 0;
            string toolName;
            // Outfits are loaded lazily, and the loaded collection stays on the shared Technology
            // for later calls.
            if (tecno.outfits == null)
            {
                tecno.outfits = new OutfitCollection();
                tecno.outfits.LoadFile();
            }
            for (int i = 0; i < 2000; i++)
            {
                // The group index is nGroup − 1 because groups are numbered from 1. Names that
                // GetTool does not resolve to a tool are skipped.
                toolName = tecno.outfits[nOutfit].GetToolName(nGroup - 1, i);
                RalneVo.Tecno.v2.Tool tool = tecno.tecnoManager.GetTool(toolName);
                if (tool != null)
                {
                    ToolCodSubWork subType = (ToolCodSubWork)(short)tool["codSubWork"].Value;
                    if ( subType == ToolCodSubWork.enCUFFIAPARATRUCIOLO)
                    {
                        // tool trovato.
                        // tool lenght + stato correttore - quota.
                        double correctorX = tecno.tecPar.ParCorrector[nGroup - 1].Corrector[i].CorrZ;
                        // RelativeSpindle is 1-based, so the spindle table is indexed with
                        // usedSpindle − 1.
                        short usedSpindle = tecno.tecPar.ParCorrector[nGroup - 1].Corrector[i].RelativeSpindle;
                        double spindleZ = tecno.tecPar.ParCorrector[nGroup - 1].Spindle[usedSpindle - 1].CorrectorZ;
                        // A corrector Z under 0.01 counts as unset and the tool's first length is
                        // used as is. Otherwise the length is reduced by how far the spindle Z
                        // exceeds the corrector Z.
                        if (correctorX < 0.01)
                        {
                            chipDefAir = ((double[])tool["toolLength"].Value)[0];
                        }
                        else
                        {
                            chipDefAir = ((double[])tool["toolLength"].Value)[0] - (spindleZ - correctorX);
                        }
                        // A tool-specific air above 0.001 takes precedence over the machine
                        // default.
                        if ((double)tool["AriaTool"].Value > 0.001 )
                        {
                            defaultAir = (double)tool["AriaTool"].Value;
                        }

                        chipDefAir += defaultAir;
                        // Only the first matching position is used; the scan stops here.
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Returns only the linearized points of the arc from recPrevious to rec, discarding the
        /// swept angle.
        /// </summary>
        public static double[,] LinearizedArcIn(RecMxPezzoIn recPrevious, RecMxPezzoIn rec)
        {
            double AngoloSotteso;
            return LinearizedArcIn(recPrevious, rec, out AngoloSotteso);
        }

        /// <summary>
        /// Builds the CAD arc between two input rows in the plane chosen by rec.Machine. With 0 the
        /// point stays (X, Y, Z) with centre (CentreX, CentreY); with 1 it becomes (X, Z, Y) with
        /// centre (CentreX, CentreZ); with 2 it becomes (Y, Z, X) with centre (CentreY, CentreZ).
        /// The third coordinate carries the helix height. Any other value leaves start, end and
        /// centre at their default values.
        /// </summary>
        public static CAD_ARC3D GetGeoArc(RecMxPezzoIn recPrevious, RecMxPezzoIn rec, ref CAD_PNT3D start, ref CAD_PNT3D end)
        {
            start = new CAD_PNT3D();
            end = new CAD_PNT3D();
            CAD_PNT2D center = new CAD_PNT2D();
            switch (rec.Machine)
            {
                case 0:
                    start = new CAD_PNT3D(recPrevious.QuotaX, recPrevious.QuotaY, recPrevious.QuotaZ);
                    end = new CAD_PNT3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
                    center = new CAD_PNT2D(rec.CentreX, rec.CentreY);
                    break;
                case 1:
                    start = new CAD_PNT3D(recPrevious.QuotaX, recPrevious.QuotaZ, recPrevious.QuotaY);
                    end = new CAD_PNT3D(rec.QuotaX, rec.QuotaZ, rec.QuotaY);
                    center = new CAD_PNT2D(rec.CentreX, rec.CentreZ);
                    break;
                case 2:
                    start = new CAD_PNT3D(recPrevious.QuotaY, recPrevious.QuotaZ, recPrevious.QuotaX);
                    end = new CAD_PNT3D(rec.QuotaY, rec.QuotaZ, rec.QuotaX);
                    center = new CAD_PNT2D(rec.CentreY, rec.CentreZ);
                    break;
                default:
                    break;
            }
            // rec.Group is passed as the arc's direction argument, the same value CompileHelicMill
            // uses for Linea and for its own Arc direction.
            CAD_ARC3D arc = new CAD_ARC3D(start, end, center, rec.Group);
            return arc;
        }


        /// <summary>
        /// Same as the five-output overload but drops the start and end angles.
        /// </summary>
        public static double[,] LinearizedArcIn(RecMxPezzoIn recPrevious, RecMxPezzoIn rec, out double AngoloSotteso)
        {
            double angleIn;
            double angleOut;
            return LinearizedArcIn(recPrevious, rec, out AngoloSotteso, out angleIn, out angleOut);
        }

        /// <summary>
        /// Computes, in degrees, the swept angle and the angles of the start and end points on the
        /// arc. It then linearizes the arc using the absolute-error mode with 0.1. Callers such as
        /// ComputeMaxDepthArc read rows from index 1, skipping the start point.
        /// </summary>
        public static double[,] LinearizedArcIn(RecMxPezzoIn recPrevious, RecMxPezzoIn rec, out double AngoloSotteso, out double AngleIn, out double AngleOut)
        {
            CAD_PNT3D start = new CAD_PNT3D();
            CAD_PNT3D end = new CAD_PNT3D();
            CAD_ARC3D arc = GetGeoArc(recPrevious, rec, ref start, ref end);

            // All three angles are reset before the geometry calls, which fill them by reference.
            AngoloSotteso = AngleIn = AngleOut = 0;
            CadGeo.GeoAngleArc(CAD_ANGLE.CAD_ANGLE_GRAD, arc, ref AngoloSotteso);
            CadGeo.GeoAngleArcPnt(CAD_ANGLE.CAD_ANGLE_GRAD, arc, new CAD_PNT2D(start.x, start.y), ref AngleIn);
            CadGeo.GeoAngleArcPnt(CAD_ANGLE.CAD_ANGLE_GRAD, arc, new CAD_PNT2D(end.x, end.y), ref AngleOut);

            double[,] LinearPart = null;
            // GeoLinearizeArc allocates the point matrix. Each row is one point with columns 0 to
            // 2 in the arc's plane order, which callers undo with the same switch on the plane
            // code.
            CadGeo.GeoLinearizeArc(arc, (short)ESPERROR.ESP_ERRASSOLUTO, 0.1, 0.00001, ref LinearPart);

            return LinearPart;
        }

        /// <summary>
        /// Convenience overload for callers with a single air value. airQuota serves both as the
        /// tip air and as airQuotaZIngombro, and the side, aggregat and program come from the
        /// static fields, so a setup must have assigned _setupSide and _aggregat first.
        /// </summary>
        public static void ComputeAirQuoteNormal(Point3D applicationPoint, double airQuota,
                                                 double puntaFulcro, double diameter, double qzIngombro, double maxStopHeight,
                                                 out Point3D airPoint, out double airCalculate,
                                                 out double quotaAxeC, out double quotaAxeB,
                                                 out LocalSystem localCosDir, out Face face, out double airEffective)
        {
            ComputeAirQuoteNormal(applicationPoint, airQuota, airQuota,
                                 puntaFulcro, diameter, qzIngombro, maxStopHeight, Milling._setupSide, Milling._aggregat, Milling._pgmInfo,
                                 out airPoint, out airCalculate, out quotaAxeC, out quotaAxeB, out localCosDir, out face, out airEffective);
        }
        /// <summary>
        /// Calcoli di quota aria (coordinate punta utensile, assi C e B, sistema di riferimento), form utensile e quota aria effettiva.
        /// </summary>
        /// <param name="applicationPoint"></param>
        /// <param name="airQuota"></param>
        /// <param name="airQuotaZIngombro"></param>
        /// <param name="puntaFulcro"></param>
        /// <param name="diameter"></param>
        /// <param name="qzIngombro"></param>
        /// <param name="maxStopHeight"></param>
        /// <param name="airPoint"></param>
        /// <param name="airCalculate"></param>
        /// <param name="quotaAxeC"></param>
        /// <param name="quotaAxeB"></param>
        /// <param name="localCosDir"></param>
        /// <param name="face"></param>
        /// <param name="airEffective"></param>
        public static void ComputeAirQuoteNormal(Point3D applicationPoint, double airQuota, double airQuotaZIngombro,
                                                 double puntaFulcro, double diameter, double qzIngombro, double maxStopHeight,
                                                 out Point3D airPoint, out double airCalculate,
                                                 out double quotaAxeC, out double quotaAxeB,
                                                 out LocalSystem localCosDir, out Face face, out double airEffective)

        {
            // Same computation using the static _setupSide, _aggregat and _pgmInfo.
            ComputeAirQuoteNormal(applicationPoint, airQuota, airQuotaZIngombro,
                                 puntaFulcro, diameter, qzIngombro, maxStopHeight, Milling._setupSide, Milling._aggregat, Milling._pgmInfo,
                                 out airPoint, out airCalculate, out quotaAxeC, out quotaAxeB, out localCosDir, out face, out airEffective);
        }

        /// <summary>
        /// Calcoli di quota aria (coordinate punta utensile, assi C e B, sistema di riferimento), form utensile e quota aria effettiva.
        /// </summary>
        /// <param name="applicationPoint"></param>
        /// <param name="airQuota"></param>
        /// <param name="airQuotaZIngombro"></param>
        /// <param name="puntaFulcro"></param>
        /// <param name="diameter"></param>
        /// <param name="qzIngombro"></param>
        /// <param name="maxStopHeight"></param>
        /// <param name="setupSide"></param>
        /// <param name="aggregat"></param>
        /// <param name="pgmInfo"></param>
        /// <param name="airPoint"></param>
        /// <param name="airCalculate"></param>
        /// <param name="quotaAxeC"></param>
        /// <param name="quotaAxeB"></param>
        /// <param name="localCosDir"></param>
        /// <param name="face"></param>
        /// <param name="airEffective"></param>
        public static void ComputeAirQuoteNormal(Point3D applicationPoint, double airQuota,double airQuotaZIngombro,
                                                 double puntaFulcro, double diameter, double qzIngombro, double maxStopHeight,
                                                 RecMxDefSide setupSide, Aggregat aggregat, ProgramInfo pgmInfo,
                                                 out Point3D airPoint, out double airCalculate,
                                                 out double quotaAxeC, out double quotaAxeB,
                                                 out LocalSystem localCosDir, out Face face, out double airEffective)
        {
            // The side's face is cloned so the mirror transforms below do not alter the shared
            // side definition. Area_Mirror mirrors it in X and mirrorY in Y, and both can apply.
            face                      = setupSide.Face.Clone();
            if (pgmInfo.compileMode == AreaMode.Area_Mirror) face = face.GetMirrorXFace();
            if (pgmInfo.mirrorY    ) face = face.GetMirrorYFace();

            // The tool-tip target is the application point lifted along the face normal to
            // airQuota + puntaFulcro, then converted to absolute coordinates.
            Point3D localApplication  = new Point3D(applicationPoint);
            localApplication.Z        = airQuota + puntaFulcro;
            airPoint                  = face.LocalPointToAbsolutePoint(localApplication);

            // B is the angle between the tool axis and vertical: atan(−m / √(1 − m²)) + π/2 equals
            // acos(m) for m = M[2,2]. Example: m = 0.5 gives 60° and m = 0 gives 90°. The case |m|
            // ≥ 1 is handled apart, giving B = 0, because the square root would be zero or
            // negative there.
            if (Math.Abs(face.MxCosDir.MxCosDir._M[2, 2]) >= 1.0)
                quotaAxeB = 0.0;
            else
                quotaAxeB = Angle.RadianToDegrees(Math.Atan((-face.MxCosDir.MxCosDir._M[2, 2]) / Math.Sqrt(-face.MxCosDir.MxCosDir._M[2, 2] * face.MxCosDir.MxCosDir._M[2, 2] + 1.0)) + 2.0 * Math.Atan(1.0));

            // Facce a spillo => C=0.
            if (Math.Abs(quotaAxeB) < 0.001)
                quotaAxeC = 0.0;

            // Intervallo angolare dove si perde la coordinata Y del versore utensile.
            else if (Math.Abs(face.MxCosDir.MxCosDir._M[2, 1]) < 0.001)
                quotaAxeC = (face.MxCosDir.MxCosDir._M[2, 0] >= 0.0 ? 180 : 0);

            // Intervallo angolare dove si perde la coordinata X del versore utensile.
            else if (Math.Abs(face.MxCosDir.MxCosDir._M[2, 0]) < 0.00001)
                quotaAxeC = (face.MxCosDir.MxCosDir._M[2, 1] >= 0.0 ? 270 : 90);

            else
            {
                // General case: C comes from atan(M[2,1] / M[2,0]) and is moved into the opposite
                // half-turn when M[2,0] is positive, so C points opposite the horizontal part of
                // the tool vector. Example: (−0.5, −0.5) gives 45° and (0.5, 0.5) gives 45 + 180 =
                // 225°. The near-zero branches above cover vertical tools and the axis-aligned
                // vectors, where the ratio is undefined or loses its sign.
                quotaAxeC = Angle.RadianToDegrees(Math.Atan(face.MxCosDir.MxCosDir._M[2, 1] / face.MxCosDir.MxCosDir._M[2, 0]));
                if (face.MxCosDir.MxCosDir._M[2, 0] > 0.0)
                    quotaAxeC += 180.0;
            }

            // Calcolo altezza di lavoro.
            double quotaB      = puntaFulcro * face.MxCosDir.MxCosDir._M[2, 2];
            // quotaB, computed just above, is the vertical reach from fulcrum to tip, and diagB is
            // the vertical reach of the tool's edge when tilted. Both enter the first height
            // candidate.
            double sinAlfaB    = Math.Sin(Angle.DegreesToRadian(quotaAxeB));
            double cosAlfaB    = Math.Cos(Angle.DegreesToRadian(quotaAxeB));
            double diagB       = (diameter / 2.0) * sinAlfaB;

            // Caso generale con ventosa elettromagnetica.
            airCalculate       = airQuotaZIngombro;
            // When the part thickness S is below maxStopHeight, the air is raised by the
            // difference. Example: air 10, S 18 and maxStopHeight 50 give 42.
            if (pgmInfo.S < maxStopHeight)
            {
                airCalculate  += (maxStopHeight - pgmInfo.S);
            }
            // airEffective reports the air after the stop-height raise but before tool geometry
            // and qzIngombro are added.
            airEffective = airCalculate;

            // localApplication.X and .Y are reused as scratch for the two height candidates.
            // airPoint was already computed, so this does not move it. The first candidate is tool
            // projection + air + S.
            localApplication.X = quotaB + diagB + airCalculate + pgmInfo.S;

            // For five-axis positioning heads, qzIngombro is replaced by the largest of its own
            // value, an Offset3/Offset4 term rotated by B, and the tool projection. When it
            // arrives as 0 it starts from the spindle's Offset4, unless the fulcrum projection
            // already exceeds that offset.
            if (FiveAxis.IsFiveAxisPositioning(aggregat))
            {
                if (qzIngombro == 0.0)
                {
                    double deltaQZ = ((puntaFulcro * face.MxCosDir.MxCosDir._M[2, 2] > aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset4) ? 0 : aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset4);
                    qzIngombro = deltaQZ;
                }
                double deltaOffset3Z     = -cosAlfaB * aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset3 + Math.Sin(Angle.DegreesToRadian(quotaAxeB)) * aggregat.parCorrector.Spindle[aggregat.ReferenceAggragat - 1].Offset4;
                double deltaOffset4Z     = quotaB + diagB;
                qzIngombro               = Math.Max(qzIngombro, Math.Max(deltaOffset3Z, deltaOffset4Z));
            }

            // The second candidate is air + S + the clearance qzIngombro.
            localApplication.Y = airCalculate + pgmInfo.S + qzIngombro;

            // The returned height is the larger candidate. Example: fulcrum 100 with a vertical
            // tool (m = 1, B = 0), diameter 20, air 10, S 20 and qzIngombro 30. The first
            // candidate is 100 + 0 + 10 + 20 = 130 and the second 10 + 20 + 30 = 60, so the result
            // is 130.
            airCalculate = localApplication.X > localApplication.Y ? localApplication.X : localApplication.Y;
            // Cloned so the caller owns an independent copy of the face orientation.
            localCosDir = face.MxCosDir.Clone();
        }

        /// <summary>
        /// Compilazione riga reset di fondo riga.
        /// </summary>
        /// <param name="item">riga da resettare.</param>
        /// <param name="recNext">riga successiva alla riga da resettare.</param>
        /// <param name="itemReset">riga di reset.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        public static void CompileResetMill(RecMxPezzoOut item, RecMxPezzoIn recNext, ref RecMxPezzoOut itemReset, ref string errorMessage)
        {
            // Builds the closing row after a profile from its last compiled row. It copies tool,
            // face, machine and group data, sets qZ to 0 and the feed to _lastFeed, and lifts the
            // tool to _ZSicurezza with Linea 1. After a four-axis profile it writes the retraction
            // along the tool vector instead and clears _interpolationWithC.
            itemReset           = new RecMxPezzoOut();

            // CodOp 250 is the value CompileSetMill tests on itemPrevious, together with Linea, to
            // decide whether a side above 6 starts cutting.
            itemReset.CodOp     = 250;
            itemReset.rf        = item.rf;         
            itemReset.qUsp      = item.qUsp;       
            itemReset.gDouble9     = item.gDouble9;

            bool lavoraInAria=true; //true==si lavora solo in aria a riposo tool in posizione di sicurezza
            //false==riposo tool in posizione di sicurezza solo quando non lavoro più, negli altri casi non si esce dal pz
            
            itemReset.T[0]      = item.T[0];       
            itemReset.T[1]      = item.T[1];       
            itemReset.T[2]      = item.T[2];       
            itemReset.T[3]      = item.T[3];
            // T[9] (aggregate number) and T[10] (tool id) are copied with the four tool positions
            // so the reset row addresses the same head and tool.
            itemReset.T[9]      = item.T[9];
            itemReset.T[10]     = item.T[10];       
            itemReset.Faccia    = item.Faccia;
            itemReset.Nmacch    = item.Nmacch;     
            itemReset.Ngroup    = item.Ngroup;     
            itemReset.nSubGru   = item.nSubGru;

            itemReset.T[14]     = item.T[14];

            //OFFSET ASSI
            if (itemReset.Faccia == 1)
            {
                // Face 1 gets the negated Cnc90 deltas, and face 2 below gets the oriented side-2
                // deltas as stored. Other faces leave gDouble11 and gDouble12 unset, and the
                // four-axis branch overwrites both.
                itemReset.gDouble11 = -_deltaXside1;
                itemReset.gDouble12 = -_deltaYside1;
            }
            if (itemReset.Faccia == 2)
            { 
                itemReset.gDouble11 = _deltaXside2;
                itemReset.gDouble12 = _deltaYside2;   
            }

            // For hole and rectangle rows along Z, which is the CodOp of every setup row here, qX
            // and qY are kept only when Linea is non-zero. A setup with Linea 0 therefore resets
            // to (0, 0), while segment rows keep their relative qX and qY.
            if (item.CodOp == (int)CodMxMachining.CodMxHoleAlongZAxis || item.CodOp == (int)CodMxMachining.CodMxRectAlongZAxis)
            {
                if (item.Linea != 0)
                {
                    itemReset.qX        = item.qX;
                    itemReset.qY        = item.qY;
                }
                else
                {
                    itemReset.qX        = 0.0;
                    itemReset.qY        = 0.0;
                }
            }
            else
            {
                itemReset.qX = item.qX;
                itemReset.qY = item.qY;
            }

            itemReset.qZ        = 0.0;

            itemReset.vLav      = _lastFeed;
            
            // Four-axis profiles end with the tool vector scaled by toolLength L: gDouble11 =
            // −L·cos C·sin B, gDouble12 = −L·sin C·sin B, gDouble14 = L·cos B. Example: L 100, B
            // 90 and C 0 give (−100, 0, ≈0). The flag is cleared so later segments stop
            // interpolating C. The early return skips the feed override and the plain safety lift.
            if (_interpolationWithC)
            {
                _interpolationWithC = false;
                itemReset.T[12]     = 1;
                itemReset.gDouble1  = _ZSicurezza;

                itemReset.Linea = 1;

                itemReset.gDouble11 = - _aggregat.toolLength * Math.Cos(Angle.DegreesToRadian(_lastQuotaC)) * Math.Sin(Angle.DegreesToRadian(_lastQuotaB));
                itemReset.gDouble12 = - _aggregat.toolLength * Math.Sin(Angle.DegreesToRadian(_lastQuotaC)) * Math.Sin(Angle.DegreesToRadian(_lastQuotaB));
                itemReset.gDouble14 = _aggregat.toolLength * Math.Cos(Angle.DegreesToRadian(_lastQuotaB));
                return;
            }

            // A non-zero T[14], set to 1 by CompileSetMillOriented, takes the penetration feed.
            if (itemReset.T[14] != 0)
            {
                itemReset.vLav  = _penetrationFeed;
            }

            if (itemReset.Faccia <= 6) 
                lavoraInAria = true;
            else
            {
                if (recNext.Tool == itemReset.T[10] && recNext.Side == itemReset.Faccia && recNext.CodOp == (int)CodMxMachining.CodMxHoleAlongZAxis) 
                    lavoraInAria = true;
                else
                    lavoraInAria = true;
            }  

            if (lavoraInAria == false)
            {
                itemReset.Linea = 0;

                return;
            }
            // The reset row goes to the stored safety height.
            itemReset.gDouble1 = _ZSicurezza;

            itemReset.Linea = 1;
        }

        /// <summary>
        /// Controllo se la EH dopo l'altezza ingombro (quota zm) eccede la quota massima.
        /// Questo nel caso di fresa di profilo.
        /// </summary>
        /// <param name="nSide">facciata di compilazione</param>
        /// <param name="rec">dati quote e macchina</param>
        /// <param name="zAbsMin">Quota massima</param>
        /// <param name="P0">offset X,Y,Z dell'arco in esame</param>
        /// <param name="localCosDir">orientamento del localCosDir</param>
        /// <returns>true se non eccede la quota massima</returns>
        public static bool ComputeMaxDepthSetup(int nSide, RecMxPezzoIn rec, double zAbsMin, Point3D P0, LocalSystem localCosDir)
        {
            // For sides up to 6, builds eight test points from the row's CentreX/Y/Z and
            // QX1/QY1/QZ1 values through GetBoundaryPoints and transforms them with the face at
            // P0. The check fails if any point lands below zAbsMin. Sides above 6 test only the
            // row's start point.
            if (nSide <= 6)
            {
                double pX1 = rec.CentreX;
                double pY1 = rec.CentreY;
                double pZ1 = rec.CentreZ;
                double pX2 = rec.QX1;
                double pY2 = rec.QY1;
                double pZ2 = rec.QZ1;

                // On sides above 2 the range is widened by the tool radius: pZ1 is lowered and pX2
                // raised by half the tool diameter.
                if (nSide > 2)
                {
                    pZ1 -= Milling._aggregat.toolDiameter / 2.0;
                    pX2 += Milling._aggregat.toolDiameter / 2.0;
                }

                Point3D[] pointTest = GetBoundaryPoints(pX1, pY1, pZ1, pX2, pY2, pZ2);
                // The face is rebuilt from P0 and the supplied direction cosines, so the points
                // are tested in the setup's orientation.
                Face face = new Face(P0,localCosDir.MxCosDir._M);

                foreach (Point3D point3D in pointTest)
                {
                    Point3D point = face.LocalPointToAbsolutePoint(point3D);
                    if (point.Z < zAbsMin)
                        return false;
                }
                // Once the whole range has passed, later line and arc segments of this profile
                // skip their own depth checks.
                _avoidMaxDepthTest = true;
                return true;
            }
            
            // Sides above 6 reach here and are checked only at rec.QuotaX/Y/Z.
            return ComputeMaxDepthPoint(rec.QuotaX, rec.QuotaY, rec.QuotaZ, zAbsMin, P0, localCosDir);
        }
        /// <summary>
        /// For TCN programs, a B whose sign contradicts the programmer's beta mode is flipped and C
        /// is turned by 180°. B is then made non-negative in every case. Example: B 30 and C 10
        /// under betaNegativeValue become B −30 and C 190, then B 30 again after Math.Abs, so the
        /// net effect is C + 180. rec is modified in place.
        /// </summary>
        public static void NormalizeAlfaBeta(RecMxPezzoIn rec, ProgramInfo pgmInfo)
        {
            // Se il programmatore scomoda di posizionamento segnato Alfa = 180 e beta != 0.
            if (rec.QuotaB > 0 && pgmInfo.pgmType == ProgramType.programTCN && pgmInfo.betaProgrammerMode == BetaProgMode.betaNegativeValue)
            {
                rec.QuotaB = -rec.QuotaB;
                rec.QuotaC = 180.0 + rec.QuotaC;
            }

            // Se il programmatore scomoda di posizionamento segnato Alfa = 0 e beta != 0.
            else if (rec.QuotaB < 0 && pgmInfo.pgmType == ProgramType.programTCN && pgmInfo.betaProgrammerMode == BetaProgMode.betaPositiveValue)
            {
                rec.QuotaB = -rec.QuotaB;
                rec.QuotaC = 180.0 + rec.QuotaC;
            }
            rec.QuotaB = Math.Abs(rec.QuotaB);
        }

        /// <summary>
        /// Calcola la posizione dei pistoni.
        /// </summary>
        /// <returns></returns>
        public static bool ComputePistoneData(int nTry, Aggregat aggregat, ref double offsetZPistone, ref int mascheraPistoni)
        {
            // Maps attempt nTry (1 to 8) to a Z offset built from piston lengths p1, p2, p3 and to
            // the mask stored in T[8]. The mapping is 1 → +p2 (3), 2 → 0 (1), 3 → −p1+p2 (2), 4 →
            // −p1+p3 (4), 5 → +p3 (5), 6 → −p1+p2+p3 (6), 7 → p2+p3 (7) and 8 → −p1 (0). It
            // returns false, leaving the outputs untouched, when a needed p2 or p3 is under 0.001,
            // so the caller skips that attempt. Example: p1 50, p2 30, nTry 3 gives −20 and mask
            // 2.
            switch (nTry)
            {
                case 1:
                    if (Math.Abs(aggregat.pistone2Length) < 0.001)
                        return false;
                    offsetZPistone           = aggregat.pistone2Length;
                    mascheraPistoni          = 3;
                    break;
                case 2:
                    offsetZPistone           = 0;
                    mascheraPistoni          = 1;
                    break;
                
                case 3:
                    if (Math.Abs(aggregat.pistone2Length) < 0.001)
                        return false;
                    offsetZPistone           = -1 * aggregat.pistone1Length + aggregat.pistone2Length;
                    mascheraPistoni          = 2;
                    break;
                case 4:
                    if (Math.Abs(aggregat.pistone3Length) < 0.001)
                        return false;
                    offsetZPistone           = -1 * aggregat.pistone1Length + aggregat.pistone3Length;
                    mascheraPistoni          = 4;
                    break;
                case 5:
                    if (Math.Abs(aggregat.pistone3Length) < 0.001)
                        return false;
                    offsetZPistone           = aggregat.pistone3Length;
                    mascheraPistoni           = 5;
                    break;

                case 6:
                    if (Math.Abs(aggregat.pistone2Length) < 0.001  || Math.Abs(aggregat.pistone3Length) < 0.001)
                        return false;
                    offsetZPistone =  -1 * aggregat.pistone1Length + aggregat.pistone2Length + aggregat.pistone3Length;
                    mascheraPistoni = 6;
                    break;
                case 7:
                    if (Math.Abs(aggregat.pistone2Length) < 0.001  || Math.Abs(aggregat.pistone3Length) < 0.001)
                        return false;
                    offsetZPistone = aggregat.pistone2Length + aggregat.pistone3Length;
                    mascheraPistoni = 7;
                    break;

                case 8:
                    offsetZPistone = -1 * aggregat.pistone1Length;
                    mascheraPistoni = 0;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita.
        /// </summary>
        /// <param name="rec">riga da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successivo.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        public static RecMxPezzoOut CompileSetMill(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Compiles the setup row of a profile: validates tools and side, loads the aggregat,
            // and computes tilt and air height with ComputeAirQuoteNormal. It then tries each
            // piston configuration until X, Z, profile-extent, head, depth and back-collision
            // tests pass, keeping the first that does. Any failure returns null with errorMessage
            // set. On success the static fields hold origin, safety Z, feed and angles for the
            // segment methods, and itemReset is filled when recNext is not an arc or line segment.
            int tool1Pos = 0;
            int tool2Pos = 0;
            int tool3Pos = 0;
            int tool4Pos = 0;
            int tool1=rec.Tool;

            short tool2 = (short)rec.Tool2;
            short tool3 = (short)rec.Tool3;
            short tool4 = (short)rec.Tool4;
           

            // CheckTools also fills in rec.Group and rec.Machine when they are 0, and returns the
            // tool positions.
            if (!CheckTools(rec, ref errorMessage, ref tool1Pos, ref tool2Pos, ref tool3Pos, ref tool4Pos))
            {
                return null;
            }

            int nSide = rec.Side;
            // Side definition for the row's side. A Quadrante of 1 means the custom definition is
            // used instead.
            _setupSide = (RecMxDefSide)Milling._sideInfoList[rec.Side];
            
            if (_setupSide.Quadrante == 1)
                _setupSide = (RecMxDefSide)Milling._sideCustom[rec.Side];
            

            // A positive similar-side number replaces nSide for tool loading and side checks,
            // while item.Faccia keeps rec.Side.
            int similSide = _setupSide.NumSimilSide;

            if (similSide > 0)
            {
                nSide = similSide;
            }

            int nGroup = rec.Group;
            // Limits are kept per tool position, and without them none of the tests below can run,
            // so the row fails here.
            _axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(tool1Pos);
            if (_axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int macchina = _axisLimit.machineID;
            // A fresh Aggregat replaces the static one, and the segments compiled after this row
            // read its data.
            _aggregat = new Aggregat();

            if (!_aggregat.LoadAggregat(nSide, macchina, nGroup, tool1, (int)rec.Gen2, _pgmInfo, ref errorMessage))
            {
                return null;
            }
            _aggregat.CheckIgnoreCOffset(false);
            // T[13] gets the FiveMotionPlus spindle, or 0. A tool with a FiveMotion field equal to
            // 1 uses its tool position instead.
            int msIndex = (_aggregat.bFiveMotionPlus ? _aggregat.nFiveMotionPlusSpindle : 0);
            if (_aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)_aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
            {
                msIndex = tool1Pos;
            }
            // Fails when the position's corrector depth limit is smaller than the part thickness;
            // see CheckMaxDepth.
            if (!CheckMaxDepth(tool1Pos, _aggregat.parCorrector))
            {
                errorMessage = _lang.GetMessage(43);
                return null;
            }
            int aggregatNum = _aggregat.ReferenceAggragat;
            ToolCodWork type = (ToolCodWork)_aggregat.ToolDataInfo.type;
            ToolCodSide typeSide = (ToolCodSide)_aggregat.ToolDataInfo.nSide;
            ToolCodSubWork subType = (ToolCodSubWork)_aggregat.ToolDataInfo.subType;
            // True when the aggregat has its own Z limit id and Z2 is enabled. Every Z test for
            // this row passes it so the piston-aware limits apply.
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;
            RecMxPezzoOut item = new RecMxPezzoOut();

            // Setup rows carry CodMxHoleAlongZAxis, and LinearizedArcOut and CompileResetMill
            // recognise a setup by this code.
            item.CodOp = (int)CodMxMachining.CodMxHoleAlongZAxis;
            item.Faccia = rec.Side;
            item.Nmacch = macchina;
            item.Ngroup = nGroup;
            item.Orig = (int)rec.FieldO;
            item.T[0] = tool1Pos;
            item.T[1] = tool2Pos;
            item.T[2] = tool3Pos;
            item.T[3] = tool4Pos;
            // T[4] combines two flags: 1 when Gen3 is non-zero and 2 when Gen4 is non-zero, so
            // both together give 3.
            item.T[4] = (rec.Gen3 == 0 ? 0 : 1) + (rec.Gen4 == 0 ? 0 : 2);
            item.T[5] = 0;
            item.T[13] = msIndex;
            item.T[9] = aggregatNum;
            item.T[10] = tool1; // Sempre l'ultimo tool usato come comando M6.
            item.T[16] = _aggregat.ToolDataInfo.type;
            item.T[17] = _aggregat.ToolDataInfo.subType;
            item.T[15] = rec.CRF;

            item.Diametro = _aggregat.toolDiameter;

            item.gDouble14 = rec.ValCRF;

            // The raw input coordinates stay on the row, because LinearizedArcOut later needs the
            // previous row's raw point (rf, qUsp, gDouble9) to place arc centres relative to it.
            item.rf = rec.QuotaX;
            item.qUsp = rec.QuotaY;
            item.gDouble9 = rec.QuotaZ;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            item.vRe = (float)rec.CentreX;
            item.vRu = (float)rec.CentreY;
            item.gDouble17 = rec.CentreZ;
            item.gDouble18 = rec.QX1;
            item.gDouble19 = rec.QY1;
            item.gDouble20 = rec.QZ1;
            item.gDouble10 = 0;

            // L'eventuale inclinazione viene segnata sulla riga di inizio interpolazione.
            _feedInsertArc = rec.Gen1;

            // Il caso di programmazione singola non viene contemplato.
            if (type != ToolCodWork.enFRESA || ((subType == ToolCodSubWork.enFRESALAMA || subType == ToolCodSubWork.enFRESALAMAROTANTE) && _tecno.tecnoManager.GetNtool(tool1) != 1))
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // Just above, only FRESA tools pass, and blade subtypes pass only when GetNtool
            // reports 1. On side 1, rotating two- and four-point tools are also rejected.
            if (nSide == 1)
            {
                if (subType == ToolCodSubWork.enFRESAROTANTE2PUNTE || subType == ToolCodSubWork.enFRESAROTANTE4PUNTE)
                {
                    errorMessage = _lang.GetMessage(6);
                    return null;
                }
            }

            // The row's QY1 must fit the tool's reachable depth; see CheckMaxZOk.
            if (!CheckMaxZOk(rec.QY1, _aggregat))
            {
                errorMessage = _lang.GetMessage(39);
                return null;
            }

            // The air height is the machine default or DEF_QARIAFRESE, overridden by a positive
            // AriaTool. airQuota is then at least that value and at least rec.QuotaZ. Example:
            // QuotaZ 5 with default air 10 gives airQuota 10, while QuotaZ 15 gives 15.
            double defaultAir =  DEF_QARIAFRESE;
            defaultAir = (_aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ? DEF_QARIAFRESE : _aggregat.parMachine.DefaultAir.DefaultAirRouter);
            if ((double)_aggregat.ToolDataInfo.tool["AriaTool"].Value > 0.0)
                defaultAir = (double)_aggregat.ToolDataInfo.tool["AriaTool"].Value;
            double airQuota = Math.Max(rec.QuotaZ, defaultAir);


            // Spindle speed and acceleration data are written onto item; a failure leaves its
            // message in errorMessage.
            if (!Aggregat.ComputeRPMAccDec(rec, item, _aggregat.ToolDataInfo.tool, _aggregat._toolUsed, true, ref errorMessage))
            {
                return null;
            }
            Aggregat.ComputeUsedRotantAxe(item, _aggregat, rec.Gen5);

            // Per-profile state starts fresh here: no feed yet and no C interpolation.
            _lastFeed = 0.0f;
            _interpolationWithC = false;
            item.T[14] = 0;

            bool lav = true;

            item.Linea = 0;

            // Sides up to 6 always position for cutting, and side 2 accepts only the FRESAALAMA
            // subtype.
            if (rec.Side <= 6)
            {
                lav = true;
                if (rec.Side == 2)
                {
                    if (subType != ToolCodSubWork.enFRESAALAMA)
                    {
                        errorMessage = _lang.GetMessage(6);
                        return null;
                    }   
                }
                    
            }
            else
            {
                // Above side 6, cutting continues unless the previous row is a reset row (CodOp
                // 250) with Linea 0.
                if (itemPrevious.CodOp != 250)
                    lav = true;
                else
                    lav = (itemPrevious.Linea == 1 ? true : false);
            }

            double offsetZPistone = 0.0;
            double offsCon = 0.0;
            double offs3Z = 0.0;
            double correctorZAir = 0.0;
            double airCalculate = 0.0;
            double airEffective = 0.0;
            double offsCorX = 0.0;
            double offsCorY = 0.0;
            double offsCorZ = 0.0;

            int mascheraPistoni = 1;
            // Eight attempts are made when any piston length is non-zero, otherwise one. With a
            // single attempt ComputePistoneData is not called, so the offset stays 0 and the mask
            // 1.
            int totalTry = (_aggregat.pistone1Length != 0 || _aggregat.pistone2Length != 0 || _aggregat.pistone3Length != 0 ? 8 : 1);
            _axisLimit.ClearExtraLimitData();
            Point3D offsetCend = new Point3D();
            Profile outPut = null;
            // Without cutting, the row keeps the last A and B and moves to the target relative to
            // the previous setup origin with Z 0, with qLav depending on the subtype. The limit
            // tests in the loop below are not run on this path.
            if (!lav) // Riportiamo la fresa nel punto di sicurezza con assi e orientamenti precedenti.
            {
                // la riga è ricalcolata anche senza includere l'offsetGroup che viene aggiunto dal postprocessor.
                item.qX = rec.QuotaX - _originPoint.X;
                item.qY = rec.QuotaY - _originPoint.Y;
                item.qZ = 0;
                item.qA = _lastQa;
                item.qB = _lastQb;

                if (subType == ToolCodSubWork.enFRESATOROIDALE || subType == ToolCodSubWork.enFRESATOROIDALEFMP)
                {
                    // Toroidal tools subtract toolLengthUsed, and multiprofile tools subtract the
                    // unused length toolLength − toolLengthUsed. Example: QuotaZ −5, airQuota 10,
                    // toolLength 40 and toolLengthUsed 30 give −5 − 10 − 10 = −25 for a
                    // multiprofile tool.
                    item.qLav = rec.QuotaZ - airQuota - _aggregat.toolLengthUsed;
                }
                else if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                {
                    item.qLav = rec.QuotaZ - airQuota - (_aggregat.toolLength - _aggregat.toolLengthUsed);
                }
                else
                {
                    item.qLav = rec.QuotaZ - airQuota;
                }

                item.Linea = 1;
            }
            else
            {
                for (int nPos = 1; nPos <= totalTry; nPos++)
	            {
                    // Attempts that need an absent piston are skipped.
                    if (totalTry > 1 && !ComputePistoneData(nPos, _aggregat, ref offsetZPistone, ref mascheraPistoni)) continue;

		            // Starts from the group's head offsets, with the piston's Z offset added.
		            // Five-axis zero-positioning heads also add the spindle's Offset1.
		            offsetCend.X				= _aggregat.parMachine.ParHead[nGroup - 1].Offs0X;
		            offsetCend.Y				= _aggregat.parMachine.ParHead[nGroup - 1].Offs0Y;
		            offsetCend.Z				= _aggregat.parMachine.ParHead[nGroup - 1].Offs0Z + offsetZPistone;
                    if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                    {
                        offsetCend.Z += _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset1;
                    }

                    // La fresa a forma.
                    if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0)
                    {
                        // Tools with C rotation: the tip distance offs3Z is the fulcrum, except
                        // for multiprofile tools, where it is the tool length plus Offset1,
                        // measured from the tool's end.
                        if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                        {
                            // partiamo dal fondo dell'utensile che puo' essere sghembo
                            offs3Z = _aggregat.toolLength + _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset1;
                        }
                        else
                        {
                            offs3Z = _aggregat.toolFulcrum;
                        }
                    }

                    // La fresa a disco.
                    else
                    {
                        // Above side 6 the similar side is used. With similSide 0, nSide becomes
                        // 0, which the check below rejects unless the spindle is type 5 or the
                        // customer-specific case applies.
                        if (nSide > 6)
                        {
                            nSide = similSide;
                        }

                        // The side checks are skipped for spindles of type 5.
                        if (_aggregat.ReferenceAggragat <= 0
                            || _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType != (ElectroSpindleType)5)
                        {
                            bool sideForced = false;
                            // && binds before ||, so side 0 fails for any subtype and side 2 for
                            // any subtype except FRESAALAMA. The only exception is the
                            // customer-specific case of a side-5 cutting tool on a face similar to
                            // side 5.
                            if (nSide == 0 || nSide == 2 && subType != ToolCodSubWork.enFRESAALAMA)
                            {
                                if (Optimize.customerID == CustomerType.Bratelix && type == ToolCodWork.enFRESA && typeSide == ToolCodSide.enToolSide5
                                    && subType == ToolCodSubWork.enFRESATAGLIO && FaceSimilTo(5, rec.Side))
                                {
                                    offs3Z = _aggregat.toolFulcrum;
                                    sideForced = true;
                                }
                                else
                                {
                                    errorMessage = _lang.GetMessage(6);
                                    return null;
                                }
                            }
                            int toolSides = _aggregat.ToolDataInfo.nSide;
                            // The tool's side mask must have bit nSide − 1 set. Example: nSide 3
                            // needs bit 2, value 4.
                            if (!sideForced && !BitUtils.IsBitSetInt32(toolSides, nSide - 1))
                            {
                                errorMessage = _lang.GetMessage(6);
                                return null;
                            }
                        }

                        int ind;
                        // Chooses the tip distance per side and, on sides 3 to 6, adds the tool's
                        // X or Y corrector and its Z corrector. Sides 3 and 5 use correctorX and
                        // swap between entries 0 and 1 under mirrorY. Sides 4 and 6 use correctorY
                        // and swap under Area_Mirror.
                        switch (nSide)
                        {
                            case 1:
                                switch (subType)
                                {
                                    case ToolCodSubWork.enFRESALEVIGATORE:
                                        offs3Z = _aggregat.toolLength;
                                        break;
                                    case ToolCodSubWork.enFRESAMULTIPROFILO:
                                        offs3Z = _aggregat.toolLength;
                                        break;
                                    default:
                                        // The default side-1 distance is the tool length plus the
                                        // used length.
                                        offs3Z = _aggregat.toolLength + _aggregat.toolLengthUsed;
                                        break;
                                }

                                // Offset aggregato spindle rotanti.
                                if (aggregatNum > 0 && _aggregat.parCorrector.Spindle[aggregatNum - 1].SpindleType == (ElectroSpindleType)5)
                                {
                                    // Spindles of type 5 add their Offset1 on side 1.
                                    offs3Z += _aggregat.parCorrector.Spindle[aggregatNum - 1].Offset1;
                                }
                                break;
                            case 3:
                                offs3Z   = _aggregat.toolFulcrum;
                                // se multiprofilo
                                if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                                {
                                    offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
                                }
                                ind = 0;
                                if (_pgmInfo.mirrorY) ind = 1;
                                offsetCend.X += ((double[])_aggregat.ToolDataInfo.tool["correctorX"].Value)[ind];
                                offsetCend.Z += ((double[])_aggregat.ToolDataInfo.tool["correctorZ"].Value)[ind];
                                break;
                            case 4:
                                offs3Z   = _aggregat.toolFulcrum;
                                // se multiprofilo
                                if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                                {
                                    offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
                                }
                                ind = 0;
                                if (_pgmInfo.compileMode == AreaMode.Area_Mirror) ind = 1;
                                offsetCend.Y += ((double[])_aggregat.ToolDataInfo.tool["correctorY"].Value)[ind];
                                offsetCend.Z += ((double[])_aggregat.ToolDataInfo.tool["correctorZ"].Value)[ind];
                                break;
                            case 5:
                                offs3Z   = _aggregat.toolFulcrum;
                                // se multiprofilo
                                if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                                {
                                    offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
                                }
                                ind = 1;
                                if (_pgmInfo.mirrorY) ind = 0;
                                offsetCend.X += ((double[])_aggregat.ToolDataInfo.tool["correctorX"].Value)[ind];
                                offsetCend.Z += ((double[])_aggregat.ToolDataInfo.tool["correctorZ"].Value)[ind];
                                break;
                            case 6:
                                offs3Z   = _aggregat.toolFulcrum;
                                // se multiprofilo
                                if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                                {
                                    offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
                                }
                                ind = 1;
                                if (_pgmInfo.compileMode == AreaMode.Area_Mirror) ind = 0;
                                offsetCend.Y += ((double[])_aggregat.ToolDataInfo.tool["correctorY"].Value)[ind];
                                offsetCend.Z += ((double[])_aggregat.ToolDataInfo.tool["correctorZ"].Value)[ind];
                                break;
                            default:
                                offs3Z   = _aggregat.toolFulcrum;
                                if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                                {
                                    offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
                                }
                                break;
                        }     
                    }

                    // Calcolo posizione features.
                    Point3D localStart = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
		            // Clearance for the air computation. For FRESALAMA it is at least half of
		            // f_lTool[1].
		            correctorZAir = (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value;
                    if (subType == ToolCodSubWork.enFRESALAMA && _aggregat.ToolDataInfo.f_lTool[1] / 2 > correctorZAir)
                        correctorZAir = _aggregat.ToolDataInfo.f_lTool[1] / 2;

                    double diagA;
                    double coordX;
                    Point3D local3DB;
                    Face setupFace;
                    // The outputs are bound in this order: diagA receives C and coordX receives B,
                    // which is how they are used below. airQuota lifts the tip, and defaultAir is
                    // the air added to the clearance.
                    ComputeAirQuoteNormal(localStart, airQuota, defaultAir, offs3Z, _aggregat.toolDiameter,
                                          correctorZAir, _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir), out local3DB, out airCalculate, out diagA, out coordX, out _localCosDir,
                                          out setupFace, out airEffective);
                    
                    // FRESALAMA tools must lie at B = 90°.
                    if (Math.Abs(coordX - 90.0) > 0.001 && subType == ToolCodSubWork.enFRESALAMA)
                    {
                        errorMessage = _lang.GetMessage(1);
                        return null;
                    }
                    // Type-5 spindles with a head offset. On zero-positioning heads the X and
                    // Y1+Y2 offsets are rotated by C + toolAlfaOffset; for example, offsetHeadX 10
                    // at 90° moves Y by −10 and X by 0. On other heads the aggregate angles from
                    // Offset2 go through the inverse kinematics and the resulting XYZ delta is
                    // added.
                    if (_aggregat.ReferenceAggragat > 0)
                    {
                        if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType == (ElectroSpindleType)5)
                        {
                            if (_aggregat.offsetHeadX > 0.001 || _aggregat.offsetHeadY1 > 0.001 || _aggregat.offsetHeadY2 > 0.001)
                            {
                                if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                                {
                                    offsetCend.X -= (_aggregat.offsetHeadX * Math.Cos(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));
                                    offsetCend.Y -= (_aggregat.offsetHeadX * Math.Sin(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));

                                    offsetCend.X += (-(_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Sin(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));
                                    offsetCend.Y += ((_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Cos(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));

                                }
                                else
                                {
                                    double aggregateB;
                                    double aggregateC;
                                    Angle.GetCAAxisPrismaFromVector(_localCosDir.ZAxeVersor, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out aggregateB, out aggregateC);

                                    RowIsoProfile aggregateXYZAC = new RowIsoProfile();
                                    aggregateXYZAC.PointXYZ.X = 0;
                                    aggregateXYZAC.PointXYZ.Y = 0;
                                    aggregateXYZAC.PointXYZ.Z = 0;
                                    aggregateXYZAC.A = Angle.RadianToDegrees(aggregateC);
                                    aggregateXYZAC.B = Angle.RadianToDegrees(aggregateB);
                                    RowIsoProfile aggregateDeltaXYZAC = FiveAxis.InverseKinematic(_aggregat, aggregateXYZAC, _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2, true);

                                    offsetCend.X += aggregateDeltaXYZAC.PointXYZ.X;
                                    offsetCend.Y += aggregateDeltaXYZAC.PointXYZ.Y;
                                    offsetCend.Z += aggregateDeltaXYZAC.PointXYZ.Z;
                                }
                            }
                        }
                    }
                    

                    // Assegnazione quote.
                    item.qI    = _localCosDir.MxCosDir._M[0, 0];
                    // The three rows of the direction-cosine matrix are stored in qI..qK, then
                    // qRe, qRu, gDouble2, then gDouble3..gDouble5.
                    item.qJ    = _localCosDir.MxCosDir._M[0, 1];
                    item.qK    = _localCosDir.MxCosDir._M[0, 2];
                    item.qRe   = _localCosDir.MxCosDir._M[1, 0];
                    item.qRu   = _localCosDir.MxCosDir._M[1, 1];
                    item.gDouble2  = _localCosDir.MxCosDir._M[1, 2];
                    item.gDouble3  = _localCosDir.MxCosDir._M[2, 0];
                    item.gDouble4  = _localCosDir.MxCosDir._M[2, 1];
                    item.gDouble5  = _localCosDir.MxCosDir._M[2, 2];
                    // B goes to qB and C to qA. Zero-positioning heads get qB 0 except in the
                    // customer-specific case.
                    item.qB    = coordX;
                    if (Optimize.customerID != CustomerType.Bratelix && FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                    {
                        item.qB = 0;
                    }

                    item.qA    = diagA;

                    // qLav is the depth below the air height, adjusted by subtype as in the
                    // non-cutting path.
                    if (subType == ToolCodSubWork.enFRESATOROIDALE || subType == ToolCodSubWork.enFRESATOROIDALEFMP)
                    {
                        item.qLav = rec.QuotaZ - airQuota - _aggregat.toolLengthUsed;
                    }
                    else if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
                    {
                        item.qLav = rec.QuotaZ - airQuota - (_aggregat.toolLength - _aggregat.toolLengthUsed);
                    }
                    else
                    {
                        item.qLav = rec.QuotaZ - airQuota;
                    }

                    // Offset tools shift the tip by their offset rotated by C. In X the shift is
                    // offsetY·sin C or offsetX·cos C; in Y it is −offsetY·cos C or +offsetX·sin C.
                    // Example: offsetX 5 with C 0 moves X by +5 and Y by 0.
                    offsCon = 0;

                    // Prefresatura per fresa oscillante.
                    if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAY)
                    {
                        offsCon = (double)_aggregat.ToolDataInfo.tool["offsetY"].Value * Math.Sin(Angle.DegreesToRadian(diagA));
                    }
                    else if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAX)
                    {
                        offsCon = (double)_aggregat.ToolDataInfo.tool["offsetX"].Value * Math.Cos(Angle.DegreesToRadian(diagA));
                    }

                    // Total X correction: tool corrector, program offset and head offset.
                    offsCorX  = _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + offsetCend.X;

                    item.qX   = local3DB.X + offsCon + offsCorX;

                    offsCon  = 0;

                    // Prefresatura per fresa oscillante.
                    if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAY)
                    {
                        offsCon = (double)_aggregat.ToolDataInfo.tool["offsetY"].Value * Math.Cos(Angle.DegreesToRadian(diagA));
                    }
                    else if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAX)
                    {
                        offsCon  = -(double)_aggregat.ToolDataInfo.tool["offsetX"].Value * Math.Sin(Angle.DegreesToRadian(diagA));
                    }

                    offsCorY  = _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + offsetCend.Y;
                    item.qY      = local3DB.Y - offsCon + offsCorY;

                    // The Z correction is recomputed only for tools whose nSide is not 2.
                    // Otherwise it keeps its value from the previous attempt, or 0 on the first.
                    if (_aggregat.ToolDataInfo.nSide != 2)
                    {
                        offsCorZ  = _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z + (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
                    }

                    // gDouble1 is the approach height and qZ the tip height, both including the Z
                    // correction.
                    item.gDouble1  = airCalculate + offsCorZ;
                    item.qZ      = local3DB.Z + offsCorZ;

                    // These values are rewritten on each attempt, so after the loop they belong to
                    // the accepted configuration.
                    _ZSicurezza  = Math.Max(item.gDouble1, item.qZ);
                    _originPoint.X = localStart.X;
                    _originPoint.Y = localStart.Y;
                    _originPoint.Z = airQuota;
                    
                    _bOriginMachine = false;
                    // Later segments measure back-collision and Z limits from this machine point.
                    // With _bOriginMachine false, their extra Z-limit checks stay off for this
                    // variant.
                    _originPointMachine = new Point3D(item.qX, item.qY, item.qZ);


                    // X does not depend on the piston, so an X failure ends the compile
                    // immediately.
                    if (!_axisLimit.TestLimiteX(item.qX))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }

                    // Z failures instead move on to the next piston configuration, and only the
                    // last attempt reports error 102. When qZ passes, the approach height is also
                    // tested, except on multi-activity machines.
                    if (_axisLimit.TestLimiteZ(item.qZ, aggregatoConPistone))
                    {
                        if ((_axisLimit.machineType != Machine.MachineType.ctMachineMultiActivity) 
                            && !_axisLimit.TestLimiteZ(item.gDouble1, aggregatoConPistone))
                        {
                            if (nPos >= totalTry)
                            {
                                errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                                return null;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        if (nPos >= totalTry)
                        {
                            errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        continue;
                    }

                    // The profile's air and work extents for this position are tested next. Each X
                    // extent out of range fails immediately.
                    outPut = new Profile();

                    //diagA sarà in gradi
                    outPut.ComputeIngProfile(rec, setupFace, similSide, diagA, airQuota, offsCorX, offsCorY, offsCorZ, _aggregat);

                    if (!_axisLimit.TestLimiteX(outPut.maxAria.X))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteX(outPut.minAria.X))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteX(outPut.maxLavoro.X))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteX(outPut.minLavoro.X))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }

                    // When a Y extent is out of range and the machine has Y2, the tool is shifted
                    // by half the usable Y2 travel and the profile is recomputed. The shift is
                    // toward positive Y if the tool's f_corY exceeds the largest f_corY among
                    // tools 1 to 80 of the group, otherwise toward negative Y.
                    if (!_axisLimit.TestLimiteY(outPut.maxAria.Y) ||
                        !_axisLimit.TestLimiteY(outPut.minAria.Y) ||
                        !_axisLimit.TestLimiteY(outPut.maxLavoro.Y) ||
                        !_axisLimit.TestLimiteY(outPut.minLavoro.Y))
                    {
                        if (_tecno.Y2AxeEnabled)
                        {

                            double maxYAbsorbtion = -10000;
                            // Scans tool positions 1 to 80 of the machine and group for the
                            // largest Y corrector.
                            for (int i=1;i<=80;i++)
                            {
                                if (maxYAbsorbtion < _tecno.tecnoManager.GetToolInfo(macchina, nGroup, i).f_corY)
                                    maxYAbsorbtion  = _tecno.tecnoManager.GetToolInfo(macchina, nGroup, i).f_corY;
                            }

                            double yToolAjustement;
                            if (_aggregat.ToolDataInfo.f_corY > maxYAbsorbtion)
                            {
                                // Example: limY2pos 301, margin 1 and QuotaMinY2 100 give (301 − 1
                                // − 100) / 2 = 100.
                                yToolAjustement = (_axisLimit.limY2pos - DistanceFromY2Limit - _aggregat.parMachine.ParHead[nGroup - 1].QuotaMinY2) / 2.0;
                            }
                            else
                            {
                                yToolAjustement = -(_axisLimit.limY2pos - DistanceFromY2Limit - _aggregat.parMachine.ParHead[nGroup - 1].QuotaMinY2) / 2.0;
                            }
                            offsCorY += yToolAjustement;
                            // Recomputed with the shifted Y correction; a Y violation that remains
                            // after the shift is final.
                            outPut.ComputeIngProfile(rec, setupFace, similSide, diagA, airQuota, offsCorX, offsCorY, offsCorZ, _aggregat);

                            if (!_axisLimit.TestLimiteY(outPut.maxAria.Y) ||
                                !_axisLimit.TestLimiteY(outPut.minAria.Y) ||
                                !_axisLimit.TestLimiteY(outPut.maxLavoro.Y) ||
                                !_axisLimit.TestLimiteY(outPut.minLavoro.Y))
                            {
                                errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                                return null;
                            }
                            // qY takes the shift, and gDouble10 records twice its size, 200 in the
                            // example above.
                            item.qY = local3DB.Y - offsCon + offsCorY;
                            item.gDouble10 = Math.Abs(yToolAjustement) * 2.0;
                        }
                        else
                        {
                            errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                            return null;
                        }
                    }

                    // Any Z extent out of range tries the next piston configuration. So does a
                    // head-height failure at the lowest work Z, on heads that are neither
                    // five-axis nor multi-activity.
                    if (!_axisLimit.TestLimiteZ(outPut.maxAria.Z, aggregatoConPistone) ||
                        !_axisLimit.TestLimiteZ(outPut.minAria.Z, aggregatoConPistone) ||
                        !_axisLimit.TestLimiteZ(outPut.maxLavoro.Z, aggregatoConPistone) ||
                        !_axisLimit.TestLimiteZ(outPut.minLavoro.Z, aggregatoConPistone))
                    {
                        if (nPos >= totalTry)
                        {
                            errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        continue;
                    }
                    else if (!_aggregat.IsFiveAxisAggregat() && _axisLimit.machineType != Machine.MachineType.ctMachineMultiActivity &&
                        !_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight,  _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), outPut.minLavoro.Z))
                    {
                        if (nPos >= totalTry)
                        {
                            errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                            return null;
                        }
                        continue;
                    }
                    // Cleared before the depth checks, so only a passing ComputeMaxDepthSetup on
                    // this row sets it again.
                    _avoidMaxDepthTest = false;
                    // Depth checks run only in the customer-specific branch. On MT machines the
                    // floor is −pgmOffsetTotal.Z. On other machines with FreeSpaceUnderPod set,
                    // the floor is FreeSpaceUnderPod − pgmOffsetTotal.Z plus exceedZtool·cos B,
                    // then raised by CheckOAZTool.
                    if (Optimize.customerID == CustomerType.Bratelix)
                    {
                        _radiusCorrectionDepth = _aggregat.diameterMax / 2.0 * Math.Sin(Angle.DegreesToRadian(coordX));

                        // Per la fresa a disco meglio controllare il raggio.
                        if (Optimize.IsMTMachine())
                        {
                            if (!ComputeMaxDepthSetup(nSide, rec, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }
                        
                        else if (_tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod != 0)
                        {
                            double freeSpaceUnderPod = _tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                            freeSpaceUnderPod += _aggregat.exceedZtool * Math.Cos(Angle.DegreesToRadian(coordX));
                            CheckOAZTool(coordX, ref freeSpaceUnderPod);
                            if (!ComputeMaxDepthSetup(nSide, rec, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }
                        
                    }
                    // The first configuration that also passes the back-collision check ends the
                    // loop, while a collision fails the row.
                    if (CheckBackCollisionSetup(item, ref errorMessage))
                        break;
                    else
                        return null;
                }
            }
            
            // Calcolo della velocita!
            if (rec.VRe < 0.001)
            {
                rec.VRe = (float)_aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
            }
            if (rec.VRe < 0.001)
            {
                rec.VRe = VENFRESE;
            }
            // Feed fallback: rec.VRe, then the tool's defaultPenetrationFeed, then VENFRESE. The
            // chosen value is written back into rec.VRe and becomes _lastFeed.
            item.vLav = rec.VRe;
            _lastFeed = item.vLav;

            // Save the turningCenterC to un-correct it outtside the loop...
            item.gDouble13 = 0;
            // For tools with C rotation, gDouble13 keeps C before toolAlfaOffset is added.
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) 
            {
                item.gDouble13 = item.qA;
                item.qA += _aggregat.toolAlfaOffset;
            }

            // Five-axis positioning heads recompute A and B from the tool axis and Offset2 and
            // check them with CheckLimitRotantAxis. Otherwise an out-of-range C is tried at +360
            // and then at −360 from the original. Example: if −200 is outside the C range, +360
            // gives 160.
            if (_localCosDir != null && FiveAxis.IsFiveAxisPositioning(_aggregat))
            {
                double aggregateB;
                double aggregateC;
                Angle.GetCAAxisPrismaFromVector(_localCosDir.ZAxeVersor,Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out aggregateB, out aggregateC);
                item.qA = Angle.RadianToDegrees(aggregateC);
                item.qB = Angle.RadianToDegrees(aggregateB);
                if (!FiveAxis.CheckLimitRotantAxis(_axisLimit, _lang, _aggregat, ref item.qA, ref item.qB, ref errorMessage))
                {
                    return null;
                }
            }
            else if (!_axisLimit.TestLimiteC(item.qA))
            {
                item.qA += 360.0;
                if (!_axisLimit.TestLimiteC(item.qA))
                {
                    item.qA -= 720.0;
                }
            }

            // TestLimiteA checks the B value held in qB, and TestLimiteC the C value held in qA.
            if (!_axisLimit.TestLimiteA(item.qB))
            {
                errorMessage = _lang.GetMessage(105) + _axisLimit.ExtraLimitInfo;
                return null;
            }
            if (!_axisLimit.TestLimiteC(item.qA))
            {
                errorMessage = _lang.GetMessage(104) + _axisLimit.ExtraLimitInfo;
                return null;
            }

            // Saved for later rows on sides above 6 that return without cutting.
            _lastQa = item.qA;
            _lastQb = item.qB;


            item.T[8] = mascheraPistoni;

            // Work-Z range of the profile, taken from ComputeIngProfile.
            item.gDouble15 = outPut.minLavoro.Z;
            item.gDouble16 = outPut.maxLavoro.Z;
            
            // The reset row is built here only when the next row is not an arc or line segment of
            // this profile. Otherwise the last segment builds it.
            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }
    

            return item;
        }

        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita.
        /// </summary>
        /// <param name="rec">riga da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successiva.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        public static RecMxPezzoOut CompileSetMill4Axis(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Setup row for a four-axis profile on side 1 in which C follows the contour. It
            // validates tool and subtype, normalizes B and requires it positive, and projects
            // fulcrum and radius by B to get head and pad depths. It then tries piston
            // configurations until X, Y, Z, head, chip, depth and back-collision tests pass. It
            // sets _interpolationWithC and stores C and B in _lastQuotaC and _lastQuotaB, which
            // CompileHelicMill and CompileResetMill continue from.
            int tool1Pos = 0;
            int tool2Pos = 0;
            int tool3Pos = 0;
            int tool4Pos = 0;
            int tool1 = rec.Tool;
            short tool2 = (short)rec.Tool2;
            short tool3 = (short)rec.Tool3;
            short tool4 = (short)rec.Tool4;

            // Only side 1 is accepted.
            if (rec.Side != 1)
            {
                errorMessage = _lang.GetMessage(6);
                return null;
            }
            if (!CheckTools(rec, ref errorMessage, ref tool1Pos, ref tool2Pos, ref tool3Pos, ref tool4Pos))
            {
                return null;
            }

            int nSide = rec.Side;
            _setupSide = (RecMxDefSide)Milling._sideInfoList[rec.Side];
            int nGroup = rec.Group;

            _axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(tool1Pos);
            if (_axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int macchina = _axisLimit.machineID;
            _aggregat = new Aggregat();

            if (!_aggregat.LoadAggregat(nSide, macchina, nGroup, tool1, (int)rec.Gen2, _pgmInfo, ref errorMessage))
            {
                return null;
            }
            _aggregat.CheckIgnoreCOffset(!(rec.Gen5 == 0));

            int msIndex = (_aggregat.bFiveMotionPlus ? _aggregat.nFiveMotionPlusSpindle : 0);
            if (_aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)_aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
            {
                msIndex = tool1Pos;
            }

            if (!CheckMaxDepth(tool1Pos, _aggregat.parCorrector))
            {
                errorMessage = _lang.GetMessage(43);
                return null;
            }
            
            int aggregatNum = _aggregat.ReferenceAggragat;
            ToolCodWork type = (ToolCodWork)_aggregat.ToolDataInfo.type;
            ToolCodSubWork subType = (ToolCodSubWork)_aggregat.ToolDataInfo.subType;
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;
            RecMxPezzoOut item = new RecMxPezzoOut();

            item.CodOp = (int)CodMxMachining.CodMxHoleAlongZAxis;
            item.Faccia = rec.Side;
            item.Nmacch = macchina;
            item.Ngroup = nGroup;
            item.Orig = (int)rec.FieldO;
            item.T[0] = tool1Pos;
            item.T[1] = tool2Pos;
            item.T[2] = tool3Pos;
            item.T[3] = tool4Pos;
            item.T[4] = (rec.Gen3 == 0 ? 0 : 1) + (rec.Gen4 == 0 ? 0 : 2);
            item.T[5] = 0;
            item.T[13] = msIndex;
            item.T[9] = aggregatNum;
            item.T[10] = tool1;
            // T[12] set to 1 marks C interpolation, as the following segments and the reset row
            // do.
            item.T[12] = 1;
            item.T[15] = rec.CRF;
            item.T[16] = _aggregat.ToolDataInfo.type;
            item.T[17] = _aggregat.ToolDataInfo.subType;
            item.Diametro = _aggregat.toolDiameter;

            item.gDouble14 = rec.ValCRF;

            item.rf = rec.QuotaX;
            item.qUsp = rec.QuotaY;
            item.gDouble9 = rec.QuotaZ;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            item.vRe = (float)rec.CentreX;
            item.vRu = (float)rec.CentreY;
            item.gDouble17 = rec.CentreZ;
            item.gDouble18 = rec.QX1;
            item.gDouble19 = rec.QY1;
            item.gDouble20 = rec.QZ1;
            item.gDouble10 = 0;
                        
            // L'eventuale inclinazione viene segnata sulla riga di inizio interpolazione.
            _feedInsertArc = rec.Gen1;

            // Il caso di programmazione singola non viene contemplato.
            if (type != ToolCodWork.enFRESA || (subType != ToolCodSubWork.enFRESAROTANTE
                && subType != ToolCodSubWork.enFRESATAGLIOFMP
                && subType != ToolCodSubWork.enFRESALAMAROTANTE
                && subType != ToolCodSubWork.enFRESAROTANTE2PUNTE 
                && subType != ToolCodSubWork.enFRESAROTANTE4PUNTE
                && subType != ToolCodSubWork.enFRESASAGOMATORE
                && subType != ToolCodSubWork.enFRESAROTANTE_SCASSOSERRATURA )
                )
            {
                    // Reached for non-FRESA tools or for any subtype outside the list of rotating,
                    // cutting and shaping subtypes above.
                    errorMessage = _lang.GetMessage(12);
                    return null;
            }

            // Rotating-blade tools additionally need GetNtool to report 1.
            if (subType == ToolCodSubWork.enFRESALAMAROTANTE && _tecno.tecnoManager.GetNtool(tool1) != 1)
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }
            // B is made non-negative, so only B 0 fails the next test.
            Milling.NormalizeAlfaBeta(rec);
            if (rec.QuotaB <= 0)
            {
                errorMessage = _lang.GetMessage(1);
                return null;
            }

            item.Linea = 0;
            _interpolationWithC = true;
            _crfFourAxis = rec.CRF;
            item.T[14] = 0;
            _lastFeed = 0.0f;

            double defaultAir = (_aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ?
                                    DEF_QARIAFRESE : _aggregat.parMachine.DefaultAir.DefaultAirRouter);
            if ((double)_aggregat.ToolDataInfo.tool["AriaTool"].Value > 0.0)
                defaultAir = (double)_aggregat.ToolDataInfo.tool["AriaTool"].Value;
            double airQuota = Math.Max(rec.QuotaZ, defaultAir);


            if (!Aggregat.ComputeRPMAccDec(rec, item, _aggregat.ToolDataInfo.tool, _aggregat._toolUsed, true, ref errorMessage))
            {
                return null;
            }
            Aggregat.ComputeUsedRotantAxe(item, _aggregat, rec.Gen5);

            double offs3Z  = _aggregat.toolFulcrum;
            
            // Se multiprofilo.
            if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
            }

            // Vertical reach at tilt B is fulcrum·cos B plus radius·sin B. Example: fulcrum 100
            // and diameter 20 give 0 + 10 = 10 at B 90, and 100 + 0 at B 0.
            offs3Z        *= Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            double diagB   = (_aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
            diagB        += offs3Z;

            // offs3Z is set to 0 so ComputeAirQuoteNormal places the point at the air height
            // without adding the fulcrum.
            offs3Z          = 0;

            // The head depth is the larger of correctorZAria and the tool's reach. The pad depth
            // is correctorZAria minus fulcrum·cos B when correctorZAria is larger, otherwise
            // radius·sin B. Example: correctorZAria 50 and reach 10 at B 90 give head 50 and pad
            // 50 − 0 = 50.
            double offsHeadDepth = Math.Max((double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value, diagB);
            double offsPadDepth;
            if ((double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value > diagB)
                offsPadDepth = (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value - _aggregat.toolFulcrum * Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            else
                offsPadDepth = _aggregat.toolDiameter / 2.0 * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
            
            // Calcolo posizione features.
            Point3D localStart = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
                        
            Point3D local3DB;
            double airCalculate;
            double diagA;
            double coordX;
            Face setupFace;
            // The airEffective output is bound to defaultAir, replacing the air value computed
            // above.
            ComputeAirQuoteNormal(localStart, airQuota, defaultAir, offs3Z, _aggregat.toolDiameter, 
                                   (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value, _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir), out local3DB, out airCalculate, out diagA, out coordX, out _localCosDir, 
                                   out setupFace, out defaultAir);

            // Assegnazione quote alfa e beta.
            item.qI    = _localCosDir.MxCosDir._M[0, 0];
            item.qJ    = _localCosDir.MxCosDir._M[0, 1];
            item.qK    = _localCosDir.MxCosDir._M[0, 2];
            item.qRe   = _localCosDir.MxCosDir._M[1, 0];
            item.qRu   = _localCosDir.MxCosDir._M[1, 1];
            item.gDouble2  = _localCosDir.MxCosDir._M[1, 2];
            item.gDouble3  = _localCosDir.MxCosDir._M[2, 0];
            item.gDouble4  = _localCosDir.MxCosDir._M[2, 1];
            item.gDouble5  = _localCosDir.MxCosDir._M[2, 2];
            // The programmed B and C are used as given, not the angles derived from the face.
            // Area_Mirror reflects C as 180 − C, or −180 − C for negative C, and mirrorY negates
            // it. Example: C 30 becomes 150 and C −30 becomes −150.
            item.qB    = rec.QuotaB;
            item.qA    = rec.QuotaC;

            // Gestione specchiature.
            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
            {
                if (item.qA >= 0)
                    item.qA = 180.0 - item.qA;
                else
                    item.qA = -180.0 - item.qA;
            }
            if (_pgmInfo.mirrorY) item.qA *= -1.0;
            // Ultimo reset per la sostituzione utensile.
            _lastQuotaC = item.qA;
            // Angles are kept for the segments and the reset after mirroring and before
            // toolAlfaOffset.
            _lastQuotaB = item.qB;

            // Work depth below air and pad. lavChip is the same measure for the QY1 depth, used
            // for the chip test in the loop.
            item.qLav = rec.QuotaZ - airQuota - offsPadDepth;

            double lavChip  = rec.QY1 - airQuota - offsPadDepth;

            int mascheraPistoni = 1;
            int totalTry = (_aggregat.pistone1Length != 0 || _aggregat.pistone2Length != 0 || _aggregat.pistone3Length != 0 ? 8 : 1);

            double offsetZPistone = 0;

            Point3D offsetCend = new Point3D();
            for (int nPos = 1; nPos <= totalTry; nPos++)
            {
                if (totalTry > 1 && !ComputePistoneData(nPos, _aggregat, ref offsetZPistone, ref mascheraPistoni)) continue;

                offsetCend.X = _aggregat.parMachine.ParHead[nGroup - 1].Offs0X;
                offsetCend.Y = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Y;
                offsetCend.Z = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Z + offsetZPistone;
                // Zero-positioning heads add Offset1 and, outside the customer-specific case, zero
                // qB.
                if (_aggregat.ReferenceAggragat > 0 && FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                {
                    offsetCend.Z += _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset1;
                    if (Optimize.customerID != CustomerType.Bratelix)
                    {
                        item.qB = 0;
                    }
                }

                if (_aggregat.ReferenceAggragat > 0)
                {
                    if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType == (ElectroSpindleType)5)
                    {
                        // Type-5 spindle head offsets rotated by C + toolAlfaOffset, as in
                        // CompileSetMill.
                        if (_aggregat.offsetHeadX > 0.001 || _aggregat.offsetHeadY1 > 0.001 || _aggregat.offsetHeadY2 > 0.001)
                        {
                            offsetCend.X -= (_aggregat.offsetHeadX * Math.Cos(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));
                            offsetCend.Y -= (_aggregat.offsetHeadX * Math.Sin(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));

                            offsetCend.X += (-(_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Sin(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));
                            offsetCend.Y += ((_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Cos(Angle.DegreesToRadian(diagA + _aggregat.toolAlfaOffset)));
                        }
                    }
                }

                item.qX       = local3DB.X + _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + offsetCend.X;
                item.qY       = local3DB.Y + _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + offsetCend.Y;

                // Approach and tip height coincide here: head depth + air + tool Z corrector + S +
                // program and head offsets + tool offsetZ.
                item.gDouble1   = offsHeadDepth + airQuota + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z + (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
                item.qZ       = item.gDouble1;

                // X and Y failures end the compile; Z and head failures try the next piston
                // configuration.
                if (!_axisLimit.TestLimiteX(item.qX))
                {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!_axisLimit.TestLimiteY(item.qY))
                {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return null;
                }

                // Both the deepest cutting Z (qZ + qLav) and the approach Z must be in range.
                if (!_axisLimit.TestLimiteZ(item.qZ + item.qLav, aggregatoConPistone) || !_axisLimit.TestLimiteZ(item.qZ, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }

                if (!_aggregat.IsFiveAxisAggregat())
                {
                    if (!_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.qZ + item.qLav) ||
                        !_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.gDouble1))
                    {
                        if (nPos < totalTry)
                            continue;
                        errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                }

                // The chip depth from QY1 is tested the same way.
                if (!_axisLimit.TestLimiteZ(item.qZ + lavChip, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                if (!_aggregat.IsFiveAxisAggregat() &&
                    !_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.qZ + lavChip))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }

                _avoidMaxDepthTest = false;
                if (Optimize.customerID == CustomerType.Bratelix)
                {
                    _radiusCorrectionDepth = _aggregat.diameterMax / 2.0 * Math.Sin(Angle.DegreesToRadian(coordX));
                    if (Optimize.IsMTMachine())
                    {
                        if (!ComputeMaxDepthSetup(nSide, rec, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                        {
                            errorMessage = _lang.GetMessage(39);
                            return null;
                        }
                    }
                    else if (_tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod != 0)
                    {
                        double freeSpaceUnderPod = _tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                        freeSpaceUnderPod += _aggregat.exceedZtool * Math.Cos(Angle.DegreesToRadian(coordX));
                        CheckOAZTool(coordX, ref freeSpaceUnderPod);
                        if (!ComputeMaxDepthSetup(nSide, rec, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                        {
                            errorMessage = _lang.GetMessage(39);
                            return null;
                        }
                    }
                }
                if (CheckBackCollisionSetup(item, ref errorMessage))
                    break;
                else
                    return null;
            }

            // Safety Z and origin come from the accepted configuration. The origin Z includes the
            // pad depth, less the tool radius for the shaping subtype.
            _ZSicurezza   = Math.Max(item.gDouble1, item.qZ);

            _originPoint.X     = localStart.X;
            _originPoint.Y     = localStart.Y;
            _originPoint.Z     = airQuota + offsPadDepth;
            if (subType == ToolCodSubWork.enFRESASAGOMATORE)
            {
                _originPoint.Z -= _aggregat.toolDiameter / 2.0;
            }
            _bOriginMachine     = false;
            _originPointMachine = new Point3D(item.qX, item.qY, item.qZ);

            if (rec.VRe < 0.001)
            {
                rec.VRe = (float)_aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
            }
            if (rec.VRe < 0.001)
            {
                rec.VRe = VENFRESE;
            }
            item.vLav = rec.VRe;
            _lastFeed = item.vLav;

            // Save the turningCenterC to un-correct it outtside the loop...
            item.gDouble13 = 0;
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) 
            {
                item.gDouble13 = item.qA;
                item.qA = item.qA + _aggregat.toolAlfaOffset;
            }
            _lastDeltaC4Assi = 0;
            // For five-axis positioning heads, the tool vector from −B and C is converted to head
            // angles through Offset2. The C change is kept in _lastDeltaC4Assi so arc C values can
            // be corrected by the same amount.
            if (FiveAxis.IsFiveAxisPositioning(_aggregat))
            {
                double angleB;
                double angleC;
                Vector3D versorZ = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(-item.qB), Angle.DegreesToRadian(item.qA));
                Angle.GetCAAxisPrismaFromVector(versorZ, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out angleB, out angleC);

                item.qA = Angle.RadianToDegrees(angleC);
                // Example: last C 30 and recomputed C 10 store 20.
                _lastDeltaC4Assi = _lastQuotaC - item.qA;
                item.qB = Angle.RadianToDegrees(angleB);
                if (!FiveAxis.CheckLimitRotantAxis(_axisLimit, _lang, _aggregat, ref item.qA, ref item.qB, ref errorMessage))
                {
                    return null;
                }
            }
            else if (!_axisLimit.TestLimiteC(item.qA))
            {
                item.qA += 360.0;
                if (!_axisLimit.TestLimiteC(item.qA))
                {
                    item.qA -= 720.0;
                }
            }
            if (!_axisLimit.TestLimiteA(item.qB))
            {
                errorMessage = _lang.GetMessage(105) + _axisLimit.ExtraLimitInfo;
                return null;
            }
            if (!_axisLimit.TestLimiteC(item.qA))
            {
                errorMessage = _lang.GetMessage(104) + _axisLimit.ExtraLimitInfo;
                return null;
            }


            item.T[8] = mascheraPistoni;

            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }
            return item;
        }

        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita. con macchina cnc90
        /// </summary>
        /// <param name="rec">riga da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successiva.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        public static RecMxPezzoOut CompileSetMillCnc90(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Setup row for a profile on side 1, reached directly or through the similar side,
            // with B and C taken from the program. Besides the tilted head and pad depths, it
            // offsets X and Y by fulcrum plus air along C and records the air part as side-1
            // deltas for the reset row. It tests the position both with and without that delta. It
            // does not enable C interpolation.
            int tool1Pos = 0;
            int tool2Pos = 0;
            int tool3Pos = 0;
            int tool4Pos = 0;
            int tool1 = rec.Tool;
            short tool2 = (short)rec.Tool2;
            short tool3 = (short)rec.Tool3;
            short tool4 = (short)rec.Tool4;

            if (!CheckTools(rec, ref errorMessage, ref tool1Pos, ref tool2Pos, ref tool3Pos, ref tool4Pos))
            {
                return null;
            }

            int nSide = rec.Side;
            _setupSide = (RecMxDefSide)Milling._sideInfoList[rec.Side];

            int similSide = _setupSide.NumSimilSide;

            if (similSide > 0)
            {
                nSide = similSide;
            }

            // The similar side must resolve to 1.
            if (nSide != 1)
            {
                errorMessage = _lang.GetMessage(6);
                return null;
            }

            int nGroup = rec.Group;            
            _axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(tool1Pos);
            if (_axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int macchina = _axisLimit.machineID;
            _aggregat = new Aggregat();

            if (!_aggregat.LoadAggregat(nSide, macchina, nGroup, tool1, (int)rec.Gen2, _pgmInfo, ref errorMessage))
            {
                return null;
            }
            _aggregat.CheckIgnoreCOffset(false);

            int msIndex = (_aggregat.bFiveMotionPlus ? _aggregat.nFiveMotionPlusSpindle : 0);
            if (_aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)_aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
            {
                msIndex = tool1Pos;
            }

            if (!CheckMaxDepth(tool1Pos, _aggregat.parCorrector))
            {
                errorMessage = _lang.GetMessage(43);
                return null;
            }

            int aggregatNum = _aggregat.ReferenceAggragat;
            ToolCodWork type = (ToolCodWork)_aggregat.ToolDataInfo.type;
            ToolCodSide typeSide = (ToolCodSide)_aggregat.ToolDataInfo.nSide;
            ToolCodSubWork subType = (ToolCodSubWork)_aggregat.ToolDataInfo.subType;
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;
            RecMxPezzoOut item = new RecMxPezzoOut();

            item.CodOp = (int)CodMxMachining.CodMxHoleAlongZAxis;
            item.Faccia = rec.Side;
            item.Nmacch = macchina;
            item.Ngroup = nGroup;
            item.Orig = (int)rec.FieldO;
            item.T[0] = tool1Pos;
            item.T[1] = tool2Pos;
            item.T[2] = tool3Pos;
            item.T[3] = tool4Pos;
            item.T[4] = (rec.Gen3 == 0 ? 0 : 1) + (rec.Gen4 == 0 ? 0 : 2);
            item.T[5] = 0;
            item.T[13] = msIndex;
            item.T[9] = aggregatNum;
            item.T[10] = tool1;
            item.T[16] = _aggregat.ToolDataInfo.type;
            item.T[17] = _aggregat.ToolDataInfo.subType;
            item.T[15] = rec.CRF;
            item.Diametro = _aggregat.toolDiameter;
            item.gDouble14 = rec.ValCRF;

            item.rf = rec.QuotaX;
            item.qUsp = rec.QuotaY;
            item.gDouble9 = rec.QuotaZ;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            item.vRe = (float)rec.CentreX;
            item.vRu = (float)rec.CentreY;
            item.gDouble17 = rec.CentreZ;
            item.gDouble18 = rec.QX1;
            item.gDouble19 = rec.QY1;
            item.gDouble20 = rec.QZ1;
            // Gint2 is set to 1 by this variant.
            item.Gint2 = 1;
            item.gDouble10 = 0;

            // L'eventuale inclinazione viene segnata sulla riga di inizio interpolazione.
            _feedInsertArc = rec.Gen1;
            // B is normalized before the subtype checks, so the B = 90 test below sees the
            // non-negative value.
            Milling.NormalizeAlfaBeta(rec);

            // Il caso di programmazione singola non viene contemplato.
            if (type != ToolCodWork.enFRESA || (subType != ToolCodSubWork.enFRESAROTANTE
                && subType != ToolCodSubWork.enFRESATAGLIOFMP
                && subType != ToolCodSubWork.enFRESAROTANTE_SCASSOSERRATURA 
                && subType != ToolCodSubWork.enFRESAROTANTE2PUNTE 
                && subType != ToolCodSubWork.enFRESANOCHING 
                && subType != ToolCodSubWork.enFRESAROTANTE4PUNTE))
            {
                // A subtype outside the accepted list fails only when it is FRESATAGLIO. Even then
                // it passes for the customer-specific side-5 cutting tool or on a type-5 spindle.
                if (Optimize.customerID != CustomerType.Bratelix
                    || type != ToolCodWork.enFRESA || subType != ToolCodSubWork.enFRESATAGLIO || typeSide != ToolCodSide.enToolSide5)
                {
                    if (_aggregat.ReferenceAggragat <= 0
                    || _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType != (ElectroSpindleType)5)
                    {
                        if (subType == ToolCodSubWork.enFRESATAGLIO)
                        {
                            errorMessage = _lang.GetMessage(12);
                            return null;
                        }
                    }
                }
                
            }

            if (type == ToolCodWork.enFRESA)
            {
                // Two- and four-point rotating tools must be at exactly B 90.
                if (subType == ToolCodSubWork.enFRESAROTANTE2PUNTE || subType == ToolCodSubWork.enFRESAROTANTE4PUNTE)
                {
                    if (rec.QuotaB != 90.0)
                    {
                        errorMessage = _lang.GetMessage(1);
                        return null;
                    }
                }
            }

            double defaultAir = (_aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ?
                                    DEF_QARIAFRESE : _aggregat.parMachine.DefaultAir.DefaultAirRouter);
            if ((double)_aggregat.ToolDataInfo.tool["AriaTool"].Value > 0.0)
                defaultAir = (double)_aggregat.ToolDataInfo.tool["AriaTool"].Value;

            if (!Aggregat.ComputeRPMAccDec(rec, item, _aggregat.ToolDataInfo.tool, _aggregat._toolUsed, true, ref errorMessage))
            {
                return null;
            }
            Aggregat.ComputeUsedRotantAxe(item, _aggregat, rec.Gen5);

            _lastFeed = 0.0f;
            _interpolationWithC = false;
            item.T[14] = 0;
            item.Linea = 0;

            double offs3Z  = _aggregat.toolFulcrum;
            
            // Same vertical-reach computation as in CompileSetMill4Axis. Here, when correctorZAria
            // is larger, the pad depth adds fulcrum·cos B to it.
            offs3Z        *= Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            double diagB   = (_aggregat.toolDiameter / 2.0) * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
            diagB        += offs3Z;

            offs3Z          = 0;
            double offsHeadDepth = Math.Max((double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value, diagB);
            double offsPadDepth;
            if ((double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value > diagB)
                offsPadDepth = (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value + _aggregat.toolFulcrum * Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
            else
                offsPadDepth = _aggregat.toolDiameter / 2.0 * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
           
            // Calcolo posizione features.
            Point3D localStart = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
                        
            Point3D local3DB;
            double airCalculate;
            double airEffective;
            double diagA;
            double coordX;
            Face setupFace;
            // This call uses the overload with one air value, so defaultAir is both the tip air
            // and the clearance air; offs3Z is 0.
            ComputeAirQuoteNormal(localStart, defaultAir, offs3Z, _aggregat.toolDiameter, 
                                   (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value, 
                                   _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir),
                                   out local3DB, out airCalculate, out diagA, out coordX, out _localCosDir, 
                                   out setupFace, out airEffective);

            // airOffset is the configured air used for the horizontal offsets, and airQuota
            // becomes the effective air returned above.
            double airOffset = defaultAir;
            double airQuota = airEffective;

            // Assegnazione quote alfa e beta.
            item.qI    = _localCosDir.MxCosDir._M[0, 0];
            item.qJ    = _localCosDir.MxCosDir._M[0, 1];
            item.qK    = _localCosDir.MxCosDir._M[0, 2];
            item.qRe   = _localCosDir.MxCosDir._M[1, 0];
            item.qRu   = _localCosDir.MxCosDir._M[1, 1];
            item.gDouble2  = _localCosDir.MxCosDir._M[1, 2];
            item.gDouble3  = _localCosDir.MxCosDir._M[2, 0];
            item.gDouble4  = _localCosDir.MxCosDir._M[2, 1];
            item.gDouble5  = _localCosDir.MxCosDir._M[2, 2];

            double beta = rec.QuotaB;
            double alfa = rec.QuotaC;

            item.qB    = beta;
            item.qA    = alfa;
            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
            {
                if (item.qA >= 0)
                    item.qA = 180.0 - item.qA;
                else
                    item.qA = -180.0 - item.qA;
            }
            if (_pgmInfo.mirrorY) item.qA *= -1.0;

            // zLav and chipLav are the work and chip depths below air and pad, tested at qZ in the
            // loop.
            item.qLav = rec.QuotaZ - airQuota - offsPadDepth;

            double zLav = item.qLav;

            double chipLav = rec.QY1 - airQuota - offsPadDepth;

            // Each try => evaluates the limits under/out piston
            int mascheraPistoni = 1;
            int totalTry = (_aggregat.pistone1Length != 0 || _aggregat.pistone2Length != 0 || _aggregat.pistone3Length != 0 ? 8 : 1);

            double offsetZPistone = 0;

            Point3D offsetCend = new Point3D();
            for (int nPos = 1; nPos <= totalTry; nPos++)
            {
                if (totalTry > 1 && !ComputePistoneData(nPos, _aggregat, ref offsetZPistone, ref mascheraPistoni)) continue;

                offsetCend.X = _aggregat.parMachine.ParHead[nGroup - 1].Offs0X;
                offsetCend.Y = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Y;
                offsetCend.Z = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Z + offsetZPistone;
                if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                {
                    offsetCend.Z += _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset1;
                    if (Optimize.customerID != CustomerType.Bratelix)
                    {
                        item.qB = 0;
                    }
                }

                if (_aggregat.ReferenceAggragat > 0)
                {
                    if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType == (ElectroSpindleType)5)
                    {
                        if (_aggregat.offsetHeadX > 0.001 || _aggregat.offsetHeadY1 > 0.001 || _aggregat.offsetHeadY2 > 0.001)
                        {
                            if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                            {
                                offsetCend.X -= (_aggregat.offsetHeadX * Math.Cos(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                                offsetCend.Y -= (_aggregat.offsetHeadX * Math.Sin(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));

                                offsetCend.X += (-(_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Sin(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                                offsetCend.Y += ((_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Cos(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                            }
                            else
                            {
                                Vector3D versorZ = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(-item.qB), Angle.DegreesToRadian(item.qA));

                                double aggregateB;
                                double aggregateC;
                                Angle.GetCAAxisPrismaFromVector(versorZ, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out aggregateB, out aggregateC);

                                RowIsoProfile aggregateXYZAC = new RowIsoProfile();
                                aggregateXYZAC.PointXYZ.X = 0;
                                aggregateXYZAC.PointXYZ.Y = 0;
                                aggregateXYZAC.PointXYZ.Z = 0;
                                aggregateXYZAC.A = Angle.RadianToDegrees(aggregateC);
                                aggregateXYZAC.B = Angle.RadianToDegrees(aggregateB);
                                RowIsoProfile aggregateDeltaXYZAC = FiveAxis.InverseKinematic(_aggregat, aggregateXYZAC, _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2, true);

                                offsetCend.X += aggregateDeltaXYZAC.PointXYZ.X;
                                offsetCend.Y += aggregateDeltaXYZAC.PointXYZ.Y;
                                offsetCend.Z += aggregateDeltaXYZAC.PointXYZ.Z;
                            }
                        }
                    }
                }

                // Air component along C, stored on the row and in the side-1 deltas that
                // CompileResetMill negates. Example: air 10 and C 0 give (10, 0).
                double offsCorXc = airOffset * Math.Cos(Angle.DegreesToRadian(alfa));
                item.gDouble11  = offsCorXc;
                _deltaXside1    = offsCorXc;
                double offsCorYc = airOffset * Math.Sin(Angle.DegreesToRadian(alfa));
                item.gDouble12  = offsCorYc;
                _deltaYside1    = offsCorYc;

                // The XY position is pulled back by fulcrum + air along C. X is scaled by the
                // numeric value of compileMode and Y by −1 under mirrorY. Example: fulcrum 100,
                // air 10 and C 0 move X by −110 times that value.
                offsetCend.X -= (_aggregat.toolFulcrum + airOffset) * Math.Cos(Angle.DegreesToRadian(alfa)) * (short)_pgmInfo.compileMode;
                double t = _pgmInfo.mirrorY ? -1 : 1;
                offsetCend.Y -= (_aggregat.toolFulcrum + airOffset) * Math.Sin(Angle.DegreesToRadian(alfa)) * t; 

                item.qX       = local3DB.X + _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + offsetCend.X;
                item.qY       = local3DB.Y + _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + offsetCend.Y;

                item.gDouble1 = offsHeadDepth + airQuota + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z + (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
                item.qZ       = item.gDouble1;

                // Both the position and the position plus the air delta must be within the X and Y
                // limits.
                if (!_axisLimit.TestLimiteX(item.qX) || !_axisLimit.TestLimiteX(item.qX + _deltaXside1))
                {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!_axisLimit.TestLimiteY(item.qY) || !_axisLimit.TestLimiteY(item.qY + _deltaYside1))
                {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return null;
                }
                if (!_axisLimit.TestLimiteZ(item.qZ + zLav, aggregatoConPistone) ||
                    !_axisLimit.TestLimiteZ(item.gDouble1, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                if (!_aggregat.IsFiveAxisAggregat() &&
                    !_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.qZ + zLav))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }

                if (!_axisLimit.TestLimiteZ(item.qZ + chipLav, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                if (!_aggregat.IsFiveAxisAggregat() &&
                    !_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.qZ + chipLav))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                _avoidMaxDepthTest = false;
                if (Optimize.customerID == CustomerType.Bratelix)
                {
                    // The programmed beta drives both the radius correction and the tilt terms of
                    // the depth floor.
                    _radiusCorrectionDepth = _aggregat.diameterMax / 2.0 * Math.Sin(Angle.DegreesToRadian(beta));

                    // Per la fresa a disco meglio controllare il raggio.
                    if (Optimize.IsMTMachine())
                    {
                        if (!ComputeMaxDepthSetup(nSide, rec, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                        {
                            errorMessage = _lang.GetMessage(39);
                            return null;
                        }
                    }
                    
                    else if (_tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod != 0)
                    {
                        double freeSpaceUnderPod = _tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                        freeSpaceUnderPod += _aggregat.exceedZtool * Math.Cos(Angle.DegreesToRadian(beta));
                        CheckOAZTool(beta, ref freeSpaceUnderPod);
                        if (!ComputeMaxDepthSetup(nSide, rec, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                        {
                            errorMessage = _lang.GetMessage(39);
                            return null;
                        }
                    }
                    
                }
                if (CheckBackCollisionSetup(item, ref errorMessage))
                    break;
                else
                    return null;
            }

            // Safety Z is the approach height alone. The origin is shifted back by the side-1
            // deltas, so segment moves are measured from the offset point.
            _ZSicurezza   = item.gDouble1;

            _originPoint.X     = localStart.X - _deltaXside1;
            _originPoint.Y     = localStart.Y - _deltaYside1;
            _originPoint.Z     = airQuota + offsPadDepth;
            _bOriginMachine     = false;

            _originPointMachine = new Point3D(item.qX, item.qY, item.qZ);

            // Calcolo della velocita!
            if (rec.VRe < 0.001)
            {
                rec.VRe = (float)_aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
            }
            if (rec.VRe < 0.001)
            {
                rec.VRe = VENFRESE;
            }
            item.vLav = rec.VRe;
            _lastFeed = item.vLav;

            // Save the turningCenterC to un-correct it outtside the loop...
            item.gDouble13 = 0;
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) 
            {
                item.gDouble13 = item.qA;
                item.qA += _aggregat.toolAlfaOffset;
            }

            if (FiveAxis.IsFiveAxisPositioning(_aggregat))
            {
                double aggregateB;
                double aggregateC;
                Vector3D versorZ = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(-item.qB), Angle.DegreesToRadian(item.qA));
                Angle.GetCAAxisPrismaFromVector(versorZ, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out aggregateB, out aggregateC);

                item.qA = Angle.RadianToDegrees(aggregateC);
                item.qB = Angle.RadianToDegrees(aggregateB);
                if (!FiveAxis.CheckLimitRotantAxis(_axisLimit, _lang, _aggregat, ref item.qA, ref item.qB, ref errorMessage))
                {
                    return null;
                }
            }
            else if (!_axisLimit.TestLimiteC(item.qA))
            {
                item.qA += 360.0;
                if (!_axisLimit.TestLimiteC(item.qA))
                {
                    item.qA -= 720.0;
                }
            }

            if (!_axisLimit.TestLimiteA(item.qB))
            {
                errorMessage = _lang.GetMessage(105) + _axisLimit.ExtraLimitInfo;
                return null;
            }
            if (!_axisLimit.TestLimiteC(item.qA))
            {
                errorMessage = _lang.GetMessage(104) + _axisLimit.ExtraLimitInfo;
                return null;
            }

            item.T[8] = mascheraPistoni;
            
            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }

            return item;
        }


        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita in una facciata orientata diversa dal giro macchina.
        /// Interpolazioni lineari nel piano XY.
        /// </summary>
        /// <param name="rec">Dati contornatura da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successiva.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        public static RecMxPezzoOut CompileSetMillOriented(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Non-blade variant of the oriented setup.
            return Milling.CompileSetMillOriented(rec, nRec, itemPrevious, recNext, ref errorMessage, ref itemReset, false);
        }

        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita in una facciata orientata diversa dal giro macchina.
        /// </summary>
        /// <param name="rec">Dati contornatura da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successiva.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        /// <param name="zeroBetaSaw">compilazione di svuoto esopiastra</param>
        public static RecMxPezzoOut CompileSetMillOriented(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset, bool zeroBetaSaw)
        {
            // Setup row for a face oriented differently from the machine, with B and C from the
            // program, or C forced per side for B-only tools. zeroBetaSaw switches to blade tools:
            // it accepts blade subtypes, raises the air by half the tool length and skips the
            // Z-reach check. Side 2 uses ComputeAirQuoteSide2 and fulcrum offsets along C, while
            // other sides use ComputeAirQuoteOriented and may add chip-deflector clearance. The
            // piston loop then tests limits, depth and back collision as in CompileSetMill.
            int tool1Pos = 0;
            int tool2Pos = 0;
            int tool3Pos = 0;
            int tool4Pos = 0;

            double offsetPosX = 0;
            double offsetPosY = 0;
            double offsetPosZ = 0;

            int similSide;

            int tool1 = rec.Tool;
            
            short tool2 = (short)rec.Tool2;
            short tool3 = (short)rec.Tool3;
            short tool4 = (short)rec.Tool4;

            if (!CheckTools(rec, ref errorMessage, ref tool1Pos, ref tool2Pos, ref tool3Pos, ref tool4Pos))
            {
                return null;
            }

            int nSide = rec.Side;
            _setupSide = (RecMxDefSide)Milling._sideInfoList[rec.Side];
            // Quadrante 1 selects the custom side definition.
            if (_setupSide.Quadrante == 1) _setupSide = (RecMxDefSide)Milling._sideCustom[rec.Side];

            similSide = _setupSide.NumSimilSide;
            if (similSide > 0) nSide = similSide;

            int nGroup = rec.Group;
            _axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(tool1Pos);
            if (_axisLimit == null)
            {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int macchina = _axisLimit.machineID;
            _aggregat = new Aggregat();

            // zeroBetaSaw is passed on to the aggregat load.
            if (!_aggregat.LoadAggregat(nSide, macchina, nGroup, tool1, (int)rec.Gen2, _pgmInfo, ref errorMessage, zeroBetaSaw))
            {
                return null;
            }
            _aggregat.CheckIgnoreCOffset(!(rec.Gen5 == 0));

            int msIndex = (_aggregat.bFiveMotionPlus ? _aggregat.nFiveMotionPlusSpindle : 0);
            if (_aggregat.ToolDataInfo.tool.ContainsField("FiveMotion") && (short)_aggregat.ToolDataInfo.tool["FiveMotion"].Value == 1)
            {
                msIndex = tool1Pos;
            }
            if (!CheckMaxDepth(tool1Pos, _aggregat.parCorrector))
            {
                errorMessage = _lang.GetMessage(43);
                return null;
            }
            int aggregatNum = _aggregat.ReferenceAggragat;
            ToolCodWork type = (ToolCodWork)_aggregat.ToolDataInfo.type;
            ToolCodSubWork subType = (ToolCodSubWork)_aggregat.ToolDataInfo.subType;
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;
            RecMxPezzoOut item       = new RecMxPezzoOut();

            item.CodOp               = (int)CodMxMachining.CodMxHoleAlongZAxis;
            item.Faccia              = rec.Side;
            item.Nmacch              = macchina;
            item.Ngroup              = nGroup;
            item.Orig                = (int)rec.FieldO;
            item.T[0]                = tool1Pos;
            item.T[1]                = tool2Pos;
            item.T[2]                = tool3Pos;
            item.T[3]                = tool4Pos;
            item.T[4]                = (rec.Gen3 == 0 ? 0 : 1) + (rec.Gen4 == 0 ? 0 : 2);
            // T[5] is 1 when Gen5 is non-zero.
            item.T[5]                = (rec.Gen5 == 0 ? 0 : 1);
            item.T[13]               = msIndex;
            item.T[9]                = aggregatNum;
            item.T[10]               = tool1;
            item.T[16]               = _aggregat.ToolDataInfo.type;
            item.T[17]               = _aggregat.ToolDataInfo.subType;
            item.T[15]               = rec.CRF;
            item.Diametro            = _aggregat.toolDiameter;
            item.gDouble14               = rec.ValCRF;

            item.rf                  = rec.QuotaX;
            item.qUsp                = rec.QuotaY;
            item.gDouble9               = rec.QuotaZ;
            item.M1                  = (int)rec.M1;
            item.M2                  = (int)rec.M2;
            item.M3                  = (int)rec.M3;
            item.vRe                 = (float)rec.CentreX;
            item.vRu                 = (float)rec.CentreY;
            item.gDouble17               = rec.CentreZ;
            item.gDouble18               = rec.QX1;
            item.gDouble19               = rec.QY1;
            item.gDouble20               = rec.QZ1;
            item.gDouble10               = 0;

            // L'eventuale inclinazione viene segnata sulla riga di inizio interpolazione.
            _feedInsertArc = rec.Gen1;


            // In blade mode only the rotating 0-360 and FMP blade subtypes pass, or a generic
            // blade on a type-5 spindle.
            if (zeroBetaSaw)
            {
                if ((type != ToolCodWork.enLAMA || (subType != ToolCodSubWork.enLAMAROTANTE0360 && subType != ToolCodSubWork.enLAMAFMP)) && 
                    (_aggregat.ReferenceAggragat <= 0
                    || (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType != (ElectroSpindleType)5 || subType != ToolCodSubWork.enLAMAGENERICA)))
                {
                    errorMessage = _lang.GetMessage(12);
                    return null;
                }
            }

            // Il caso di programmazione singola non viene contemplato.
            else if (type != ToolCodWork.enFRESA || (subType == ToolCodSubWork.enFRESALAMA || subType == ToolCodSubWork.enFRESALAMAROTANTE) && _tecno.tecnoManager.GetNtool(tool1) != 1)
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }

            // Normalized before the angle checks, which then rely on B being non-negative.
            Milling.NormalizeAlfaBeta(rec);
            if (!zeroBetaSaw)
            {
                if (!CheckMaxZOk(rec.QY1, _aggregat))
                {
                    errorMessage = _lang.GetMessage(39);
                    return null;
                }
            }

            // B 0 is rejected on sides 3 to 6, side 2 requires B 180, and FRESALAMA requires B 90.
            if (rec.QuotaB == 0)
            {
                if (nSide == 3 || nSide == 4 || nSide == 5 || nSide == 6)
                {
                    errorMessage = _lang.GetMessage(1);
                    return null;
                }
            }

            if (Math.Abs(rec.QuotaB - 180) > 0.001 && nSide == 2)
            {
                errorMessage = _lang.GetMessage(1);
                return null;
            }

            if (Math.Abs(rec.QuotaB - 90) > 0.001 && subType == ToolCodSubWork.enFRESALAMA)
            {
                errorMessage = _lang.GetMessage(1);
                return null;
            }

            // Except on multi-activity machines, the tool direction from B and C must point
            // relative to the face as its Orientation requires; see CheckValueAlfaBeta.
            if ((_axisLimit.machineType != Machine.MachineType.ctMachineMultiActivity) && !CheckValueAlfaBeta(_setupSide, rec.QuotaC, rec.QuotaB))
            {
                errorMessage = _lang.GetMessage(21);
                return null;
            }
            if (nSide == 1)
            {
                if (subType == ToolCodSubWork.enFRESAROTANTE2PUNTE || subType == ToolCodSubWork.enFRESAROTANTE4PUNTE)
                {
                    errorMessage = _lang.GetMessage(6);
                    return null;
                }
            }

            double defaultAir = (_aggregat.parMachine.DefaultAir.DefaultAirRouter < 0.001 ?
                                    DEF_QARIAFRESE : _aggregat.parMachine.DefaultAir.DefaultAirRouter);
            if ((double)_aggregat.ToolDataInfo.tool["AriaTool"].Value > 0.0)
                defaultAir = (double)_aggregat.ToolDataInfo.tool["AriaTool"].Value;
            // In blade mode airQuota becomes the default air plus half the tool length, ignoring
            // rec.QuotaZ.
            double airQuota = Math.Max(rec.QuotaZ, defaultAir);
            if (zeroBetaSaw)
            {
                defaultAir += _aggregat.toolLength / 2.0;
                airQuota = defaultAir;
            }

            if (!Aggregat.ComputeRPMAccDec(rec, item, _aggregat.ToolDataInfo.tool, _aggregat._toolUsed, true, ref errorMessage))
            {
                return null;
            }
            Aggregat.ComputeUsedRotantAxe(item, _aggregat, rec.Gen5);
            _lastFeed = 0.0f;
            _interpolationWithC = false;

            item.Linea = 0;

            // T[14] set to 1 makes CompileResetMill use the penetration feed on the reset row.
            item.T[14] = 1;

            // Tools with neither C nor B rotation fail here when they have a reference aggregat
            // that is not a type-5 spindle.
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0
                && _aggregat.ReferenceAggragat > 0
                && _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType != (ElectroSpindleType)5)
            {
                errorMessage = _lang.GetMessage(12);
                return null;
            }


            short nTool = (short)_tecno.tecnoManager.GetNtool(tool1);

            // Tools rotating only in B get C forced by side. Side 1 uses 90 when GetNtool is 3 and
            // 270 otherwise; sides 2 and 6 use 0, side 3 uses 90, side 4 180 and side 5 270. Other
            // sides keep the programmed C.
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 1)
            {
                switch (nSide)
                {
                    case 1:
                        // In questo caso la forma è predominante sulla orientazione dell'utensile, quindi va
                        // forzata C in base all'utensile. Se la forma sarà "storta", la direzione precisa sarà 
                        // poi aggiustata.
                        if (nTool == 3)
                        {
                            rec.QuotaC = 90;
                        }
                        else
                        {
                            rec.QuotaC = 270;
                        }
                        break;
                    case 2:
                        rec.QuotaC = 0;
                        break;
                    case 3:
                        rec.QuotaC = 90.0;
                        break;
                    case 4:
                        rec.QuotaC = 180.0;
                        break;
                    case 5:
                        rec.QuotaC = 270.0;
                        break;
                    case 6:
                        rec.QuotaC = 0;
                        break;
                    default:
                        break;
                }
            }
            

            // The tip distance is the fulcrum, plus the unused length for multiprofile tools.
            double offs3Z = _aggregat.toolFulcrum;
            if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                offs3Z += _aggregat.toolLength - _aggregat.toolLengthUsed;
            }

            // Calcolo posizione features.
            Point3D localStart = new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ);
            Point3D local3DB = new Point3D();
            double beta = rec.QuotaB;
            double alfa = rec.QuotaC;
            double airCalculate = 0;
            double chipDeflectorExtra = 0;
            // Clearance from correctorZAria, at least half of f_lTool[1] for FRESALAMA.
            double coordZAbs = (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value;

            if (subType == ToolCodSubWork.enFRESALAMA && _aggregat.ToolDataInfo.f_lTool[1] / 2 > coordZAbs)
                coordZAbs = _aggregat.ToolDataInfo.f_lTool[1] / 2;

            if (nSide != 2)
            {
                // alfa and beta are passed by reference and come back reflected by the same
                // mirrors as the orientation.
                ComputeAirQuoteOriented(localStart, airQuota, defaultAir, offs3Z, _aggregat.toolDiameter, 
                            coordZAbs, _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir), zeroBetaSaw, nSide, out local3DB, out airCalculate, ref alfa, ref beta, out _localCosDir);
                double chipDefAir;
                // In the customer-specific case, with Gen5 set and one of the listed subtypes, a
                // chip deflector longer than fulcrum + air raises the air height by the
                // difference. Example: deflector 180, offs3Z 100 and air 10 add 70. The same extra
                // is later added to the depth floor.
                if (rec.Gen5 != 0 && Optimize.customerID == CustomerType.Bratelix && (subType == ToolCodSubWork.enFRESAMULTIPROFILO
                    || subType == ToolCodSubWork.enFRESAMULTIFRESA || subType == ToolCodSubWork.enFRESATOROIDALE || subType == ToolCodSubWork.enFRESAPASSANTE 
                    || subType == ToolCodSubWork.enFRESAGENERICO || subType == ToolCodSubWork.enFRESASAGOMATA 
                    || subType == ToolCodSubWork.enFRESATAGLIO) && GetChipDeflectorData(out chipDefAir, nGroup, _pgmInfo.outfit)
                    && chipDefAir > offs3Z + defaultAir)
                {
                    chipDeflectorExtra = chipDefAir - (offs3Z + defaultAir);
                    airCalculate += chipDeflectorExtra;
                }
            }
            else
            {
                // Side 2 uses its own air computation, without the fulcrum.
                ComputeAirQuoteSide2(localStart, defaultAir, offs3Z, _aggregat.toolDiameter,  
                            coordZAbs, _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir), out local3DB, out airCalculate, ref alfa, ref beta, out _localCosDir);
            }

            // Un dato alterego di item utile per la compilazione di CornerLockerBlock.
            Point3D fiveAxisPointVersor = new Point3D();
            Point3D fiveAxisPointQuota = new Point3D();

            // Side 1 with B near 0: two extra points are built from the row's centre and
            // QX1/QY1/QZ1 fields, lifted by offs3Z, transformed to absolute and moved to P0. The
            // loop adds the position offsets to them and tests them against the limits.
            if (nSide == 1 && beta < 0.001)
            {
                fiveAxisPointVersor = new Point3D(rec.CentreX, rec.CentreZ, rec.QY1);
                fiveAxisPointQuota = new Point3D(rec.CentreY, rec.QX1, rec.QZ1);
                fiveAxisPointVersor.Z += offs3Z;
                fiveAxisPointQuota.Z += offs3Z;
                fiveAxisPointVersor = _localCosDir.LocalToAbsolute(fiveAxisPointVersor);
                fiveAxisPointQuota = _localCosDir.LocalToAbsolute(fiveAxisPointQuota);
                fiveAxisPointVersor += _setupSide.P0;
                fiveAxisPointQuota += _setupSide.P0;
            }

            item.qB    = beta;
            item.qA    = alfa;

            item.qI    = _localCosDir.MxCosDir._M[0, 0];
            item.qJ    = _localCosDir.MxCosDir._M[0, 1];
            item.qK    = _localCosDir.MxCosDir._M[0, 2];
            item.qRe   = _localCosDir.MxCosDir._M[1, 0];
            item.qRu   = _localCosDir.MxCosDir._M[1, 1];
            item.gDouble2  = _localCosDir.MxCosDir._M[1, 2];
            item.gDouble3  = _localCosDir.MxCosDir._M[2, 0];
            item.gDouble4  = _localCosDir.MxCosDir._M[2, 1];
            item.gDouble5  = _localCosDir.MxCosDir._M[2, 2];

            // qLav subtracts toolLengthUsed, or the unused length for multiprofile tools. Blade
            // mode adds toolLengthUsed back. On a tilted side 1, radius·tan B is subtracted; for
            // example, radius 10 at B 45 subtracts 10.
            if (subType == ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                item.qLav = rec.QuotaZ - airQuota - (_aggregat.toolLength - _aggregat.toolLengthUsed);
            }
            else
            {
                item.qLav = rec.QuotaZ - airQuota - _aggregat.toolLengthUsed;
            }
            if (zeroBetaSaw)
            {
                item.qLav += _aggregat.toolLengthUsed;
            }
            else if (nSide == 1 && Math.Abs(Math.Abs(beta) - 90.0) > 0.0001)
            {
                item.qLav -= (_aggregat.toolDiameter / 2.0) * Math.Tan(Angle.DegreesToRadian(beta));
            }

            // Each try => evaluates the limits out piston, under piston and with same piston.
            int mascheraPistoni = 1;
            int totalTry = (_aggregat.pistone1Length != 0 || _aggregat.pistone2Length != 0 || _aggregat.pistone3Length != 0 ? 8 : 1);

            double offsetZPistone = 0;
            Point3D offsetCend = new Point3D();
            double offsCorX = 0.0;
            double offsCorY = 0.0;
            double offsCorZ = 0.0;
            double offsCon = 0.0;
            for (int nPos = 1; nPos <= totalTry; nPos++)
            {
                if (totalTry > 1 && !ComputePistoneData(nPos, _aggregat, ref offsetZPistone, ref mascheraPistoni)) continue;

                offsetCend.X = _aggregat.parMachine.ParHead[nGroup - 1].Offs0X;
                offsetCend.Y = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Y;
                offsetCend.Z = _aggregat.parMachine.ParHead[nGroup - 1].Offs0Z + offsetZPistone;
                // Zero-positioning heads add Offset1 and zero qB except in the customer-specific
                // case.
                if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                {
                    offsetCend.Z += _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset1;
                    if (Optimize.customerID != CustomerType.Bratelix)
                    {
                        item.qB = 0;
                    }
                }

                if (_aggregat.ReferenceAggragat > 0)
                {
                    if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType == (ElectroSpindleType)5)
                    {
                        if (_aggregat.offsetHeadX > 0.001 || _aggregat.offsetHeadY1 > 0.001 || _aggregat.offsetHeadY2 > 0.001)
                        {
                            if (FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
                            {
                                offsetCend.X -= (_aggregat.offsetHeadX * Math.Cos(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                                offsetCend.Y -= (_aggregat.offsetHeadX * Math.Sin(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));

                                offsetCend.X += (-(_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Sin(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                                offsetCend.Y += ((_aggregat.offsetHeadY1 + _aggregat.offsetHeadY2) * Math.Cos(Angle.DegreesToRadian(alfa + _aggregat.toolAlfaOffset)));
                            }
                            else
                            {
                                double aggregateB;
                                double aggregateC;
                                Angle.GetCAAxisPrismaFromVector(_localCosDir.ZAxeVersor, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out aggregateB, out aggregateC);

                                RowIsoProfile aggregateXYZAC = new RowIsoProfile();
                                aggregateXYZAC.PointXYZ.X = 0;
                                aggregateXYZAC.PointXYZ.Y = 0;
                                aggregateXYZAC.PointXYZ.Z = 0;
                                aggregateXYZAC.A = Angle.RadianToDegrees(aggregateC);
                                aggregateXYZAC.B = Angle.RadianToDegrees(aggregateB);
                                // With both B and the computed A near 0, A is taken from alfa,
                                // because a vertical tool axis does not determine an angle.
                                if (Math.Abs(beta) < 0.0001 && Math.Abs(aggregateXYZAC.A) < 0.0001)
                                    aggregateXYZAC.A = alfa;

                                RowIsoProfile aggregateDeltaXYZAC = FiveAxis.InverseKinematic(_aggregat, aggregateXYZAC, _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2, true);

                                offsetCend.X += aggregateDeltaXYZAC.PointXYZ.X;
                                offsetCend.Y += aggregateDeltaXYZAC.PointXYZ.Y;
                                offsetCend.Z += aggregateDeltaXYZAC.PointXYZ.Z;
                            }
                        }
                    }
                }

                // Offset tools shift X and Y by their offset rotated by alfa, as in
                // CompileSetMill. On side 2 the fulcrum along alfa is used instead and stored on
                // the row (gDouble11, gDouble12) and in the side-2 deltas, with Y negated.
                offsCon = 0;
                item.gDouble11 = 0;
                if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAY)
                {
                    offsCon = (double)_aggregat.ToolDataInfo.tool["offsetY"].Value * Math.Sin(Angle.DegreesToRadian(alfa));
                }
                else if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAX)
                {
                    offsCon = (double)_aggregat.ToolDataInfo.tool["offsetX"].Value * Math.Cos(Angle.DegreesToRadian(alfa));
                }
                else if (nSide == 2)
                {
                    offsCon = -_aggregat.toolFulcrum * Math.Cos(Angle.DegreesToRadian(alfa));
                    item.gDouble11 = offsCon;
                    _deltaXside2 = offsCon;
                }

                // offsetPosX, offsetPosY and offsetPosZ keep the total offsets so the extra side-1
                // points can be shifted by the same amounts.
                offsCorX = _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + offsetCend.X;
                offsetPosX = offsCon + offsCorX;
                item.qX = local3DB.X + offsetPosX;

                offsCon = 0;
                if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAY)
                {
                    offsCon = (double)_aggregat.ToolDataInfo.tool["offsetY"].Value * Math.Cos(Angle.DegreesToRadian(alfa));
                }
                else if (subType == ToolCodSubWork.enFRESAROTANTEDISASSATAX)
                {
                    offsCon = -(double)_aggregat.ToolDataInfo.tool["offsetX"].Value * Math.Sin(Angle.DegreesToRadian(alfa));
                }
                else if (nSide == 2)
                {
                    offsCon = _aggregat.toolFulcrum * Math.Sin(Angle.DegreesToRadian(alfa));
                    item.gDouble12 = -offsCon;
                    _deltaYside2 = -offsCon;
                }

                offsCorY = _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + offsetCend.Y;

                double toolOffsetZ = (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
                // Undercut tools fold offsetZ and the first X corrector into Z and Y by B, and
                // pull Y back by (air + first tool length)·sin B. Example: B 0 adds offsetZ to Z
                // and correctorX0 to Y, with no air term.
                if (subType == ToolCodSubWork.enFRESASOTTOSQUADRA)
                {
                    double correctorX0 = ((double[])_aggregat.ToolDataInfo.tool["correttoreX"].Value)[0];
                    offsCorZ = _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z
                               + toolOffsetZ * Math.Abs(Math.Cos(Angle.DegreesToRadian(beta)))
                               + correctorX0 * Math.Sin(Angle.DegreesToRadian(beta));
                    double toolLength0 = ((double[])_aggregat.ToolDataInfo.tool["toolLength"].Value)[0];
                    offsCorY = offsCorY + toolOffsetZ * Math.Sin(Angle.DegreesToRadian(beta))
                               + correctorX0 * Math.Cos(Angle.DegreesToRadian(beta))
                               - (defaultAir + toolLength0) * Math.Sin(Angle.DegreesToRadian(beta));
                }
                else
                {
                    offsCorZ = _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z + toolOffsetZ;
                }

                // For FRESAANUBA without a similar side, similSide is derived from alfa: 90 or
                // −270 give 3, and 270 or −90 give 5; anything else ends in the default error
                // below. Sides 3 and 5, and side 1 with GetNtool 3 or 5, move offsetZ into Y by
                // ±cos B and keep only offsetZ·|sin B| of it in Z. Example: offsetZ 20 at B 0
                // moves Y by ±20 and lowers Z by 20.
                if (subType == ToolCodSubWork.enFRESAANUBA)
                {
                    if (similSide == 0)
                    {
                        if (alfa == 90.0 || alfa == -270.0)
                            similSide = 3;
                        else if (alfa == 270.0 || alfa == -90.0)
                            similSide = 5;
                    }

                    double cosBeta = Math.Cos(Angle.DegreesToRadian(beta));
                    double absSinBeta = Math.Abs(Math.Sin(Angle.DegreesToRadian(beta)));
                    switch (similSide)
                    {
                        case 1:
                            if (nTool == 3)
                            {
                                offsCorY += cosBeta * toolOffsetZ;
                                offsCorZ = offsCorZ - toolOffsetZ + toolOffsetZ * absSinBeta;
                            }
                            if (nTool == 5)
                            {
                                offsCorY -= cosBeta * toolOffsetZ;
                                offsCorZ = offsCorZ - toolOffsetZ + toolOffsetZ * absSinBeta;
                            }
                            break;
                        case 3:
                            offsCorY += cosBeta * toolOffsetZ;
                            offsCorZ = offsCorZ - toolOffsetZ + toolOffsetZ * absSinBeta;
                            break;
                        case 5:
                            offsCorY -= cosBeta * toolOffsetZ;
                            offsCorZ = offsCorZ - toolOffsetZ + toolOffsetZ * absSinBeta;
                            break;
                        default:
                            errorMessage = _lang.GetMessage(6);
                            return null;
                    }
                }

                // Undercut tools take Y from the raw rec.QuotaY plus the correction; other tools
                // take it from the computed point.
                if (subType == ToolCodSubWork.enFRESASOTTOSQUADRA)
                {
                    offsetPosY = offsCorY;
                    item.qY = rec.QuotaY + offsetPosY;
                }
                else
                {
                    offsetPosY = -offsCon + offsCorY;
                    item.qY = local3DB.Y + offsetPosY;
                }

                if (nSide != 2)
                {
                    // The FRESAANUBA approach height comes from ComputeAirQuoteSide1ForAnuba. With
                    // face 1 and GetNtool 5 it also turns qB by 180°.
                    if (subType == ToolCodSubWork.enFRESAANUBA)
                    {
                        item.gDouble1 = ComputeAirQuoteSide1ForAnuba(beta, nTool) + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + offsetCend.Z + defaultAir + _pgmInfo.S;
                        if (item.Faccia == 1 && nTool == 5)
                        {
                            item.qB = 180.0 + item.qB;
                        }
                    }
                    else
                    {
                        item.gDouble1 = airCalculate + offsCorZ;
                    }
                }
                else
                {
                    // Side 2 approach height: Z correction + clearance + air + S.
                    item.gDouble1 = offsCorZ + coordZAbs + airCalculate + _pgmInfo.S;
                }

                if (nSide != 2)
                {
                    offsetPosZ = offsCorZ;
                    item.qZ = local3DB.Z + offsetPosZ;
                }
                else
                {
                    offsetPosZ = 0;
                    // Side 2 tip height: Z correction plus the point's Z less the tool length,
                    // scaled by |cos B|.
                    item.qZ = offsCorZ + (local3DB.Z - _aggregat.toolLength) * Math.Abs(Math.Cos(Angle.DegreesToRadian(beta)));
                }

                // Safety Z and origins are rewritten on each attempt, so the accepted
                // configuration's values remain after the loop.
                _ZSicurezza   =  Math.Max(item.gDouble1, item.qZ);

                _originPoint.X     = localStart.X ;
                _originPoint.Y     = localStart.Y ;
                _originPoint.Z     = airQuota;
                // On a tilted side 1 the origin Z gets the same radius·tan B as qLav, keeping
                // segment depths consistent with the setup.
                if (nSide == 1 && Math.Abs(Math.Abs(beta) - 90.0) > 0.0001)
                {
                    _originPoint.Z += (_aggregat.toolDiameter / 2.0) * Math.Tan(Angle.DegreesToRadian(beta));
                }

                // Sides above 6 enable the Z-limit checks on later segments.
                _bOriginMachine     = (rec.Side > 6);
                _originPointMachine = new Point3D(item.qX, item.qY, item.qZ);
                if (nSide == 1 && beta < 0.001)
                {
                    double xV = fiveAxisPointVersor.X + offsetPosX;
                    double xQ = fiveAxisPointQuota.X + offsetPosX;
                    double yV = fiveAxisPointVersor.Y + offsetPosY;
                    double yQ = fiveAxisPointQuota.Y + offsetPosY;
                    double zV = fiveAxisPointVersor.Z + offsetPosZ;
                    double zQ = fiveAxisPointQuota.Z + offsetPosZ;
                    if (!_axisLimit.TestLimiteX(xV))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteX(xQ))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteY(yV))
                    {
                        errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteY(yQ))
                    {
                        errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    // Z failures of the extra points try the next configuration, while their X and
                    // Y failures end the compile.
                    if (!_axisLimit.TestLimiteZ(zV, aggregatoConPistone))
                    {
                        if (nPos < totalTry)
                            continue;
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteZ(zQ, aggregatoConPistone))
                    {
                        if (nPos < totalTry)
                            continue;
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                }
                if (!_axisLimit.TestLimiteX(item.qX))
                {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return null;
                }
                // Face 2 also tests the position plus the side-2 deltas.
                if (item.Faccia == 2)
                {
                    if (!_axisLimit.TestLimiteX(item.qX + _deltaXside2))
                    {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    if (!_axisLimit.TestLimiteY(item.qY + _deltaYside2))
                    {
                        errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                }
                if (!_axisLimit.TestLimiteY(item.qY))
                {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return null;
                }

                if (!_axisLimit.TestLimiteZ(item.qZ, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                else if (!_axisLimit.TestLimiteZ(item.gDouble1, aggregatoConPistone))
                {
                    if (nPos >= totalTry)
                    {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return null;
                    }
                    continue;
                }
                else
                {
                    // Head height is tested at qZ lowered by the vertical part of qLav, which
                    // counts only when it is negative.
                    if (!_aggregat.IsFiveAxisAggregat())
                    {
                        double extraZ = item.qLav * Math.Cos(Angle.DegreesToRadian(beta));
                        if (extraZ > 0) extraZ = 0;

                        if (!_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), item.qZ + extraZ))
                        {
                            if (nPos < totalTry)
                                continue;
                            errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                            return null;
                        }
                    }

                    _avoidMaxDepthTest = false;
                    if (Optimize.customerID == CustomerType.Bratelix)
                    {
                        _radiusCorrectionDepth = _aggregat.diameterMax / 2.0 * Math.Sin(Angle.DegreesToRadian(beta));
                        if (Optimize.IsMTMachine())
                        {
                            // Depth checks use only the row's start point through
                            // ComputeMaxDepthSetupOriented. The non-MT floor also includes the
                            // chip-deflector extra.
                            if (!ComputeMaxDepthSetupOriented(nSide, rec, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }
                        
                        else if (_tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod != 0)
                        {
                            double freeSpaceUnderPod = _tecno.tecPar.ParMachine[macchina - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                            freeSpaceUnderPod += _aggregat.exceedZtool * Math.Cos(Angle.DegreesToRadian(beta));
                            freeSpaceUnderPod += chipDeflectorExtra;
                            CheckOAZTool(beta, ref freeSpaceUnderPod);
                            if (!ComputeMaxDepthSetupOriented(nSide, rec, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                            {
                                errorMessage = _lang.GetMessage(39);
                                return null;
                            }
                        }
                        
                    }

                    if (CheckBackCollisionSetup(item, ref errorMessage))
                        break;
                    else
                        return null;
                }
            }

            // Calcolo della velocita!
            if (rec.VRe < 0.001)
            {
                rec.VRe = (float)_aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
            }
            if (rec.VRe < 0.001)
            {
                rec.VRe = VENFRESE;
            }
            item.vLav = rec.VRe;
            _lastFeed = item.vLav;

            // Save the turningCenterC to un-correct it outtside the loop...
            item.gDouble13 = 0;
            if ((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) 
            {
                item.gDouble13 = item.qA;
                item.qA = item.qA + _aggregat.toolAlfaOffset;
            }

            // Five-axis positioning heads with a non-zero qB recompute A and B from the tool axis.
            // Otherwise an out-of-range C is tried at +360 and then −360. Both five-axis modes
            // then go through CheckLimitRotantAxis.
            if (_localCosDir != null && FiveAxis.IsFiveAxisPositioning(_aggregat) && item.qB != 0)
            {
                double angleB;
                double angleC;
                Angle.GetCAAxisPrismaFromVector(_localCosDir.ZAxeVersor, Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset2), out angleB, out angleC);

                item.qA = Angle.RadianToDegrees(angleC);
                item.qB = Angle.RadianToDegrees(angleB);
            }
            else if (!_axisLimit.TestLimiteC(item.qA))
            {
                item.qA += 360.0;
                if (!_axisLimit.TestLimiteC(item.qA))
                {
                    item.qA -= 720.0;
                }
            }
            if (FiveAxis.IsFiveAxisPositioning(_aggregat) || FiveAxis.IsFiveAxisZeroPositioning(_aggregat))
            {
                if (!FiveAxis.CheckLimitRotantAxis(_axisLimit, _lang, _aggregat, ref item.qA, ref item.qB, ref errorMessage))
                {
                    return null;
                }
            }
            if (!_axisLimit.TestLimiteA(item.qB))
            {
                errorMessage = _lang.GetMessage(105) + _axisLimit.ExtraLimitInfo;
                return null;
            }
            if (!_axisLimit.TestLimiteC(item.qA))
            {
                errorMessage = _lang.GetMessage(104) + _axisLimit.ExtraLimitInfo;
                return null;
            }

            item.T[8] = mascheraPistoni;

            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }
            return item;
        }

        /// <summary>
        /// Tradurre riga contornatura in ingresso in riga contornatura in uscita in una facciata orientata diversa dal giro macchina.
        /// Interpolazioni lineari nel piano XY.
        /// </summary>
        /// <param name="rec">Dati contornatura da tradurre.</param>
        /// <param name="nRec">riga in compilazione.</param>
        /// <param name="itemPrevious">riga in uscita precedente.</param>
        /// <param name="recNext">riga in ingresso successiva.</param>
        /// <param name="errorMessage">messaggio di errore.</param>
        /// <param name="itemReset">riga di reset.</param>
        public static RecMxPezzoOut CompileSetMillOrientedSaw(RecMxPezzoIn rec, int nRec, RecMxPezzoOut itemPrevious, RecMxPezzoIn recNext, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // Blade variant: compiles with zeroBetaSaw set to true.
            return Milling.CompileSetMillOriented(rec, nRec, itemPrevious, recNext, ref errorMessage, ref itemReset, true);
        }



        /// <summary>
        /// Compiles a straight segment after a setup or an earlier segment. Tool data come from
        /// itemPrevious, the target is stored relative to _originPoint, and under C interpolation
        /// qRe holds the last C plus toolAlfaOffset. It checks the end point's depth unless the
        /// setup's box check already covered the profile, then the Z limits for sides above 6 and
        /// back collision. Finally it sets the feed and builds the reset row when recNext is not
        /// another segment.
        /// </summary>
        public static RecMxPezzoOut CompileLinearMill(RecMxPezzoIn rec, RecMxPezzoIn recNext, RecMxPezzoOut itemPrevious, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            RecMxPezzoOut item                 = new RecMxPezzoOut();
            item.CodOp                         = (int)CodMxMachining.CodMxRectAlongArc;

            // Tool positions, aggregate and tool id come from the previous row, so a segment needs
            // a setup or an earlier segment before it.
            for (int i = 0; i < 4; i++)
            {
                item.T[i] = itemPrevious.T[i];
            }

            item.T[10]                         = itemPrevious.T[10];

            item.T[9]                          = itemPrevious.T[9];
            
            item.rf                            = rec.QuotaX;
            item.qUsp                          = rec.QuotaY;
            item.gDouble9                         = rec.QuotaZ;
            item.M1                            = (int)rec.M1;
            item.M2                            = (int)rec.M2;
            item.M3                            = (int)rec.M3;

            item.Faccia                        = itemPrevious.Faccia;
            item.Nmacch                        = itemPrevious.Nmacch;
            item.Ngroup                        = itemPrevious.Ngroup;
            item.nSubGru                       = itemPrevious.nSubGru;

            item.T[14]                         = itemPrevious.T[14];

            if (_interpolationWithC)
            {
                item.T[12] = 1;
                item.qRe = _lastQuotaC + _aggregat.toolAlfaOffset;
            }

            // Example: origin (100, 50, 10) and target (150, 50, −5) give qX 50, qY 0 and, for an
            // ordinary tool, qLav −15.
            item.qX                            = rec.QuotaX - _originPoint.X;
            item.qY                            = rec.QuotaY - _originPoint.Y;

            if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALE || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALEFMP)
            {
                item.qLav = rec.QuotaZ - _originPoint.Z - _aggregat.toolLengthUsed;
            }
            else if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                item.qLav = rec.QuotaZ - _originPoint.Z - (_aggregat.toolLength - _aggregat.toolLengthUsed);
            }
            else
            {
                item.qLav = rec.QuotaZ - _originPoint.Z;
            }


            // Controllo di profondità sul punto di arrivo.
            if (Optimize.customerID == CustomerType.Bratelix && !_avoidMaxDepthTest)
            {
                // Depth is checked at the end point only, against the same floors the setup used.
                if (Optimize.IsMTMachine())
                {
                    if (!ComputeMaxDepthPoint(rec.QuotaX, rec.QuotaY, rec.QuotaZ, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                    {
                        errorMessage = _lang.GetMessage(39);
                        return null;
                    }
                }
                
                else if (_tecno.tecPar.ParMachine[itemPrevious.Nmacch - 1].DefaultAir.FreeSpaceUnderPod != 0)
                {
                    double freeSpaceUnderPod = _tecno.tecPar.ParMachine[itemPrevious.Nmacch - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                    // Non-MT machines use FreeSpaceUnderPod less the program Z offset, raised by
                    // CheckOAZTool at the last B.
                    CheckOAZTool(_lastQuotaB, ref freeSpaceUnderPod);
                    if (!ComputeMaxDepthPoint(rec.QuotaX, rec.QuotaY, rec.QuotaZ, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                    {
                        errorMessage = _lang.GetMessage(39);
                        return null;
                    }
                }
            }

            if (Optimize.customerID == CustomerType.Bratelix && _bOriginMachine && !ComputeLimitZ(item.qX, item.qY, item.qLav, _originPointMachine, _localCosDir, item.Ngroup, ref errorMessage))
            {
                return null;
            }

            // Back collision is tested at the relative target, placed on the face built from the
            // setup's machine point.
            if (!CheckBackCollisionPoint(item.qX, item.qY, item.qLav, _originPointMachine, _localCosDir, ref errorMessage))
            {
                return null;
            }

            SetInterpolationSpeed(rec, item, itemPrevious);

            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }

            return item;
        }

        /// <summary>
        /// Compiles an arc or helix segment. It stores the raw centre in qI..qK and the plane
        /// (rec.Machine) in Orig, and sets Linea to 1 − Group. It then checks depth over the
        /// linearized arc, Z limits and back collision, and sets the feed. Under C interpolation it
        /// advances C with ComputeCforFourAxis.
        /// </summary>
        public static RecMxPezzoOut CompileHelicMill(RecMxPezzoIn rec, RecMxPezzoIn recNext, RecMxPezzoIn recPrevious, RecMxPezzoOut itemPrevious, ref string errorMessage, ref RecMxPezzoOut itemReset)
        {
            // An unchanged XY that is not a full circle (SubGroup 1) is compiled as a straight
            // move. Example: previous (100, 50) and current (100, 50) with SubGroup 0 move only in
            // Z.
            if (Math.Abs(recPrevious.QuotaX - rec.QuotaX) < 0.001 && Math.Abs(recPrevious.QuotaY - rec.QuotaY) < 0.001 && rec.SubGroup != 1)
            {
                return Milling.CompileLinearMill(rec, recNext, itemPrevious, ref errorMessage, ref itemReset);
            }

            RecMxPezzoOut item                 = new RecMxPezzoOut();
            item.CodOp                         = (int)CodMxMachining.CodMxRectInArc;

            for (int i = 0; i < 4; i++)
            {
                item.T[i] = itemPrevious.T[i];
            }

            item.T[9]                          = itemPrevious.T[9];
            item.T[10]                         = itemPrevious.T[10];

            item.rf                            = rec.QuotaX;
            item.qUsp                          = rec.QuotaY;
            item.gDouble9                         = rec.QuotaZ;

            item.qI                            = rec.CentreX;
            item.qJ                            = rec.CentreY;
            item.qK                            = rec.CentreZ;

            item.M1                            = (int)rec.M1;
            item.M2                            = (int)rec.M2;
            item.M3                            = (int)rec.M3;

            item.Faccia                        = itemPrevious.Faccia;
            item.Nmacch                        = itemPrevious.Nmacch;
            item.Ngroup                        = itemPrevious.Ngroup;
            item.nSubGru                       = itemPrevious.nSubGru;

            item.T[14]                         = itemPrevious.T[14];

            item.qX                            = rec.QuotaX - _originPoint.X;
            item.qY                            = rec.QuotaY - _originPoint.Y;

            if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALE || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALEFMP)
            {
                item.qLav = rec.QuotaZ - _originPoint.Z - _aggregat.toolLengthUsed;
            }
            else if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                item.qLav = rec.QuotaZ - _originPoint.Z - (_aggregat.toolLength - _aggregat.toolLengthUsed);
            }
            else
            {
                item.qLav = rec.QuotaZ - _originPoint.Z;
            }

            item.Orig                          = rec.Machine;
            // Group 0 gives Linea 1 and Group 1 gives Linea 0.
            item.Linea                         = 1 - rec.Group;

            // qA and qB carry the row's ToolUsura and ValCRF.
            item.qA                            = rec.ToolUsura;
            item.qB                            = rec.ValCRF;

            // Controllo di profondità sui punti dell'arco linearizzato.
            if (Optimize.customerID == CustomerType.Bratelix && !_avoidMaxDepthTest)
            {
                // Depth is checked on each linearized point of the input arc.
                if (Optimize.IsMTMachine())
                {
                    if (!ComputeMaxDepthArc(recPrevious, rec, -_pgmInfo.pgmOffsetTotal.Z, _setupSide.P0, _localCosDir))
                    {
                        errorMessage = _lang.GetMessage(39);
                        return null;
                    }
                }
                
                else if (_tecno.tecPar.ParMachine[itemPrevious.Nmacch - 1].DefaultAir.FreeSpaceUnderPod != 0)
                {
                    double freeSpaceUnderPod = _tecno.tecPar.ParMachine[itemPrevious.Nmacch - 1].DefaultAir.FreeSpaceUnderPod - _pgmInfo.pgmOffsetTotal.Z;
                    CheckOAZTool(_lastQuotaB, ref freeSpaceUnderPod);
                    if (!ComputeMaxDepthArc(recPrevious, rec, freeSpaceUnderPod, _setupSide.P0, _localCosDir))
                    {
                        errorMessage = _lang.GetMessage(39);
                        return null;
                    }
                }
            }

            if (Optimize.customerID == CustomerType.Bratelix && _bOriginMachine && !ComputeLimitZArc(itemPrevious, item, _originPointMachine, _localCosDir, item.Ngroup, ref errorMessage))
            {
                return null;
            }

            if (!CheckBackCollisionArc(itemPrevious, item, _originPointMachine, _localCosDir, ref errorMessage))
            {
                return null;
            }

            SetInterpolationSpeed(rec, item, itemPrevious);

            // Under C interpolation, the next C comes from ComputeCforFourAxis and becomes the new
            // _lastQuotaC. Five-axis positioning heads then subtract the setup's C correction. The
            // listed blade and slot subtypes instead take that new C plus toolAlfaOffset.
            if (_interpolationWithC)
            {
                item.T[12] = 1;
                ComputeCforFourAxis(rec, item);
                _lastQuotaC = item.qRe;

                if (_aggregat.ReferenceAggragat > 0 && FiveAxis.IsFiveAxisPositioning(_aggregat))
                {
                    item.qRe -= _lastDeltaC4Assi;
                }

                if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESALAMAROTANTE || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enLAMAROTANTE0360 || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enSCANALATURAROTANTE || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enLAMAGENERICA || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enLAMAFMP || _aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESANOCHING)
                {
                    item.qRe = _lastQuotaC + _aggregat.toolAlfaOffset;
                }
            }

            // qRe is tested against the C limit in every case.
            if (!_axisLimit.TestLimiteC(item.qRe))
            {
                errorMessage = _lang.GetMessage(104) + _axisLimit.ExtraLimitInfo;
                return null;
            }

            // For arcs in the MACHINE_ORIGIN plane, qRu gets the arc's total angle in degrees,
            // from the previous raw point to the current one.
            if (item.Orig == (int)CodMxMachineType.MACHINE_ORIGIN)
            {
                Arc arc = new Arc(new Point2D(itemPrevious.rf, itemPrevious.qUsp), new Point2D(rec.QuotaX, rec.QuotaY),
                                                      new Point2D(rec.CentreX, rec.CentreY), (rec.Group != 0));
                item.qRu = Angle.RadianToDegrees(arc.TotalAngle);
            }

            if (recNext.CodOp != (int)CodMxMachining.CodMxRectInArc && recNext.CodOp != (int)CodMxMachining.CodMxRectAlongArc)
            {
                CompileResetMill(item, recNext, ref itemReset, ref errorMessage);
            }

            return item;
        }

        #endregion


        #region Metodi interni.

        /// <summary>
        /// Controlla se la macchina permette la fresa se la fresa è a profilo.
        /// </summary>
        /// <param name="nTool">posizione utensile</param>
        /// <param name="parCorrector">parametri correttore</param>
        /// <param name="pgmInfo">informazioni programma</param>
        /// <returns></returns>
        internal static bool CheckMaxDepth(int nTool, ParCorrectorStruct parCorrector, ProgramInfo pgmInfo)
        {
            // Fails when the position's corrector has a positive DepthLimit, the program thickness
            // S is positive and the limit is below S. Example: DepthLimit 30 with S 40 fails,
            // while S 0 or DepthLimit 0 passes.
            if (parCorrector.Corrector[nTool - 1].DepthLimit > 0 && _pgmInfo.S > 0 && parCorrector.GetCorrector(nTool - 1).DepthLimit < _pgmInfo.S)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Controlla se un utensile può ruotare in una pista e che non si viola il max loop beta.
        /// </summary>
        /// <param name="rec">record in elaborazione</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <param name="tool1Pos">posizione nominale utensile standard</param>
        /// <param name="tool2Pos">posizione nominale utensile per rotazioni di C</param>
        /// <param name="tool3Pos">no usare</param>
        /// <param name="tool4Pos">no usare</param>
        /// <returns>true se non ci sono violazioni</returns>
        internal static bool CheckTools(RecMxPezzoIn rec, ref string errorMessage, ref int tool1Pos, ref int tool2Pos, ref int tool3Pos, ref int tool4Pos)
        {
            // Forwards to the full check with the static program and technology.
            return CheckTools(rec, ref errorMessage, ref tool1Pos, ref tool2Pos, ref tool3Pos, ref tool4Pos, _pgmInfo, _tecno);
        }

        /// <summary>
        /// Controlla se un utensile può ruotare in una pista e che non si viola il max loop beta.
        /// </summary>
        /// <param name="rec">record in elaborazione</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <param name="tool1Pos">posizione nominale utensile standard</param>
        /// <param name="tool2Pos">posizione nominale utensile per rotazioni di C</param>
        /// <param name="tool3Pos">no usare</param>
        /// <param name="tool4Pos">no usare</param>
        /// <param name="pgmInfo">riferimento per generare gli errori</param>
        /// <param name="tecno">riferimento al database tecnologico</param>
        /// <returns>true se non ci sono violazioni</returns>
        internal static bool CheckTools(RecMxPezzoIn rec, ref string errorMessage, ref int tool1Pos, ref int tool2Pos, ref int tool3Pos, ref int tool4Pos, ProgramInfo pgmInfo, Technology tecno)
        {
            // Fills in defaults, checks ranges and converts tool ids to positions. Group 0 is
            // assigned automatically: on a CFF line with at least two machine groups the choice
            // depends on the field offset and on X against the first field's OffSetX less 300;
            // otherwise it is Area1. Machine 0 becomes 1. Then the machine must be 1 to 32, the
            // group 1 to 4 and the tool 1000 to 999999.
            if (rec.Group == 0)
            {
                if (tecno.IsCffLine && tecno.NumMachineGroup >= 2)
                {
                    // Field offset beyond the first field, with a 0.5 margin: normal mode uses
                    // Area2, and mirror mode uses Area1 only when pgmOffsetField.X − QuotaX falls
                    // more than 300 before OffSetX.
                    if (pgmInfo.pgmOffsetField.X + 0.5 > tecno.tecPar.GetParMachine(0).Fields[0].TField.OffSetX)
                    {
                        if (pgmInfo.compileMode == AreaMode.Area_Normal)
                        {
                            rec.Group = (short)WorkArea.Area2;
                        }
                        else
                        {
                            if (pgmInfo.pgmOffsetField.X - rec.QuotaX < tecno.tecPar.GetParMachine(0).Fields[0].TField.OffSetX - 300)
                                rec.Group = (short)WorkArea.Area1;
                            else
                                rec.Group = (short)WorkArea.Area2;
                        }
                    }
                    else
                    {
                        // Otherwise mirror mode uses Area1, and normal mode uses Area1 only when
                        // QuotaX is below OffSetX − 300. Example: OffSetX 1500 and QuotaX 1000
                        // give 1000 < 1200, so Area1.
                        if (pgmInfo.compileMode == AreaMode.Area_Mirror)
                            rec.Group = (short)WorkArea.Area1;
                        else
                        {
                            if (rec.QuotaX < tecno.tecPar.GetParMachine(0).Fields[0].TField.OffSetX - 300)
                                rec.Group = (short)WorkArea.Area1;
                            else
                                rec.Group = (short)WorkArea.Area2;
                        }
                    }
                }
                else
                {
                    rec.Group = (short)WorkArea.Area1;
                }
            }

            if (rec.Machine == 0)
            {
                rec.Machine = 1;
            }

            if (rec.Machine < 1 || rec.Machine > 32 ||
                rec.Group < 1 || rec.Group > 4 ||
                rec.Tool < 1000 || rec.Tool > 999999)
            {
                errorMessage = _lang.GetMessage(12);
                return false;
            }

            // A position of 0 means the id is not configured for the group. Tools 2 to 4 are
            // looked up only when set.
            tool1Pos = tecno.tecnoManager.FromToolIdToToolPos(rec.Tool, rec.Group);
            if (tool1Pos == 0)
            {
                errorMessage = _lang.GetMessage(37);
                return false;
            }

            if (rec.Tool2 > 0)
            {
                tool2Pos = tecno.tecnoManager.FromToolIdToToolPos(rec.Tool2, rec.Group);
                if (tool2Pos == 0)
                {
                    errorMessage = _lang.GetMessage(37);
                    return false;
                }
            }

            if (rec.Tool3 > 0)
            {
                tool3Pos = tecno.tecnoManager.FromToolIdToToolPos(rec.Tool3, rec.Group);
                if (tool3Pos == 0)
                {
                    errorMessage = _lang.GetMessage(37);
                    return false;
                }
            }

            if (rec.Tool4 > 0)
            {
                tool4Pos = tecno.tecnoManager.FromToolIdToToolPos(rec.Tool4, rec.Group);
                if (tool4Pos == 0)
                {
                    errorMessage = _lang.GetMessage(37);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Controlla la collisione lato retro di un arco di contornatura.
        /// </summary>
        /// <param name="itemPrevious">riga di uscita precedente</param>
        /// <param name="item">riga corrente</param>
        /// <param name="p0">localizzazione origine punto</param>
        /// <param name="localCosDir">coseni direttori fresa</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <returns></returns>
        private static bool CheckBackCollisionArc(RecMxPezzoOut itemPrevious, RecMxPezzoOut item, Point3D p0, LocalSystem localCosDir, ref string errorMessage)
        {
            // Linearizes the output arc, maps each point after the first back to X, Y, Z order,
            // transforms it with the face at p0 and tests its absolute Y and Z against the
            // machine's back area. The test may set skipNextErrorBackMachine by reference, which
            // stops this loop and makes later checks pass.
            if (CheckConditionSkipCollisionBack()) return true;

            if (!_pgmInfo.skipNextErrorBackMachine) // Se viene impostato il flag skipNextCollisionError a true, non eseguo il check.
            {
                Face localMacFace = new Face(p0, localCosDir.MxCosDir._M);
                double[,] LinearPart = LinearizedArcOut(itemPrevious, item);

                for (int i = 1; i < LinearPart.GetLength(0); ++i)
                {
                    Point3D pointToVerify;

                    switch (item.Orig)
                    {
                        case 1:
                            // Reverses LinearizedArcOut, where Orig 1 stores points as (X, Z, Y)
                            // and Orig 2 as (Y, Z, X).
                            pointToVerify = new Point3D(LinearPart[i, 0], LinearPart[i, 2], LinearPart[i, 1]);
                            break;
                        case 2:
                            pointToVerify = new Point3D(LinearPart[i, 2], LinearPart[i, 0], LinearPart[i, 1]);
                            break;
                        default:
                            pointToVerify = new Point3D(LinearPart[i, 0], LinearPart[i, 1], LinearPart[i, 2]);
                            break;
                    }

                    Point3D point = localMacFace.LocalPointToAbsolutePoint(pointToVerify);

                    if (!_axisLimit.TestCollisionBackMachine(point.Y, point.Z, _aggregat.MaxLengthToolForCollision, _aggregat.MaxDiameterToolForCollision, _pgmInfo, ref _pgmInfo.skipNextErrorBackMachine))
                    {
                        errorMessage = _lang.GetMessage(107) + _axisLimit.ExtraLimitInfo;
                        return false;
                    }

                    // Once the flag is set, no further points are tested.
                    if (_pgmInfo.skipNextErrorBackMachine) break;
                }
            }

            return true;
        }

        /// <summary>
        /// Controlla la collisione lato retro di un punto di contornatura.
        /// </summary>
        /// <param name="pX">coordinata x punto di contornatura/posizionamento</param>
        /// <param name="pY">coordinata y punto di contornatura/posizionamento</param>
        /// <param name="pZ">coordinata z punto di contornatura/posizionamento</param>
        /// <param name="p0">localizzazione origine punto</param>
        /// <param name="localCosDir">coseni direttori fresa</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <returns></returns>
        private static bool CheckBackCollisionPoint(double pX, double pY, double pZ, Point3D p0, LocalSystem localCosDir, ref string errorMessage)
        {
            // Same test for a single relative point.
            if (CheckConditionSkipCollisionBack()) return true;

            if (!_pgmInfo.skipNextErrorBackMachine) // Se viene impostato il flag skipNextCollisionError a true, non eseguo il check.
            {
                Point3D pToVerify = new Point3D(pX, pY, pZ);

                Face localMacFace = new Face(p0, localCosDir.MxCosDir._M);
                Point3D point = localMacFace.LocalPointToAbsolutePoint(pToVerify);
                if (!_axisLimit.TestCollisionBackMachine(point.Y, point.Z, _aggregat.MaxLengthToolForCollision, _aggregat.MaxDiameterToolForCollision, _pgmInfo, ref _pgmInfo.skipNextErrorBackMachine))
                {
                    errorMessage = _lang.GetMessage(107) + _axisLimit.ExtraLimitInfo;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Controlla la collisione lato retro dell'utensile in posizione di setup.
        /// </summary>
        /// <param name="item">riga di setup</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <returns></returns>
        private static bool CheckBackCollisionSetup(RecMxPezzoOut item, ref string errorMessage)
        {
            // Tests the setup row at qY for both its approach height (gDouble1) and its tip height
            // (qZ).
            if (CheckConditionSkipCollisionBack()) return true;

            if (!_pgmInfo.skipNextErrorBackMachine) // Se viene impostato il flag skipNextCollisionError a true, non eseguo il check.
            {
                if (!_axisLimit.TestCollisionBackMachine(item.qY, item.gDouble1, _aggregat.MaxLengthToolForCollision, _aggregat.MaxDiameterToolForCollision, _pgmInfo, ref _pgmInfo.skipNextErrorBackMachine))
                {
                    errorMessage = _lang.GetMessage(107) + _axisLimit.ExtraLimitInfo;
                    return false;
                }
                if (!_axisLimit.TestCollisionBackMachine(item.qY, item.qZ, _aggregat.MaxLengthToolForCollision, _aggregat.MaxDiameterToolForCollision, _pgmInfo, ref _pgmInfo.skipNextErrorBackMachine))
                {
                    errorMessage = _lang.GetMessage(107) + _axisLimit.ExtraLimitInfo;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true, meaning skip, when the machine has no back limits or outside the
        /// customer-specific case. It also skips heads without a reference aggregat, type-5
        /// spindles, and spindles whose WorkedSide is non-zero.
        /// </summary>
        private static bool CheckConditionSkipCollisionBack()
        {
            // Controllo valido solo sulle macchine CNC.
            if (_axisLimit.limBackMachineY == 0 || _axisLimit.limBackMachineZ == 0 || Optimize.customerID != CustomerType.Bratelix) return true;

            // Controllo collisione attivo solo per le fresa e la lama singola, i gruppi sono evitati.
            if (_aggregat.ReferenceAggragat <= 0) return true;

            // Controllo attivo solo sulle elettromandrino, per le torrette si userà il controllo da CAD.
            if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].SpindleType == (ElectroSpindleType)5) return true;

            if (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].WorkedSide != 0) return true;

            return false;
        }


        /// <summary>
        /// Raises the depth floor lim when the air clearance correctorZAria exceeds the tool's
        /// vertical reach, fulcrum·cos B + _radiusCorrectionDepth. Example: correctorZAria 80,
        /// fulcrum 60, B 0 and correction 0 add 20. A clearance of 0 or less leaves lim unchanged.
        /// </summary>
        private static void CheckOAZTool(double quotaAxeB, ref double lim)
        {
            double offZAir = (double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value;
            if (offZAir <= 0)
            {
                return;
            }

            double zTool = _aggregat.toolFulcrum * Math.Cos(Angle.DegreesToRadian(quotaAxeB)) + _radiusCorrectionDepth;
            double offZTool = offZAir - zTool;
            if (offZTool > 0)
            {
                lim += offZTool;
            }
        }

        #endregion


        #region Metodi solo per 4 assi virtuale.

        /// <summary>
        /// Normalizza i valori di ALFA E BETA per far tornare le comparazioni nella funzione GetValueBeta
        /// </summary>
        /// <param name="rec">record in elaborazione</param>
        private static void NormalizeAlfaBeta(RecMxPezzoIn rec)
        {
            // Wrapper using the static program info.
            NormalizeAlfaBeta(rec, _pgmInfo);
        }


        #endregion


        #region Metodi solo per setup.

        /// <summary>
        /// Controlla se la macchina permette la fresa se la fresa è a profilo.
        /// </summary>
        /// <param name="nTool">posizione utensile</param>
        /// <param name="parCorrector">parametri correttore</param>
        /// <returns></returns>
        private static bool CheckMaxDepth(int nTool, ParCorrectorStruct parCorrector)
        {
            // Wrapper using the static program info.
            return CheckMaxDepth(nTool, parCorrector, _pgmInfo);
        }



        /// <summary>
        /// Controlla se l'arco di contornatura Z causa violazione dell'altezza ingombro-svuotatori, verificando i punti dell'arco linearizzato.
        /// </summary>
        /// <param name="itemPrevious">riga precedente</param>
        /// <param name="item">riga corrente</param>
        /// <param name="P0">posizione origine facciata in elaborazione</param>
        /// <param name="localCosDir">Sistema di riferimento da macchina a facciata in elaborazione</param>
        /// <param name="nGroup">testa in elaborazione</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <returns>true se non viola altezza ingombro-svuotatori</returns>
        private static bool ComputeLimitZArc(RecMxPezzoOut itemPrevious, RecMxPezzoOut item, Point3D P0, LocalSystem localCosDir, int nGroup, ref string errorMessage)
        {
            // Checks each linearized point of the output arc after the first against the Z limit
            // (error 102) and the head-height limit (error 103), in absolute coordinates.
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;

            Face localMacFace = new Face(P0, localCosDir.MxCosDir._M);
            double[,] LinearPart = LinearizedArcOut(itemPrevious, item);

            for (int i = 1; i < LinearPart.GetLength(0); ++i)
            {
                Point3D pointToVerify;

                switch (item.Orig)
                {
                    case 1:
                        pointToVerify     = new Point3D(LinearPart[i, 0], LinearPart[i, 2], LinearPart[i, 1]);
                        break;
                    case 2:
                        pointToVerify     = new Point3D(LinearPart[i, 2], LinearPart[i, 0], LinearPart[i, 1]);
                        break;
                    default:
                        pointToVerify     = new Point3D(LinearPart[i, 0], LinearPart[i, 1], LinearPart[i, 2]);
                        break;
                }

                double quotaAbs = (localMacFace.LocalPointToAbsolutePoint(pointToVerify)).Z;
                if (!_axisLimit.TestLimiteZ(quotaAbs, aggregatoConPistone))
                {
                    errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                    return false;
                }
                if (!_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), quotaAbs))
                {
                    errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Controlla se il punto di contornatura causa violazione dell'altezza ingombro-svuotatori.
        /// </summary>
        /// <param name="pX">coordinata x</param>
        /// <param name="pY">coordinata y</param>
        /// <param name="pZ">coordinata z</param>
        /// <param name="P0">posizione origine facciata in elaborazione</param>
        /// <param name="localCosDir">Sistema di riferimento da macchina a facciata in elaborazione</param>
        /// <param name="nGroup">testa in elaborazione</param>
        /// <param name="errorMessage">messaggio di errore</param>
        /// <returns>true se non viola altezza ingombro-svuotatori</returns>
        private static bool ComputeLimitZ(double pX, double pY, double pZ, Point3D P0, LocalSystem localCosDir, int nGroup, ref string errorMessage)
        {
            // Same two tests for a single relative point.
            bool aggregatoConPistone = (_aggregat.limitAxisZId > 0) && _tecno.EnableZ2;

            Point3D pToVerify = new Point3D(pX, pY, pZ);

            Face localMacFace = new Face(P0, localCosDir.MxCosDir._M);
            double quotaAbs = localMacFace.LocalPointToAbsolutePoint(pToVerify).Z;
            if (!_axisLimit.TestLimiteZ(quotaAbs, aggregatoConPistone))
            {
                errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                return false;
            }
            if (!_axisLimit.TestLimitZHead(_aggregat.parMachine.ParHead[nGroup - 1].HeadHeight, _pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir), quotaAbs))
            {
                errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Controlla se la EH dopo l'altezza ingombro (quota zm) eccede la quota massima. 
        /// Questo nel caso di fresa di profilo.
        /// </summary>
        /// <param name="nSide">facciata di compilazione</param>
        /// <param name="rec">dati quote e macchina</param>
        /// <param name="zAbsMin">Quota massima</param>
        /// <param name="P0">offset X<para />Y<para />Z dell'arco in esame</param>
        /// <param name="localCosDir">orientamento del localCosDir</param>
        /// <returns>true se non eccede la quota massima</returns>
        private static bool ComputeMaxDepthSetupOriented(int nSide, RecMxPezzoIn rec, double zAbsMin, Point3D P0, LocalSystem localCosDir)
        {
            // Oriented setups check only the start point; nSide is not used.
            return ComputeMaxDepthPoint(rec.QuotaX, rec.QuotaY, rec.QuotaZ, zAbsMin, P0, localCosDir);
        }

        /// <summary>
        /// Controlla se la EH dopo l'altezza ingombro (quota zm) eccede la quota massima in un punto.
        /// </summary>
        /// <param name="pX">coordinata x</param>
        /// <param name="pY">coordinata y</param>
        /// <param name="pZ">coordinata z</param>
        /// <param name="zAbsMin">Quota massima</param>
        /// <param name="P0">offset X,Y,Z del punto in esame</param>
        /// <param name="localCosDir">orientamento del localCosDir</param>
        /// <returns>true se non eccede la quota massima</returns>
        private static bool ComputeMaxDepthPoint(double pX, double pY, double pZ, double zAbsMin, Point3D P0, LocalSystem localCosDir)
        {
            // Fails when the point's absolute Z, less _radiusCorrectionDepth, is below zAbsMin.
            Point3D pToVerify = new Point3D(pX, pY, pZ);
            Face localMacFace = new Face(P0, localCosDir.MxCosDir._M);

            // Example: absolute Z −3 with correction 5 gives −8, which fails against a floor of
            // −6.
            if (localMacFace.LocalPointToAbsolutePoint(pToVerify).Z - _radiusCorrectionDepth < zAbsMin)
                return false;

            return true;
        }
        /// <summary>
        /// Controlla se la EH dopo l'altezza ingombro (quota zm) eccede la quota massima. 
        /// Questo nel caso di svuotamento: il controllo viene fatto per un'arco che può 
        /// rappresentare sia la contornatura che l'ingresso e uscita tangenziale.
        /// </summary>
        /// <param name="recPrevious">riga prima dello svuoto</param>
        /// <param name="rec">riga in elaborazione svuoto</param>
        /// <param name="zAbsMin">Quota massima</param>
        /// <param name="P0">offset X,Y,Z dell'arco in esame</param>
        /// <param name="localCosDir">orientamento del localCosDir</param>
        /// <returns>true se non eccede la quota massima</returns>
        private static bool ComputeMaxDepthArc(RecMxPezzoIn recPrevious, RecMxPezzoIn rec, double zAbsMin, Point3D P0, LocalSystem localCosDir)
        {
            // Same test over each linearized point of the input arc after its start, undoing the
            // plane order from GetGeoArc.
            Face localMacFace = new Face(P0, localCosDir.MxCosDir._M);
            double[,] LinearPart = LinearizedArcIn(recPrevious, rec);

            for (int i = 1; i < LinearPart.GetLength(0); ++i)
            {
                Point3D pointToVerify;

                switch (rec.Machine)
                {
                    case 1:
                        pointToVerify     = new Point3D(LinearPart[i, 0], LinearPart[i, 2], LinearPart[i, 1]);
                        break;
                    case 2:
                        pointToVerify     = new Point3D(LinearPart[i, 2], LinearPart[i, 0], LinearPart[i, 1]);
                        break;
                    default:
                        pointToVerify     = new Point3D(LinearPart[i, 0], LinearPart[i, 1], LinearPart[i, 2]);
                        break;
                }

                Point3D point = localMacFace.LocalPointToAbsolutePoint(pointToVerify);

                double quotaAbs = point.Z - _radiusCorrectionDepth;
                if (quotaAbs < zAbsMin)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Ottiene i punti di una crf linearizzata nella macchina correntemente analizzate.
        /// </summary>
        /// <param name="itemPrevious">dati del record di uscita precedente</param>
        /// <param name="item">dati della linea di uscita da compilare</param>
        /// <returns>matrice ottenuta dalla linearizzazione dell'arco</returns>
        private static double[,] LinearizedArcOut(RecMxPezzoOut itemPrevious, RecMxPezzoOut item)
        {
            // Builds the output arc in relative coordinates. The start is the previous row's qX,
            // qY and qLav, or (0, 0) in XY when the previous row is a setup, which sits at the
            // origin. The centre is that relative start plus the raw offset from the previous raw
            // point to the raw centre. Example: previous raw (100, 50) at relative (0, 0) and
            // centre (120, 50) give centre (20, 0).
            CAD_PNT3D start = new CAD_PNT3D();
            CAD_PNT3D end = new CAD_PNT3D();
            CAD_PNT2D center = new CAD_PNT2D();

            double xItemPrevious = 0;
            double yItemPrevious = 0;

            // A setup row's qX and qY are machine coordinates, so they are not used as the
            // relative start.
            if (itemPrevious.CodOp != (int)CodMxMachining.CodMxHoleAlongZAxis && itemPrevious.CodOp != (int)CodMxMachining.CodMxRectAlongZAxis)
            {
                xItemPrevious = itemPrevious.qX;
                yItemPrevious = itemPrevious.qY;
            }

            switch (item.Orig)
            {
                case 0:
                    start = new CAD_PNT3D(xItemPrevious, yItemPrevious, itemPrevious.qLav);
                    end = new CAD_PNT3D(item.qX, item.qY, item.qLav);
                    center = new CAD_PNT2D(xItemPrevious + (item.qI - itemPrevious.rf), yItemPrevious + (item.qJ - itemPrevious.qUsp));
                    break;
                case 1:
                    start = new CAD_PNT3D(xItemPrevious, itemPrevious.qLav, yItemPrevious);
                    end = new CAD_PNT3D(item.qX, item.qLav, item.qY);
                    center = new CAD_PNT2D(xItemPrevious + (item.qI - itemPrevious.rf), itemPrevious.qLav + (item.qK - itemPrevious.gDouble9));
                    break;
                case 2:
                    start = new CAD_PNT3D(yItemPrevious, itemPrevious.qLav, xItemPrevious);
                    end = new CAD_PNT3D(item.qY, item.qLav, item.qX);
                    center = new CAD_PNT2D(yItemPrevious + (item.qJ - itemPrevious.qUsp), itemPrevious.qLav + (item.qK - itemPrevious.gDouble9));
                    break;
                default:
                    break;
            }
            CAD_ARC3D arc = new CAD_ARC3D(start, end, center, (short)item.Ngroup);
            double[,] LinearPart = null;
            CadGeo.GeoLinearizeArc(arc, (short)ESPERROR.ESP_ERRASSOLUTO, 0.1, 0.00001, ref LinearPart);
            return LinearPart;
        }

        /// <summary>
        /// Restituice la matrice dei punti di limite del setup.
        /// nella matrice possono comparire doppioni, ad esempio se z=0 i punti
        /// (xmin,ymin,zmin) e (xmin,ymin,zmax) sono uguali.
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMin"></param>
        /// <param name="yMax"></param>
        /// <param name="zMin"></param>
        /// <param name="zMax"></param>
        /// <returns>lista di punti da controllare</returns>
        private static Point3D[] GetBoundaryPoints(double xMin, double xMax, double yMin, double yMax, double zMin, double zMax)
        {
            // Returns the eight combinations of the given bounds, with the first pair varying
            // slowest and the last fastest. Equal bounds produce duplicate points, which only
            // repeat a test.
            Point3D[] pnts = new Point3D[8];
            pnts[0] = new Point3D(xMin, yMin, zMin);
            pnts[1] = new Point3D(xMin, yMin, zMax);
            pnts[2] = new Point3D(xMin, yMax, zMin);
            pnts[3] = new Point3D(xMin, yMax, zMax);
            pnts[4] = new Point3D(xMax, yMin, zMin);
            pnts[5] = new Point3D(xMax, yMin, zMax);
            pnts[6] = new Point3D(xMax, yMax, zMin);
            pnts[7] = new Point3D(xMax, yMax, zMax);

            return pnts;
        }

        /// <summary>
        /// Controlla se la facciata in elaborazione è congruente alla facciata di primo giro.
        /// </summary>
        /// <param name="refFace">faccia di riferimento</param>
        /// <param name="actualFace">faccia in elaborazione</param>
        /// <returns>true se le facce sono congruenti</returns>
        private static bool FaceSimilTo(short refFace, short actualFace)
        {
            // Builds CAD faces from each side's P0, P1 and P2 and its Sx flag, and compares them
            // with a 0.010 tolerance. Both side numbers must be keys of SideInfoList.
            RecMxDefSide refSideDBInfo = (RecMxDefSide)Milling._sideInfoList[refFace];
            CAD_FACE3D refSide = new CAD_FACE3D((short)(refSideDBInfo.Face.Sx ? 1 : 0), new CAD_PNT3D(refSideDBInfo.P0.X, refSideDBInfo.P0.Y, refSideDBInfo.P0.Z),
                new CAD_PNT3D(refSideDBInfo.P1.X, refSideDBInfo.P1.Y, refSideDBInfo.P1.Z), new CAD_PNT3D(refSideDBInfo.P2.X, refSideDBInfo.P2.Y, refSideDBInfo.P2.Z));

            RecMxDefSide actSideDBInfo = (RecMxDefSide)Milling._sideInfoList[actualFace];
            CAD_FACE3D actSide = new CAD_FACE3D((short)(actSideDBInfo.Face.Sx ? 1 : 0), new CAD_PNT3D(actSideDBInfo.P0.X, actSideDBInfo.P0.Y, actSideDBInfo.P0.Z),
                new CAD_PNT3D(actSideDBInfo.P1.X, actSideDBInfo.P1.Y, actSideDBInfo.P1.Z), new CAD_PNT3D(actSideDBInfo.P2.X, actSideDBInfo.P2.Y, actSideDBInfo.P2.Z));

            return CadFace.FaceSimilFace(refSide, actSide, 0.010); 
        }

        /// <summary>
        /// Calcola la quota aria per un chip deflector 5 assi 90.
        /// </summary>
        /// <param name="chipDefAir"></param>
        /// <param name="nGroup"></param>
        /// <param name="nOutfit"></param>
        /// <returns>true se se la quota è stata calcolata.</returns>
        private static bool GetChipDeflectorData(out double chipDefAir, int nGroup, short nOutfit)
        {
            // Wrapper using the static aggregat and technology.
            return GetChipDeflectorData(out chipDefAir, nGroup, nOutfit, _aggregat, _tecno);
        }

        /// <summary>
        /// Computes the next C for a four-axis arc. Outside the MACHINE_ORIGIN plane, C stays at
        /// the last value. A full circle (SubGroup 1) adds ±360. Otherwise C is the direction of
        /// the centre-to-end vector, taken one way or the other by direction and CRF, both swapped
        /// under each mirror. That C is then unwound so it moves monotonically from the last C by
        /// at most 360.
        /// </summary>
        private static void ComputeCforFourAxis(RecMxPezzoIn rec, RecMxPezzoOut item)
        {
            if (rec.Machine != (int)CodMxMachineType.MACHINE_ORIGIN)
            {
                item.qRe = _lastQuotaC;
                return;
            }

            int arcSens;
            int qMirror;

            if (_pgmInfo.mirrorY) qMirror = -1;
            else                 qMirror = 1;

            if (rec.SubGroup == 1)
            {
                // The sign is −1 for Group 0 and +1 for Group 1, times the numeric value of
                // compileMode and the Y-mirror sign.
                arcSens   = ((rec.Group == 0) ? -1 : 1) * (short)_pgmInfo.compileMode * qMirror;
                item.qRe     = _lastQuotaC + arcSens * 360;
            }
            else
            {
                int gp  = rec.Group;
                int crf = _crfFourAxis;      

                if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
                {
                    // Each mirror flips both direction and CRF side, so applying both mirrors
                    // restores them.
                    gp  = (gp  == 0 ? 1 : 0); 
                    crf = (crf == (int)WorkArea.Area1 ? (int)WorkArea.Area2 : (int)WorkArea.Area1);
                }

                if (_pgmInfo.mirrorY)
                {
                    gp  = (gp == 0 ? 1 : 0);
                    crf = (crf == (int)WorkArea.Area1 ? (int)WorkArea.Area2 : (int)WorkArea.Area1);
                }

                double xQ;
                double yQ;

                if ((gp == 0 && crf == (int)WorkArea.Area1) || (gp == 1 && crf == (int)WorkArea.Area2))
                {
                    // Direction 0 with Area1, or direction 1 with Area2, takes the vector from
                    // centre to point; the other pairs take it from point to centre. X is scaled
                    // by the mode value and the Y-mirror sign.
                    xQ = (rec.QuotaX - rec.CentreX) * (short)_pgmInfo.compileMode * qMirror;
                    yQ =  rec.QuotaY - rec.CentreY;
                }
                else
                {
                    xQ = (rec.CentreX - rec.QuotaX) * (short)_pgmInfo.compileMode * qMirror;
                    yQ =  rec.CentreY - rec.QuotaY;
                }

                double alfa;
                // A |y| under 0.001 is replaced by literal 0, so a negative x gives +180° rather
                // than −180° from a tiny or negative-zero y.
                if ( Math.Abs(yQ) < 0.001) alfa = Angle.RadianToDegrees(Math.Atan2(0   , -xQ));
                else                       alfa = Angle.RadianToDegrees(Math.Atan2(-yQ, -xQ));

                // Controllo per disambiguare il senso di rotazione.
                // Circonferenze complete dovrebbero sempre ruotare nello stesso senso (non dovrebbe rimanere
                // il dubbio se voglio fare un arco di 270 gradi o ne voglio uno di 90 ecc.).
                if (gp == 0)
                {
                    while (alfa >= _lastQuotaC)       alfa -= 360.0;
                    while (Math.Abs(alfa-_lastQuotaC) > 360) alfa += 360.0;
                }
                else
                {
                    while (alfa <= _lastQuotaC) alfa += 360.0;
                    while (Math.Abs(alfa-_lastQuotaC) > 360) alfa -= 360.0;
                }
                // The unwinding above makes direction 0 decrease C strictly and direction 1
                // increase it, in both cases by at most 360. Example: last C 0 with direction 0
                // turns alfa 90 into −270, and direction 1 turns alfa −90 into 270.
                item.qRe = alfa;
            }
        }

        /// <summary>
        /// Chooses a segment's feed. Arcs with rec.Tool 1 use the inclination feed, else the tool's
        /// defaultFilletFeed, else VelInsertedArc × ToolUsura / 100 (for example 20 × 50 / 100 =
        /// 10), or 1 when that is 0; this branch leaves _lastFeed unchanged. Other segments use
        /// rec.VRe, falling back to the last feed after another segment. After a setup they fall
        /// back to defaultWorkFeed, VelInterpRouter or 1, and the result goes into _lastFeed.
        /// </summary>
        private static void SetInterpolationSpeed(RecMxPezzoIn rec, RecMxPezzoOut item, RecMxPezzoOut itemPrevious)
        {
            if (rec.Tool == 1 && item.CodOp == (int)CodMxMachining.CodMxRectInArc)
            {
                if (_feedInsertArc <= 0.001)
                {
                    if (_aggregat.ToolDataInfo.tool.ContainsField("defaultFilletFeed"))
                    {
                        if ((float)_aggregat.ToolDataInfo.tool["defaultFilletFeed"].Value > 0.0f)
                        {
                            item.vLav = (float)_aggregat.ToolDataInfo.tool["defaultFilletFeed"].Value;
                            return;
                        }
                    }
                    item.vLav = (float)(_aggregat.parMachine.Speed.VelInsertedArc * rec.ToolUsura) / 100.0f;
                    if (item.vLav == 0)
                    {
                        item.vLav = 1.0f;
                    }
                }
                else
                {
                    item.vLav = _feedInsertArc;
                }
            }
            else
            {

                item.vLav = rec.VRe;
                if (rec.VRe < 0.001)
                {
                    if (itemPrevious.CodOp == (int)CodMxMachining.CodMxRectInArc || itemPrevious.CodOp == (int)CodMxMachining.CodMxRectAlongArc)
                    {
                        // _lastFeed is preferred, and the previous row's feed is used when it is
                        // 0.
                        if (_lastFeed > 0.001)
                        {
                            item.vLav = _lastFeed;
                        }
                        else
                        {
                            item.vLav = itemPrevious.vLav;
                        }
                    }
                    else
                    {
                        if ((float)_aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value > 0.001)
                        {
                            item.vLav = (float)_aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
                        }
                        else if (_aggregat.parMachine.Speed.VelInterpRouter > 0.001)
                        {
                            item.vLav = _aggregat.parMachine.Speed.VelInterpRouter;
                        }
                        else
                        {
                            item.vLav = 1.0f;
                        }
                    }
                }
                _lastFeed = item.vLav;
            }
        }

        #endregion


        #region Calcolo quote aria e controlli utensile

        /// <summary>
        /// Compute air quote orientated facete.
        /// </summary>
        /// <param name="applicationPoint"></param>
        /// <param name="airQuota"></param>
        /// <param name="airQuotaZIngombro"> Effective air for chip line correction.</param>
        /// <param name="puntaFulcro"></param>
        /// <param name="diameter"></param>
        /// <param name="qzIngombro"></param>
        /// <param name="maxStopHeight"></param>
        /// <param name="zeroBetaSaw"></param>
        /// <param name="nSide"></param>
        /// <param name="airPoint"></param>
        /// <param name="airCalculate"></param>
        /// <param name="quotaAxeC"> alfa in\out</param>
        /// <param name="quotaAxeB"> beta in\out</param>
        /// <param name="localCosDir"></param>
        private static void ComputeAirQuoteOriented(Point3D applicationPoint, double airQuota, double airQuotaZIngombro,
                                                double puntaFulcro, double diameter, double qzIngombro, double maxStopHeight,
                                                bool zeroBetaSaw, int nSide,
                                                out Point3D airPoint, out double airCalculate,
                                                ref double quotaAxeC, ref double quotaAxeB,
                                                out LocalSystem localCosDir)
        {
            // Like ComputeAirQuoteNormal, but the tool axis comes from the programmed angles: the
            // matrix's third row becomes (−cos C·sin B, −sin C·sin B, cos B). Example: B 0 gives
            // (0, 0, 1), and B 90 with C 0 gives (−1, 0, 0). Mirrors negate the X or Y column and
            // origin component and reflect C, which is returned through quotaAxeC. The air height
            // uses the same two candidates as ComputeAirQuoteNormal.
            localCosDir = _setupSide.Face.MxCosDir.Clone();
            Point3D offsets = _setupSide.Face.P0;

            // colonna z rispetto all'orientazione.
            double sinAlfaB = Math.Sin(Angle.DegreesToRadian(quotaAxeB)); 
            localCosDir.MxCosDir._M[2, 0] = -Math.Cos(Angle.DegreesToRadian(quotaAxeC)) * sinAlfaB;
            localCosDir.MxCosDir._M[2, 1] = -Math.Sin(Angle.DegreesToRadian(quotaAxeC)) * sinAlfaB;
            localCosDir.MxCosDir._M[2, 2] =  Math.Cos(Angle.DegreesToRadian(quotaAxeB));

            // Gestione specchiature.
            // Nel caso di specchiatura sull'asse X occorre calcolare Z mirror.
            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
            {
                localCosDir.MxCosDir._M[0, 0] *= -1;
                localCosDir.MxCosDir._M[1, 0] *= -1;
                localCosDir.MxCosDir._M[2, 0] *= -1;
                offsets.X                           *= -1;

                // C is reflected for the X mirror, so 30 becomes 150 and −30 becomes −150.
                quotaAxeC = (quotaAxeC < 0) ? -180-quotaAxeC : 180-quotaAxeC;
            }

            // Nel caso di specchiatura sull'asse Y occorre calcolare Z deltaMirror.
            if (_pgmInfo.mirrorY)
            {
                localCosDir.MxCosDir._M[0, 1] *= -1;
                localCosDir.MxCosDir._M[1, 1] *= -1;
                localCosDir.MxCosDir._M[2, 1] *= -1;
                offsets.Y                           *= -1;

                quotaAxeC                          *= -1.0;
            }

            Point3D localApplication  = new Point3D(applicationPoint);
            localApplication.Z        = airQuota + puntaFulcro;

            // correzione del diagonale in caso di utensile in inclinato per avere la corretta coordinata z punta utensile.
            if (!zeroBetaSaw && nSide == 1 && Math.Abs(Math.Abs(quotaAxeB) - 90.0) > 0.0001)
            {
                // Example: radius 10 at B 45 lifts the point by 10.
                localApplication.Z    +=  (diameter / 2.0) * Math.Tan(Angle.DegreesToRadian(quotaAxeB));
            }

            // Local to absolute, then moved by the mirrored face origin.
            airPoint                  = localCosDir.LocalToAbsolute(localApplication);
            airPoint                  = airPoint + offsets;

            // Calcolo altezza di lavoro.
            double quotaB  = puntaFulcro * localCosDir.MxCosDir._M[2, 2];
            double sinB = Math.Sin(Angle.DegreesToRadian(quotaAxeB));
            double cosB = Math.Cos(Angle.DegreesToRadian(quotaAxeB));
            double diagB   = (diameter / 2.0) * sinB;

            airCalculate = airQuotaZIngombro;
            if (_pgmInfo.S < maxStopHeight)
            {
                airCalculate  += (maxStopHeight - _pgmInfo.S);
            }

            localApplication.X = quotaB + diagB + airCalculate + _pgmInfo.S;

            // Same five-axis clearance rule as ComputeAirQuoteNormal, applied only when a
            // reference aggregat exists.
            if (_aggregat.ReferenceAggragat > 0 && FiveAxis.IsFiveAxisPositioning(_aggregat))
            {
                if (qzIngombro == 0)
                {
                    qzIngombro = (quotaB > _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset4) ? 0 : _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset4;
                }
                double deltaOffset3Z = -cosB * _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset3 + sinB * _aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat - 1].Offset4;
                qzIngombro = Math.Max(qzIngombro, Math.Max(deltaOffset3Z, quotaB + diagB));
            }
            localApplication.Y = airCalculate + _pgmInfo.S + qzIngombro;

            airCalculate =  localApplication.X > localApplication.Y ? localApplication.X : localApplication.Y;
        }

        /// <summary>
        /// Calcolo quota aria per facce 2.
        /// </summary>
        /// <param name="applicationPoint"></param>
        /// <param name="airQuota"></param>
        /// <param name="puntaFulcro"></param>
        /// <param name="diameter"></param>
        /// <param name="qzIngombro"></param>
        /// <param name="maxStopHeight"></param>
        /// <param name="airPoint"></param>
        /// <param name="airCalculate"></param>
        /// <param name="quotaAxeC"> alfa in\out</param>
        /// <param name="quotaAxeB"> beta in\out</param>
        /// <param name="localCosDir"></param>
        private static void ComputeAirQuoteSide2(Point3D applicationPoint, double airQuota,
                                                 double puntaFulcro, double diameter, double qzIngombro, double maxStopHeight,
                                                 out Point3D airPoint, out double airCalculate,
                                                 ref double quotaAxeC, ref double quotaAxeB,
                                                 out LocalSystem localCosDir)
        {
            // Side-2 variant with the same tool axis from C and B and the same mirroring. The
            // point is lifted to airQuota only, and the air height is just raised by the stop
            // height, without tool projection or clearance candidates.
            localCosDir = _setupSide.Face.MxCosDir.Clone();
            Point3D offsets = _setupSide.Face.P0;

            // colonna z rispetto all'orientazione.
            double sinAlfaB = Math.Sin(Angle.DegreesToRadian(quotaAxeB)); 
            localCosDir.MxCosDir._M[2, 0] = -Math.Cos(Angle.DegreesToRadian(quotaAxeC)) * sinAlfaB;
            localCosDir.MxCosDir._M[2, 1] = -Math.Sin(Angle.DegreesToRadian(quotaAxeC)) * sinAlfaB;
            localCosDir.MxCosDir._M[2, 2] =  Math.Cos(Angle.DegreesToRadian(quotaAxeB));

            // Gestione specchiature.
            // Nel caso di specchiatura sull'asse X occorre calcolare Z mirror.
            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
            {
                localCosDir.MxCosDir._M[0, 0] *= -1;
                localCosDir.MxCosDir._M[1, 0] *= -1;
                localCosDir.MxCosDir._M[2, 0] *= -1;
                offsets.X                           *= -1;

                quotaAxeC = (quotaAxeC < 0) ? -180-quotaAxeC : 180-quotaAxeC;
            }

            // Nel caso di specchiatura sull'asse Y occorre calcolare Z deltaMirror.
            if (_pgmInfo.mirrorY)
            {
                localCosDir.MxCosDir._M[0, 1] *= -1;
                localCosDir.MxCosDir._M[1, 1] *= -1;
                localCosDir.MxCosDir._M[2, 1] *= -1;
                offsets.Y                           *= -1;

                quotaAxeC                          *= -1.0;
            }

            Point3D localApplication  = new Point3D(applicationPoint);
            if (_aggregat.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAMOLAGIORETTILINEA)
            {
                localApplication.Z = airQuota;
            }
            else
            {
                localApplication.Z    = airQuota;
            }

            airPoint                  = localCosDir.LocalToAbsolute(localApplication);
            airPoint                  = airPoint + offsets;

            // Calcolo quota aria.
            airCalculate        = airQuota;
            if (_pgmInfo.S < maxStopHeight)
            {
                airCalculate   += (maxStopHeight - _pgmInfo.S);
            }
        }
        /// <summary>
        /// Calcolo quota aria per l'uscita anuba a 5 assi.
        /// </summary>
        /// <param name="quotaB">Inclinazione in ALFA.<para />Non c'è bisogno di rinormalizzarlo rispetto all'orientamento del programmatore
        /// perchè il localcosdir che riceve la funzione del chiamante è già orientato.</param>
        /// <param name="nTool">Testa in elaborazione.</param>
        /// <returns></returns>
        private static double ComputeAirQuoteSide1ForAnuba(double quotaB, short nTool)
        {
            // Approach height for the FRESAANUBA subtype: the largest of correctorZAria and three
            // projections by B of the tool's lengths and X correctors at entries 0, 2 and 4, plus
            // offsetZ·|sin B|. Only |B| matters. Example: with those entries all 0, the result is
            // correctorZAria + offsetZ·|sin B|.
            quotaB = Math.Abs(quotaB);
            double zOffs2 = Math.Abs(Math.Sin(Angle.DegreesToRadian(quotaB))) * (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
            double zCorX1 = Math.Cos(Angle.DegreesToRadian(quotaB)) * (((double[])_aggregat.ToolDataInfo.tool["toolLength"].Value)[2] + ((double[])_aggregat.ToolDataInfo.tool["correctorX"].Value)[2]);
            double zCorX2 = Math.Cos(Angle.DegreesToRadian(quotaB)) * (((double[])_aggregat.ToolDataInfo.tool["toolLength"].Value)[4] + ((double[])_aggregat.ToolDataInfo.tool["correctorX"].Value)[4]);
            double zCorX3 = -Math.Cos(Angle.DegreesToRadian(quotaB)) * ((double[])_aggregat.ToolDataInfo.tool["correctorX"].Value)[0] + Math.Abs(Math.Sin(Angle.DegreesToRadian(quotaB))) * ((double[])_aggregat.ToolDataInfo.tool["toolLength"].Value)[0] / 2.0;

            // Quota aria.
            double quotaAriaFor5A = Math.Max((double)_aggregat.ToolDataInfo.tool["correctorZAria"].Value, Math.Max(zCorX3, Math.Max(zCorX1, zCorX2)));
            quotaAriaFor5A += zOffs2;
            return quotaAriaFor5A;
        }
        /// <summary>
        /// Controlla che la coordinata Z in lavoro del punto calcolata non ecceda la capacità di lavoro del piano.
        /// </summary>
        /// <param name="maxZ">Z di lavoro</param>
        /// <param name="toolInfo">aggregato utensile in elaborazione</param>
        /// <returns>true se non viene ecceduta</returns>
        private static bool CheckMaxZOk(double maxZ, Aggregat toolInfo)
        {
            // Determino l'estremo superiore dell'utensile.
            double limitTool = 0;
            // Checks that a work Z fits the tool's usable length for its subtype. Toroidal tools
            // use length + used length; cutting, slotting and multiprofile tools use the used
            // length; FRESAF3 uses half the length, and others the full length. Two-point rotating
            // tools and positive Z pass at once. Otherwise |Z| rounded to 4 decimals must not
            // exceed the limit or a positive toolMaxCuttingDepth. Example: toolLength 40 with Z
            // −45 fails, and Z −30 with a cutting depth of 25 fails.
            if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALE || toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATOROIDALEFMP)
            {
                limitTool = toolInfo.toolLength + toolInfo.toolLengthUsed;
            }
            else if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESATAGLIO)
            {
                limitTool = toolInfo.toolLengthUsed;
            }
            else if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESASCANALATURA)
            {
                limitTool = toolInfo.toolLengthUsed;
            }
            else if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAROTANTE2PUNTE)
            {
                return true;
            }
            else if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAFRESAF3)
            {
                limitTool = toolInfo.toolLength / 2;
            }
            else if (toolInfo.ToolDataInfo.subType == (short)ToolCodSubWork.enFRESAMULTIPROFILO)
            {
                limitTool = toolInfo.toolLengthUsed;
            }
            else
            {
                limitTool = toolInfo.toolLength;
            }

            // asse Z positivo
            if (maxZ > 0) return true;

            // superiore all'utensile.
            if (Math.Round(Math.Abs(maxZ), 4) > limitTool) return false;

            // eventuale profondità di taglio massima utensile
            if ((toolInfo.toolMaxCuttingDepth > 0) && (Math.Round(Math.Abs(maxZ), 4) > toolInfo.toolMaxCuttingDepth)) return false;

            return true;
        }
        

        /// <summary>
        /// Mirror lungo l'asse X di un profilo.
        /// </summary>
        /// <param name="nRec">Riga di inizio profilo</param>
        private static void MirrorXProfilo(int nRec)
        {
            // Mirrors a profile in X against the part length L, starting with the start row and
            // continuing through each following line or arc row until the first row of another
            // kind. Example: L 1000 turns X 200 into 800.
            _records[nRec].QuotaX    = _pgmInfo.L - _records[nRec].QuotaX;
            _records[nRec].CentreX   = _pgmInfo.L - _records[nRec].CentreX;
            _records[nRec].CentreY   = _pgmInfo.L - _records[nRec].CentreY;

            for (int i = nRec + 1; i < _records.Count; ++i)
            {
                switch ((CodMxMachining)_records[i].CodOp)
                {
                    case CodMxMachining.CodMxRectAlongArc:
                        _records[i].QuotaX   = _pgmInfo.L - _records[i].QuotaX;
                        break;
                    case CodMxMachining.CodMxRectInArc:
                        _records[i].QuotaX   = _pgmInfo.L - _records[i].QuotaX;
                        _records[i].CentreX  = _pgmInfo.L - _records[i].CentreX;
                        // Arc rows also swap direction (1 − Group) and replace ValCRF by 180 −
                        // ValCRF.
                        _records[i].Group    = (short)(1 - _records[i].Group);
                        _records[i].ValCRF   = 180.0 - _records[i].ValCRF;
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Mirror lungo l'asse X e Y di un profilo.
        /// </summary>
        /// <param name="nRec">Riga di inizio profilo</param>
        private static void MirrorXYProfilo(int nRec)
        {
            // Mirrors in X against L and in Y against H, up to the first row that is neither a
            // line nor an arc. Arcs keep their direction here but get 180 − ValCRF.
            _records[nRec].QuotaX    = _pgmInfo.L - _records[nRec].QuotaX;
            _records[nRec].QuotaY    = _pgmInfo.H - _records[nRec].QuotaY;
            _records[nRec].CentreX   = _pgmInfo.L - _records[nRec].CentreX;
            _records[nRec].CentreY   = _pgmInfo.L - _records[nRec].CentreY;
            _records[nRec].CentreZ   = _pgmInfo.H - _records[nRec].CentreZ;
            _records[nRec].QX1       = _pgmInfo.H - _records[nRec].QX1;

            for (int i = nRec + 1; i < _records.Count; ++i)
            {
                switch ((CodMxMachining)_records[i].CodOp)
                {
                    case CodMxMachining.CodMxRectAlongArc:
                        _records[i].QuotaX   = _pgmInfo.L - _records[i].QuotaX;
                        _records[i].QuotaY   = _pgmInfo.H - _records[i].QuotaY;
                        break;
                    case CodMxMachining.CodMxRectInArc:
                        _records[i].QuotaX   = _pgmInfo.L - _records[i].QuotaX;
                        _records[i].QuotaY   = _pgmInfo.H - _records[i].QuotaY;
                        _records[i].CentreX  = _pgmInfo.L - _records[i].CentreX;
                        _records[i].CentreY  = _pgmInfo.H - _records[i].CentreY;
                        _records[i].ValCRF   = 180.0 - _records[i].ValCRF;
                        break;
                    default:
                        return;
                }
            }
        }


        /// <summary>
        /// Controlla che gli angoli alfa e beta siano congruenti alle normali del piano
        /// passato in input.
        /// </summary>
        /// <param name="sideInfo">riga del database.</param>
        /// <param name="alfa">angolo alfa</param>
        /// <param name="beta">angolo beta</param>
        /// <returns>true se gli angoli sono congruenti</returns>
        private static bool CheckValueAlfaBeta(RecMxDefSide sideInfo, double alfa, double beta)
        {
            // Compares the tool direction with the side's normal, P0→P1 × P0→P2, using the
            // reversed versor from −beta and alfa.
            Vector3D v1 = new Vector3D(sideInfo.P0, sideInfo.P1);
            Vector3D v2 = new Vector3D(sideInfo.P0, sideInfo.P2);

            try
            {
                v1.Normalize();
                v2.Normalize();

                Vector3D vp = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(-beta), Angle.DegreesToRadian(alfa));
                vp.X *= -1.0;
                vp.Y *= -1.0;
                vp.Z *= -1.0;

                Vector3D normal = v1 ^ v2;
                normal.Normalize();

                // A dot product under 1e−6 in magnitude means the tool lies in the face plane and
                // fails.
                double product = normal * vp;
                if (Math.Abs(product) < 0.000001)
                    return false;

                // A positive product requires Orientation non-zero and a negative one Orientation
                // 0. Any exception in the vector operations returns false.
                return (product > 0 ? sideInfo.Orientation != 0 : sideInfo.Orientation == 0) ;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }

    
}
