/*
 * Turns one drilling request (RecMxPezzoIn) into a machine output record (RecMxPezzoOut), or
 * returns null with errorMessage set at the first failed check. Every method reads the static
 * Language, Technology, SideInfoList and ProgramInfo, so all four must be assigned before any
 * compile call, and they are shared by every caller. CompileDrill checks the input and then picks
 * the machine from the tool position. It remaps unsupported sides, reads per-side tool data and
 * computes the air point and the drilling segments through the helper methods. It then fills in
 * feeds and spindle speed and finally tests every resulting coordinate against the axis limits.
 * CompileDrillWithDump adds a depth check before CompileDrill and changes the operation code after
 * it.
 */
using System;
using System.Collections;
using RalneVo.PrinefenMath;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.Tecno.v2;
using MachineType = RalneVo.DBConf.v2.Machine.MachineType;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// Summary description for DRILLING.
    /// </summary>
    internal class Drilling
    {
        private const Int32 N_GIRI_FORI		= 3300;
        /// <summary>
        /// Fallback for the tool's correctorZAria when that value is within 0.001 of zero; it feeds
        /// the custom air height in ComputeAirQuote.
        /// </summary>
        private const Double DEF_INGFORORIZZ = 20;
        /// <summary>
        /// Fallback air quota used when the side-based air quota ends up below 0.1.
        /// </summary>
        private const Double DEF_QARIAFORATORI = 10;
        private const Double DEF_QAVVICRAPID = 2;

        /// <summary>
        /// Fallback feeds for penetration, work and exit, used only after both the request and the
        /// tool give values below 0.001.
        /// </summary>
        private const Single VENFORI = 0.5f;
        private const Single VLAVFORI = 1.0f;
        private const Single VUSFORI = 0.5f;

        /// <summary>
        /// State shared by all methods of the class; nothing here initialises it, so the properties
        /// below must be set first.
        /// </summary>
        private static PrinefenLanguage _lang;
        private static Technology _tecno;
        private static System.Collections.Hashtable _sideInfoList;
        private static ProgramInfo _pgmInfo;

        public static PrinefenLanguage Language
        {
            get { return _lang; }
            set { _lang = value; }
        }

        public static Technology Technology
        {
            get { return _tecno; }
            set { _tecno = value; }
        }

        public static System.Collections.Hashtable SideInfoList
        {
            get { return _sideInfoList; }
            set { _sideInfoList = value; }
        }

        public static ProgramInfo ProgramInfo
        {
            get { return _pgmInfo; }
            set { _pgmInfo = value; }
        }

        /// <summary>
        /// Fills item step by step and returns it only if every check passes; any failure sets
        /// errorMessage and returns null. It also writes defaults back into rec (Group, Machine,
        /// VRe, VRot) and, through VerifyParallelSide, may rewrite rec's side and coordinates.
        /// </summary>
        public static RecMxPezzoOut CompileDrill(RecMxPezzoIn rec, ref string errorMessage)
        {
            // Verifica valore di default per Gruppo e Macchina
            if (rec.Group == 0) rec.Group = 1;
            // Zero is treated as "use the default" by setting 1 before the range check, so an
            // unset Group or Machine passes.
            if (rec.Machine == 0) rec.Machine = 1;

            // Verifica variabili in input
            if ((rec.Machine < 1 || rec.Machine > 32) ||
                (rec.Group < 1 || rec.Group > 4) ||
                (rec.Tool < 1 || rec.Tool > 160))
            {
                // Allowed ranges are machine 1..32, group 1..4 and tool 1..160; the tool bound
                // matches the five 32-bit words filled by SetToolMask.
                errorMessage = _lang.GetMessage((int)LanguageItems.WrongData);
                return null;   //#1
            }

            // Verifica quale macchina ha la corsa di caricamento
            AxisParam ax = _tecno.axisLimits.GetToolLimitsFromPosition(rec.Tool);
            // The machine is taken from the axis limits of the tool position, not from
            // rec.Machine, which is only range checked; ax is also reused for every limit test at
            // the end.
            if (ax == null)
            {
                // Unlike the other errors this text is built here rather than fetched from the
                // language table, and it keeps its $1 and $2 placeholders.
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return null;
            }
            int macchinaCarica = ax.machineID;

            RecMxPezzoOut item = new RecMxPezzoOut();

            // Operazione di foratura
            item.CodOp = (int)(CodingECNC.CMxP_MACHINING);

            // Lato da compilare
            item.Faccia = rec.Side;

            item.Nmacch = macchinaCarica;
            item.Ngroup = rec.Group;

            item.Orig = (int)(rec.FieldO);

            item.T[0] = rec.Tool;
            item.qI = rec.QuotaX;
            item.qJ = rec.QuotaY;
            item.qK = rec.QuotaZ;
            item.M1 = (int)rec.M1;
            item.M2 = (int)rec.M2;
            item.M3 = (int)rec.M3;
            item.qA=rec.QuotaC;
            item.qB=rec.QuotaB;
            item.gDouble4 = rec.Gen2;

            // Side numbers above 6 are mapped to their similar side for all later work, and the
            // requested number is kept in Gint1.
            RecMxDefSide sideInfo = (RecMxDefSide)_sideInfoList[rec.Side];
            if (rec.Side > 6)
            {
                item.Faccia = sideInfo.NumSimilSide;
                item.Gint1 = rec.Side;
            }

            // Any face outside 1..6, and face 2, cannot be drilled directly; VerifyParallelSide
            // moves the point onto the parallel side and replaces sideInfo, or fails when no
            // parallel side is set.
            if (item.Faccia < 1 || item.Faccia > 6 || item.Faccia == 2)
            {
                if (!VerifyParallelSide(ref rec, ref item, ref sideInfo))
                {
                    errorMessage = _lang.GetMessage((int)(LanguageItems.WrongSide));
                    return null;   //#3
                }
            }

            // These locals are read after any side remapping, so later lookups use the final face.
            int side = item.Faccia;
            int tool = item.T[0];
            int macchina = item.Nmacch;
            int gruppo = item.Ngroup;

            // Ricava parametri dalla tabella correttori
            ParCorrectorStruct correttore = _tecno.tecPar.GetParCorrector(gruppo - 1);
            // Parameter tables are zero-based, so the 1-based group and loading machine are
            // reduced by one.
            ParMachineStruct parMacchina = _tecno.tecPar.GetParMachine(macchinaCarica - 1);
            ParGeneralStruct parGenerali = _tecno.tecPar.ParGeneral;

            #region Qall
            // The air quota depends on the drilling side. The top side X1 uses the vertical
            // default and raises it by however much the piece thickness S falls short of the
            // maximum air height. Example: default 10, maximum height 50, S 30 gives 10 + 20 = 30.
            // Any other side keeps 0 here and falls back to DEF_QARIAFORATORI.
            Double qAll = 0.0;
            switch (side)
            {
                case AxesType.Asse_X1:
                    qAll = parMacchina.DefaultAir.DefaultAirVer;
                    if (_pgmInfo.S < _pgmInfo.GetMaxHeightQAria(parMacchina.DefaultAir))
                        qAll += _pgmInfo.GetMaxHeightQAria(parMacchina.DefaultAir) - _pgmInfo.S;
                    break;
                case AxesType.Asse_Y1:
                case AxesType.Asse_Y2:
                    qAll = parMacchina.DefaultAir.DefaultAirLateral;
                    break;
                case AxesType.Asse_Z2:
                case AxesType.Asse_Z3:
                    qAll = parMacchina.DefaultAir.DefaultAirHor;
                    break;
            }

            // Example: a configured air quota of 0.05 becomes 10.
            if (qAll < 0.1) qAll = DEF_QARIAFORATORI;
            #endregion

            // Recupera le info dell'utensile
            Tool tecnoTool = _tecno.tecnoManager.GetTool(macchina, gruppo, tool);

            if (tecnoTool == null)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.EmptyPosErrMillDrill));
                return null;   //#5
            }

            // Only tools coded as working tools may drill; a configured position holding any other
            // type is rejected.
            if ((short)tecnoTool["codWork"].Value != (int)ToolTypes.tpWorkingTool)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.WrongData));
                return null;
            }
            Double diam, toolLength, lavUtil, xCorr, yCorr;
            Double zCorr;
            Int16 lato;

            // Picks diameter, lengths and corrections for this side and mirror mode; lato is the
            // tool's bitmask of allowed sides.
            GetInfoFromTool(tecnoTool, side, _pgmInfo.compileMode,
                out diam, out toolLength, out lavUtil, out xCorr, out yCorr, out zCorr, out lato);

            // Verifica validità del lato in rapporto al lato dell'utensile
            if (!BitUtils.IsBitSetInt32(lato, side - 1))
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.WrongSide));
                return null;   //#6
            }

            item.Diametro = diam;
            item.gDouble2 = (short)tecnoTool["codWork"].Value;
            item.gDouble3 = (short)tecnoTool["codSubWork"].Value;
            item.gDouble7 = (float)tecnoTool["waitTime"].Value;

            // The full drill length is the used length plus the tool length. It is stored before
            // the side corrections below change lunTotFora.
            Double lunTotFora = lavUtil + toolLength;
            item.gDouble5 = lunTotFora;

            #region QzRap
            // QzRap later raises the approach height in ComputeAirQuote through the ingZNeg term.
            Double QzRap = (Double)(tecnoTool["correctorZAria"].Value);
            if (Math.Abs(QzRap) < 0.001) QzRap = DEF_INGFORORIZZ;
            #endregion

            #region basi foratura

            // A requested depth deeper than the tool length is rejected, with a different message
            // for horizontal, lateral and other sides.
            if (toolLength < Math.Abs(rec.QuotaZ))
            {
                switch (side)
                {
                    case AxesType.Asse_Z2:
                    case AxesType.Asse_Z3:
                        errorMessage = _lang.GetMessage(16);
                        break;
                    case AxesType.Asse_Y1:
                    case AxesType.Asse_Y2:
                        errorMessage = _lang.GetMessage(17);
                        break;
                    default:
                        errorMessage = _lang.GetMessage(20);
                        break;
                }
                return null;
            }

            #endregion

            // Imposta maschera utensile
            SetToolMask(tool, rec, item);

            // Verifica profondità massima
            if (!CheckMaxDepth(tool, correttore))
            {
                errorMessage = _lang.GetMessage(43);
                return null;
            }

            #region qOff
            // The head's zero offsets for this group are adjusted per side: Y sides shift the
            // drill length by yCorr, with the sign reversed under mirrorY. Z sides shift it by
            // xCorr times the numeric value of compileMode. X1 gets no correction, since
            // GetInfoFromTool returns zero offsets for it.
            Point3D qOff = new Point3D(parMacchina.ParHead[gruppo - 1].Offs0X,
                parMacchina.ParHead[gruppo - 1].Offs0Y, parMacchina.ParHead[gruppo - 1].Offs0Z);

            switch (side)
            {
                case AxesType.Asse_Y1:
                    lunTotFora -= (_pgmInfo.mirrorY ? -yCorr : yCorr);
                    qOff.X += xCorr;
                    qOff.Z += zCorr;
                    break;
                case AxesType.Asse_Z2:
                    lunTotFora += (Int32)_pgmInfo.compileMode * xCorr;
                    qOff.Y = qOff.Y + yCorr;
                    qOff.Z = qOff.Z + zCorr;
                    break;
                case AxesType.Asse_Y2:
                    lunTotFora += (_pgmInfo.mirrorY ? -yCorr : yCorr);
                    qOff.X += xCorr;
                    qOff.Z += zCorr;
                    break;
                case AxesType.Asse_Z3:
                    lunTotFora -= (Int32)_pgmInfo.compileMode * xCorr;
                    qOff.Y = qOff.Y + yCorr;
                    qOff.Z = qOff.Z + zCorr;
                    break;
            }

            #endregion

            #region qBase
            Point3D qBase = new Point3D();
            Double qarw;

            // Verifica che il punto di test sul mandrino non vada out of corsa
            if (Optimize.IsMTMachine() && Optimize.customerID == CustomerType.Bratelix)
            {
                Double MinMand = -_pgmInfo.pgmOffsetTotal.Z;
                Point3D pTest;
                ComputeMaxDepth(sideInfo, side, new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ), out pTest);

                if (side > 2) pTest.Z -= diam / 2;

                if (MinMand > pTest.Z)
                {
                    errorMessage = _lang.GetMessage((Int32)LanguageItems.DeepMinMand);
                    return null;
                }
            }

            // qBase is the absolute air point along the drilling direction, and qarw is the safe
            // approach height used for gDouble1.
            ComputeAirQuote(sideInfo, new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ),
                side, lunTotFora, qAll, QzRap, _pgmInfo.GetMaxHeightQAria(parMacchina.DefaultAir), out qBase, out qarw);

            #endregion

            #region Calcola punto arrivo foratura

            // The end point adds the base point, this tool's corrector, the total program offset
            // and the head offset; gDouble1 applies the same Z terms to the approach height.
            item.qX = qBase.X + correttore.GetCorrector(tool - 1).CorrX + _pgmInfo.pgmOffsetTotal.X + qOff.X;
            item.qY = qBase.Y + correttore.GetCorrector(tool - 1).CorrY + _pgmInfo.pgmOffsetTotal.Y + qOff.Y;
            item.qZ = qBase.Z + correttore.GetCorrector(tool - 1).CorrZ + _pgmInfo.pgmOffsetTotal.Z + qOff.Z;
            item.gDouble1 = qarw + correttore.GetCorrector(tool - 1).CorrZ + _pgmInfo.pgmOffsetTotal.Z + qOff.Z;

            #endregion

            // Compila quote azzeramento Q1, Q2, ...
            if (!ComputeDecelerationQuote(rec, item, qAll, lavUtil, ref errorMessage))
            {
                return null;   //#7
            }

            #region velocita avanzamento e rotazione per la foratura

            // Work feed fallback chain: the request value, then the tool default, then VLAVFORI.
            if (rec.VRe < 0.001)
            {
                rec.VRe = (float)tecnoTool["defaultWorkFeed"].Value;
            }

            if (rec.VRe < 0.001)
            {
                rec.VRe = VLAVFORI;
            }

            item.vLav = rec.VRe;

            // Penetration feed is the tool value if set, otherwise a percentage of the work feed;
            // for example work feed 2.0 at PercRallIn 50 gives 1.0.
            if ((float)tecnoTool["defaultPenetrationFeed"].Value < 0.001)
            {
                item.vRe = item.vLav * parMacchina.Speed.PercRallIn / 100f;
            }
            else
            {
                item.vRe = (float)tecnoTool["defaultPenetrationFeed"].Value;
            }

            if (item.vRe < 0.001)
            {
                item.vRe = VENFORI;
            }

            // Exit feed follows the same rule with PercRallOut and VUSFORI.
            if ((float)tecnoTool["defaultPenetration2Feed"].Value < 0.001)
            {
                item.vRu = item.vLav * parMacchina.Speed.PercRallOut / 100f;
            }
            else
            {
                item.vRu = (float)tecnoTool["defaultPenetration2Feed"].Value;
            }
            if (item.vRu < 0.001)
            {
                item.vRu = VUSFORI;
            }

            // A zero maximum drilling speed is rejected here; it is also the divisor for gDouble6
            // below.
            if (parMacchina.Speed.MaxRPMDrill < 0.001)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.MaxRPMEmpty));
                return null;   //#8
            }

            if (rec.VRot < 0.001) rec.VRot = (int)(tecnoTool["defaultRPM"].Value);

            // The speed must be positive, inside the tool's min/max range and not above the
            // machine's drilling maximum.
            if (rec.VRot < 0.001 ||
                rec.VRot < (int)(tecnoTool["minRPM"].Value) ||
                rec.VRot > (int)(tecnoTool["maxRPM"].Value) ||
                rec.VRot > parMacchina.Speed.MaxRPMDrill)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.RPMWrongLimits));
                return null;   //#9
            }
            item.RotMand = (Int32)rec.VRot;
            // Equals RotMand * 10 / MaxRPMDrill; for example 6000 rpm with a 12000 maximum gives
            // 6000 / 12 / 100 = 5.0.
            item.gDouble6 = item.RotMand / (parMacchina.Speed.MaxRPMDrill / 1000.0) / 100.0;

            #endregion

            // The end point is tested axis by axis, each with its own message plus the extra limit
            // text.
            if (!ax.TestLimiteX(item.qX))
            {
                errorMessage = _lang.GetMessage((100)) + ax.ExtraLimitInfo;
                return null;   //#10
            }

            if (!ax.TestLimiteY(item.qY))
            {
                errorMessage = _lang.GetMessage((101)) + ax.ExtraLimitInfo;
                return null;   //#10
            }

            if (!ax.TestLimiteZ(item.qZ, _tecno.EnableZ2))
            {
                errorMessage = _lang.GetMessage((102)) + ax.ExtraLimitInfo;
                return null;   //#10
            }

            // Records the Z value that was checked; on side X1 it is replaced below by the Z
            // reached after all segments.
            item.gDouble15 = item.qZ;

            #region controllo limiti per Z teste
            // Skipped for the duplex machine type. A non-zero drill head height is used instead of
            // the head height when this tool sits on a drill head, and it is raised to the highest
            // bushing minimum among the other drill positions.
            if (ax.machineType != MachineType.Bratelix_Duplex)
            {
                Double altTesta = parMacchina.ParHead[gruppo - 1].HeadHeight;
                if (Math.Abs(parMacchina.ParHead[gruppo - 1].DrillHeadHeight) > 0.001 && parMacchina.ParHead[gruppo - 1].PositionsDrillHead.Contains(tool))
                {
                    altTesta = parMacchina.ParHead[gruppo - 1].DrillHeadHeight;
                    CalcMinHeadDrillInRange(parMacchina, _tecno.tecPar, ref altTesta, tool);
                }

                if (!ax.TestLimitZHead(altTesta, _pgmInfo.GetMaxHeightQAriaMinHead(parMacchina.DefaultAir), item.qZ))
                {
                    errorMessage = _lang.GetMessage((103)) + ax.ExtraLimitInfo;
                    return null;   //#10
                }
            }

            // The approach height gDouble1 must also lie within the Z limits.
            if (ax.machineType != MachineType.Bratelix_Duplex && !ax.TestLimiteZ(item.gDouble1, _tecno.EnableZ2))
            {
                errorMessage = _lang.GetMessage((102)) + ax.ExtraLimitInfo;
                return null;   //#10
            }

            item.gDouble16 = item.gDouble1;

            // The start point plus all segment quotes gives the far end of the stroke, which is
            // tested on the drilling axis: Z for X1, Y for Y sides and X for Z sides.
            switch (side)
            {
                case AxesType.Asse_X1:
                    if (!ax.TestLimiteZ(item.gDouble1 + item.qRe + item.qLav + item.qRu + item.qUsp, _tecno.EnableZ2))
                    {
                        errorMessage = _lang.GetMessage((102)) + ax.ExtraLimitInfo;
                        return null;   //#10
                    }

                    if (ax.machineType != MachineType.Bratelix_Duplex)
                    {
                        double altTesta = parMacchina.ParHead[gruppo - 1].HeadHeight;
                        if (Math.Abs(parMacchina.ParHead[gruppo - 1].DrillHeadHeight) > 0.001 && parMacchina.ParHead[gruppo - 1].PositionsDrillHead.Contains(tool))
                        {
                            altTesta = parMacchina.ParHead[gruppo - 1].DrillHeadHeight;
                            CalcMinHeadDrillInRange(parMacchina, _tecno.tecPar, ref altTesta, tool);
                        }

                        if (!ax.TestLimitZHead(altTesta, _pgmInfo.GetMaxHeightQAriaMinHead(parMacchina.DefaultAir), item.gDouble1 + item.qRe + item.qLav + item.qRu + item.qUsp))
                        {
                            errorMessage = _lang.GetMessage((103)) + ax.ExtraLimitInfo;
                            return null;   //#10
                        }
                    }
                    item.gDouble15 = item.gDouble1 + item.qRe + item.qLav + item.qRu + item.qUsp;
                    break;
                case AxesType.Asse_Y1:
                case AxesType.Asse_Y2:
                    if (!ax.TestLimiteY(item.qY + item.qRe + item.qLav + item.qRu + item.qUsp))
                    {
                        errorMessage = _lang.GetMessage((101)) + ax.ExtraLimitInfo;
                        return null;   //#10
                    }
                    break;
                case AxesType.Asse_Z2:
                case AxesType.Asse_Z3:
                    if (!ax.TestLimiteX(item.qX + item.qRe + item.qLav + item.qRu + item.qUsp))
                    {
                        errorMessage = _lang.GetMessage((100)) + ax.ExtraLimitInfo;
                        return null;   //#10
                    }
                    break;
            }
            #endregion
            return item;
        }

        /// <summary>
        /// Converts the request point to absolute coordinates through the current face, then into
        /// the local frame of the parallel face. It writes the new side and coordinates into both
        /// rec and item and replaces sideInfo. It returns false, changing nothing, when the side
        /// has no parallel side (0).
        /// </summary>
        public static bool VerifyParallelSide(ref RecMxPezzoIn rec, ref RecMxPezzoOut item, ref RecMxDefSide sideInfo)
        {
            RecMxDefSide curSideInfo = (RecMxDefSide)_sideInfoList[rec.Side];
            if (curSideInfo.NumParalleSide == 0) return false;

            // Conversione coordinate in coordinate assolute
            Point3D aPoint = curSideInfo.Face.LocalPointToAbsolutePoint(new Point3D(rec.QuotaX, rec.QuotaY, rec.QuotaZ));

            // Passaggio ai dati del pannello parallelo
            sideInfo = (RecMxDefSide)_sideInfoList[sideInfo.NumParalleSide];
            aPoint = sideInfo.Face.AbsolutePointToLocalPoint(aPoint);

            // Conversione
            item.Faccia = rec.Side = curSideInfo.NumParalleSide;
            item.qI = rec.QuotaX = aPoint.X;
            item.qJ = rec.QuotaY = aPoint.Y;
            item.qK = rec.QuotaZ = aPoint.Z;

            return true;
        }

        /// <summary>
        /// Needs Gen2 &gt; 0 and a hole deeper than Gen2: with Gen2 5, QuotaZ -8 passes, but -3
        /// fails because -5 &lt;= -3.
        /// </summary>
        public static RecMxPezzoOut CompileDrillWithDump(RecMxPezzoIn rec, ref string errorMessage)
        {
            if (rec.Gen2 <= 0 || -rec.Gen2 <= rec.QuotaZ)
            {
                errorMessage = _lang.GetMessage(2);
                return null;   //#12
            }

            RecMxPezzoOut item = CompileDrill(rec, ref errorMessage);
            if (item != null)
            {
                // Operazione di foratura con scarico pezzo da alto
                item.CodOp = (int)CodingECNC.CMxP_DRILLINGDUMP;
                
                // Gen2 is also already in gDouble4 from CompileDrill; here it is kept in gDouble9
                // as well.
                item.gDouble9 = rec.Gen2;
            }

            return item;
        }

        /// <summary>
        /// Only raises minHeadHeight, never lowers it. It is set to the largest zMinBoccola among
        /// all drill-head positions whose pneumatic stroke is non-zero, skipping nExcludedTool. The
        /// counter i is the zero-based head index, used to pick the matching corrector table.
        /// </summary>
        internal static void CalcMinHeadDrillInRange(ParMachineStruct parMachine, TecParameter tecParameter, ref double minHeadHeight, int nExcludedTool)
        {
            int i = 0;

            foreach (ParHeadStruct head in parMachine.ParHead)
            {
                foreach (int pos in head.PositionsDrillHead)
                {
                    if (pos == nExcludedTool) continue;
                    CorrectorStruct corrector = tecParameter.ParCorrector[i].Corrector[pos - 1];
                    if (Math.Abs(corrector.CorsaPneumaticaBoccola) > 0.001)
                    {
                        if (corrector.zMinBoccola > minHeadHeight)
                            minHeadHeight = corrector.zMinBoccola;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// With no extra tool words in the request, one bit is set in the 32-bit word holding this
        /// tool: tool 40 sets bit 7 of T[2]. Otherwise T[1]..T[5] are copied from Tool2..Tool6 as
        /// given. A tool outside 1..160 leaves the mask unchanged.
        /// </summary>
        internal static void SetToolMask(int numTool, RecMxPezzoIn rec, RecMxPezzoOut item)
        {
            if (rec.Tool2 == 0 && rec.Tool3 == 0 && rec.Tool4 == 0 && rec.Tool5 == 0 && rec.Tool6 == 0)
            {
                if (numTool >= 1 && numTool <= 32) item.T[1] = BitUtils.SetBitInt32(0, numTool - 1);
                if (numTool > 32 && numTool <= 64) item.T[2] = BitUtils.SetBitInt32(0, numTool - 33);
                if (numTool > 64 && numTool <= 96) item.T[3] = BitUtils.SetBitInt32(0, numTool - 65);
                if (numTool > 96 && numTool <= 128) item.T[4] = BitUtils.SetBitInt32(0, numTool - 97);
                if (numTool > 128 && numTool <= 160) item.T[5] = BitUtils.SetBitInt32(0, numTool - 129);
            }
            else
            {
                item.T[1] = rec.Tool2;
                item.T[2] = rec.Tool3;
                item.T[3] = rec.Tool4;
                item.T[4] = rec.Tool5;
                item.T[5] = rec.Tool6;
            }
        }

        /// <summary>
        /// Per-side tool arrays are read at a fixed index. X1 uses index 0 and zero offsets. Y1
        /// uses 2, or 4 under mirrorY, and Y2 the reverse. Z2 uses 3 in normal mode and 5
        /// otherwise, and Z3 the reverse. Any other side leaves all outputs at zero except
        /// toolSide.
        /// </summary>
        internal static void GetInfoFromTool(
            Tool tool,
            Int32 side,
            AreaMode compileMode,
            out Double diameter,
            out Double toolLength,
            out Double toolUseLength,
            out Double offsetX,
            out Double offsetY,
            out Double offsetZ,
            out Int16 toolSide)
        {
            int posCorr;

            offsetX = 0;
            offsetY = 0;
            offsetZ = 0;
            diameter = 0;
            toolLength = 0;
            toolUseLength = 0;

            toolSide = (short)tool["codSide"].Value;

            switch (side)
            {
                case AxesType.Asse_X1:
                    diameter = ((Double[])tool["diameter"].Value)[0];
                    toolLength = ((Double[])tool["toolLength"].Value)[0];
                    toolUseLength = ((Double[])tool["toolLengthUsed"].Value)[0];
                    break;
                case AxesType.Asse_Y1:
                    posCorr = _pgmInfo.mirrorY ? 4 : 2;
                    offsetX = ((Double[])tool["correctorX"].Value)[posCorr];
                    offsetY = ((Double[])tool["correctorY"].Value)[posCorr];
                    offsetZ = ((Double[])tool["correctorZ"].Value)[posCorr];
                    diameter = ((Double[])tool["diameter"].Value)[posCorr];
                    toolLength = ((Double[])tool["toolLength"].Value)[posCorr];
                    toolUseLength = ((Double[])tool["toolLengthUsed"].Value)[posCorr];
                    break;
                case AxesType.Asse_Z2:
                    posCorr = (compileMode == AreaMode.Area_Normal ? 3 : 5);
                    offsetX = ((Double[])tool["correctorX"].Value)[posCorr];
                    offsetY = ((Double[])tool["correctorY"].Value)[posCorr];
                    offsetZ = ((Double[])tool["correctorZ"].Value)[posCorr];
                    diameter = ((Double[])tool["diameter"].Value)[posCorr];
                    toolLength = ((Double[])tool["toolLength"].Value)[posCorr];
                    toolUseLength = ((Double[])tool["toolLengthUsed"].Value)[posCorr];
                    break;
                case AxesType.Asse_Y2:
                    posCorr = (_pgmInfo.mirrorY ? 2 : 4);
                    offsetX = ((Double[])tool["correctorX"].Value)[posCorr];
                    offsetY = ((Double[])tool["correctorY"].Value)[posCorr];
                    offsetZ = ((Double[])tool["correctorZ"].Value)[posCorr];
                    diameter = ((Double[])tool["diameter"].Value)[posCorr];
                    toolLength = ((Double[])tool["toolLength"].Value)[posCorr];
                    toolUseLength = ((Double[])tool["toolLengthUsed"].Value)[posCorr];
                    break;
                case AxesType.Asse_Z3:
                    posCorr = compileMode == AreaMode.Area_Normal ? 5 : 3; ;
                    offsetX = ((Double[])tool["correctorX"].Value)[posCorr];
                    offsetY = ((Double[])tool["correctorY"].Value)[posCorr];
                    offsetZ = ((Double[])tool["correctorZ"].Value)[posCorr];
                    diameter = ((Double[])tool["diameter"].Value)[posCorr];
                    toolLength = ((Double[])tool["toolLength"].Value)[posCorr];
                    toolUseLength = ((Double[])tool["toolLengthUsed"].Value)[posCorr];
                    break;
            }
        }

        /// <summary>
        /// Clones the face frame and replaces its third row with a fixed unit drilling direction
        /// per side. In mirror mode the X column is negated, and under mirrorY the Y column. The
        /// point is lifted to airQuota + toolLength along local Z, transformed, then shifted by the
        /// side's P0 with the same mirror signs.
        /// </summary>
        internal static void ComputeAirQuote(RecMxDefSide sideInfo, Point3D applicationPoint, Int32 nSide, Double toolLength, Double airQuota, Double ingZNeg, Double maxStopHeight,
            out Point3D airPoint, out Double airCalculate)
        {
            LocalSystem ls = sideInfo.Face.MxCosDir.Clone();
            switch (nSide)
            {
                case AxesType.Asse_X1:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 1;
                    break;
                case AxesType.Asse_X2:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = -1;
                    break;
                case AxesType.Asse_Y1:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = -1;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Z2:
                    ls.MxCosDir._M[2, 0] = 1;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Y2:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 1;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Z3:
                    ls.MxCosDir._M[2, 0] = -1;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
            }

            if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
            { ls.MxCosDir._M[0, 0] *= -1; ls.MxCosDir._M[1, 0] *= -1; ls.MxCosDir._M[2, 0] *= -1; }
            if (_pgmInfo.mirrorY)
            { ls.MxCosDir._M[0, 1] *= -1; ls.MxCosDir._M[1, 1] *= -1; ls.MxCosDir._M[2, 1] *= -1; }

            Point3D temp = new Point3D(applicationPoint);
            temp.Z = airQuota + toolLength;
            airPoint = ls.LocalToAbsolute(temp);

            // Offset cliente placcaggio
            airPoint.X += sideInfo.P0.X * (Int16)_pgmInfo.compileMode;
            airPoint.Y += _pgmInfo.mirrorY ? -sideInfo.P0.Y : sideInfo.P0.Y;
            airPoint.Z += sideInfo.P0.Z;

            Double S = _pgmInfo.S;
            // Non-top sides use the maximum stop height when the piece is thinner than it.
            if (nSide != AxesType.Asse_X1 && _pgmInfo.S < maxStopHeight) S = maxStopHeight;

            // Example on X1 with air 10, length 40 and S 20: 50 * 1 + 20 = 70, and the custom
            // value 20 + 20 + 10 = 50 does not raise it. On Y sides M[2,2] is 0, so the custom
            // value usually wins.
            airCalculate = (airQuota + toolLength) * ls.MxCosDir._M[2, 2] + S;
            Double custom = ingZNeg + S + airQuota;
            if (custom > airCalculate) airCalculate = custom;
        }

        /// <summary>
        /// Uses the same per-side direction rows as ComputeAirQuote but without mirroring, and adds
        /// the face's own P0 instead of the side's P0.
        /// </summary>
        internal static void ComputeMaxDepth(RecMxDefSide sideInfo, int nSide, Point3D localPoint, out Point3D absolutePoint)
        {
            LocalSystem ls = sideInfo.Face.MxCosDir.Clone();
            switch (nSide)
            {
                case AxesType.Asse_X1:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 1;
                    break;
                case AxesType.Asse_X2:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = -1;
                    break;
                case AxesType.Asse_Y1:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = -1;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Z2:
                    ls.MxCosDir._M[2, 0] = 1;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Y2:
                    ls.MxCosDir._M[2, 0] = 0;
                    ls.MxCosDir._M[2, 1] = 1;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
                case AxesType.Asse_Z3:
                    ls.MxCosDir._M[2, 0] = -1;
                    ls.MxCosDir._M[2, 1] = 0;
                    ls.MxCosDir._M[2, 2] = 0;
                    break;
            }

            absolutePoint = ls.LocalToAbsolute(localPoint);
            absolutePoint = absolutePoint.AddPoint(sideInfo.Face.P0);
        }

        /// <summary>
        /// Rejects positive depth, Q1 or Q2. It then turns the absolute depths into consecutive
        /// segments that add up to the full stroke below the 2.0 lead-in. Example: airQuota 10,
        /// toolUL 5, QRe -3, QRu -15, QuotaZ -20 gives qUsp -8, and qRe -10, qRu -22, qLav -27
        /// before the subtractions. The result is qRe -10, qRu -12 and qLav -5, which add up to
        /// -27.
        /// </summary>
        internal static Boolean ComputeDecelerationQuote(RecMxPezzoIn rec, RecMxPezzoOut item, double airQuota, double toolUL, ref string errorMessage)
        {
            if (rec.QuotaZ > 0)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.CheckZField));
                return false;
            }
            if (rec.QRe > 0)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.CheckQ1));
                return false;
            }
            if (rec.QRu > 0)
            {
                errorMessage = _lang.GetMessage((int)(LanguageItems.CheckQ2));
                return false;
            }
            
            item.qUsp = 2.0 - airQuota;
            item.qRe = rec.QRe - 2.0 - toolUL;
            item.qRu = rec.QRu - 2.0 - toolUL;
            item.qLav = rec.QuotaZ - 2.0 - toolUL;

            item.qRe = item.qRe < item.qLav ? item.qLav : item.qRe;
            item.qRu = item.qRu < item.qLav ? item.qLav : item.qRu;
            // A zero Q2 makes the second segment run to the full depth, and a zero Q1 removes the
            // first segment.
            if (Math.Abs(rec.QRu) < 0.001) item.qRu = item.qLav;
            if (Math.Abs(rec.QRe) < 0.001) item.qRe = 0;
            item.qRu -= item.qRe;
            if (item.qRu > 0) item.qRu = 0;
            item.qLav -= item.qRu;
            item.qLav -= item.qRe;
            if (item.qLav > 0) item.qLav = 0;

            // For these side and mirror combinations all segments are negated so that they point
            // along the positive machine axis.
            if ((item.Faccia == AxesType.Asse_Y1 && !_pgmInfo.mirrorY) || (item.Faccia == AxesType.Asse_Y2 && _pgmInfo.mirrorY) ||
                (item.Faccia == AxesType.Asse_Z2 && _pgmInfo.compileMode == AreaMode.Area_Mirror) || (item.Faccia == AxesType.Asse_Z3 && _pgmInfo.compileMode == AreaMode.Area_Normal))
            { item.qUsp *= -1; item.qRe *= -1; item.qRu *= -1; item.qLav *= -1; }

            return true;
        }

        /// <summary>
        /// Returns false only when both the tool's depth limit and S are positive and the limit is
        /// smaller: limit 30 with S 40 fails.
        /// </summary>
        private static Boolean CheckMaxDepth(int nTool, ParCorrectorStruct parCorrector)
        {
            if (parCorrector.Corrector[nTool - 1].DepthLimit > 0 && _pgmInfo.S > 0 &&
                parCorrector.GetCorrector(nTool - 1).DepthLimit < _pgmInfo.S)
                return false;
            return true;
        }
    }
}
