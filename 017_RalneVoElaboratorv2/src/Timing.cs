/*
 * Estimates the machining time of a list of output rows, in milliseconds, by simulating axis moves
 * against machine limits read through Technology. ComputeWorksTiming starts the total from a fixed
 * load/unload time. It then sends each row to a handler chosen by CodOp, and for codes 89 and 95
 * it also walks each profile sub-row. Every handler writes its cost into _timeParz, which the loop
 * adds to the total. Handlers share static state (the last machine position, the last point of the
 * profile path and the last tool set), so rows must be processed in list order. FunDetTimePP turns
 * one distance into a time using acceleration, cruise and deceleration phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalneVo.Ini.Conf;
using RalneVo.PrinefenMath;
using RalneVo.Execution;

namespace RalneVo.Elaborator.v2
{
    class Timing
    {
        // Property
        private static Technology _tecno = null;
        /// <summary>
        /// Must be set before ComputeWorksTiming, which reads the axis limits through it; the value
        /// is shared by every call.
        /// </summary>
        public static Technology Technology
        {
            get { return Timing._tecno; }
            set { Timing._tecno = value; }
        }

        #region Variabili

        /// <summary>
        /// Durations here are in milliseconds, the unit FunDetTimePP returns. TIME_CAMBIO_FRESA is
        /// charged when a setup row's tool set differs from the remembered one.
        /// </summary>
        const double TIME_CAMBIO_FRESA = 4000;   // IN MSEC    4000       
        const double TIME_CAMBIO_UTENSILE = 600; // IN MSEC 
        const double TIME_RITORNO_Z0 = 300;      // IN MSEC  
        const double TIME_INSERIM = 6000;        // IN MSEC      
        /// <summary>
        /// Every computation starts its total from this value.
        /// </summary>
        const double TIME_CARSCAR = 5000;        // IN MSEC        

        /// <summary>
        /// Number of T slots compared and copied as the tool set, so each row's T needs at least
        /// this many entries.
        /// </summary>
        const int MAX_TOOL_SET = 6;

        const double QUASI_ZERO = 0.000000001;
        const double VICINO_A_ZERO = 0.000001;

        /// <summary>
        /// Last machine position, updated by the setup mill, drill, rapid and saw line handlers;
        /// reset to the origin at the start of each computation.
        /// </summary>
        static Point3D _qUltBat; //punto ultimo sia fresa che lama
        /// <summary>
        /// Last point on the current milling profile path: seeded by TimeSetupMill and advanced by
        /// TimeLinearMill and TimeHelic.
        /// </summary>
        static Point3D _qUltLineare; //solo per fresa da1 video

        /// <summary>
        /// Tool set of the last setup or drill row. It is cleared to zeros after a rapid or 5-axis
        /// row, so the next setup is charged a change unless its own set is all zeros.
        /// </summary>
        static int[] _nUltTool;

        // TIME
        static double _timeParz;
        /// <summary>
        /// _timeParz holds the cost of the current row or sub-row and is zeroed by the loop before
        /// each handler runs; _timeTot collects these costs.
        /// </summary>
        static double _timeTot;

        /// <summary>
        /// Scratch values for the move being timed. Handlers overwrite them at each step, and only
        /// the times built from them are kept.
        /// </summary>
        static double _deltax;
        static double _deltay;
        static double _deltaz;
        static double _deltaxyz;

        static double _time_x;
        static double _time_y;
        static double _time_z;

        static double _time_xyz;

        static double _time_chtool;

        //lista dei progr da lavorare
        static List<RecMxPezzoOut> _mxPezzoOut;

        // dati sulle limitazioni assi caricati da opportuno file ini
        static AxisParam _axisLimit;

        #endregion

        # region  ELABORAZIONE TEMPI
        /// <summary>
        /// Returns the total time in ms, or 0 when the machine limits can't be read, in which case
        /// no static state is touched.
        /// </summary>
        public static double ComputeWorksTiming(List<RecMxPezzoOut> items)
        {
            //Lettura del file delle limitazioni assi attive sulla macchina
            _axisLimit = _tecno.axisLimits.GetMachineLimits((int)TCN_Machine_Attribute.AxisLimits);
            // se non leggo niente vai via 
            if (_axisLimit == null)
            {
                return 0;
            }
            else
            {
                _mxPezzoOut = items;

                // The load/unload time, 5000 ms, is counted once before any row is added.
                _timeTot = TIME_CARSCAR;

                // imposta la prima posizione, il momento della prima
                // esecuzione  0,0
                _qUltBat.X = 0;
                _qUltBat.Y = 0;
                _qUltBat.Z = 0;

                // A new zeroed tool set, so the first setup row with any nonzero tool pays the
                // tool-change time.
                _nUltTool = new int[MAX_TOOL_SET];

                for (int i = 0; i < items.Count; i++)
                {
                    _timeParz = 0;

                    // Codes not listed add nothing and leave the position and tools unchanged.
                    switch (items[i].CodOp)
                    {
                        case 81:
                            TimeDrill(i);
                            break;
                        case 89:
                            TimeSetupMill(i);
                            break;
                        case 95:
                            TimeSetupSaw(i);
                            break;
                        case 100:
                            TimeDelay(i);
                            break;
                        case 102:
                            TimeRapid(i);
                            break;
                        case 323:
                            TimeSpline5Axis(i);
                            break;
                        default:
                            break;
                    } //switch

                    _timeTot = _timeTot + _timeParz;

                    // Only rows 89 and 95 with a non-empty profileList walk their sub-rows, and
                    // only after the parent handler ran, because TimeSetupMill seeds _qUltLineare,
                    // the point the profile handlers start from.
                    if ((items[i].CodOp == 89 && items[i].profileList != null && items[i].profileList.Count > 0) ||
                        (items[i].CodOp == 95 && items[i].profileList != null && items[i].profileList.Count > 0))
                    {
                        for (int j = 0; j < items[i].profileList.Count; j++)
                        {
                            _timeParz = 0;

                            // Sub-rows are dispatched by their own CodOp. Codes 2413 and 2412
                            // advance the milling path, 2450 moves the saw, 250 and 251 handle the
                            // return to height, and any other code adds nothing.
                            switch (items[i].profileList[j].CodOp)
                            {
                                case 2413:               //Cerchio Fresa
                                    TimeHelic(i, j);
                                    break;
                                case 2412:              //line fresatura
                                    TimeLinearMill(i, j);
                                    break;
                                case 251:                //ritorno quota lama
                                    TimeResetSaw(i, j);
                                    break;
                                case 250:                //ritorno quota fresa
                                    TimeResetMill(i, j);
                                    break;
                                case 2450:               // line lama
                                    TimeLinearSaw(i, j);
                                    break;
                                default:
                                    break;
                            }
                            _timeTot = _timeTot + _timeParz;
                        } // for ciclo profili
                    }
                }// for istruzioni di macchina 
            }

            // Releases the caller's list; position and tool state stay until the next call resets
            // them.
            _mxPezzoOut = null;

            return _timeTot;
        }

        /// <summary>
        /// Clears the tool memory. The next setup row is then charged a change whenever any of its
        /// slots is nonzero.
        /// </summary>
        private static void ResetLastTools()
        {
            for (int i = 0; i < MAX_TOOL_SET; i++)
            {
                _nUltTool[i] = 0;
            }
        }

        /// <summary>
        /// Times a saw setup row. XY travel overlaps the tool change, Z travel follows, and without
        /// FrameLoad an interpolated cut move is added. The row's tool set is remembered for later
        /// rows.
        /// </summary>
        private static void TimeSetupSaw(int i)
        {
            double qXUltLav;
            double qYUltLav;

            // With FrameLoad set to 1, the target is taken from qRe and qLav; otherwise it comes
            // from qX and qY.
            if (_mxPezzoOut[i].T[(int)SawProfilesTools.FrameLoad] == 1)
            {
                qXUltLav = _mxPezzoOut[i].qRe;
                qYUltLav = _mxPezzoOut[i].qLav;
            }
            else
            {
                qXUltLav = _mxPezzoOut[i].qX;
                qYUltLav = _mxPezzoOut[i].qY;
            }

            _deltax = qXUltLav - _qUltBat.X;
            _time_x = FunDetTimePP(
                _axisLimit.velMaxX,
                _axisLimit.accMaxX,
                _axisLimit.decMaxX,
                0,
                _deltax);

            _deltay = qYUltLav - _qUltBat.Y;
            _time_y = FunDetTimePP(
                _axisLimit.velMaxY,
                _axisLimit.accMaxY,
                _axisLimit.decMaxY,
                0,
                _deltay);

            _deltaz = _mxPezzoOut[i].qZ - _qUltBat.Z;
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                0,
                _deltaz);

            // Any differing slot out of the six charges one full change time; the loop stops at
            // the first difference.
            _time_chtool = 0;
            for (int j = 0; j < MAX_TOOL_SET; j++)
            {
                if (_nUltTool[j] != _mxPezzoOut[i].T[j])
                {
                    _time_chtool = TIME_CAMBIO_FRESA;
                    break;
                }
            }
            // XY moves and the tool change run at the same time, so only the slowest counts, and Z
            // is then added in sequence. Example: x 800, y 300 and a change of 4000 give 4000 ms,
            // plus z.
            _timeParz = _timeParz + FunDetMaxTime(_time_x, _time_y, _time_chtool);

            _timeParz = _timeParz + _time_z;

            // Without FrameLoad, adds the interpolated move from the target to (qI, qJ, qK) at
            // speed vLav.
            if (_mxPezzoOut[i].T[(int)SawProfilesTools.FrameLoad] == 0)
            {
                _deltax = Math.Abs(qXUltLav - _mxPezzoOut[i].qI);
                _deltay = Math.Abs(qYUltLav - _mxPezzoOut[i].qJ);
                _deltaz = Math.Abs(_mxPezzoOut[i].qZ - _mxPezzoOut[i].qK);
                _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
                _time_xyz = FunDetTimePP(
                    _axisLimit.velMaxInterp,
                    _axisLimit.accInterp,
                    _axisLimit.decInterp,
                    _mxPezzoOut[i].vLav,
                    _deltaxyz);
                _timeParz = _timeParz + _time_xyz;

                _timeParz = _timeParz + _time_xyz;
            }

            for (int j = 0; j < MAX_TOOL_SET; j++)
            {
                _nUltTool[j] = _mxPezzoOut[i].T[j];
            }
        }

        /// <summary>
        /// Rapid positioning to (qX, qY) with Z going to 0, all three axes moving together, so the
        /// cost is the longest axis time. Example: x 800, y 300, z 1000 give 1000 ms. The tool
        /// memory is cleared afterwards.
        /// </summary>
        private static void TimeRapid(int i)
        {
            _deltax = _mxPezzoOut[i].qX - _qUltBat.X;
            _time_x = FunDetTimePP(
                 _axisLimit.velMaxX,
                _axisLimit.accMaxX,
                _axisLimit.decMaxX,
                0,
                _deltax);

            _deltay = _mxPezzoOut[i].qY - _qUltBat.Y;
            _time_y = FunDetTimePP(
                _axisLimit.velMaxY,
                _axisLimit.accMaxY,
                _axisLimit.decMaxY,
                0,
                _deltay);

            _deltaz = 0 - _qUltBat.Z;
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                0,
                _deltaz);

            // A rapid move never pays a tool change.
            _time_chtool = 0;
            if (FunDetMaxTime(_time_x, _time_y, _time_chtool) < _time_z)
            {
                _timeParz = _time_z;
            }
            else
            {
                _timeParz = FunDetMaxTime(_time_x, _time_y, _time_chtool);
            }
            _qUltBat.X = _mxPezzoOut[i].qX;
            _qUltBat.Y = _mxPezzoOut[i].qY;
            _qUltBat.Z = 0;
            ResetLastTools();
        }

        /// <summary>
        /// gDouble1 is taken as seconds, so 2.5 becomes 2500 ms.
        /// </summary>
        private static void TimeDelay(int i)
        {
            _timeParz = _mxPezzoOut[i].gDouble1 * 1000;
        }

        /// <summary>
        /// Flat estimate of 4 ms per unit of Gint2, with no axis simulation. The tool memory is
        /// also cleared.
        /// </summary>
        private static void TimeSpline5Axis(int i)
        {
            //18.11.05 rivisto per aumentare praticita di stima
            _timeParz = _mxPezzoOut[i].Gint2 * 4;
            ResetLastTools();
        }

        /// <summary>
        /// Costs nothing: _timeParz stays at the 0 set by the loop, and no position changes.
        /// </summary>
        private static void TimeResetSaw(int nItem, int nSubItem)
        {
            //da1_a1 nulla
        }

        /// <summary>
        /// Times an arc from _qUltLineare to the sub-row's target at speed vLav under the
        /// interpolation limits, then moves _qUltLineare to the target. Orig picks the plane: 1
        /// uses X and Z, 2 uses Y and Z, and any other value uses X and Y.
        /// </summary>
        private static void TimeHelic(int nItem, int nSubItem)
        {
            RecMxPezzoOut mypz = _mxPezzoOut[nItem].profileList[nSubItem];
            Arc arco;

            switch (mypz.Orig)
            {
                case 1://da1_b1 piano_a1
                    Point2D ptStart =
                        new Point2D(_qUltLineare.X, _qUltLineare.Z);
                    Point2D ptEnd =
                        new Point2D(mypz.qX, mypz.qZ);
                    // Each centre coordinate is the reference value shifted by the gap between an
                    // offset value and the target. Example: qI 100, rf 20 and qX 30 give 100 - (20
                    // - 30) = 110.
                    Point2D ptCenter =
                        new Point2D(
                        mypz.qI - (mypz.rf - mypz.qX),
                        mypz.qK - (mypz.gDouble9 - mypz.qZ));

                    // The Arc direction flag is true only when Linea is 0.
                    arco = new Arc(ptStart, ptEnd, ptCenter, mypz.Linea != 0 ? false : true);
                    break;
                case 2://da1_b2 piano_a2
                    ptStart = new Point2D(_qUltLineare.Y, _qUltLineare.Z);
                    ptEnd = new Point2D(mypz.qY, mypz.qZ);
                    ptCenter = new Point2D(
                        mypz.qJ - (mypz.qUsp - mypz.qY),
                        mypz.qK - (mypz.gDouble9 - mypz.qZ));

                    arco = new Arc(ptStart, ptEnd, ptCenter, mypz.Linea != 0 ? false : true);
                    break;
                default:  //da1_b3 xy
                    ptStart = new Point2D(_qUltLineare.X, _qUltLineare.Y);
                    ptEnd = new Point2D(mypz.qX, mypz.qY);
                    ptCenter = new Point2D(
                        mypz.qI - (mypz.rf - mypz.qX),
                        mypz.qJ - (mypz.qUsp - mypz.qY));

                    arco = new Arc(ptStart, ptEnd , ptCenter, mypz.Linea != 0 ? false : true);
                    break;
            }

            // The arc length is the distance timed, so a longer sweep between the same endpoints
            // costs more.
            _time_xyz = FunDetTimePP(
                    _axisLimit.velMaxInterp,
                    _axisLimit.accInterp,
                    _axisLimit.decInterp,
                    mypz.vLav,
                    arco.Length);
            _timeParz = _timeParz + _time_xyz;

            _qUltLineare.X = mypz.qX;
            _qUltLineare.Y = mypz.qY;
            _qUltLineare.Z = mypz.qZ;
        }

        /// <summary>
        /// Times a saw cut sub-row against its parent row. The path depends on the FrameLoad and
        /// CrossCut slots of the sub-row's T, and the saw always ends with Z at 0.
        /// </summary>
        private static void TimeLinearSaw(int nItem, int nSubItem)
        {
            double qXUltLav;
            double qYUltLav;
            RecMxPezzoOut mypz = _mxPezzoOut[nItem].profileList[nSubItem];
            RecMxPezzoOut mypzTop = _mxPezzoOut[nItem];

            // Without FrameLoad, the first segment is the XY distance from the parent's (qX, qY)
            // to the sub-row's (qX, qY), at speed vLav.
            if (mypz.T[(int)SawProfilesTools.FrameLoad] == 0)
            {
                _deltax = Math.Abs(mypzTop.qX - mypz.qX);
                _deltay = Math.Abs(mypzTop.qY - mypz.qY);
                _deltaz = 0;
                _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
                // The time is counted only for cross cuts. The second segment runs from the
                // sub-row's (qX, qY, qZ) to (qI, qJ, qK) at speed vRe and leaves the head at (qI,
                // qJ).
                if (mypz.T[(int)SawProfilesTools.CrossCut] == 1)
                {
                    _time_xyz = FunDetTimePP(
                        _axisLimit.velMaxInterp,
                        _axisLimit.accInterp,
                        _axisLimit.decInterp,
                        mypz.vLav,
                        _deltaxyz);
                    _timeParz = _timeParz + _time_xyz;

                    _deltax = Math.Abs(mypz.qX - mypz.qI);
                    _deltay = Math.Abs(mypz.qY - mypz.qJ);
                    _deltaz = Math.Abs(mypz.qZ - mypz.qK);
                    _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
                    _time_xyz = FunDetTimePP(
                          _axisLimit.velMaxInterp,
                        _axisLimit.accInterp,
                        _axisLimit.decInterp,
                        mypz.vRe,
                        _deltaxyz);
                    _timeParz = _timeParz + _time_xyz;

                    _timeParz = _timeParz + _time_xyz;
                    _qUltBat.X = mypz.qI;
                    _qUltBat.Y = mypz.qJ;
                }
                else
                {
                    // Without CrossCut, the move costs nothing but still updates the position.
                    _qUltBat.X = mypz.qX;
                    _qUltBat.Y = mypz.qY;
                }
            }
            else
            {
                // With FrameLoad set, the cut starts from the parent's qRe and qLav and goes to
                // (qI, qJ, qK) at speed vRe. It then runs back to the sub-row's (qRe, qLav) at
                // speed vLav.
                qXUltLav = mypzTop.qRe;
                qYUltLav = mypzTop.qLav;

                _deltax = Math.Abs(qXUltLav - mypz.qI);
                _deltay = Math.Abs(qYUltLav - mypz.qJ);
                _deltaz = Math.Abs(mypz.qZ - mypz.qK);
                _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
                _time_xyz = FunDetTimePP(
                    _axisLimit.velMaxInterp,
                    _axisLimit.accInterp,
                    _axisLimit.decInterp,
                    mypz.vRe,
                    _deltaxyz);
                _timeParz = _timeParz + _time_xyz;

                _timeParz = _timeParz + _time_xyz;

                _deltax = Math.Abs(mypz.qI - mypz.qRe);
                _deltay = Math.Abs(mypz.qJ - mypz.qLav);
                _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
                _time_xyz = FunDetTimePP(
                    _axisLimit.velMaxInterp,
                    _axisLimit.accInterp,
                    _axisLimit.decInterp,
                    mypz.vLav,
                    _deltaxyz);
                _timeParz = _timeParz + _time_xyz;

                _qUltBat.X = mypz.qRe;
                _qUltBat.Y = mypz.qLav;
            }

            // Every saw line leaves Z at 0, whichever branch ran.
            _qUltBat.Z = 0;
        }

        /// <summary>
        /// Times a straight 3D segment from _qUltLineare to the target at speed vLav, then advances
        /// the path point. Example: deltas of 30, 40 and 0 give 50 mm.
        /// </summary>
        private static void TimeLinearMill(int nItem, int nSubItem)
        {
            RecMxPezzoOut mypz = _mxPezzoOut[nItem].profileList[nSubItem];
            _deltax = Math.Abs(mypz.qX - _qUltLineare.X);
            _deltay = Math.Abs(mypz.qY - _qUltLineare.Y);
            _deltaz = Math.Abs(mypz.qZ - _qUltLineare.Z);
            _deltaxyz = Math.Sqrt(Math.Pow(_deltax, 2.0) + Math.Pow(_deltay, 2.0) + Math.Pow(_deltaz, 2.0));
            _time_xyz = FunDetTimePP(
                _axisLimit.velMaxInterp,
                _axisLimit.accInterp,
                _axisLimit.decInterp,
                mypz.vLav,
                _deltaxyz);
            _timeParz = _timeParz + _time_xyz;

            _qUltLineare.X = mypz.qX;
            _qUltLineare.Y = mypz.qY;
            _qUltLineare.Z = mypz.qZ;

        }

        /// <summary>
        /// Times a pure Z move at full interpolation speed. The first sub-row measures from the
        /// parent row's qZ and later ones from the previous sub-row's qZ. Positions are not
        /// changed.
        /// </summary>
        private static void TimeResetMill(int nItem, int nSubItem)
        {
            if (nSubItem > 0)
            {
                _deltaz = Math.Abs(_mxPezzoOut[nItem].profileList[nSubItem].qZ - _mxPezzoOut[nItem].profileList[nSubItem - 1].qZ);
            }
            else
            {
                _deltaz = Math.Abs(_mxPezzoOut[nItem].profileList[nSubItem].qZ - _mxPezzoOut[nItem].qZ);
            }
            _time_z = FunDetTimePP(
                _axisLimit.velMaxInterp,
                _axisLimit.accInterp,
                _axisLimit.decInterp,
                0,
                _deltaz);
            _timeParz = _timeParz + _time_z;
        }

        /// <summary>
        /// Times a mill setup row. XY travel overlaps a possible tool change, Z moves to gDouble1,
        /// and a Z stroke at speed vLav follows. The position and tools are stored, and the profile
        /// path is seeded.
        /// </summary>
        private static void TimeSetupMill(int i)
        {
            _deltax = _mxPezzoOut[i].qX - _qUltBat.X;
            _time_x = FunDetTimePP(
                _axisLimit.velMaxX,
                _axisLimit.accMaxX,
                _axisLimit.decMaxX,
                0,
                _deltax);

            _deltay = _mxPezzoOut[i].qY - _qUltBat.Y;
            _time_y = FunDetTimePP(
                _axisLimit.velMaxY,
                _axisLimit.accMaxY,
                _axisLimit.decMaxY,
                0,
                _deltay);

            _deltaz = _mxPezzoOut[i].gDouble1 - _qUltBat.Z;
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                0,
                _deltaz);

            _time_chtool = 0;
            for (int j = 0; j < MAX_TOOL_SET; j++)
            {
                if (_nUltTool[j] != _mxPezzoOut[i].T[j])
                {
                    _time_chtool = TIME_CAMBIO_FRESA;
                    break;
                }
            }
            // XY and the tool change overlap, so the slowest counts; the Z approach is added after
            // it.
            _timeParz = _timeParz + FunDetMaxTime(_time_x, _time_y, _time_chtool);

            _timeParz = _timeParz + _time_z;

            // qZ is used here as a stroke length, not as a position, and is timed at speed vLav.
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                _mxPezzoOut[i].vLav,
                _mxPezzoOut[i].qZ);
            _timeParz = _timeParz + _time_z;

            _qUltBat.X = _mxPezzoOut[i].qX;
            _qUltBat.Y = _mxPezzoOut[i].qY;
            _qUltBat.Z = _mxPezzoOut[i].gDouble1;
            for (int j = 0; j < MAX_TOOL_SET; j++)
            {
                _nUltTool[j] = _mxPezzoOut[i].T[j];
            }

            // Seeds the profile start at (0, 0, qLav) for the TimeLinearMill and TimeHelic
            // sub-rows that follow.
            _qUltLineare.X = 0;
            _qUltLineare.Y = 0;
            _qUltLineare.Z = _mxPezzoOut[i].qLav;
        }

        /// <summary>
        /// Times a drilling row: an XY and Z approach as in a setup, then four Z strokes in
        /// sequence and a dwell. The position and tools are stored for later rows.
        /// </summary>
        private static void TimeDrill(int i)
        {
            _deltax = _mxPezzoOut[i].qX - _qUltBat.X;
            _time_x = FunDetTimePP(
                _axisLimit.velMaxX,
                _axisLimit.accMaxX,
                _axisLimit.decMaxX,
                0,
                _deltax);

            _deltay = _mxPezzoOut[i].qY - _qUltBat.Y;
            _time_y = FunDetTimePP(
                _axisLimit.velMaxY,
                _axisLimit.accMaxY,
                _axisLimit.decMaxY,
                0,
                _deltay);

            _deltaz = _mxPezzoOut[i].gDouble1 - _qUltBat.Z;
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                0,
                _deltaz);

            // Drilling never charges a tool change, but it still records the tool set at the end.
            _time_chtool = 0;

            #region //costruzione tempo ciclo

            _timeParz = _timeParz + FunDetMaxTime(_time_x, _time_y, _time_chtool);

            _timeParz = _timeParz + _time_z;

            // Each stroke is a length timed at its own speed: qUsp at full speed, qRe at vRe, qRu
            // at vLav and qLav at vRu. A zero speed becomes full speed inside FunDetTimePP.
            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                0,
                _mxPezzoOut[i].qUsp);
            _timeParz = _timeParz + _time_z;

            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                _mxPezzoOut[i].vRe,
                _mxPezzoOut[i].qRe);
            _timeParz = _timeParz + _time_z;

            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                _mxPezzoOut[i].vLav,
                _mxPezzoOut[i].qRu);
            _timeParz = _timeParz + _time_z;

            _time_z = FunDetTimePP(
                _axisLimit.velMaxZ,
                _axisLimit.accMaxZ,
                _axisLimit.decMaxZ,
                _mxPezzoOut[i].vRu,
                _mxPezzoOut[i].qLav);
            _timeParz = _timeParz + _time_z;

            // gDouble7 is taken as seconds and converted to ms.
            _timeParz = _timeParz + _mxPezzoOut[i].gDouble7 * 1000;

            _qUltBat.X = _mxPezzoOut[i].qX;
            _qUltBat.Y = _mxPezzoOut[i].qY;
            _qUltBat.Z = _mxPezzoOut[i].gDouble1;
            for (int j = 0; j < MAX_TOOL_SET; j++)
            {
                _nUltTool[j] = _mxPezzoOut[i].T[j];
            }
            #endregion

        }

        /// <summary>
        /// Returns the ms needed to cover a distance, ignoring its sign. The move ramps up to
        /// vel_reg, cruises, then ramps down. If the ramps alone would overshoot the distance, the
        /// time of a ramp up and down with no cruise is used instead. Speeds are scaled by 1000/60
        /// to mm/s, and the ramp times are the ms needed to reach vel_max.
        /// </summary>
        private static double FunDetTimePP(float vel_max, float t_acc_max, float t_dec_max, float vel_reg, double spostamento)
        {
            // A zero distance returns 0 before any default is applied.
            if ((spostamento = Math.Abs(spostamento)) == 0)
            {
                return 0;
            }
            // Zero inputs fall back to defaults: the speed becomes vel_max, the acceleration time
            // 500 ms, and the deceleration time the acceleration time.
            if (vel_reg == 0)
            {
                vel_reg = vel_max;
            }
            if (t_acc_max == 0)
            {
                t_acc_max = 500; //ms
            }
            if (t_dec_max == 0)
            {
                t_dec_max = t_acc_max;
            }

            double my_vel = vel_max * 1000f / 60f;             //mm/s
            double my_regvel = vel_reg * 1000f / 60f;          //mm/s

            // The acceleration reaches vel_max in t_acc_max ms. Example: vel_max 60 gives 1000
            // mm/s, and over 500 ms that is 2000 mm/s².
            double acc = my_vel / t_acc_max * 1000.0;             //mm/s
            double dec = my_vel / t_dec_max * 1000.0;             //mm/s

            double tacc = my_regvel / acc;                         // s
            double tdec = my_regvel / dec;                         // s

            double space_acc = my_regvel / 2 * tacc;               //mm
            double space_dec = my_regvel / 2 * tdec;               //mm

            // With the values above and vel_reg equal to vel_max, each ramp takes 0.5 s and 250
            // mm. So 1000 mm gives (500 / 1000 + 0.5 + 0.5) s = 1500 ms.
            if (spostamento >= space_acc + space_dec)
            {
                return ((spostamento - space_acc - space_dec) / my_regvel + tacc + tdec) * 1000.0;  //msec
            }
            else
            {
                // A short move never reaches vel_reg. Example: 100 mm at 2000 mm/s² each way gives
                // sqrt(2 × 100 × 4000 / 4000000) = sqrt(0.2) s, about 447 ms.
                return Math.Sqrt(2.0 * spostamento * (acc + dec) / (acc * dec)) * 1000.0;       //msec
            }
        }
        /// <summary>
        /// Longest of three overlapping durations, used where the axes and the tool change run at
        /// the same time.
        /// </summary>
        private static double FunDetMaxTime(double time_x, double time_y, double time_chtool)
        {
            return Math.Max(time_x, Math.Max(time_y, time_chtool));
        }
        #endregion

    }
}
