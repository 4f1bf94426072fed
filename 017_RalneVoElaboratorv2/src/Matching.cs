/*
 * Combines single work rows of a piece program so that several run in one head placement, writing
 * the result back into the compiler's row list. DoMatch makes three passes over the rows, each
 * taking a different family of face codes. In each pass the eligible rows are copied into per-face
 * lists sorted by X then Y. The first pending work of a list is matched again and again until the
 * list is empty, and the rows absorbed into a carrier row are deleted at the end of the pass. The
 * matching methods share the tool tables, group limits, Matched flags and running/best match
 * lists, so each Match call must directly precede the CompressMxOpti that applies its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RalneVo.Tecno.v2;
using RalneVo.ClassLibraries;

namespace RalneVo.Elaborator.v2
{
    class Matching
    {
        #region Constants

        /// <summary>
        /// Only tools whose codWork property equals this value are loaded into the tool tables.
        /// </summary>
        private const int DrillType = 1;

        /// <summary>
        /// Head indices 0–3 index _groupsData and the first dimension of _groupSideToolInfo.
        /// Head1/Head2 take the first machine head's parameters and Head3/Head4 the second's, and
        /// Match pairs 1 with 2 and 3 with 4.
        /// </summary>
        private const int Head1 = 0;
        private const int Head2 = 1;
        private const int Head3 = 2;
        private const int Head4 = 3;

        /// <summary>
        /// Match stops early in matchMin mode once the best trial reaches this many works and a
        /// later trial is worse.
        /// </summary>
        private const int DefaultMaxMatch = 5;

        /// <summary>
        /// A work and a tool are compatible when their diameters differ by less than 0.01, e.g.
        /// 8.005 against 8.0.
        /// </summary>
        private const double EpsilonDiameter = 0.01d;

        /// <summary>
        /// Values of the DoMatch loop counter passed to LoadMxPezzo; each selects which face codes
        /// of the input rows are taken in that pass.
        /// </summary>
        private const int RUN_NORMAL = 0;
        private const int RUN_PIECE_FACE = 1;
        private const int RUN_SIMIL_FACE = 2;

        #endregion

        #region Structures

        /// <summary>
        /// One eligible input row copied into a per-face list. Its coordinates may be mirrored
        /// relative to the row, and IdMxPezzoIn keeps the row's index in _mxPezzoIn so results can
        /// be written back.
        /// </summary>
        private class WorkInfo
	    {
		    public double Diameter;
		    public short Type;
		    public double Qx;
		    public double Qy;
		    public double Qz;
		    public double QRe;
		    public double QRu;
		    public double VLav;
		    /// <summary>
		    /// Set to -1 by CompressMxOpti to mark the entry for removal from its face list.
		    /// </summary>
		    public int IdMxPezzoIn;
            /// <summary>
            /// Zero-based group from the input row: -1 lets the work be matched on either head
            /// pair, 0 restricts it to heads 0/1 and 1 to heads 2/3.
            /// </summary>
            public short Group;
            public short Origin;
            /// <summary>
            /// Set while a trial match is built; ClearMathedLines resets it on every face at the
            /// start of each trial.
            /// </summary>
            public Boolean Matched;
            /// <summary>
            /// Zero for CodOp 81 rows, else the row's Gen2; works combine on one head only when
            /// steps agree within 0.001.
            /// </summary>
            public double Step;
        }

        #region CompareWorkX

        private class CompareWorkX : IComparer<WorkInfo>
        {
            #region IComparer<WorkInfo> Members

            public int Compare(WorkInfo x, WorkInfo y)
            {
                return Decimal.Compare((Decimal)x.Qx, (Decimal)y.Qx);
            }

            #endregion
        }

        #endregion

        #region CompareWorkY

        /// <summary>
        /// Orders by Qx, then by Qy for exactly equal Qx. The cast to decimal throws
        /// OverflowException for NaN or values beyond the decimal range. FindOtherMatchOnSameHead
        /// relies on this ascending Qx order to stop its scan.
        /// </summary>
        private class CompareWorkY : IComparer<WorkInfo>
        {
            #region IComparer<WorkInfo> Members

            public int Compare(WorkInfo x, WorkInfo y)
            {
                if (x.Qx == y.Qx)
                {
                    return Decimal.Compare((Decimal)x.Qy, (Decimal)y.Qy);
                }
                else
                {
                    return Decimal.Compare((Decimal)x.Qx, (Decimal)y.Qx);
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// One tool usable on a face. CorrX/Y/Z already include the group correction and, on faces
        /// other than the top, the face-specific corrector. NumTool is the 1–80 position within its
        /// head.
        /// </summary>
        struct ToolStruct
        {
            public int NumTool;
            public double Diameter;
            public short Type;
            public double CorrX;
            public double CorrY;
            public double CorrZ;
            public double length;
        }

        /// <summary>
        /// One work assigned in a trial. RowMxOpti indexes the face list, nTool indexes
        /// _groupSideToolInfo[Group, side] rather than holding the tool number, and Diffy is only
        /// read from the first entry.
        /// </summary>
        class MatchFindStruct
        {
            public double Diffy;
            public int RowMxOpti;
            public int Group;
            public int nTool;
            public int side;
        }

        /// <summary>
        /// Per-head position correction and axis limits. The W limits, DiffW and HalfDiffW are
        /// filled only when the Y2 axis is enabled.
        /// </summary>
        private struct GroupStruct
        {
            public Double CorrX;
            public Double CorrY;
            public Double CorrZ;
            public Double LimXNeg;
            public Double LimXPos;
            public Double LimYNeg;
            public Double LimYPos;
            public Double LimZNeg;
            public Double LimZPos;
            public Double LimWNeg;
            public Double LimWPos;
            public Double DiffW;
            public Double HalfDiffW;
        }

        #endregion

        #region Enumerators

        /// <summary>
        /// Cast directly from the ini integer; it decides the early-stop threshold in Match.
        /// </summary>
        private enum MatchMode
        {
            matchMin,
            matchMax,
            matchDefinedByVertical
        }

        #endregion

        #region Fields

        long
            _lastProgPar = -1;
        int _lastOutfit = -1;
        Optimize _optimize;
        Technology _tecno;
        ProgramInfo _pgmInfo;
        Double _offsetX;
        Double _offsetY;
        Double _offsetZ;
        /// <summary>
        /// Count of tools on head 0 usable on face 0; it is the early-stop threshold for matchMax
        /// and matchDefinedByVertical.
        /// </summary>
        Int32 _numPossibleMatch;
        /// <summary>
        /// Indexed by head 0–3; entries 2 and 3 are filled only when the machine has more than one
        /// group.
        /// </summary>
        GroupStruct[] _groupsData = new GroupStruct[4];
		/// <summary>
		/// Tool tables indexed [head, face index 0–5], cleared and refilled by LoadTools on each
		/// reload.
		/// </summary>
		List<ToolStruct>[,] _groupSideToolInfo = new List<ToolStruct>[4,6];
        /// <summary>
        /// Pending works per face index 0–5 for the current pass; ToolMatch empties them as
        /// CompressMxOpti removes matched works.
        /// </summary>
        List<WorkInfo>[] _mxOptiLav = new List<WorkInfo>[6];
        /// <summary>
        /// _headLength and _headHeight are the tool spreads in X and Y computed by LoadTools. They
        /// bound the window in which FindOtherMatchOnSameHead looks for more works.
        /// </summary>
        double _headLength;
        double _headHeight;
        int _numMatchToOpti;
        /// <summary>
        /// 0 on success, else one plus the index in _mxPezzoIn of the first work no head could
        /// take.
        /// </summary>
        int _errorCode;
        MatchMode _matchMode;
        double _DefaultAirLateral;
        double _DefaultAirHorizzontal;
        /// <summary>
        /// _runningMatch holds the trial being built. Match keeps a better trial by moving the
        /// reference into _bestMatch and allocating a fresh running list, so the kept result is not
        /// cleared by the next trial.
        /// </summary>
        List<MatchFindStruct> _bestMatch = new List<MatchFindStruct>(80);
        List<MatchFindStruct> _runningMatch = new List<MatchFindStruct>(80);
        /// <summary>
        /// The compiler's row list, edited in place: carrier rows receive tool data, and absorbed
        /// rows are marked and later removed.
        /// </summary>
        List<RecMxPezzoIn> _mxPezzoIn;

        /// <summary>
        /// X offset of the machine's first field; ToolMatch compares the piece length and program X
        /// offset against it to pick a head pair.
        /// </summary>
        double _semifieldDimension;
        bool _Y2AxeEnabled;

        PrinefenLanguage _lang;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the empty tables, then loads group data and tools for machine 1 while the program
        /// offsets are still zero. DoMatch reloads both with the offsets for the requested machine.
        /// </summary>
        public Matching(Optimize optimize)
        {
            Int32 x = 1;

            _optimize = optimize;
            _pgmInfo = _optimize.pgmInfo;
            _tecno = _optimize.tecno;


            for (int Head = 0; Head < 4; Head++)
                for (int side = 0; side < 6; side++)
                    _groupSideToolInfo[Head, side] = new List<ToolStruct>(80);

            for (int side = 0; side < 6; side++)
                _mxOptiLav[side] = new List<WorkInfo>(1000);

            CheckForReloadTecno(x);
            IniMatchMode();
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Runs the three passes and returns _errorCode. Each pass loads, sorts and matches the
        /// works, and only then removes absorbed rows, so the row indices stored in WorkInfo stay
        /// valid within a pass; the next pass rebuilds them from the shortened list. A failing pass
        /// stops the loop, and later passes do not run.
        /// </summary>
        public Int32 DoMatch(Int32 machineID, PrinefenLanguage lang)
        {
            _lang = lang;

            // Offsets are set before CheckForReloadTecno so that the group corrections, and
            // through them every tool correction, include the program offset.
            _offsetX = _pgmInfo.pgmOffsetTotal.X;
            _offsetY = _pgmInfo.pgmOffsetTotal.Y;
            _offsetZ = _pgmInfo.pgmOffsetTotal.Z;

            _mxPezzoIn = _optimize._compiler.mxPezzoIn;

            // In mirror mode the X offset is moved back by the piece length, e.g. a total offset
            // of 1500 with L 1000 gives 500; mirrorY does the same with H in Y.
            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
                _offsetX -= _pgmInfo.L;

            if (_pgmInfo.mirrorY)
                _offsetY -= _pgmInfo.H;

            CheckForReloadTecno(machineID);

            // i takes the RUN_NORMAL, RUN_PIECE_FACE and RUN_SIMIL_FACE values in that order.
            for (Int32 i = 0; i <= 2; i++)
            {
                LoadMxPezzo(i);
                ArrangeMxOptiLavXincYinc();

                ToolMatch();

                if (_errorCode != 0)
                    break;

                CompressMxPezzoIn();
            }

            return _errorCode;
        }

        #endregion

        #region Private Methods

        #region IniMatchMode

        private void IniMatchMode()
        {
            // With the default value 0 the mode is matchMin.
            _matchMode = (MatchMode)PrinefenIni.GetIniLongInSection( "OPTIM32", "SlowMatchMode", 0 );
        }

        #endregion

        #region CheckForReloadTecno

        /// <summary>
        /// Reloads unconditionally. Group data must load first, because LoadTools adds each group's
        /// correction to its tools.
        /// </summary>
        private void CheckForReloadTecno(Int32 machineID)
        {
                LoadGroupsData( machineID );
                LoadTools(machineID);
				
                _lastProgPar = _tecno.currentProgParameters;
                _lastOutfit = _tecno.currentOutfit;
        }

        #endregion

        #region LoadGroupsData

        private void LoadGroupsData( Int32 machineID )
		{
            // machineID is 1-based; the tecPar machine array is indexed from 0.
            Int32 id = machineID - 1;
            AxisParam axL = _tecno.axisLimits.GetMachineLimits(machineID, 1);
            
            _DefaultAirLateral = _tecno.tecPar.ParMachine[id].DefaultAir.DefaultAirLateral;
            _DefaultAirHorizzontal = _tecno.tecPar.ParMachine[id].DefaultAir.DefaultAirHor;

            _semifieldDimension = _tecno.tecPar.ParMachine[id].Fields[0].AField.OffSetX;
            _Y2AxeEnabled = _tecno.Y2AxeEnabled;

			// Heads 0 and 1 both take the first machine head's offsets and limits; they differ
			// only in the Y2 widening below.
			for (int i=0;i<2;i++)
			{
                _groupsData[i].CorrX = _tecno.tecPar.ParMachine[id].ParHead[0].Offs0X + _offsetX;
                _groupsData[i].CorrY = _tecno.tecPar.ParMachine[id].ParHead[0].Offs0Y + _offsetY;
                _groupsData[i].CorrZ = _tecno.tecPar.ParMachine[id].ParHead[0].Offs0Z + _offsetZ;
                if (axL != null)
                {
                    _groupsData[i].LimXPos = axL.limXpos;
                    _groupsData[i].LimXNeg = axL.limXneg;
                    _groupsData[i].LimYPos = axL.limYpos;
                    _groupsData[i].LimYNeg = axL.limYneg;
                    _groupsData[i].LimZPos = axL.limZpos;
                    _groupsData[i].LimZNeg = axL.limZneg;
                    // With the Y2 axis the Y range is widened by half the W travel, upward for the
                    // first head of the pair and downward for the second. E.g. limY2pos 300 and
                    // QuotaMinY2 100 give DiffW 200 and HalfDiffW 100, and head 0's LimYPos grows
                    // by 100.
                    if (_Y2AxeEnabled)
                    {
                        _groupsData[i].LimWPos = axL.limY2pos;
                        _groupsData[i].LimWNeg = _tecno.tecPar.ParMachine[id].ParHead[0].QuotaMinY2;
                        if (i == 0)
                            _groupsData[i].LimYPos += (_groupsData[i].LimWPos - _groupsData[i].LimWNeg) / 2;
                        else
                            _groupsData[i].LimYNeg -= (_groupsData[i].LimWPos - _groupsData[i].LimWNeg) / 2;
                        _groupsData[i].DiffW = _groupsData[i].LimWPos - _groupsData[i].LimWNeg;
                        _groupsData[i].HalfDiffW = _groupsData[i].DiffW / 2;
                    }
                }
			}

            // The second pair is loaded only for multi-group machines; otherwise entries 2 and 3
            // keep their earlier or default values.
            if (_tecno.NumMachineGroup > 1)
            {
                AxisParam axL2 = _tecno.axisLimits.GetMachineLimits(machineID, 2);
                for (int i = 2; i < 4; i++)
                {
                    _groupsData[i].CorrX = _tecno.tecPar.ParMachine[id].ParHead[1].Offs0X + _offsetX;
                    _groupsData[i].CorrY = _tecno.tecPar.ParMachine[id].ParHead[1].Offs0Y + _offsetY;
                    _groupsData[i].CorrZ = _tecno.tecPar.ParMachine[id].ParHead[1].Offs0Z + _offsetZ;
                    if (axL2 != null)
                    {
                        _groupsData[i].LimXPos = axL2.limXpos;
                        _groupsData[i].LimXNeg = axL2.limXneg;
                        _groupsData[i].LimYPos = axL2.limYpos;
                        _groupsData[i].LimYNeg = axL2.limYneg;
                        _groupsData[i].LimZPos = axL2.limZpos;
                        _groupsData[i].LimZNeg = axL2.limZneg;
                        if (_Y2AxeEnabled)
                        {
                            _groupsData[i].LimWPos = axL2.limY2pos;
                            _groupsData[i].LimWNeg = _tecno.tecPar.ParMachine[id].ParHead[1].QuotaMinY2;
                            // Same widening as for heads 0/1: head 2 upward, head 3 downward.
                            if (i == 2)
                                _groupsData[i].LimYPos += (_groupsData[i].LimWPos - _groupsData[i].LimWNeg) / 2;
                            else
                                _groupsData[i].LimYNeg -= (_groupsData[i].LimWPos - _groupsData[i].LimWNeg) / 2;

                            _groupsData[i].DiffW = _groupsData[i].LimWPos - _groupsData[i].LimWNeg;
                            _groupsData[i].HalfDiffW = _groupsData[i].DiffW / 2;
                        }
                    }
                }
            }
		}

        #endregion

        #region LoadTools

		/// <summary>
		/// Fills the tool table for each head and face and computes _headLength and _headHeight.
		/// Heads 0 and 1 read tool IDs 1–80 and 81–160 of machine group 1, and heads 2 and 3 read
		/// the same IDs of group 2. A tool enters a face list when its codWork equals DrillType and
		/// bit side of codSide is set, so list order follows the tool number.
		/// </summary>
		private void LoadTools( Int32 machineID )
		{
            Tool tool;
            _numPossibleMatch = 0;
			int toolID;
			double minXTool = Double.MaxValue;
			double maxXTool = Double.MinValue;
			double minYTool = Double.MaxValue;
			double maxYTool = Double.MinValue;

			ToolStruct toolInfo;

            double minXToolSide2 = Double.MaxValue;
            double maxXToolSide2 = Double.MinValue;
            double minXToolSide4 = Double.MaxValue;
            double maxXToolSide4 = Double.MinValue;

			_headLength = 0.0;
			_headHeight = 0.0;

			for (int head=0;head<2;head++)
				for (int side = 0; side < 6; side++) // foratura prioritaria per top, poi in ordine arbitrario laterali
				{
					_groupSideToolInfo[head, side].Clear();
					for (int nTool=1;nTool<=80;nTool++)
					{
						toolID = head * 80 + nTool;		// toolID va da 1 a n
						if (toolID > 160)
							break;
                        // Skips a tool whose DepthLimit is positive and smaller than a positive
                        // piece thickness S, e.g. a limit of 30 with S 40.
                        if (!(_tecno.tecPar.ParCorrector[0].Corrector[toolID - 1].DepthLimit > 0.0
                            && _pgmInfo.S > 0.0 && _tecno.tecPar.ParCorrector[0].Corrector[toolID - 1].DepthLimit < _pgmInfo.S))
                        {
                            tool = _tecno.tecnoManager.GetTool(machineID, 1, toolID);
                            if (tool != null && (Int16)tool["codWork"].Value == DrillType
                                             && BitUtils.IsBitSetInt32((Int16)tool["codSide"].Value, side))
                            {
                                // Counts only tools usable on face 0 of head 0; this is the
                                // matchMax stop threshold.
                                if (side == 0 && head == 0)
                                    _numPossibleMatch++;

                                toolInfo = new ToolStruct();
                                Double corrX = 0;
                                Double corrY = 0;
                                Double corrZ = 0;
                                // Corrections are read into locals and then added to the group
                                // correction; the raw values feed the top-face spreads.
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 1, 1, 1, toolID, 100, ref corrX);
                                toolInfo.CorrX = corrX + _groupsData[head].CorrX;
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 1, 1, 1, toolID, 101, ref corrY);
                                toolInfo.CorrY = corrY + _groupsData[head].CorrY;
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 1, 1, 1, toolID, 102, ref corrZ);
                                toolInfo.CorrZ = corrZ + _groupsData[head].CorrZ;
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 1, 1, 1, toolID, 1002, ref toolInfo.Diameter);
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 1, 1, 1, toolID, 109, ref toolInfo.length);
                                // Top-face spreads use raw corrections. Faces 2 and 4 use CorrX
                                // with the group correction, which cancels in the max−min
                                // difference because both heads of the pair share it.
                                if (side == 0)
                                {
                                    if (corrX < minXTool)
                                        minXTool = corrX;

                                    if (corrX > maxXTool)
                                        maxXTool = corrX;

                                    if (corrY < minYTool)
                                        minYTool = corrY;

                                    if (corrY > maxYTool)
                                        maxYTool = corrY;
                                }
                                else
                                {
                                    Double offX, offY, offZ;
                                    // On faces other than the top, diameter and length are
                                    // replaced by face-specific values, and the face corrector is
                                    // added only after the spreads are taken.
                                    DrillInfoFromSide(tool, side, _pgmInfo.compileMode, out toolInfo.Diameter, out toolInfo.length, out offX, out offY, out offZ);
                                    if (side == 2)
                                    {
                                        if (toolInfo.CorrX < minXToolSide2)
                                            minXToolSide2 = toolInfo.CorrX;

                                        if (toolInfo.CorrX > maxXToolSide2)
                                            maxXToolSide2 = toolInfo.CorrX;
                                    }
                                    else if (side == 4)
                                    {
                                        if (toolInfo.CorrX < minXToolSide4)
                                            minXToolSide4 = toolInfo.CorrX;

                                        if (toolInfo.CorrX > maxXToolSide4)
                                            maxXToolSide4 = toolInfo.CorrX;
                                    }
                                    toolInfo.CorrX += offX;
                                    toolInfo.CorrY += offY;
                                    toolInfo.CorrZ += offZ;
                                }
                                toolInfo.Type = (Int16)tool["codSubWork"].Value;
                                toolInfo.NumTool = nTool;

                                _groupSideToolInfo[head, side].Add(toolInfo);
                            }
                        }
					}
				}

			// The X spread is the largest of the top, face 2 and face 4 spreads; e.g. top tools at
			// corrX 0 to 96 and face 2 tools spanning 64 give 96. A face with no tools yields a
			// negative spread, so it never wins Math.Max, and _headLength stays at least 0.
			double deltaX = maxXTool - minXTool;
            double DeltaXSide2 = maxXToolSide2 - minXToolSide2;
            double deltaXSide4 = maxXToolSide4 - minXToolSide4;
            deltaX = Math.Max(deltaX, Math.Max(DeltaXSide2, deltaXSide4));
			
            double deltaY = maxYTool - minYTool;

			_headLength = Math.Max(deltaX, _headLength);
			_headHeight = Math.Max(deltaY, _headHeight);

            // The min/max trackers are not reset, so on two-group machines the recomputed top-face
            // spreads cover the tools of all four heads; the earlier face 2/4 result survives
            // through Math.Max.
            if (_tecno.NumMachineGroup > 1)
            {
                for (int head = 2; head < 4; head++)
                    for (int side = 0; side < 6; side++) // foratura prioritaria per top, poi in ordine arbitrario laterali
                    {
                        _groupSideToolInfo[head, side].Clear();
                        for (int nTool = 1; nTool <= 80; nTool++)
                        {
                            // toolID starts at 1 for head 2 and at 81 for head 3, read from
                            // machine group 2.
                            toolID = (head-2) * 80 + nTool;		// toolID va da 1 a n
                            if (toolID > 160)
                                break;
                            Tool mpID = _tecno.tecnoManager.GetTool(machineID, 2, toolID);
                            if( mpID != null && (Int16)mpID["codWork"].Value == DrillType
                                             && BitUtils.IsBitSetInt32((Int16)mpID["codSide"].Value, side))
                            {
                                toolInfo = new ToolStruct();
                                Double corrX = 0;
                                Double corrY = 0;
                                Double corrZ = 0;
                                _tecno.tecnoManager.LeggiUtensileInfo( 0, machineID, 2, 1, 1, toolID, 100, ref corrX );
                                toolInfo.CorrX = corrX + _groupsData[head].CorrX;
                                _tecno.tecnoManager.LeggiUtensileInfo( 0, machineID, 2, 1, 1, toolID, 101, ref corrY );
                                toolInfo.CorrY = corrY + _groupsData[head].CorrY;
                                _tecno.tecnoManager.LeggiUtensileInfo( 0, machineID, 2, 1, 1, toolID, 102, ref corrZ );
                                toolInfo.CorrZ = corrZ + _groupsData[head].CorrZ;

                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 2, 1, 1, toolID, 1002, ref toolInfo.Diameter);
                                _tecno.tecnoManager.LeggiUtensileInfo(0, machineID, 2, 1, 1, toolID, 109, ref toolInfo.length);
                                if (side == 0)
                                {
                                    if (corrX < minXTool)
                                        minXTool = corrX;

                                    if (corrX > maxXTool)
                                        maxXTool = corrX;

                                    if (corrY < minYTool)
                                        minYTool = corrY;

                                    if (corrY > maxYTool)
                                        maxYTool = corrY;
                                }
                                else
                                {
                                    Double tmp0, tmp1, tmp2;
                                    DrillInfoFromSide(mpID, side, _pgmInfo.compileMode, out toolInfo.Diameter, out toolInfo.length, out tmp0, out tmp1, out tmp2);
                                    toolInfo.CorrX += tmp0;
                                    toolInfo.CorrY += tmp1;
                                    toolInfo.CorrZ += tmp2;
                                }
                                toolInfo.Type = (Int16)mpID["codSubWork"].Value;
                                toolInfo.NumTool = nTool;

                                _groupSideToolInfo[head, side].Add(toolInfo);
                            }
                        }
                    }
                deltaX = maxXTool - minXTool;
                deltaY = maxYTool - minYTool;
                _headLength = Math.Max(deltaX, _headLength);
                _headHeight = Math.Max(deltaY, _headHeight);

            }
		}

        /// <summary>
        /// Reads face-indexed values from the tool's array properties. Each corrector falls back to
        /// 0 on any exception while reading it, e.g. an array too short for nSide. Diameter and
        /// length have no fallback, so their failures propagate to LoadTools.
        /// </summary>
        private void DrillInfoFromSide(Tool tool, Int32 nSide, AreaMode compileMode, out Double fiTool, out Double lTool, out Double offsetX, out Double offsetY, out Double offsetZ)
        {
            try
            {
                offsetX = ((Double[])tool["correctorX"].Value)[nSide]; // utensili 160X fino al release 4.2.1 non hanno matrice di correttori
            }
            catch
            {
                offsetX = 0.0;
            }
            try
            {
                offsetY = ((Double[])tool["correctorY"].Value)[nSide];
            }
            catch
            {
                offsetY = 0.0;
            }
            try
            {
                offsetZ = ((Double[])tool["correctorZ"].Value)[nSide];
            }
            catch
            {
                offsetZ = 0.0;
            }
            fiTool = ((Double[])tool["diameter"].Value)[nSide];
            lTool = ((Double[])tool["toolLength"].Value)[nSide];
        }

        #endregion

        #region LoadMxPezzo

        /// <summary>
        /// Copies the rows eligible for this pass into the face lists. A row qualifies when CodOp
        /// is 81 or 85, Tool is 0 and ToolFi is positive, and its Side fits the pass: 1–6 for the
        /// normal pass, 1001–1006 for the piece-face pass, 7–999 for the similar-face pass.
        /// Scanning stops at the first row with CodOp 32000. rowIn counts every scanned row, so it
        /// equals the row's index.
        /// </summary>
        private  void LoadMxPezzo( Int32 matchingRun )
		{
			int i;

			bool isPieceFace;
			bool isSimilFaceValid;
			RecMxPezzoIn wrkIn ;
			RecMxPezzoOut wkOut = new RecMxPezzoOut();

			_numMatchToOpti = 0;

            for (i = 0; i < 6; i++)
                _mxOptiLav[i].Clear();

			RecMxDefSide	sideInfo;

			int rowIn = 0;
            for (int j = 0; j < _mxPezzoIn.Count; j++)
			{
                wrkIn = _mxPezzoIn[j];
				if (wrkIn.CodOp == 32000)
					return;

				// Example: Side 1003 is a piece face and maps to face 3, while Side 12 is a
				// similar-face code resolved below.
				isPieceFace = wrkIn.Side > 1000 && wrkIn.Side <= 1006;
				isSimilFaceValid = wrkIn.Side > 6 && wrkIn.Side < 1000;

                if ((wrkIn.CodOp == 81 || wrkIn.CodOp == 85) && wrkIn.Tool == 0 && wrkIn.ToolFi > 0.0)
                    if (
                        (matchingRun == RUN_NORMAL && wrkIn.Side >= 1 && wrkIn.Side <= 6)
                        || (matchingRun == RUN_PIECE_FACE && isPieceFace) 
                        || (matchingRun == RUN_SIMIL_FACE && isSimilFaceValid) 
                    )
                    {
                        _numMatchToOpti++;

                        Int32 side = isPieceFace ? wrkIn.Side - 1000 : wrkIn.Side;

                        if (isSimilFaceValid) // faccia simile deve essere solo opposta
                        {
                            // The face code selects an entry of the compiler's side table;
                            // VerifyParallelSide may change wrkIn, and its resulting Side becomes
                            // the face.
                            sideInfo = (RecMxDefSide)_optimize._compiler.sideInfoList[wrkIn.Side];
                            Drilling.VerifyParallelSide(ref wrkIn, ref wkOut, ref sideInfo);
                            side = wrkIn.Side;
                        }

                        // faccia specchio si calcola avendo come partenza le lav. nat. x,y
                        if (side == 4 && _pgmInfo.compileMode == AreaMode.Area_Mirror)
                        {
                            side = 6;
                        }
                        else if (side == 6 && _pgmInfo.compileMode == AreaMode.Area_Mirror)
                        {
                            side = 4;
                        }
                        if (side == 3 && _pgmInfo.mirrorY)
                        {
                            side = 5;
                        }
                        else if (side == 5 && _pgmInfo.mirrorY)
                        {
                            side = 3;
                        }

                        WorkInfo wrkLav = new WorkInfo();
                        wrkLav.IdMxPezzoIn = rowIn;
                        wrkLav.Type = wrkIn.ToolType;
                        wrkLav.Diameter = wrkIn.ToolFi;
                        // per foratura orizzontale coordinata x in mxPezzoIn misura quota in quinta all'utensile 
                        // se faccia specchio si aggiusta qx
                        wrkLav.Qx = wrkIn.QuotaX;
                        // Mirror mode measures X from the other end on faces 1, 3 and 5, e.g. L
                        // 1000 and QuotaX 200 give Qx 800. mirrorY does the same with H for Qy on
                        // face 1 and for Qx on faces 4 and 6.
                        if ((side == 1 || side == 3 || side == 5) && _pgmInfo.compileMode == AreaMode.Area_Mirror)
                            wrkLav.Qx = _pgmInfo.L - wrkIn.QuotaX;
                        wrkLav.Qy = wrkIn.QuotaY;
                        if (side == 1 && _pgmInfo.mirrorY)
                            wrkLav.Qy = _pgmInfo.H - wrkIn.QuotaY;
                        // per foratura orizzontale coordinata x in mxPezzoIn misura quota in quinta all'utensile 
                        // se faccia specchio si aggiusta qy
                        if (side == 4 || side == 6 )
                            if (_pgmInfo.mirrorY)
                                wrkLav.Qx = _pgmInfo.H - wrkIn.QuotaX;
                        wrkLav.Qz = wrkIn.QuotaZ;
                        wrkLav.QRe = wrkIn.QRe;
                        wrkLav.QRu = wrkIn.QRu;
                        wrkLav.VLav = wrkIn.VRe;
                        // Input groups are 1-based; a 0 in the row becomes -1, which the matchers
                        // accept on either head pair.
                        wrkLav.Group = (Int16)(wrkIn.Group - 1);    // in fase di compilazione1.2, 2
                        wrkLav.Step = wrkIn.CodOp == 81 ? 0.0 : wrkIn.Gen2;
                        wrkLav.Origin = (Int16)wrkIn.FieldO;
                        wrkLav.Matched = false;

                        // Face numbers 1–6 map to list indices 0–5.
                        _mxOptiLav[side - 1].Add(wrkLav);
                    }

				rowIn++;

			}
			
		}

        #endregion

        #region ArrangeMxOptiLavXincYinc

        /// <summary>
        /// Puts the lowest-X work first. ToolMatch always matches the head of each list, and
        /// FindOtherMatchOnSameHead scans forward from it assuming ascending Qx.
        /// </summary>
        private void ArrangeMxOptiLavXincYinc()
        {
            IComparer<WorkInfo> compareWorkY = new CompareWorkY();

            for (int side = 0; side < 6; side++)
                if( _mxOptiLav[side].Count > 0 )
                    _mxOptiLav[side].Sort(compareWorkY); // ordina x in crescente y crescente
        }

        #endregion

        #region ToolMatch
		/// <summary>
		/// For each face, matches the first pending work and compresses the best result, which
		/// removes the matched works, until the face list is empty. Without the Y2 axis only head 0
		/// is tried. With it, a head pair is chosen from the work's group or the piece position,
		/// and when no pair is fixed the other pair gets one try after a failure. A work no head
		/// can take sets _errorCode and ends the method.
		/// </summary>
		private void ToolMatch()
		{
			int nMatchGroup1;
			int nMatchGroup2;
			int nMatchGroup3;
			int nMatchGroup4;

            double x0;
            double y0;
            Boolean headChosen = false, head2Only = false;
            Boolean head1ToBeMatched = false, head2ToBeMatched = false;
			
			_errorCode = 0;

			for (int side=0;side<6;side++)
			{
                while (_mxOptiLav[side].Count > 0)
                {
                    if( _Y2AxeEnabled )
                    {
                        // x0 and y0 place the first work on the piece plan: faces 3 and 5 sit at
                        // the piece end or start in X, swapped in mirror mode, and their Qx serves
                        // as Y.
                        switch (side)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 4:
                                x0 = _mxOptiLav[side][0].Qx;
                                y0 = _mxOptiLav[side][0].Qy;
                                break;

                            case 3: // destra
                                x0 = _pgmInfo.compileMode == AreaMode.Area_Mirror ? 0 : _pgmInfo.L;
                                y0 = _mxOptiLav[side][0].Qx;
                                break;

                            case 5: // sinistra
                                x0 = _pgmInfo.compileMode == AreaMode.Area_Mirror ? _pgmInfo.L : 0;
                                y0 = _mxOptiLav[side][0].Qx;
                                break;
                            default:
                                x0 = y0 = 0;
                                break;
                        }

                        // A single-group machine or work group 0 forces heads 0/1, and group 1
                        // forces heads 2/3. Otherwise a piece no longer than the semifield goes to
                        // heads 0/1 or 2/3, depending on whether the X offset is inside the
                        // semifield. If none of these applies, headChosen stays false and x0
                        // against L/2 decides, with one retry on the other pair.
                        headChosen = head2Only = false;
                        head1ToBeMatched = head2ToBeMatched = false;
                        if( _tecno.NumMachineGroup == 1 || _mxOptiLav[side][0].Group == 0 )
                        {
                            headChosen = head1ToBeMatched = true;
                        }
                        else if ( _mxOptiLav[side][0].Group == 1 )
                        {
                            headChosen = head2ToBeMatched = head2Only = true;
                        }
                        else if( _pgmInfo.L <= _semifieldDimension && _offsetX <= _semifieldDimension)
                        {
                            headChosen = head1ToBeMatched = true;
                        }
                        else if( _pgmInfo.L <= _semifieldDimension && _offsetX > _semifieldDimension)
                        {
                            headChosen = head2ToBeMatched = head2Only = true;
                        }

                        // Runs at most twice: a failure on an unchosen pair flips to the other
                        // pair, and any failure after that reports the error.
                        while (true)
                        {
                            if (!head2Only && (head1ToBeMatched || x0 <= _pgmInfo.L / 2))
                            {
                                // primo primary Gruppo 1
                                if (y0 <= _pgmInfo.H / 2)
                                {
                                    nMatchGroup1 = Match(Head1, side);
                                    nMatchGroup2 = Match(Head2, side);
                                    // verifica se nello spostamento longitudinale di una lav riunibile si potevano fare di piu',
                                    // ma con l'altro spostamento non si fa nessuna lav riunibile
                                    if (nMatchGroup1 > nMatchGroup2 + 1 || nMatchGroup2 == 0)
                                        nMatchGroup1 = Match(Head1, side);
                                }
                                else
                                {
                                    // primo primary Gruppo 2
                                    nMatchGroup2 = Match(Head2, side);
                                    nMatchGroup1 = Match(Head1, side);
                                    // verifica se nello spostamento longitudinale di una lav riunibile si potevano fare di piu',
                                    // ma con l'altro spostamento non si fa nessuna lav riunibile
                                    if (nMatchGroup2 > nMatchGroup1 + 1 || nMatchGroup1 == 0)
                                        nMatchGroup2 = Match(Head2, side);
                                }
                                // Neither head took the work. With no pair fixed, control falls
                                // through to heads 2/3; otherwise the 1-based row is reported.
                                if (nMatchGroup1 + nMatchGroup2 == 0)
                                {
                                    if (!headChosen)
                                    {
                                        headChosen = true;
                                        head1ToBeMatched = false;
                                        head2ToBeMatched = true;
                                    }
                                    else
                                    {
                                        _errorCode = _mxOptiLav[side][0].IdMxPezzoIn + 1;
                                        return;
                                    }
                                }
                                else
                                {
                                    // break leaves the retry loop so the next pending work is
                                    // handled.
                                    CompressMxOpti(side);
                                    break;
                                }
                            }
                            // secondo primary Gruppo 3 o 4
                            if (head2ToBeMatched || x0 > _pgmInfo.L / 2)
                            {
                                if (y0 <= _pgmInfo.H / 2)
                                {
                                    nMatchGroup3 = Match(Head3, side);
                                    nMatchGroup4 = Match(Head4, side);
                                    // verifica se nello spostamento longitudinale di una lav riunibile si potevano fare di piu',
                                    // ma con l'altro spostamento non si fa nessuna lav riunibile
                                    if (nMatchGroup3 > nMatchGroup4 + 1 || nMatchGroup4 == 0)
                                        nMatchGroup3 = Match(Head3, side);
                                }
                                else
                                {
                                    // primo primary Gruppo 4
                                    nMatchGroup4 = Match(Head4, side);
                                    nMatchGroup3 = Match(Head3, side);
                                    // verifica se nello spostamento longitudinale di una lav riunibile si potevano fare di piu',
                                    // ma con l'altro spostamento non si fa nessuna lav riunibile
                                    if (nMatchGroup4 > nMatchGroup3 + 1 || nMatchGroup3 == 0)
                                        nMatchGroup4 = Match(Head4, side);
                                }
                                if (nMatchGroup3 + nMatchGroup4 == 0)
                                {
                                    // continue re-enters the loop with head1ToBeMatched set, so
                                    // heads 0/1 get one try.
                                    if (!headChosen)
                                    {
                                        headChosen = true;
                                        head2ToBeMatched = false;
                                        head1ToBeMatched = true;
                                        continue;
                                    }
                                    else
                                    {
                                        _errorCode = _mxOptiLav[side][0].IdMxPezzoIn + 1;
                                        return;
                                    }
                                }
                                CompressMxOpti(side);
                            }
                            break;
                        }
                    }
                    else
                    {
                        // Without Y2 only head 0 is searched; a successful match clears any limit
                        // message left by tools rejected during the search.
                        nMatchGroup1 = Match(Head1, side);
                        if (nMatchGroup1 == 0)
                        {
                            _errorCode = _mxOptiLav[side][0].IdMxPezzoIn + 1;
                            return;
                        }
                        _pgmInfo.compileError = string.Empty;
                        CompressMxOpti(side);
                    }
                }
            }
		}
        #endregion

        #region Match
        /// <summary>
        /// Tries every tool of the primary head on the first pending work; for each fit it adds
        /// works on the same head and then on the opposite head of the pair. The trial with the
        /// most works becomes _bestMatch, and ties go to the later tool. Returns the best count, or
        /// 0 if no tool can take the first work.
        /// </summary>
        private int Match( int primaryHead, int side)
		{
            double z = 0;
            double qxHead = 0;
            double qyHead = 0;
            double qxHeadLim = 0;
            double qyHeadLim = 0;

            Int32 otherSide = 0;
            // The opposite head is the other member of the pair: 0↔1 and 2↔3.
            switch (primaryHead)
            {
                case Head1:
                        otherSide = Head2;
                    break;
                case Head2:
                        otherSide = Head1;
                    break;
                case Head3:
                        otherSide = Head4;
                    break;
                case Head4:
                        otherSide = Head3;
                    break;
            }

            _bestMatch.Clear();
            _runningMatch.Clear();

            Int32 nMatchInBest = 0;
            double minDiffy = 0;
            double maxYOpp = 0;
            double minYOpp = 0;

            Int32 nTool = 0, maxMatch;
			foreach (ToolStruct toolRig in _groupSideToolInfo[primaryHead, side])
			{
                Int32 nMatchInRun = 0;
				MatchPrimaryHead( primaryHead, otherSide, side, nTool, ref nMatchInRun, ref qxHead, ref qyHead, ref z, ref qxHeadLim, ref qyHeadLim);
                if (nMatchInRun != 0)
				{
                    // Sets the Y window for the opposite head. For heads 0 and 2 it lies below the
                    // primary position: qyHead 500 with DiffW 200, HalfDiffW 100 and LimYNeg 0
                    // gives 300 to 500. Near the lower limit, qyHead 50 gives a lower bound of
                    // 50+(0−50)*2 = −50.
                    switch (primaryHead)
                    {
                        case Head1:
                        case Head3:
                            minDiffy = 0;
                            maxYOpp = qyHead;
                            if (qyHead - _groupsData[primaryHead].HalfDiffW >= _groupsData[primaryHead].LimYNeg)
                                minYOpp = qyHead - _groupsData[primaryHead].DiffW;
                            else
                                minYOpp = qyHead + (_groupsData[primaryHead].LimYNeg - qyHead) * 2;
                        break;
                        case Head2:
                        case Head4:
                            // For heads 1 and 3 the window lies above: qyHead 150 with LimYNeg 0,
                            // HalfDiffW 100, DiffW 200 and LimYPos 1000 gives 150 to 350. Below
                            // LimYNeg+HalfDiffW a minimum Y gap is required instead: qyHead 60
                            // gives minDiffy 2+40 = 42, which is also stored on the first running
                            // entry.
                            if (qyHead > _groupsData[primaryHead].LimYNeg + _groupsData[primaryHead].HalfDiffW)
                            {
                                minDiffy = 0;
                                minYOpp = qyHead;
                                if (qyHead + _groupsData[primaryHead].HalfDiffW <= _groupsData[primaryHead].LimYPos)
                                    maxYOpp = qyHead + _groupsData[primaryHead].DiffW;
                                else
                                    maxYOpp = qyHead + (_groupsData[primaryHead].LimYPos - qyHead) * 2;
                            }
                            else
                            {
                                minDiffy = 2.0 + (qyHead - (_groupsData[primaryHead].LimYNeg + _groupsData[primaryHead].HalfDiffW)) * (-1);
                                if (_runningMatch.Count > 0)
                                    _runningMatch[0].Diffy = minDiffy;
                                minYOpp = qyHead;
                                maxYOpp = qyHead + _groupsData[primaryHead].DiffW;
                            }
                        break;
                    }
                    MatchSecondaryHead(primaryHead, otherSide, side, ref nMatchInRun, ref qxHead, ref qyHead, ref z, ref maxYOpp, ref minYOpp, ref minDiffy);
					// Se il match e'migliore tiene la soluzione attuale 
					// altrimenti resetta le solr in running
					if (nMatchInRun >= nMatchInBest)
					{
						nMatchInBest = nMatchInRun;
                        _bestMatch = _runningMatch;
						_runningMatch = new List<MatchFindStruct>(80);
					}
					else if ((_matchMode == MatchMode.matchMin && nMatchInBest >= DefaultMaxMatch)
                            || ((_matchMode == MatchMode.matchMax || _matchMode == MatchMode.matchDefinedByVertical) && nMatchInBest >= _numPossibleMatch)
						)
					{
						maxMatch = nMatchInBest;
						return maxMatch;
					}
				}
				nTool++;
			}
            return nMatchInBest;
        }
        #endregion

        #region MatchPrimaryHead
        /// <summary>
        /// Starts a trial by clearing the running list and every Matched flag, then checks tool
        /// nTool against the first pending work by diameter and type. The head position must lie
        /// within the X and Y limits and above LimZNeg. A fit records row 0 and collects more works
        /// on the same head; a miss writes a limit message. qxHead, qyHead and qzHead return the
        /// head position used by the later searches.
        /// </summary>
        private void MatchPrimaryHead( int primaryHead, int oppositeHead, int side, int nTool, ref int nMatchInRun, ref double qxHead, ref double qyHead, ref double qzHead, ref double qxHeadLim, ref double qyHeadLim )
		{
            nMatchInRun = 0;
			
            _runningMatch.Clear();

			ClearMathedLines();

			if (IsEqualDiameter( _mxOptiLav[side][0].Diameter, _groupSideToolInfo[primaryHead, side][nTool].Diameter)
                && _mxOptiLav[side][0].Type == _groupSideToolInfo[primaryHead, side][nTool].Type)
			{
                ComputeHeadQuote(0, side, primaryHead, nTool, ref qxHead, ref qyHead, ref qzHead, ref qxHeadLim, ref qyHeadLim);
                if (qxHeadLim >= _groupsData[primaryHead].LimXNeg 
                    && qxHeadLim<= _groupsData[primaryHead].LimXPos
                    && qyHeadLim >= _groupsData[primaryHead].LimYNeg
                    && qyHeadLim <= _groupsData[primaryHead].LimYPos
                    && qzHead >= _groupsData[primaryHead].LimZNeg
                    )
                {
                    nMatchInRun++;
					_mxOptiLav[side][0].Matched = true;
					MatchFindStruct mls = new MatchFindStruct();
					mls.side = side; 
					mls.RowMxOpti = 0;
					mls.nTool = nTool;
                    mls.Group = primaryHead;
					_runningMatch.Add(mls);

					FindOtherMatchOnSameHead(primaryHead, oppositeHead, side, nTool, qxHead, qyHead, qzHead, _mxOptiLav[side][0], ref nMatchInRun);
				}
                else
                {
                    CompileExtraLimitError(primaryHead, qxHeadLim, qyHeadLim, qzHead);
                }
			}
        }
        #endregion

        #region CompileExtraLimitError
        /// <summary>
        /// Reports only the first limit exceeded, checked in the order X min, X max, Y min, Y max,
        /// Z min, and appends the limit and the requested value to the language message.
        /// </summary>
        private void CompileExtraLimitError(int primaryHead, double qxHeadLim, double qyHeadLim, double qzHead)
        {
            if (qxHeadLim < _groupsData[primaryHead].LimXNeg)
                _pgmInfo.compileError = _lang.GetMessage(100) + "(Lim Min X=" + _groupsData[primaryHead].LimXNeg + ", QRic X=" + qxHeadLim + ")";
            else if (qxHeadLim > _groupsData[primaryHead].LimXPos)
                _pgmInfo.compileError = _lang.GetMessage(100) + "(Lim Max X=" + _groupsData[primaryHead].LimXPos + ", QRic X=" + qxHeadLim + ")";
            else if (qyHeadLim < _groupsData[primaryHead].LimYNeg)
                _pgmInfo.compileError = _lang.GetMessage(101) + "(Lim Min Y=" + _groupsData[primaryHead].LimYNeg + ", QRic Y=" + qyHeadLim + ")";
            else if (qyHeadLim > _groupsData[primaryHead].LimYPos)
                _pgmInfo.compileError = _lang.GetMessage(101) + "(Lim Max Y=" + _groupsData[primaryHead].LimYPos + ", QRic Y=" + qyHeadLim + ")";
            else if( qzHead < _groupsData[primaryHead].LimZNeg)
                _pgmInfo.compileError = _lang.GetMessage(102) + "(Lim Min Z=" + _groupsData[primaryHead].LimZNeg + ", QRic Z=" + qzHead + ")";
        }
        #endregion

        #region MatchSecondaryHead
        /// <summary>
        /// Looks for one placement of the opposite head that works together with the primary one.
        /// Tools are tried from last to first, and for each tool the pending works in list order.
        /// The first qualifying work is recorded, further works on the opposite head are added,
        /// Diffy on the first entry becomes the actual gap, and the method returns.
        /// </summary>
        private void MatchSecondaryHead( int primaryHead, int oppositeHead, int side, ref int nMatchInRun, ref double qxHeadPrimary, ref double qyHeadPrimary, 
                                         ref double qzHeadPrimary, ref double qyLimPosOppositeHead, ref double qyLimNegOppositeHead, ref double diffy)
		{
            int rowLav;

            double qxHeadOpp = 0;
            double qyHeadOpp = 0;
            double qzHeadOpp = 0;

            double qyHeadLimOpp = 0;
            double qxHeadLimOpp = 0;

			for (int nToolOpp=_groupSideToolInfo[oppositeHead, side].Count-1;nToolOpp>=0;nToolOpp--)
			{
				rowLav = 0;
                foreach ( WorkInfo wrkLav in _mxOptiLav[side] )
				{
					if (!wrkLav.Matched &&
                        (wrkLav.Group == -1 || wrkLav.Group == primaryHead / 2) &&
                        wrkLav.Origin == _mxOptiLav[side][0].Origin &&
						IsEqualDiameter(wrkLav.Diameter, _groupSideToolInfo[oppositeHead, side][nToolOpp].Diameter) &&
						wrkLav.Type == _groupSideToolInfo[oppositeHead, side][nToolOpp].Type )
					{
                        ComputeHeadQuote(rowLav, side, oppositeHead, nToolOpp, ref qxHeadOpp, ref qyHeadOpp, ref qzHeadOpp, ref qxHeadLimOpp, ref qyHeadLimOpp);
						// The placement must give the same X and Z within 0.25, a limit Y inside
						// the window, Z above the limit, and a Y gap from the primary head of at
						// least diffy.
						if (IsEqualQuote(qxHeadOpp, qxHeadPrimary) &&
							IsEqualQuote(qzHeadOpp, qzHeadPrimary) &&
                            qyHeadLimOpp <= qyLimPosOppositeHead
                            && qyHeadLimOpp >= qyLimNegOppositeHead
                            && qzHeadOpp >= _groupsData[oppositeHead].LimZNeg
                            && qyHeadOpp - qyHeadPrimary >= diffy
                            )
						{
							nMatchInRun = nMatchInRun + 1;
							wrkLav.Matched = true;
							MatchFindStruct mls = new MatchFindStruct();
							mls.side = side; 
							mls.RowMxOpti = rowLav;
							mls.nTool = nToolOpp;
                            mls.Group = oppositeHead;
							_runningMatch.Add( mls );
							FindOtherMatchOnSameHead(oppositeHead, primaryHead, side, nToolOpp, qxHeadOpp, qyHeadOpp, qzHeadOpp, 
                                wrkLav, ref nMatchInRun );
							_runningMatch[0].Diffy = qyHeadOpp - qyHeadPrimary;
							return;
						}
					}
					rowLav++;
				}
			}
		}
        #endregion

        #region FindOtherMatchOnSameHead
        /// <summary>
        /// Adds works that other tools of the same head can drill in the reference tool's
        /// placement. Candidates are rows 1..numWork that lie within _headHeight of the first work
        /// in the other plan direction. Each must be unmatched and in the pair's group, match
        /// diameter and type, land on the reference head X, Y and Z within 0.25, and share QRe,
        /// QRu, feed, step and origin with wkRif.
        /// </summary>
        private void FindOtherMatchOnSameHead(int primaryHead, int oppositeHead, int side, int nToolRif, double qxHead, double qyHead, double qzHead,
                                                    WorkInfo wkRif, ref int nMatchInRun)
		{
            double primaryDistance;
            int n;
            int numWork;

            // Finds the last row whose Qx is within _headLength of the first work. E.g. Qx 0, 10,
            // 50, 200 with _headLength 64 breaks at index 3, so numWork becomes 2. Faces 3 and 5
            // never break, so numWork ends at the last index.
            for (numWork = 1; numWork < _mxOptiLav[side].Count; numWork++)
            {
                if (((side == 0) || (side == 1) || (side == 2) || (side == 4)) && 
                    Math.Abs( _mxOptiLav[side][numWork].Qx - _mxOptiLav[side][0].Qx ) > _headLength )
                    break;
            }
            numWork--;
            // Faces 3 and 5 keep the plan Y in Qx, the other faces in Qy.
            if (side == 3 || side == 5 )
                primaryDistance = _mxOptiLav[side][0].Qx;
            else
                primaryDistance = _mxOptiLav[side][0].Qy;

            Double q, qx = 0, qy = 0, qz = 0;
            int nTool = 0;
            foreach (ToolStruct toolRif in _groupSideToolInfo[primaryHead, side] )
            {
                // The reference tool is skipped by tool number; nTool still advances so it stays
                // the list index stored in the match.
                if (toolRif.NumTool == _groupSideToolInfo[primaryHead, side][nToolRif].NumTool)
                {
                    nTool++;
                    continue;
                }

                for (n = 1; n <= numWork; n++)
                {
                    if (side == 3 || side == 5 )
                        q = _mxOptiLav[side][n].Qx;
                    else
                        q = _mxOptiLav[side][n].Qy;

                    if ((Math.Abs(q - primaryDistance) <= _headHeight) && !_mxOptiLav[side][n].Matched &&
                        (_mxOptiLav[side][n].Group == -1 || _mxOptiLav[side][n].Group == primaryHead / 2) &&
						IsEqualDiameter(_mxOptiLav[side][n].Diameter, toolRif.Diameter) &&
						_mxOptiLav[side][n].Type == toolRif.Type )
					{
						// X is checked before Y and Z, so tools that are off in X skip the second
						// computation.
						this.ComputeHeadQuotaX(side, _mxOptiLav[side][n], toolRif, ref qx);
							
						if( IsEqualQuote(qxHead, qx) ) 
						{
							this.ComputeHeadQuoteYZ(side, _mxOptiLav[side][n], toolRif, ref qy, ref qz);
                            if ( IsEqualQuote(qyHead, qy) && IsEqualQuote(qzHead, qz) && IsSameMatchingParams( _mxOptiLav[side][n], wkRif ) )
							{
								nMatchInRun = nMatchInRun + 1;	// uno per lav. corrente
								_mxOptiLav[side][n].Matched = true;
								MatchFindStruct mls = new MatchFindStruct();
								mls.side = side; 
								mls.RowMxOpti = n;
								mls.nTool = nTool;
                                mls.Group = primaryHead;
								_runningMatch.Add( mls );
							}
						}
					}
				}

                nTool++;
            }
		}
        #endregion

        #region ComputeHeadQuote
        /// <summary>
        /// Computes where the head must be for tool nTool to work row rowOptiLav, plus the position
        /// checked against the axis limits. On the top and bottom faces the two are the same; on
        /// side faces the limit position uses the default air clearance in place of the depth Qz.
        /// E.g. face 4 with H 600, Qz −20, CorrY 10 and length 50 gives qyHead 640, and
        /// DefaultAirLateral 5 gives qyHeadLim 665.
        /// </summary>
        private void ComputeHeadQuote( int rowOptiLav, int side, int head, int nTool, 
                            ref double qxHead, ref double qyHead, ref double qzHead,
                            ref double qxHeadLim, ref double qyHeadLim)
		{
            switch (side)
            {
				case 0:	// faccia superiore
				case 1:	// faccia inferiore
                    qxHead = qxHeadLim = _mxOptiLav[side][rowOptiLav].Qx + _groupSideToolInfo[head, side][nTool].CorrX;
                    qyHead = qyHeadLim = _mxOptiLav[side][rowOptiLav].Qy + _groupSideToolInfo[head, side][nTool].CorrY;
                    // Faces 0 and 1 share this formula, which uses the piece thickness S.
                    qzHead = _pgmInfo.S + _mxOptiLav[side][rowOptiLav].Qz + _groupSideToolInfo[head, side][nTool].CorrZ + _groupSideToolInfo[head, side][nTool].length;
                    break;

				case 2:	// faccia lato lontano
                    qxHead = qxHeadLim = _mxOptiLav[side][rowOptiLav].Qx + _groupSideToolInfo[head, side][nTool].CorrX;
                    qyHead = -_mxOptiLav[side][rowOptiLav].Qz + _groupSideToolInfo[head, side][nTool].CorrY - _groupSideToolInfo[head, side][nTool].length;
                    qyHeadLim = -_DefaultAirLateral + _groupSideToolInfo[head, side][nTool].CorrY - _groupSideToolInfo[head, side][nTool].length;
                    qzHead = _mxOptiLav[side][rowOptiLav].Qy + _groupSideToolInfo[head, side][nTool].CorrZ;
                    break;

                case 3: // faccia destra
                    qxHead = _pgmInfo.L + _mxOptiLav[side][rowOptiLav].Qz + _groupSideToolInfo[head, side][nTool].CorrX + _groupSideToolInfo[head, side][nTool].length;
                    qxHeadLim = _pgmInfo.L + _DefaultAirHorizzontal + _groupSideToolInfo[head, side][nTool].CorrX + _groupSideToolInfo[head, side][nTool].length;
                    qyHead = qyHeadLim = _mxOptiLav[side][rowOptiLav].Qx + _groupSideToolInfo[head, side][nTool].CorrY;
                    qzHead = _mxOptiLav[side][rowOptiLav].Qy + _groupSideToolInfo[head, side][nTool].CorrZ;
                    break;

                case 4: // faccia retro
                    qxHead = qxHeadLim = _mxOptiLav[side][rowOptiLav].Qx + _groupSideToolInfo[head, side][nTool].CorrX;
                    qyHead = _pgmInfo.H + _mxOptiLav[side][rowOptiLav].Qz + _groupSideToolInfo[head, side][nTool].CorrY + _groupSideToolInfo[head, side][nTool].length;
                    qyHeadLim = _pgmInfo.H + _DefaultAirLateral + _groupSideToolInfo[head, side][nTool].CorrY + _groupSideToolInfo[head, side][nTool].length;
                    qzHead = _mxOptiLav[side][rowOptiLav].Qy + _groupSideToolInfo[head, side][nTool].CorrZ;
                    break;

                case 5: // faccia sinistra
                    qxHead = -_mxOptiLav[side][rowOptiLav].Qz + _groupSideToolInfo[head, side][nTool].CorrX - _groupSideToolInfo[head, side][nTool].length;
                    qxHeadLim = -_DefaultAirHorizzontal + _groupSideToolInfo[head, side][nTool].CorrX - _groupSideToolInfo[head, side][nTool].length;
                    qyHead = qyHeadLim = _mxOptiLav[side][rowOptiLav].Qx + _groupSideToolInfo[head, side][nTool].CorrY;
                    qzHead = _mxOptiLav[side][rowOptiLav].Qy + _groupSideToolInfo[head, side][nTool].CorrZ;
                    break;
            }
		}
        #endregion

        #region ComputeHeadQuotaX
        /// <summary>
        /// Must give the same X as ComputeHeadQuote for the same face, since
        /// FindOtherMatchOnSameHead compares its result with a ComputeHeadQuote value. Other side
        /// values leave qx unchanged.
        /// </summary>
        private void ComputeHeadQuotaX( int side, WorkInfo wk, ToolStruct tool, ref double qx)
        {
            switch (side)
            {
                case 0: // faccia superiore
                case 1: // faccia inferiore
				case 2: // faccia lato lontano
				case 4: // faccia retro
                    qx = wk.Qx + tool.CorrX;
                    break;

                case 3: // faccia destra
                    qx = _pgmInfo.L + wk.Qz + tool.CorrX + tool.length;
                    break;

                case 5: // faccia sinistra
                    qx = -wk.Qz + tool.CorrX - tool.length;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ComputeHeadQuoteYZ
        /// <summary>
        /// Y and Z counterpart of ComputeHeadQuote, without the limit positions; the formulas must
        /// stay in step with it.
        /// </summary>
        private void ComputeHeadQuoteYZ(int side, WorkInfo wk, ToolStruct tool, ref double qy, ref double qz)
        {
            switch (side) 
            {
                case 0: // faccia superiore
                case 1: // faccia inferiore
                    qy = wk.Qy + tool.CorrY;
                    qz = _pgmInfo.S + wk.Qz + tool.CorrZ + tool.length;
                    break;

                case 2: // faccia lato lontano
                    qy = -wk.Qz + tool.CorrY - tool.length;
                    qz = wk.Qy + tool.CorrZ;
                    break;

                case 3: // faccia destra
                    qy = wk.Qx + tool.CorrY;
                    qz = wk.Qy + tool.CorrZ;
                    break;

                case 4: // faccia retro
                    qy = _pgmInfo.H + wk.Qz + tool.CorrY + tool.length;
                    qz = wk.Qy + tool.CorrZ;
                    break;

                case 5: // faccia sinistra
                    qy = wk.Qx + tool.CorrY;
                    qz = wk.Qy + tool.CorrZ;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region CompressMxOpti
        /// <summary>
        /// Writes _bestMatch back into _mxPezzoIn and drops its works from the face list. The first
        /// work of each head pair becomes the carrier row, with its group and first tool set, and
        /// later works of that pair are marked CodOp 9999 for CompressMxPezzoIn. Every matched tool
        /// sets its bit in the carrier's Tool2–Tool6 masks. _bestMatch must hold at least one
        /// entry.
        /// </summary>
        private void CompressMxOpti( int side )
		{
            Boolean yDiffToBeSet = false;
            Double minDiffy = _bestMatch[0].Diffy;
			Int32 nCompress1 = -1;
			Int32 nCompress2 = -1;
            int nToolInserted;
            int rowIn;
			
			foreach (MatchFindStruct mx in _bestMatch)
			{
				nToolInserted = _groupSideToolInfo[mx.Group, side][mx.nTool].NumTool;
				if (mx.Group == Head1 || mx.Group == Head2)
				{
                    rowIn = _mxOptiLav[side][mx.RowMxOpti].IdMxPezzoIn;
					if (nCompress1 == -1)
					{
                        nCompress1 = rowIn;
						_mxPezzoIn[nCompress1].Group = 1;
						// Tool numbers are offset by 80 per head: Head2 tool 5 gives 1*160/2+5 =
						// 85, and Head1 tool 5 gives 5.
						_mxPezzoIn[nCompress1].Tool = mx.Group * 160 / 2 + nToolInserted;
					}
					else
					{
                        _mxPezzoIn[rowIn].CodOp = 9999;
					}
					SetToolMaskHead( mx.Group, ref _mxPezzoIn[nCompress1].Tool2, ref _mxPezzoIn[nCompress1].Tool3, ref _mxPezzoIn[nCompress1].Tool4,
									ref _mxPezzoIn[nCompress1].Tool5, ref _mxPezzoIn[nCompress1].Tool6, nToolInserted );
                    // With Y2, the first processed entry gets Gen2 set to the gap and its
                    // coordinate moved to the middle. Diffy 42 gives Gen2 42 and QuotaY +21 on
                    // sides 1 and 2, or QuotaX +21 on sides 4 and 6.
                    if (!yDiffToBeSet && _Y2AxeEnabled)
                    {
                        _mxPezzoIn[nCompress1].Gen2 = (Single)minDiffy;
                        if (_mxPezzoIn[nCompress1].Side == 1 || _mxPezzoIn[nCompress1].Side == 2)
                            _mxPezzoIn[nCompress1].QuotaY += minDiffy / 2;
                        else if (_mxPezzoIn[nCompress1].Side == 4 || _mxPezzoIn[nCompress1].Side == 6)
                            _mxPezzoIn[nCompress1].QuotaX += minDiffy / 2;
                        yDiffToBeSet = true;
                    }
				}
				else 
				{
                    rowIn = _mxOptiLav[side][mx.RowMxOpti].IdMxPezzoIn;
					if (nCompress2 == -1)
					{
                        nCompress2 = rowIn;
						_mxPezzoIn[nCompress2].Group = 2;
						_mxPezzoIn[nCompress2].Tool = (mx.Group-2) * 160 / 2 + nToolInserted;
					}
					else
					{
                        _mxPezzoIn[rowIn].CodOp = 9999;
					}
					SetToolMaskHead( mx.Group, ref _mxPezzoIn[nCompress2].Tool2, ref _mxPezzoIn[nCompress2].Tool3, ref _mxPezzoIn[nCompress2].Tool4,
									ref _mxPezzoIn[nCompress2].Tool5, ref _mxPezzoIn[nCompress2].Tool6, nToolInserted );
					if (!yDiffToBeSet && _Y2AxeEnabled )
					{
						_mxPezzoIn[nCompress2].Gen2 = (Single)minDiffy;
						if (_mxPezzoIn[nCompress2].Side == 1 || _mxPezzoIn[nCompress2].Side == 2)
							_mxPezzoIn[nCompress2].QuotaY += minDiffy/2;
                        else if (_mxPezzoIn[nCompress2].Side == 4 || _mxPezzoIn[nCompress2].Side == 6)
							_mxPezzoIn[nCompress2].QuotaX += minDiffy/2;
						yDiffToBeSet = true;
					}
				}
                // after compression, set matching data negative
                _mxOptiLav[side][mx.RowMxOpti].IdMxPezzoIn = -1;
			}


			Int32 max = _mxOptiLav[side].Count;
			// Removing from the end keeps the indices of the entries not yet visited valid.
			for( int i=max-1; i>=0; i-- )
			{
                // after compression, remove all compressed record
                if (_mxOptiLav[side][i].IdMxPezzoIn == -1)
                    _mxOptiLav[side].RemoveAt(i);
			}
        }
        #endregion

        #region SetToolMaskHead
        /// <summary>
        /// Sets the bit for tool numTool in one of five 32-bit masks. Heads 0 and 2 fill bits in
        /// order from tool2 upward: tool 40 sets bit 7 of tool3, and tool 70 sets bit 5 of tool4.
        /// Heads 1 and 3 start at bit 16 of tool4: tool 5 sets bit 20 of tool4, tool 20 bit 3 of
        /// tool5, and tool 50 bit 1 of tool6. With tool numbers up to 80, the two heads share tool4
        /// in bits 0–15 and 16–31 without overlap.
        /// </summary>
        private void SetToolMaskHead(int head, ref int tool2, ref int tool3, ref int tool4, ref int tool5, ref int tool6, int numTool)
		{
			if( head == Head1 || head == Head3)
			{
				if( numTool >= 1 && numTool <= 32 )
					tool2 = BitUtils.SetBitInt32(tool2, numTool - 1);
				else if( numTool > 32 && numTool <= 64 )
					tool3 = BitUtils.SetBitInt32(tool3, numTool - 33);
				else if( numTool > 64 && numTool <= 96 )
					tool4 = BitUtils.SetBitInt32(tool4, numTool - 65);
				else if( numTool > 96 && numTool <= 128 )
					tool5 = BitUtils.SetBitInt32(tool5, numTool - 97);
				else if( numTool > 128 && numTool <= 160 )
					tool6 = BitUtils.SetBitInt32(tool6, numTool - 129);
            }
            else
			{
				if( numTool >= 1 && numTool <= 16 )
					tool4 = BitUtils.SetBitInt32(tool4, numTool - 1 + 16);
				else if( numTool > 16 && numTool <= 48 )
					tool5 = BitUtils.SetBitInt32(tool5, numTool - 33 + 16);
				else if( numTool > 48 )
					tool6 = BitUtils.SetBitInt32(tool6, numTool - 65 + 16);
            }
        }
        #endregion

        #region ClearMathedLines
        /// <summary>
        /// Resets Matched on every face, not only the face being matched, before each trial.
        /// </summary>
        private void ClearMathedLines()
		{
			for (int side=0;side<6;side++)
				foreach( WorkInfo mxo in _mxOptiLav[side])
					mxo.Matched = false;
		}
        #endregion

        #region CompressMxPezzoIn
        /// <summary>
        /// Removes the rows CompressMxOpti marked with CodOp 9999, walking backwards so removals do
        /// not shift unvisited rows. It runs after each pass so the next pass indexes the shortened
        /// list.
        /// </summary>
        private  void CompressMxPezzoIn()
		{
			int i;
            int max = _mxPezzoIn.Count - 1;
            for (i = max; i >= 0; i--)
                if (_mxPezzoIn[i].CodOp == 9999)
                    _mxPezzoIn.RemoveAt(i);
		}
        #endregion

        #region Utilita'

        private static Boolean IsEqualDiameter(double diam1, double diam2)
        {
            return Math.Abs(diam1 - diam2) < EpsilonDiameter ? true : false;
        }

        /// <summary>
        /// Position tolerance of 0.25, also used for QRe and QRu.
        /// </summary>
        private static Boolean IsEqualQuote(double q1, double q2)
        {
            return Math.Abs(q1 - q2) < 0.25 ? true : false;
        }

        private static Boolean IsEqualFeed(double f1, double f2)
        {
            return Math.Abs(f1 - f2) < 0.1 ? true : false;
        }

        private static Boolean IsEqualStep(double f1, double f2)
        {
            return Math.Abs(f1 - f2) < 0.001 ? true : false;
        }

        /// <summary>
        /// Works combine on one head only when these agree: QRe and QRu within 0.25, feed within
        /// 0.1, step within 0.001, and the same origin.
        /// </summary>
        private static Boolean IsSameMatchingParams(WorkInfo wk1, WorkInfo wk2)
        {
            return (IsEqualQuote(wk1.QRe, wk2.QRe) && IsEqualQuote(wk1.QRu, wk2.QRu) && IsEqualFeed(wk1.VLav, wk2.VLav) 
                    && IsEqualStep( wk1.Step, wk2.Step) && wk1.Origin == wk2.Origin)
                    ? true : false;
        }
        #endregion

        #endregion
    }
}
