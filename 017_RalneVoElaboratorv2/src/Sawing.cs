/*
 * Turns a straight saw cut, given as a start record and an end record, into machine output
 * records: CompileSetSaw builds the setup record (code 95), then CompileLinearSaw builds the cut
 * record (code 2450) and a reset record (code 251). The static Language, Technology, SideInfoList
 * and ProgramInfo properties must be set first. CompileSetSaw must run before CompileLinearSaw for
 * the same cut, because the latter reads the static state it leaves behind: the setup record, the
 * shortened points, the normal/mirror flags, the axis limits, the aggregate and the cached sines
 * and cosines. The head is placed by one of three routines, chosen by the tool's rotation flags
 * and the side. Failures return null, with the reason in errorMessage.
 */
namespace RalneVo.Elaborator.v2 {
    using System;
    using System.Collections;
    using RalneVo.Share.v2;
    using RalneVo.Tecno.v2;
    using RalneVo.DBConf.v2;
    using RalneVo.CncBoardNet.v2;
    using RalneVo.PrinefenMath;
    using RalneVo.ElabSpline.v2;
    using RalneVo.WorkBed.v2;
    using RalneVo.ClassLibraries;
    using RalneVo.ElabProfiles.v2;
    using RalneVo.FictitiousFields.v2;
    using RalneVo.Elaborator.v2;
    /// <summary>
    /// Every piece of per-cut state is static, so the CompileSetSaw and CompileLinearSaw calls for
    /// one cut must not be interleaved with the calls for another cut.
    /// </summary>
    internal class Sawing {
        /// <summary>
        /// Context shared by every compile method. The methods dereference these fields without
        /// null checks, so the property setters below must run before CompileSetSaw.
        /// </summary>
        private static PrinefenLanguage _lang=null;
        private static Technology _tecno=null;
        private static Hashtable _sideInfoList=null;
        private static ProgramInfo _pgmInfo=null;
        public static PrinefenLanguage Language {
            set {
                _lang = value;
            }
            get {
                return (_lang);
            }
        }
        public static Technology Technology {
            set {
                _tecno = value;
            }
            get {
                return (_tecno);
            }
        }
        /// <summary>
        /// Keyed by side number. CompileSetSaw casts each lookup to RecMxDefSide, so every side
        /// used by a record needs an entry of that type.
        /// </summary>
        public static Hashtable SideInfoList {
            set {
                _sideInfoList = value;
            }
            get {
                return (_sideInfoList);
            }
        }
        public static ProgramInfo ProgramInfo {
            set {
                _pgmInfo = value;
            }
            get {
                return (_pgmInfo);
            }
        }
        /// <summary>
        /// Fallback blade clearance, used when the machine's DefaultAirBlade is below 0.001.
        /// CompileRotantSawInFace2 also adds it as a fixed extra margin to qRu.
        /// </summary>
        private const double DEF_QARIALAME = 10;
        /// <summary>
        /// Last-resort penetration feed, used when neither rec.VRe nor the tool's
        /// defaultPenetrationFeed reaches 0.001.
        /// </summary>
        private const float VENLAME = (float)0.5;
        /// <summary>
        /// Last-resort cut feed in CompileLinearSaw, used when the record feed, the tool's
        /// defaultWorkFeed and the machine's VelInterpBlade are all at or below 0.001.
        /// </summary>
        private const float VLAVLAME= (float)1.0;
        /// <summary>
        /// Margin subtracted from limY2pos when CompileSetSaw computes the Y2 shift.
        /// </summary>
        private const double DistanceFromY2Limit = 1;
        /// <summary>
        /// Setup record from the latest CompileSetSaw. CompileLinearSaw and CompileResetSaw copy
        /// fields from it, and InvertQXProgrammed, InvertQYProgrammed and the second-pass branch
        /// overwrite some of its fields.
        /// </summary>
        static private RecMxPezzoOut _itemSetup = null;
        static private RecMxDefSide _setupSide = null;
        static private Aggregat _aggregat = null;
        /// <summary>
        /// Written by the positioning routines and read by CompileLinearSaw. _modeNormal makes the
        /// cut run from the end point back to the start. _modeMirror selects the Y inversion, and
        /// sometimes the X inversion, in mirror compile mode. CompileSetSaw clears both flags
        /// before positioning.
        /// </summary>
        static private bool _modeNormal = false;
        static private bool _modeMirror = false;
        /// <summary>
        /// True for a two-step cut whose first depth is zero, so only the deeper pass cuts.
        /// CompileLinearSaw then recomputes the setup's qRe and qLav.
        /// </summary>
        static private bool _onlySecondPass = false;
        /// <summary>
        /// Clearance for the current cut, taken from the tool's AriaTool, the machine's
        /// DefaultAirBlade or DEF_QARIALAME, in that order of preference.
        /// </summary>
        static private double _usedAirQuota= 0;
        /// <summary>
        /// Derived from rec.CRF: 0 when CRF is 0, +1 when CRF is 1, and -1 for any other nonzero
        /// value. The positioning routines multiply the tool radius term by it.
        /// </summary>
        static private int _correction = 0;
        /// <summary>
        /// Start and end of the cut in piece coordinates, after the half-chord shortening and any
        /// Y2 shift. The positioning routines and CompileLinearSaw read them.
        /// </summary>
        static private double _qxStart = 0;
        static private double _qyStart = 0;
        static private double _qxEnd = 0;
        static private double _qyEnd = 0;
        /// <summary>
        /// Sines and cosines of item.qB and item.qA from the last positioning routine, used to
        /// project depth steps along the tool axis. CompileRotantSawInFace2 does not assign them.
        /// </summary>
        static private double _CosB = 0;
        static private double _SinB = 0;
        static private double _CosC = 0;
        static private double _SinC = 0;
        /// <summary>
        /// Limits for the current tool position. CompileSetSaw clears its extra limit data before
        /// the positioning loop, so ExtraLimitInfo in error messages refers to this cut.
        /// </summary>
        static private AxisParam _axisLimit = null;
        /// <summary>
        /// Validates tool, side and depths for the start record, places the head and returns the
        /// setup record, or null with errorMessage set. Both input records are changed in place: Y
        /// mirror, side origin shift, Side, QuotaC normalization, Pistoni and VRe. recNext is read
        /// only for its QuotaX and QuotaY.
        /// </summary>
        public static RecMxPezzoOut CompileSetSaw(RecMxPezzoIn rec, RecMxPezzoIn recNext, ref String errorMessage) {
            int idTool = 0;
            int idToolPosition = 0;
            int nTool1Pos = 0;
            int nTool2Pos = 0;
            int nTool3Pos = 0;
            int jToolPosition = 0;
            int faceLateralEntry=0;
            
            double QuotaX = 0;
            double DistFromSideEdge1 = 0;
            double distFromOtherEdge = 0;
            double distFromPodEdge = 0;
            double distFromPodEdge_step2 = 0;
            double halfChord = 0;
            double tmp = 0;

            //Effettuo il mirror y se richiesto
            if(_pgmInfo.mirrorY) {
                // Example with H 600: a start at (x1, 100) and an end at (x2, 500) mirror to (x1,
                // 500) and (x2, 100). After the swaps, rec is (x2, 100) and recNext is (x1, 500),
                // so the cut starts from the mirrored end point. QuotaC 30 becomes 150.
                rec.QuotaC = 180 - rec.QuotaC;
                rec.QuotaY = _pgmInfo.H - rec.QuotaY;
                recNext.QuotaY = _pgmInfo.H - recNext.QuotaY;
                tmp = rec.QuotaY;
                rec.QuotaY = recNext.QuotaY;
                recNext.QuotaY = tmp;
                tmp = rec.QuotaX;
                rec.QuotaX = recNext.QuotaX;
                recNext.QuotaX = tmp;       
            }
            //Se faccia di rotofigura è diversa da 1, recupero il setup della faccia e mi tengo la faccia richiesta
            _setupSide = (RecMxDefSide) _sideInfoList[rec.Side];
            if(_setupSide.NumSide != 1) {
                if(_setupSide.NumSimilSide == 1) {
                    rec.QuotaX = rec.QuotaX + _setupSide.P0.X;
                    rec.QuotaY = rec.QuotaY + _setupSide.P0.Y;
                    recNext.QuotaX = recNext.QuotaX + _setupSide.P0.X;
                    recNext.QuotaY = recNext.QuotaY + _setupSide.P0.Y;
                    rec.Side = 1;
                    recNext.Side = 1;
                }
                else if(_setupSide.NumSide != 2) {              
                    errorMessage = _lang.GetMessage(6);
                    return(null);
                }
            }
            //Recupero i dati inerenti a tool e posizione
            idTool = rec.Tool;
            // Fills idToolPosition and the nToolNPos indices used below. When it returns false
            // this method returns null.
            if(!Milling.CheckTools(rec, ref errorMessage, ref idToolPosition, ref nTool1Pos, ref nTool2Pos, ref nTool3Pos))
                return (null);
            //Check per pistoni attivi
            if((rec.Pistoni == 1) && (Optimize.customerID==CustomerType.Bratelix)) {
                // Pistoni stays 1 only when the customer check passes and QuotaC is a multiple of
                // 90 within 0.001; every other case clears it, so a later Pistoni == 1 implies
                // faceLateralEntry is 3 to 6. Mapping: 0→3, 90→4, 180→5, 270→6, 360→3. Negative
                // values go through +7, so -90→6, -180→5, -270→4 and -360→3.
                if(Math.Abs(Math.Abs(rec.QuotaC) % 90.0) <= 0.001) {
                    if(rec.QuotaC >= 0) //Normalizzo l'angolo in 270...90
                        tmp = (((int)(rec.QuotaC / 90.0)) % 4) + 3;
                    else {
                        tmp = ((int)(rec.QuotaC / 90.0)) % 4;
                        tmp = (tmp == 0) ? 3 : tmp + 7;
                    }
                    faceLateralEntry = (int) tmp;
                }
                else
                    rec.Pistoni = 0;
            }
            else
                rec.Pistoni = 0;
            // face and the _setupSide read below use the side after any move to side 1.
            int face = rec.Side;
            //Recupero i dati SETUP della faccia specificata
            _setupSide = (RecMxDefSide) _sideInfoList[rec.Side];
            int nGruppo = rec.Group;
            //Recupero i limiti per l'asse utilizzato dal tool indicato
            _axisLimit = _tecno.axisLimits.GetToolLimitsFromPosition(idToolPosition);
            if(_axisLimit == null) {
                errorMessage = "Side $1, line $2, impossible load axis limit for tool=" + rec.Tool;
                return(null);
            }
            int nMacchina = _axisLimit.machineID;
            //Carico i dati di utensile - Attenzione non è possibile chiamare ToLoad in quanto si utilizza la mappa per definire le correzioni
            _aggregat = new Aggregat();
            // Every later geometry step reads _aggregat, so a failed load ends the compile.
            if(!_aggregat.LoadAggregat(face, nMacchina, nGruppo, idTool, (int)rec.Gen2, _pgmInfo, ref errorMessage)) 
                return(null);
            // IF machine is Pod type is a 5 axe machine 
            if((rec.Pistoni == 1) && (Optimize.customerID==CustomerType.Bratelix) && Math.Abs(Math.Abs(rec.QuotaC) % 90.0) <= 0.001 && ((int)_aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 1)) {
                switch(faceLateralEntry) {
                case 3:
                    faceLateralEntry = 5;
                break;
                case 4:
                    faceLateralEntry = 6;
                break;
                case 5:
                    faceLateralEntry = 3;
                break;
                case 6:
                    faceLateralEntry = 4;
                break;
                }
            }

            //Offset della testa in x (150mm fissi se testa pano)
            if (_aggregat.bFiveMotionPlus)
                jToolPosition = _aggregat.nFiveMotionPlusSpindle;
            else
                jToolPosition=0;
            
            // jToolPosition starts as the FiveMotionPlus spindle, or 0 without one. It is replaced
            // by the tool position when the tool has a FiveMotion field equal to 1, and it ends up
            // in T[12].
            if ((_aggregat.ToolDataInfo.tool.ContainsField("FiveMotion"))  && ((short)_aggregat.ToolDataInfo.tool["FiveMotion"].Value==1))
                jToolPosition=idToolPosition;
            
            //Controllo sulla profondità minime per i correttori a pettine
            if(!CheckMaxDepth(idToolPosition, _aggregat.parCorrector)) {
                errorMessage = _lang.GetMessage(43);
                return(null);
            }

            //Se molatore e tilting ho due assi in z
            int limitAxisZID;
            limitAxisZID = _aggregat.limitAxisZId;

            // The second Z limit set is used only when the aggregate names a Z limit axis and the
            // technology enables Z2.
            bool useLimitAxisZ2 = ((limitAxisZID > 0) && (_tecno.EnableZ2));
            
            //Definisco la testa di riferimento 
            int tReference = _aggregat.ReferenceAggragat;
            //Definisco il tipo e sotto tipo di lavorazione
            ToolCodWork w = (ToolCodWork) _aggregat.ToolDataInfo.type;
            ToolCodSubWork w2 = (ToolCodSubWork) _aggregat.ToolDataInfo.subType;
            //Inizializzo il record di uscita
            RecMxPezzoOut item = new RecMxPezzoOut();
            // T[0] receives the tool position, T[9] the reference head, T[10] the tool id, T[13]
            // the CRF and T[14]/T[15] the tool type and subtype. The gDouble fields keep depths
            // for later checks.
            item.CodOp = 95;
            item.Faccia = rec.Side;
            item.Nmacch = nMacchina;
            item.Ngroup = nGruppo;
            item.Orig = (int)rec.FieldO;
            item.T[0] = idToolPosition;
            item.T[1] = nTool1Pos; 
            // Gives 0 with Gen3 and Gen4 both zero, 1 when only Gen3 is nonzero, 2 when only Gen4
            // is nonzero, and 3 when both are.
            item.T[4] = ((rec.Gen3 == 0f)? 0: 1) + ((rec.Gen4 == 0f)? 0: 2); //Stazionari a uno o due assi
            item.T[5] = 0; //SfondoTasca
            item.T[12] = jToolPosition;
            item.T[9] = tReference;
            item.T[10] = idTool;
            item.T[13] = rec.CRF;
            item.T[14] = _aggregat.ToolDataInfo.type;
            item.T[15] = _aggregat.ToolDataInfo.subType;
            item.Diametro = _aggregat.toolDiameter;
            item.Linea = rec.Tool6; //spessore targhetta 
            item.gDouble3 = rec.QuotaZ; //quota z a fine lavorazione
            item.gDouble5 = rec.QRu; //Penetrazione z prima lavorazione se lavorazione multipla
            item.gDouble10 = 0; //Offset effettuato su y2
            item.gDouble13 = rec.ValCRF;
            item.gDouble14 = _aggregat.toolLength;
            //Quota rispetto piano di lavoro 
            item.M1= (int)rec.M1; //M di base della target rispetto alla faccia 
            item.M2= (int)rec.M2; //Prima segnatura rispetto al piano 
            item.M3= (int)rec.M3; //Seconda segnatura rispetto al piano
            
            //Controlli finali sul limite di pezzo e sulla compatibilita lama/fresa
            if(w != ToolCodWork.enLAMA && !(w == ToolCodWork.enFRESA && (w2 == ToolCodSubWork.enFRESALAMA ||  w2 == ToolCodSubWork.enFRESALAMAROTANTE))) {
                errorMessage = _lang.GetMessage(12);
                return(null);
            }
            if(w == ToolCodWork.enFRESA) {
                if(w2 == ToolCodSubWork.enFRESALAMA ||  w2 == ToolCodSubWork.enFRESALAMAROTANTE)
                    if(_tecno.tecnoManager.GetNtool(idTool) != 2) {
                        errorMessage = _lang.GetMessage(12);
                        return(null);
                    }
            }
            // Subtype enFRESAANUBA is compiled only on side 2.
            if(w2 == ToolCodSubWork.enFRESAANUBA && rec.Side != 2) {
                errorMessage = _lang.GetMessage(6);
                return(null);
            }
            // Outside Pistoni mode, |QuotaZ| must not exceed toolLengthUsed. For a two-step cut
            // (Tool5 nonzero), |QRu| must not exceed it either; otherwise the compile fails with
            // message 19.
            if(!(((rec.Pistoni == 1) && (Optimize.customerID==CustomerType.Bratelix)))) {
                // If need compiling for pod i don't need check this length field
                if(Math.Abs(rec.QuotaZ) > _aggregat.toolLengthUsed || (Math.Abs(rec.QRu) > _aggregat.toolLengthUsed && rec.Tool5 != 0)) {
                    errorMessage = _lang.GetMessage(19);
                    return(null);
                }
            } else {
                // If need compiling for pod I need check unsafe area
                QuotaX=rec.QuotaB;
                // The ref arguments map by position. distFromOtherEdge and distFromPodEdge receive
                // the straight edge distances for step 1 and step 2. DistFromSideEdge1 and
                // distFromPodEdge_step2 receive those distances divided by cos QuotaB. QuotaX here
                // holds QuotaB, not an X value.
                CalcDistanceFromEdge(faceLateralEntry,QuotaX, rec.QuotaX, rec.QuotaY,rec.QuotaZ, rec.QRu, 
                                         ref distFromOtherEdge, ref distFromPodEdge,ref DistFromSideEdge1, ref distFromPodEdge_step2);

                // The oriented step-1 distance must be positive and no larger than toolLengthUsed.
                // For a two-step cut, the step-2 distance must meet the same rule.
                if (((DistFromSideEdge1 <= 0) || (Math.Abs(DistFromSideEdge1) > _aggregat.toolLengthUsed)))
                {
                     errorMessage = _lang.GetMessage(19);
                        return(null);
                }
                
                if (((distFromPodEdge_step2 <= 0) && (rec.Tool5 != 0)) || ((Math.Abs(distFromPodEdge_step2) > _aggregat.toolLengthUsed) && rec.Tool5 != 0))
                {
                     errorMessage = _lang.GetMessage(19);
                        return(null);
                }
            }                
            //Inizializzo i flag
            _modeNormal = false;
            // Cleared for each cut, because the positioning routines set these flags only in some
            // branches.
            _modeMirror = false;
            _onlySecondPass = false;
            item.T[17] = 0; //Non ho fatto la lavorazione nel descing
            //Recupero i parametri macchina
            Int32 index = item.T[0];   //Indice conta 1 è già stato fatto deincrementaro
            _tecno.tecPar.GetParCorrector(nGruppo - 1);
            // Read only for the head height test inside the positioning loop.
            ParMachineStruct ParMachine = _tecno.tecPar.GetParMachine(_axisLimit.machineID - 1);
            double qArialama = 0; //Convenzione Asse perpendicolare
            //Recupero la quota di sicurezza della lama ... se non indicata utilizzo quella della macchina
            qArialama = (_aggregat.parMachine.DefaultAir.DefaultAirBlade < 0.001) ? DEF_QARIALAME : _aggregat.parMachine.DefaultAir.DefaultAirBlade;
            // Example: DefaultAirBlade 0 with AriaTool 0 gives 10; DefaultAirBlade 15 with
            // AriaTool 20 gives 20.
            if((double) _aggregat.ToolDataInfo.tool["AriaTool"].Value > 0) 
                qArialama = (double) _aggregat.ToolDataInfo.tool["AriaTool"].Value;
            _usedAirQuota = qArialama; //v217 il pod si alze di fianco e non in z
            //Controlli comuni per le quote di sicurezza
            if(rec.Tool5 > 0) {
                // A two-step cut needs QRu negative and strictly deeper than QuotaZ. For example,
                // QuotaZ -5 with QRu -12 passes, while QRu -3 fails with message 2. QuotaZ itself
                // must not be positive.
                if(rec.QRu >= 0 || (rec.QRu < 0 && rec.QRu >= rec.QuotaZ)) {
                    errorMessage = _lang.GetMessage(2);
                    return(null);
                }
            }
            if(rec.QuotaZ > 0) {
                errorMessage = _lang.GetMessage(2);
                return(null);
            }
            // T[16] holds Tool5. CompileLinearSaw and CompileResetSaw test it to choose their
            // two-step branches.
            item.T[16] = rec.Tool5;
            //Attenzione se quota zero non devo scendere nel primo step (possibile ritaglio) ma il secondo step
            if(rec.Tool5 > 0 && (Math.Abs(rec.QuotaZ) < 0.001)) {
                _onlySecondPass = true;                     //Sono nel secondo step, il movimento di discesa è già stato fatto
                item.T[17] = 1; //fatto descing step
            }
            _correction = 0;
            if(rec.CRF != 0)
                _correction = (rec.CRF == 1 ? 1 : -1);
            //Normalizzo l'angolo
            while(rec.QuotaC >= 360)
                rec.QuotaC = rec.QuotaC - 360;
            // Brings QuotaC into the open range -360..360; for example, 725 becomes 5 and -400
            // becomes -40. faceLateralEntry used the raw value, but its modulo 4 gives the same
            // face.
            while(rec.QuotaC <= -360)
                rec.QuotaC = rec.QuotaC + 360;

            //Calcolo della profondità effetiva di taglio
            if(rec.Tool5 != 0)
                tmp = (rec.Pistoni == 1) ? Math.Abs(distFromPodEdge_step2) : -rec.QRu;
            else
                tmp = (rec.Pistoni==1) ? Math.Abs(DistFromSideEdge1) : -rec.QuotaZ ;
            // The depth d is the oriented edge distance in Pistoni mode, otherwise the programmed
            // depth (QRu for two-step cuts) made positive. With Tool6 nonzero, halfChord = sqrt(R²
            // - (R - d)²) with R = toolLength/2. For example, toolLength 300 and depth 30 give
            // sqrt(22500 - 14400) = 90. A d beyond 2R makes the radicand negative, and the compile
            // fails with message 2.
            double p1 = Math.Pow((_aggregat.toolLength / 2 - tmp), 2);
            if(rec.Tool6 == 0)
                halfChord = 0;
            else {
                halfChord = Math.Pow(_aggregat.toolLength / 2, 2);
                if(halfChord - p1 >= 0)
                    halfChord = Math.Sqrt(halfChord - p1);
                else {
                    errorMessage = _lang.GetMessage(2);
                    return(null);
                }
            }
            //Calcolo dei punti iniziali e finali del taglio
            double cosC = Math.Cos(Angle.DegreesToRadian(rec.QuotaC));
            double sinC = Math.Sin(Angle.DegreesToRadian(rec.QuotaC));
            _qxStart = cosC * halfChord;
            _qyStart = sinC * halfChord;
            _qxEnd = recNext.QuotaX - _qxStart;
            _qyEnd = recNext.QuotaY - _qyStart;

            //prende il punto di partenza e lo mette lato finale quindi va riportato dietro
            _qxStart = rec.QuotaX + _qxStart;
            _qyStart = rec.QuotaY + _qyStart;

            item.qB = rec.QuotaB; //Non dovrebbe servire ma per sicurezza...
            
            //Use for all saw pass
            item.gDouble1 = _qxStart;
            item.gDouble2 = _qyStart;
            //velocità di lavoro
            if(rec.VRe < 0.001)
                rec.VRe = (float)_aggregat.ToolDataInfo.tool["defaultPenetrationFeed"].Value;
            
            // rec.VRe is overwritten with the fallback, so later readers of the record see the
            // feed actually used.
            if (rec.VRe<0.001)
                rec.VRe=VENLAME; //VEN residuo/ladrone 
            
            //L'avanzamento è rispetto al mandrino (in caso di lama al numero denti)
            item.vLav = rec.VRe;
            //Calcolo accelerazioni e velocità di rotazione e controllo limiti
             if(!Aggregat.ComputeRPMAccDec(rec, item, _aggregat.ToolDataInfo.tool, _aggregat._toolUsed, false, ref errorMessage))
                return(null);

            //Compilo per tutte le intestature richieste
            double offsetZPistone=0;
            // ComputePistoneData writes runLoop, which is stored in T[8]; it stays 1 when there
            // are no pistons.
            int runLoop=1;
            //Numero passi nel caso di pistoni
            int numStep=1;
            // With any piston length configured, the head is tried at up to 8 piston offsets;
            // otherwise there is a single pass. ComputePistoneData gives the Z offset for each
            // index, and an index it rejects is skipped.
            if (_aggregat.pistone1Length!=0 || _aggregat.pistone2Length!=0 || _aggregat.pistone3Length!=0) 
                numStep=8;
            _axisLimit.ClearExtraLimitData();
            // Each iteration places the head from scratch. The first index that passes the Z,
            // return height and head checks ends the loop with break. A Z failure on the last
            // index returns an error.
            for (int ind=1;ind<=numStep;ind++) {
                if (numStep>1) {//Se caso pod calcolo quanto dobbiamo dislocare la lama
                    if (!Milling.ComputePistoneData(ind,_aggregat,ref offsetZPistone,ref runLoop))
                        continue; 
                }
                // A tool with C or B rotation uses CompileRotantSaw on side 1 and
                // CompileRotantSawInFace2 on other sides. Other tools use CompileXYSaw.
                if(((byte) _aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) || ((byte) _aggregat.ToolDataInfo.tool["nWithRotationB"].Value != 0)) {
                    if (rec.Side == 1) {
                        if(!CompileRotantSaw(rec, item, offsetZPistone, ref errorMessage))
                            return (null);
                    }
                    else {
                        if(!CompileRotantSawInFace2(rec, item, offsetZPistone, ref errorMessage))
                            return (null);
                    }
                }
                else {
                    if(!CompileXYSaw(rec, item, offsetZPistone, ref errorMessage))
                        return (null);
                }
                // Need solve unsafeEntryZone
                if(rec.Pistoni == 1 && Optimize.customerID==CustomerType.Bratelix) {
                    // add aggregate lenght step1
                    CalcUnSafeEntry(item,faceLateralEntry,distFromOtherEdge,DistFromSideEdge1,QuotaX,false);
                    // In Pistoni mode, CalcUnSafeEntry rewrites qX, qY and qZ from the step-1
                    // distances and, for a two-step cut, again from the step-2 distances. The
                    // second call compares against the values left by the first.
                    if(rec.Tool5 != 0) { // add aggregate lenght step 2
                        CalcUnSafeEntry(item, faceLateralEntry, distFromPodEdge, distFromPodEdge_step2, QuotaX, true);
                    }
                }
                // When Y2 is enabled and qY or qJ, alone or plus the cut's Y length, leaves the Y
                // limits, the cut is shifted by half the span (limY2pos - 1 - QuotaMinY2). The
                // shift is positive when this tool's f_corY exceeds the largest f_corY over
                // positions 1 to 80 of this machine and group, negative otherwise. Example:
                // limY2pos 1200 and QuotaMinY2 200 give ±499.5, and gDouble10 becomes 999.
                if(_tecno.Y2AxeEnabled) {
                    double spaceLine = 0;
                    double lastY2 = -10000;
                    double offsetY2 = 0;
                    
                    // spaceLine stays 0 when the cut's Y length is within 0.001.
                    if(Math.Abs(_qyEnd - _qyStart) > 0.001)
                        spaceLine = (_qyEnd - _qyStart);
                    if(!_axisLimit.TestLimiteY(item.qY) || !_axisLimit.TestLimiteY(item.qJ) || !_axisLimit.TestLimiteY(item.qY + spaceLine) || !_axisLimit.TestLimiteY(item.qJ + spaceLine)) { //Verifico con 1mm di spazio lama
                        //Primo sego con ferma passante
                        for(int ydepth = 1;ydepth <= 80;ydepth++) {
                            if(lastY2 < _tecno.tecnoManager.GetToolInfo(nMacchina, nGruppo, ydepth).f_corY)
                                lastY2 = _tecno.tecnoManager.GetToolInfo(nMacchina, nGruppo, ydepth).f_corY;
                        }

                        if(_aggregat.ToolDataInfo.f_corY > lastY2) //ho parcheggiato la lama in y2 piu avanzato
                            offsetY2 = (_axisLimit.limY2pos - DistanceFromY2Limit - _aggregat.parMachine.ParHead[nGruppo - 1].QuotaMinY2) / 2;
                        else	//ho parcheggiato la lama in y2 retrocesso
                            offsetY2 = -(_axisLimit.limY2pos - DistanceFromY2Limit - _aggregat.parMachine.ParHead[nGruppo - 1].QuotaMinY2) / 2;
                        // Shifting _qyStart and _qyEnd as well lets CompileLinearSaw and the reset
                        // record inherit the Y2 offset.
                        _qyEnd += offsetY2;
                        _qyStart += offsetY2;
                        item.qY += offsetY2;
                        item.qJ += offsetY2;
                        item.gDouble10 = Math.Abs(offsetY2) * 2;
                    }
                }
                // The piston offset enters only Z, so X and Y failures end the compile on any loop
                // index.
                if(!_axisLimit.TestLimiteX(item.qX) || !_axisLimit.TestLimiteX(item.qI)) {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                if(!_axisLimit.TestLimiteY(item.qY) || !_axisLimit.TestLimiteY(item.qJ)) {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                // For a two-step cut the deeper Z is tested as well. For example, QuotaZ -5, QRu
                // -12 and _CosB 1 give qK - 7.
                double qK = item.qK;
                if(item.T[16] != 0) {
                    qK = item.qK - ((rec.QuotaZ - rec.QRu) * _CosB);
                }

                double space = 0;
                // correzione spazio sottopod solo Macchine MT
                if (Optimize.customerID == CustomerType.Bratelix && !Optimize.IsMTMachine() && _tecno.tecPar.ParMachine[nMacchina - 1].DefaultAir.FreeSpaceUnderPod != 0)
                {
                    // space is QuotaZ·cos(90 - QuotaB) - toolDiameter/2·sin(90 - QuotaB) + S + the
                    // program Z offset, and it must be at least FreeSpaceUnderPod. Example: QuotaB
                    // 90, QuotaZ -20, S 50 and offset 0 give 30.
                    space = rec.QuotaZ * Math.Cos(Angle.DegreesToRadian((90.0 - (rec.QuotaB)))) - _aggregat.toolDiameter / 2 * Math.Sin(Angle.DegreesToRadian(90.0 - (rec.QuotaB)));
                    space += _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z;
                    if (space < _tecno.tecPar.ParMachine[nMacchina - 1].DefaultAir.FreeSpaceUnderPod)
                    {
                        errorMessage = _lang.GetMessage(39); //Lama non abbastanza sollevata per raggiungere lo spazio richiesto
                        return (null);
                    }

                }

                // A Z failure on a loop index before the last falls through to the next index,
                // without break.
                if(!_axisLimit.TestLimiteZ(item.qZ, useLimitAxisZ2) || !_axisLimit.TestLimiteZ(qK, useLimitAxisZ2)) {
                    //Controllo se non ho superato l'ultimo step
                    if(ind >= numStep) {
                        errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                        return(null);
                    }
                }
                else {
                    // gDouble15 and gDouble16 keep the two Z values that passed the check.
                    item.gDouble15=qK;
                    item.gDouble16=item.qZ;
                    //Verifico quota di ritorno se macchina portale
                    if((_axisLimit.machineType != RalneVo.DBConf.v2.Machine.MachineType.Portal) && !_axisLimit.TestLimiteZ(item.gDouble4, useLimitAxisZ2)) {
                        // On non-portal machines gDouble4 must fit the Z limits too. A failure
                        // moves to the next loop index, or returns an error on the last one.
                        if(ind >= numStep) {
                            errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                            return(null);
                        }
                    }
                    //Se utenza non 5 assi
                    //Modifica per testa panofix
                    else {
                        // For non-five-axis aggregates on non-portal machines, DrillHeadHeight
                        // replaces HeadHeight when it is set and this tool position is in
                        // PositionsDrillHead. CalcMinHeadDrillInRange may then adjust it before
                        // both Z values are tested.
                        if(!_aggregat.IsFiveAxisAggregat() && _axisLimit.machineType != RalneVo.DBConf.v2.Machine.MachineType.Portal) {
                            double hHeadTmp=ParMachine.ParHead[nGruppo-1].HeadHeight;
                            if (Math.Abs(ParMachine.ParHead[nGruppo-1].DrillHeadHeight)>0.001 && ParMachine.ParHead[nGruppo-1].PositionsDrillHead.Contains(index)) {
                                hHeadTmp=ParMachine.ParHead[nGruppo-1].DrillHeadHeight;
                                Drilling.CalcMinHeadDrillInRange(ParMachine,_tecno.tecPar,ref hHeadTmp,index);
                            }
                            if(!_axisLimit.TestLimitZHead(hHeadTmp,_pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir),(item.qZ))
                            || !_axisLimit.TestLimitZHead(hHeadTmp,_pgmInfo.GetMaxHeightQAriaMinHead(_aggregat.parMachine.DefaultAir),qK)) {
                                //Controllo se non ho superato l'ultimo step
                                if(ind >= numStep) {
                                    errorMessage = _lang.GetMessage(103) + _axisLimit.ExtraLimitInfo;
                                    return(null);
                                }
                                else
                                    continue;
                            }
                        }
                        // On MT machines of this customer type, the pass depth (gDouble5 on a
                        // second pass, else gDouble3) times sin QuotaB, plus S, minus
                        // toolDiameter/2·cos QuotaB, must not fall below minus the program Z
                        // offset. The cosine term counts as 0 below 1E-05, negative values
                        // included. Example: QuotaB 90, depth -20 and S 50 give 30.
                        if (Optimize.customerID == CustomerType.Bratelix && Optimize.IsMTMachine())
                        {
                            double maxZtmp;
                            if (item.T[16] == 1) //secondo passaggio
                            {
                                maxZtmp = item.gDouble5;
                            }
                            else maxZtmp = item.gDouble3;

                            double qADiam = _aggregat.toolDiameter / 2 * Math.Cos(Angle.DegreesToRadian(rec.QuotaB));
                            qADiam = (qADiam < 1E-05) ? 0 : qADiam;
                            maxZtmp = maxZtmp * Math.Sin(Angle.DegreesToRadian(rec.QuotaB));
                            maxZtmp = maxZtmp + _pgmInfo.S; //Aria di sgombero su testa

                            if (maxZtmp-qADiam < -_pgmInfo.pgmOffsetTotal.Z)
                            {
                                errorMessage = _lang.GetMessage(39); //Lama non abbastanza sollevata per raggiungere lo spazio richiesto
                                return (null);
                            }
                        }
                        // item keeps the positions of the first loop index that passed every
                        // check.
                        break;
                    }
                }
            }
            //Aggiungo valore se presente per conversione FiveAxis
            item.gDouble12 = 0;
            // gDouble12 keeps qA before toolAlfaOffset is added for C-rotating tools. It is 90 for
            // enLAMAX, 180 for enLAMAY and 0 otherwise.
            if((byte) _aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0) {
                item.gDouble12 = item.qA;
                item.qA = item.qA + _aggregat.toolAlfaOffset;
            }
            else if (w2 == ToolCodSubWork.enLAMAX)
                item.gDouble12 = 90;
            else if (w2 == ToolCodSubWork.enLAMAY)
                item.gDouble12 = 180;
            item.T[8]=runLoop;
            // Kept for the CompileLinearSaw call that must follow for the same cut.
            _itemSetup = item;
            return(item);
        }
     /// <summary>
        /// Conmpila il codice operativo di lamatura lineare
        /// </summary>
        /// <param name="rec"> struttura da compilare</param>
        /// <param name="recPrevious"> struttura della lavorazione precedente</param>
        /// <param name="errorMessage"> stringa contenente il messaggio di errore</param>
        /// <param name="itemReset"> struttura della lavorazione di riposizionamento</param>
        /// <returns> struttura da compilare</returns>
        public static RecMxPezzoOut CompileLinearSaw(RecMxPezzoIn rec, RecMxPezzoIn recPrevious, ref String errorMessage ,ref  RecMxPezzoOut itemReset) {
            // Builds the cut record: the target is qI/qJ of the setup moved by the cut delta, at
            // the setup's qK. The flags from CompileSetSaw decide whether the deltas flip and
            // whether start and end are taken from the programmed points. recPrevious supplies
            // CodOp, CRF, QuotaZ, QRu and QRe. CompileResetSaw builds the record returned through
            // itemReset.
            RecMxPezzoOut itemOut = new RecMxPezzoOut();
            itemOut.CodOp = 2450;
 
            //Se molatore e tilting ho due assi in z
            int limitAxisZID;
            limitAxisZID = _aggregat.limitAxisZId;

            bool useLimitAxisZ2 = ((limitAxisZID > 0) && (_tecno.EnableZ2));

            //Campi di saltura per uscita su flusso motore/campi comuni di compilazione
            for(int i = 0;i < 4;i++)
                itemOut.T[i] = _itemSetup.T[i];
            // The T slots, face, machine, group and subgroup come from the setup, so the cut keeps
            // the same tool and head.
            itemOut.T[9] = _itemSetup.T[9];
            itemOut.T[10] = _itemSetup.T[10];
            itemOut.T[16] = _itemSetup.T[16];
            itemOut.T[17] = _itemSetup.T[17];//dentro descing step
            // rf and qUsp start as the shortened end point. The Invert helpers replace them with
            // recPrevious's programmed values when the cut is reversed.
            itemOut.rf = _qxEnd; //qxInizio
            itemOut.qUsp = _qyEnd; //qyInizio
            itemOut.gDouble9 = rec.QuotaZ; //Quota z finale
            itemOut.M1 = (int)rec.M1;
            itemOut.M2 = (int)rec.M2;
            itemOut.M3 = (int)rec.M3;
            itemOut.Faccia = _itemSetup.Faccia;
            itemOut.Nmacch = _itemSetup.Nmacch;
            itemOut.Ngroup = _itemSetup.Ngroup;
            itemOut.nSubGru = _itemSetup.nSubGru;

            // Example: start (190, 50) and end (910, 50) give dX 720 and dY 0.
            double dX = _qxEnd - _qxStart;
            double dY = _qyEnd - _qyStart;

            //Controllo se effettuato mirror e devo invertire i lati del taglio
            if(_pgmInfo.compileMode == AreaMode.Area_Normal) {
                // In normal area with _modeNormal set, both deltas flip and the programmed points
                // swap. For tools without B or C rotation that follow a code 95 record with CRF >
                // 0, T[13] swaps sides: CRF 1 becomes 2, and anything else becomes 1. Without
                // _modeNormal, the CRF is copied unchanged under the same conditions.
                if(_modeNormal) {
                    dX = -dX;
                    dY = -dY;
                    InvertQXProgrammed(rec, recPrevious, itemOut);
                    InvertQYProgrammed(rec, recPrevious, itemOut);
                    if((recPrevious.CodOp == 95) && (recPrevious.CRF > 0)) {
                        if((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0) {
                            itemOut.T[13] = (recPrevious.CRF == 1) ? 2 : 1;
                        }
                    }
                } else {
                    if((recPrevious.CodOp == 95) && (recPrevious.CRF > 0)) {
                        if((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0) {
                            itemOut.T[13] = (recPrevious.CRF);
                        }
                    }
                }
            }
            else if(_modeMirror) {
                // In mirror area with _modeMirror set, dY flips and the Y points swap for every
                // tool. The programmed X points swap only for tools with C rotation.
                dY = -dY;
                InvertQYProgrammed(rec, recPrevious, itemOut);
                if((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value != 0)
                    InvertQXProgrammed(rec, recPrevious, itemOut);
                // dX flips only when _modeNormal is also set, and then the CRF is copied as is;
                // without it the CRF is swapped. Both cases apply only to non-rotating tools after
                // a code 95 record with CRF > 0. In mirror area without _modeMirror, nothing is
                // inverted and T[13] is not assigned.
                if(_modeNormal) {
                    dX = -dX;
                    if((recPrevious.CodOp == 95) && (recPrevious.CRF > 0)) {
                        if((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0) {
                            itemOut.T[13] = (recPrevious.CRF);
                        }
                    }
                } else {
                    if((recPrevious.CodOp == 95) && (recPrevious.CRF > 0)) {
                        if((byte)_aggregat.ToolDataInfo.tool["nWithRotationC"].Value == 0 && (byte)_aggregat.ToolDataInfo.tool["nWithRotationB"].Value == 0) {
                            itemOut.T[13] = (recPrevious.CRF == 1 ? 2 : 1);
                        }
                    }
                }
            }
            //Recupero dati di posizionamento
            itemOut.qA = _itemSetup.qA;
            itemOut.qB = _itemSetup.qB;
            //Calcolo coordinate assi macchina
            itemOut.qX = _itemSetup.qI + dX;
            itemOut.qY = _itemSetup.qJ + dY;
            itemOut.qZ = _itemSetup.qK;

            //Controllo limiti
            if(!_axisLimit.TestLimiteX(itemOut.qX)) {
                errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                return(null);
            }
            if(!_axisLimit.TestLimiteY(itemOut.qY)) {
                errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                return(null);
            }
            if(!_axisLimit.TestLimiteZ(itemOut.qZ, useLimitAxisZ2)) {
                errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                return(null);
            }
            //Calcolo velocità di traslazioni referenziata al mandrino nel caso di utensile a denti
            if(rec.VRe > 0.001)
                itemOut.vLav = rec.VRe;
            else if((float)_aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value>0.001)
                itemOut.vLav=(float)_aggregat.ToolDataInfo.tool["defaultWorkFeed"].Value;
            else if(_aggregat.parMachine.Speed.VelInterpBlade > 0.001)
                itemOut.vLav = _aggregat.parMachine.Speed.VelInterpBlade; //v217 ex Speed.InterpTool
            else
                itemOut.vLav = VLAVLAME;
            //Controllo se la lavorazione precedente è stata di ritaglio (in questo caso devo salire abbastanza da disimpegnare il pezzato)
            if(itemOut.T[16] != 0) {
                //Salgo con la quota residua della lavorazione precedente
                if(Math.Abs(recPrevious.QRe) > 0.001)
                    itemOut.vRu = (float)recPrevious.QRe;
                else
                    itemOut.vRu = itemOut.vLav;
                //Calcolo la nuova posizione in z
                itemOut.qK = itemOut.qZ - ((recPrevious.QuotaZ - recPrevious.QRu) * _CosB);
                //Calcolo il risultato anche in x e controllo che non infranga il limite, in questo caso se è la seconda passata salgo di un tot
                itemOut.qI = itemOut.qX - ((recPrevious.QuotaZ - recPrevious.QRu) * _SinB * _CosC);
                // Two-step branch: qK, qI and qJ are qZ, qX and qY moved along the tool axis by
                // recPrevious's (QuotaZ - QRu). With qB 0, as in CompileXYSaw, only Z changes; for
                // example, QuotaZ -5 and QRu -12 lower it by 7. vRu takes recPrevious.QRe when its
                // size exceeds 0.001, else the cut feed. vRe takes the setup's feed.
                if(!_axisLimit.TestLimiteX(itemOut.qI)) {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                //Controllo il valore in z
                if(!_axisLimit.TestLimiteZ(itemOut.qK, useLimitAxisZ2)) {
                    errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                // When only the second pass cuts, the setup's qRe and qLav become qI and qJ
                // shifted along the tool axis by (clearance - QRu), and each shifted value must
                // fit the limits.
                if(_onlySecondPass) {
                    _itemSetup.qRe = itemOut.qI + (_usedAirQuota - recPrevious.QRu) * _SinB * _CosC;
                    if(!_axisLimit.TestLimiteX(_itemSetup.qRe)) {
                        errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                        return(null);
                    }
                }
                //Calcolo la nuova posizione in y
                itemOut.qJ = itemOut.qY - ((recPrevious.QuotaZ - recPrevious.QRu) * _SinB * _SinC);
                if(!_axisLimit.TestLimiteY(itemOut.qJ)) {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                if(_onlySecondPass) {
                    _itemSetup.qLav = itemOut.qJ + (_usedAirQuota - recPrevious.QRu) * _SinB * _SinC;
                    if(!_axisLimit.TestLimiteY(_itemSetup.qLav)) {
                        errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                        return(null);
                    }
                }
                // qRe and qLav take the deeper pass back by the delta, toward the start side.
                itemOut.qRe = itemOut.qI - dX;
                itemOut.qLav = itemOut.qJ - dY;
                if(!_axisLimit.TestLimiteX(itemOut.qRe)) {
                    errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                if(!_axisLimit.TestLimiteY(itemOut.qLav)) {
                    errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                    return(null);
                }
                //v214
                itemOut.vRe = _itemSetup.vLav;
            }
            //Compilo reset
            if(!CompileResetSaw(ref itemReset, itemOut, dX, dY, ref errorMessage))
                return (null);
            //Ritorno il record valido
            return (itemOut);
        }

        /// <summary>
        /// Rewrites qX, qY and qZ for a Pistoni entry. The reach is distFromEdgeF1 plus clearance,
        /// measured from qJ or qI toward the entry side. Z becomes qK plus that reach times
        /// tan(valueB). The move applies only when its case's comparison holds (face 3: new Y &gt;
        /// qY; 4: new X &lt; qX; 5: new Y &lt; qY; 6: new X &gt; qX); otherwise item is left
        /// unchanged. CompileSetSaw passes only faces 3 to 6.
        /// </summary>
        private static void CalcUnSafeEntry(RecMxPezzoOut item, int faceLateralEntry, double distFromEdgeF1, double distFromEdgeOriented, double valueB,bool secondSetp) {
            double safeAirSpace = 0;
            double QuotaX=0;
            double firstStepFree=0;
            switch(faceLateralEntry) {
            case 3:
                // Example for face 3: qJ 300, distance 40 and clearance 10 give Y 250. The move
                // applies when qY is below 250, and with valueB 45 Z becomes qK + 50.
                safeAirSpace=item.qJ- (distFromEdgeF1+_usedAirQuota);
                if (safeAirSpace>item.qY) {
                    QuotaX=item.qX;
                    firstStepFree=distFromEdgeF1 + _usedAirQuota;
                    firstStepFree=item.qK + firstStepFree*Math.Tan(Angle.DegreesToRadian(valueB));
                    break;
                }
                else return;
            case 4:
                QuotaX=item.qI + (distFromEdgeF1+_usedAirQuota);
                if (QuotaX<item.qX) {
                    safeAirSpace=item.qY;
                    firstStepFree=distFromEdgeF1 + _usedAirQuota;
                    firstStepFree = item.qK + firstStepFree*Math.Tan(Angle.DegreesToRadian(valueB));
                    break;
                }
                else return;
            case 5:
                safeAirSpace=item.qJ + (distFromEdgeF1+_usedAirQuota);
                if (safeAirSpace<item.qY) {
                    QuotaX=item.qX;
                    firstStepFree = distFromEdgeF1 + _usedAirQuota;
                    firstStepFree = item.qK + firstStepFree*Math.Tan(Angle.DegreesToRadian(valueB));
                    break;
                }
                else return;
            case 6:
                QuotaX=item.qI - (distFromEdgeF1+_usedAirQuota);
                if (QuotaX>item.qX) {
                    safeAirSpace=item.qY;
                    firstStepFree = distFromEdgeF1 + _usedAirQuota;
                    firstStepFree = item.qK + firstStepFree*Math.Tan(Angle.DegreesToRadian(valueB));
                    break;
                }
                else return;
            default:
                break;
            }
            // All three coordinates are written together, and a case whose comparison fails has
            // already returned.
            item.qX=QuotaX;
            item.qY=safeAirSpace;
            item.qZ=firstStepFree;
        }
        /// <summary>
        /// Computes how far the cut reaches from the edge of the entry face, for the first depth
        /// and for the second. Both depths are taken as magnitudes and projected by cos qB. Face 3
        /// measures from Y 0, face 4 from X = L, face 5 from Y = H and face 6 from X 0. The
        /// oriented outputs are those distances divided by cos qB. For any other face, the straight
        /// outputs keep the caller's values.
        /// </summary>
        private static void CalcDistanceFromEdge(int faceLateralEntry, double qB, double qX, double qY, double qZ, double qZ2, ref double distFromEdgeF1, ref double distFromEdgeF1Step2, ref double distFromEdgeOriented,ref double distFromEdgeOrientedStep2) {
            double dist1=0,dist2=0,stepX=0,stepX2=0;
            double cosB=Math.Cos(Angle.DegreesToRadian(qB));
            
            qZ=Math.Abs(qZ);
            qZ2=Math.Abs(qZ2);
            switch(faceLateralEntry) {
            case 3:
                stepX=stepX2=qX;
                // Example: Y 30, depth -20 and qB 60 (cos 0.5) give 40, and 80 oriented. At qB 90
                // cos is near zero, so the oriented value grows huge and CompileSetSaw rejects it
                // against toolLengthUsed.
                dist1=qY+ (qZ*cosB);
                dist2=qY+ (qZ2*cosB);
                distFromEdgeF1=dist1;
                distFromEdgeF1Step2=dist2;
                break;
            case 4:
                dist1=dist2=qY;
                stepX = qX - ( qZ * cosB);
                stepX2 = qX - (qZ2*cosB);
                distFromEdgeF1=_pgmInfo.L-stepX;
                distFromEdgeF1Step2=_pgmInfo.L-stepX2;
                break;
            case 5:
                stepX=stepX2=qX;
                dist1=qY- (qZ*cosB);
                dist2=qY- (qZ2*cosB);
                distFromEdgeF1=_pgmInfo.H-dist1;
                distFromEdgeF1Step2=_pgmInfo.H-dist2;
                break;
            case 6:
                dist1=dist2=qY;
                stepX=qX + (qZ*cosB);
                stepX2=qX + (qZ2*cosB);
                distFromEdgeF1=stepX;
                distFromEdgeF1Step2=stepX2;
                break;
            default:
                break;
            }
            distFromEdgeOriented=distFromEdgeF1 / cosB;
            distFromEdgeOrientedStep2=distFromEdgeF1Step2/ cosB;
        }

        /// <summary>
        /// nTool is a 1-based tool position. Example: DepthLimit 40 with S 50 returns false; a
        /// non-positive DepthLimit or S returns true.
        /// </summary>
        private static bool CheckMaxDepth(int nTool, RalneVo.Tecno.v2.ParCorrectorStruct parCorrector) {
            if(parCorrector.Corrector[nTool - 1].DepthLimit > 0 && _pgmInfo.S > 0 && ((parCorrector.GetCorrector(nTool - 1).DepthLimit < _pgmInfo.S))) {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Builds the code 251 reset record with the setup's feed and gDouble4. After a single-step
        /// cut, qX and qY are the setup's qX and qY moved by the cut delta. After a two-step cut
        /// they are the setup's values unchanged. On a limit failure, itemReset is set to null and
        /// false is returned.
        /// </summary>
        private static bool CompileResetSaw(ref RecMxPezzoOut itemReset, RecMxPezzoOut itemPrevious, double deltaX, double deltaY, ref String errorMessage) {
            itemReset = new RecMxPezzoOut();
            itemReset.CodOp = 251;
            bool useLimitAxisZ2 = ((_aggregat.limitAxisZId > 0) && (_tecno.EnableZ2));
            itemReset.rf = itemPrevious.rf;
            itemReset.qUsp = itemPrevious.qUsp;
            itemReset.gDouble9 = itemPrevious.gDouble9;
            for(int i = 0;i < 4;i++)
                itemReset.T[i] = itemPrevious.T[i];
            itemReset.T[9] = itemPrevious.T[9];
            itemReset.T[10] = itemPrevious.T[10];
            itemReset.Faccia = itemPrevious.Faccia;
            itemReset.Nmacch = itemPrevious.Nmacch;
            itemReset.Ngroup = itemPrevious.Ngroup;
            itemReset.nSubGru = itemPrevious.nSubGru;
            itemReset.Linea = 1; //Ripristino partenza 
            itemReset.vLav = _itemSetup.vLav;

            //Se la lavorazione precedente era di ritaglio sono già in alto di una certa quota
            if(itemPrevious.T[16] == 0) {
                //Calcolo coordinate assi macchina di inizio
                itemReset.qX = deltaX + _itemSetup.qX;
                itemReset.qY = deltaY + _itemSetup.qY;
                itemReset.qZ = _itemSetup.qZ;
            }
            else {
                itemReset.qX = _itemSetup.qX;
                itemReset.qY = _itemSetup.qY;
                itemReset.qZ = _itemSetup.qZ;
            }

            itemReset.gDouble4 = _itemSetup.gDouble4;

            //Controllo limiti
            if(!_axisLimit.TestLimiteX(itemReset.qX)) {
                errorMessage = _lang.GetMessage(100) + _axisLimit.ExtraLimitInfo;
                itemReset = null;
                return(false);
            }
            if(!_axisLimit.TestLimiteY(itemReset.qY)) {
                errorMessage = _lang.GetMessage(101) + _axisLimit.ExtraLimitInfo;
                itemReset = null;
                return(false);
            }
            if(!_axisLimit.TestLimiteZ(itemReset.qZ, useLimitAxisZ2) || !_axisLimit.TestLimiteZ(itemReset.gDouble4, useLimitAxisZ2)) {
                errorMessage = _lang.GetMessage(102) + _axisLimit.ExtraLimitInfo;
                itemReset = null;
                return(false);
            }
            return(true);
        }

        /// <summary>
        /// Places a rotating blade on a side other than 1. alfa comes from item.qB, which
        /// CompileSetSaw set to rec.QuotaB before this call. QuotaB must lie strictly between 0 and
        /// 180.
        /// </summary>
        private static bool CompileRotantSawInFace2(RecMxPezzoIn rec, RecMxPezzoOut item, double offsetZPistone, ref String errorMessage) {
            double alfa=Angle.DegreesToRadian(item.qB);

            if(rec.QuotaB <= 0 || rec.QuotaB >= 180) {
                errorMessage = _lang.GetMessage(1);
                return(false);
            }

            //Tilting in aggregato 5 assi
            item.qA = rec.QuotaC * (int) _pgmInfo.compileMode; //Mirror
            item.qB = rec.QuotaB;

            RalneVo.PrinefenMath.Point3D Offset0;

            // Head origin offsets for this group; Z also carries the piston offset for the current
            // loop index.
            Offset0.X=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0X;
            Offset0.Y=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Y;
            Offset0.Z=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Z+offsetZPistone;

            //Correzioni  di modifica orientamento
            double ortBsin = Math.Sin(alfa) * ((double[]) _aggregat.ToolDataInfo.tool["correctorX"].Value)[0] - Math.Cos(alfa) * (((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[0] / 2 + _usedAirQuota) + Math.Cos(alfa) * (double) _aggregat.ToolDataInfo.tool["offsetZ"].Value; //Su Y2
            // ortBsin and ortBcos split correctorX[0], half toolLength[0] plus clearance, and
            // offsetZ by sin and cos of alfa into a Y term and a Z term. At alfa 90, ortBsin
            // equals correctorX[0], and ortBcos equals offsetZ minus toolLength[0]/2 minus
            // clearance.
            double ortBcos = -Math.Cos(alfa) * ((double[]) _aggregat.ToolDataInfo.tool["correctorX"].Value)[0] - Math.Abs(Math.Sin(alfa)) * (((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[0] / 2 + _usedAirQuota) + Math.Abs(Math.Sin(alfa)) * (double) _aggregat.ToolDataInfo.tool["offsetZ"].Value; //Su Z

            // qX uses the shortened start X; qY and qZ add the tilt terms.
            item.qX = _qxStart + _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + Offset0.X;
            item.qY = _qyStart + _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + Offset0.Y + ortBsin;
            item.qZ = _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + ortBcos;

            //Modificata f156
            item.qI = _qxStart + _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + Offset0.X;
            // qJ and qK extend qY and qZ by (|QuotaZ| + clearance), with cos alfa on Y and sin
            // alfa on Z.
            item.qJ = _qyStart + _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + Offset0.Y + ortBsin + Math.Cos(alfa) * (Math.Abs(rec.QuotaZ) + _usedAirQuota);
            item.qK = _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + ortBcos + Math.Sin(alfa) * (Math.Abs(rec.QuotaZ) + _usedAirQuota);

            // assegno a zRitorno il minimo richiesto
            double airExtraface1 = ComputeAirQuoteSide1ForAnuba(rec.QuotaB, 3);
            // gDouble4 stacks ComputeAirQuoteSide1ForAnuba's result over the head Z offsets, plus
            // clearance and S.
            item.gDouble4 = airExtraface1 + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + _usedAirQuota + _pgmInfo.S; //toolLength e/2 -fulcro 

            // qRu = max(toolLength[4], toolLength/2) + clearance + H - gDouble2 + DEF_QARIALAME,
            // where gDouble2 is the start Y saved by CompileSetSaw.
            double qTmp = ((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[4] > _aggregat.toolLength / 2 ? ((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[4] : _aggregat.toolLength / 2;
            item.qRu = qTmp + _usedAirQuota + _pgmInfo.H - item.gDouble2 + DEF_QARIALAME; //Al sicuro nel sottopianificato in y

            return(true);
        }

        /// <summary>
        /// Returns |sin B|·offsetZ plus the largest of four terms: correctorZAria, -cos
        /// B·correctorX[0] + |sin B|·toolLength[0]/2, and cos B times (toolLength + correctorX) at
        /// index 2 and at index 4. B is used as a magnitude. Example: B 90 gives offsetZ +
        /// max(correctorZAria, toolLength[0]/2, about 0).
        /// </summary>
        private static double ComputeAirQuoteSide1ForAnuba(double quotaB, short nTool) {
            quotaB=Math.Abs(quotaB);

            double ortBsin,ortBcos,cor;
            ortBsin = Math.Abs(Math.Sin(Angle.DegreesToRadian(quotaB))) * (double) _aggregat.ToolDataInfo.tool["offsetZ"].Value;
            ortBcos = Math.Cos(Angle.DegreesToRadian(quotaB)) * (((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[2] + ((double[]) _aggregat.ToolDataInfo.tool["correctorX"].Value)[2]);
            double ortBcos2 = Math.Cos(Angle.DegreesToRadian(quotaB)) * (((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[4] + ((double[]) _aggregat.ToolDataInfo.tool["correctorX"].Value)[4]);
            double aria = -Math.Cos(Angle.DegreesToRadian(quotaB)) * ((double[]) _aggregat.ToolDataInfo.tool["correctorX"].Value)[0] + Math.Abs(Math.Sin(Angle.DegreesToRadian(quotaB))) * ((double[]) _aggregat.ToolDataInfo.tool["toolLength"].Value)[0] / 2;

            cor=Math.Max((double) _aggregat.ToolDataInfo.tool["correctorZAria"].Value, Math.Max(aria, Math.Max(ortBcos, ortBcos2)));
            ortBsin += cor;
            return(ortBsin);
        }

        /// <summary>
        /// Places a blade with no B or C rotation: qB is 0, and qA is ±90 for QuotaC near 0 or 180,
        /// or 180/0 otherwise. The choice follows the sign of the tool's offsetY or offsetX. The
        /// method also sets _modeNormal when the cut must run reversed, and sets _modeMirror for
        /// CompileLinearSaw.
        /// </summary>
        private static bool CompileXYSaw(RecMxPezzoIn rec, RecMxPezzoOut item, double offsetZPistone, ref String errorMessage) {
            ToolCodSubWork w2 = (ToolCodSubWork) _aggregat.ToolDataInfo.subType;
            item.qB = 0;
            item.T[11] = 1;

            RalneVo.PrinefenMath.Point3D Offset0;

            Offset0.X=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0X;
            Offset0.Y=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Y;
            Offset0.Z=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Z+offsetZPistone;

            //Calcolo del target in relazione al mirroraggio 
            item.qZ = _aggregat.toolLength / 2 + _usedAirQuota + _pgmInfo.S + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;

            // The clearance grows when S is below the program's maximum air height. For example,
            // maximum 80, S 50 and clearance 10 give 40.
            double tmpQAria = _usedAirQuota;
            if(_pgmInfo.S < _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir))
                tmpQAria = _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir) - _pgmInfo.S + tmpQAria;

            item.gDouble4 = _aggregat.toolLength / 2 + tmpQAria + _pgmInfo.S + _aggregat.ToolDataInfo.f_corZ + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + (double)_aggregat.ToolDataInfo.tool["offsetZ"].Value;
            // qK is qZ lowered by clearance plus depth; for example, clearance 10 and QuotaZ -20
            // lower it by 30.
            item.qK = item.qZ - (_usedAirQuota - rec.QuotaZ);

            double tickness; //Spessore targhetta (experimental)
            double halfTickness;
            double trigMove;
            int mirror;

            //Sega lama verticale o lamaX
            if(Math.Abs(Math.Abs(rec.QuotaC) - 180) < 0.001 || Math.Abs(rec.QuotaC) < 0.001) //Angolo 180-360,0-180
             {
                // Only enLAMAX or enLAMAROTANTE090 are accepted here; other subtypes fail with
                // message 12.
                switch(w2) {
                case ToolCodSubWork.enLAMAX:
                case ToolCodSubWork.enLAMAROTANTE090:
                    _modeMirror = true;
                    _modeNormal = false; //inizializzo il flag normal
                    // _modeNormal is set, and _modeMirror cleared, when offsetY ≥ 0 with
                    // maxRPMspindle 0 and start X > end X, or with maxRPMspindle 1 and start X <
                    // end X. An offsetY below 0 reverses both X tests.
                    if((double) _aggregat.ToolDataInfo.tool["offsetY"].Value >= 0) {
                        item.qA = -90;
                        if((int)_aggregat.ToolDataInfo.tool["maxRPMspindle"].Value==0) {
                            if(_qxStart > _qxEnd) {
                                //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = false; //se ho già dato la normalized devo cmq mettere il flag mirror false
                            }
                        }
                        else	{
                            if(_qxStart < _qxEnd) {
                                //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = false;
                            }
                        }
                    }
                    else {
                        item.qA = 90;
                        if((int)_aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 0) {
                            if(_qxStart < _qxEnd) {
                                _modeNormal = true;
                                _modeMirror = false;
                            }
                        }
                        else	{
                            if(_qxStart > _qxEnd) {
                                _modeNormal = true;
                                _modeMirror = false;
                            }
                        }
                    }
                    //Calcolo dei coseni/seni della posizione rotto-traslativa
                    _CosB = Math.Cos(Angle.DegreesToRadian(item.qB));
                    _SinB = Math.Sin(Angle.DegreesToRadian(item.qB));
                    _CosC = Math.Cos(Angle.DegreesToRadian(item.qA));
                    _SinC = Math.Sin(Angle.DegreesToRadian(item.qA));
                    // mirror is -1 when the cut runs toward smaller X and +1 otherwise; it signs
                    // the radius term in trigMove.
                    if(_qxStart > _qxEnd)
                        mirror = -1;
                    else
                        mirror = 1;
                    //I campi qX e qI hanno valori diversi
                    if(_pgmInfo.compileMode == AreaMode.Area_Mirror)// area in mirror
                    {
                        // In mirror area the X target is f_corX minus the end X while _modeMirror
                        // holds, or minus the start X after _modeNormal cleared it. In normal area
                        // it is f_corX plus the end X when _modeNormal is set, else plus the start
                        // X.
                        if(_modeMirror) //Taglio in mirror di una normalizzata
                            item.qX = _aggregat.ToolDataInfo.f_corX - _qxEnd;
                        else
                            item.qX = _aggregat.ToolDataInfo.f_corX - _qxStart;
                    }
                    else //area in normal
                     {
                        if(_modeNormal)
                            item.qX = _aggregat.ToolDataInfo.f_corX + _qxEnd;
                        else
                            item.qX = _aggregat.ToolDataInfo.f_corX + _qxStart;
                    }
                    //Sempre posizionata a mirror
                    _modeMirror=true;
                    // _modeMirror was forced true just above. So in mirror compile mode,
                    // CompileLinearSaw always takes its _modeMirror branch for these cuts.
                    item.qX = item.qX + _pgmInfo.pgmOffsetTotal.X + Offset0.X;
                    item.qI = item.qX;
                    tickness = 0;
                    halfTickness = 0;
                    // Half of ticknessSaw is added, signed like offsetY. A missing field or a
                    // negative thickness adds nothing.
                    if(_aggregat.ToolDataInfo.tool.ContainsField("ticknessSaw")) {
                        tickness = (double)_aggregat.ToolDataInfo.tool["ticknessSaw"].Value;
                        if(tickness >= 0) {
                            halfTickness = tickness / 2;
                            if((double)_aggregat.ToolDataInfo.tool["offsetY"].Value <= 0)
                                halfTickness *= -1;
                        }
                    }
                    // Example: diameter 300, _correction 1, start X < end X, offsetY 5 and
                    // thickness 4 give 150 + 5 + 2 = 157.
                    trigMove = (_aggregat.toolDiameter / 2 * _correction * mirror) + (double)_aggregat.ToolDataInfo.tool["offsetY"].Value + halfTickness;

                    item.qY = _qyStart + _aggregat.ToolDataInfo.f_corY + trigMove + _pgmInfo.pgmOffsetTotal.Y + Offset0.Y; //Mezza lama di spostamento
                    // With the Y mirror, H is subtracted again, so qY is relative to the mirrored
                    // origin.
                    item.qY = (_pgmInfo.mirrorY) ? item.qY - _pgmInfo.H : item.qY;
                    item.qJ = item.qY;
                    break;
                default:
                    errorMessage = _lang.GetMessage(12);
                    return(false);
                }
            }
            else {
                // Any QuotaC not near 0 or 180 lands here. Only enLAMAY or enLAMAROTANTE090 are
                // accepted.
                switch(w2) {
                case ToolCodSubWork.enLAMAY:
                case ToolCodSubWork.enLAMAROTANTE090:
                    _modeNormal = false;
                    // A reversed direction sets both _modeNormal and _modeMirror, so in mirror
                    // area CompileLinearSaw flips both deltas. The Y tests mirror the X branch:
                    // offsetX ≥ 0 with maxRPMspindle 0 reverses when start Y < end Y.
                    if((double)_aggregat.ToolDataInfo.tool["offsetX"].Value >= 0) {
                        item.qA = 180;
                        if((int)_aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 0) {
                            if(_qyStart < _qyEnd)
                            {
                                //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = true;
                            }
                        }
                        else	{
                            if(_qyStart > _qyEnd)
                            {
                                //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = true;
                            }
                        }
                    }
                    else {
                        item.qA = 0;
                        if((int)_aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 0) {
                            if(_qyStart > _qyEnd) {
    //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = true;
                            }
                        }
                        else	{
         
                            if(_qyStart < _qyEnd) {
                                //Controllo richiesta passata normalizzata
                                _modeNormal = true;
                                _modeMirror = true;
                            }
                        }
                    }
                    //Calcolo dei coseni/seni della posizione rotto-traslativa
                    _CosB = Math.Cos(Angle.DegreesToRadian(item.qB));
                    _SinB = Math.Sin(Angle.DegreesToRadian(item.qB));
                    _CosC = Math.Cos(Angle.DegreesToRadian(item.qA));
                    _SinC = Math.Sin(Angle.DegreesToRadian(item.qA));

                    // The sign is minus the compile-mode value when start Y < end Y, and plus that
                    // value otherwise.
                    mirror = (_qyStart < _qyEnd) ? -1 * (int) _pgmInfo.compileMode : (int) _pgmInfo.compileMode;

                    halfTickness = 0;
                    tickness = 0;
                    if(_aggregat.ToolDataInfo.tool.ContainsField("ticknessSaw")) {
                        tickness = (double)_aggregat.ToolDataInfo.tool["ticknessSaw"].Value;
                        if(tickness >= 0) {
                            halfTickness = tickness / 2;
                            if((double)_aggregat.ToolDataInfo.tool["offsetX"].Value <= 0)
                                halfTickness *= -1;
                        }
                    }
                    // trigMove combines the radius term, offsetX and half the thickness signed
                    // like offsetX. The start X is multiplied by the compile-mode value.
                    trigMove = (_aggregat.toolDiameter / 2 * _correction * mirror) + (double)_aggregat.ToolDataInfo.tool["offsetX"].Value + halfTickness;

                    item.qX = (_qxStart * (int)_pgmInfo.compileMode) + _aggregat.ToolDataInfo.f_corX + trigMove + _pgmInfo.pgmOffsetTotal.X + Offset0.X; //Mezza lama di spostamento
                    item.qI = item.qX;
                    // The Y target uses the end Y when _modeNormal is set, else the start Y.
                    if(_modeNormal)
                        item.qY = _qyEnd + _aggregat.ToolDataInfo.f_corY;
                    else
                        item.qY = _qyStart + _aggregat.ToolDataInfo.f_corY;
                    item.qY = item.qY + _pgmInfo.pgmOffsetTotal.Y + Offset0.Y;
                    item.qY = (_pgmInfo.mirrorY) ? item.qY - _pgmInfo.H : item.qY;
                    item.qJ = item.qY;
                    break;
                default:
                    errorMessage = _lang.GetMessage(12);
                    return(false);
                }
            }
            return(true);
        }

        /// <summary>
        /// Places a blade rotating in C or B on side 1. QuotaB must lie in (0, 90], and enFRESALAMA
        /// needs exactly 90. qA is QuotaC times the compile-mode value, minus 90 (or minus -90 when
        /// maxRPMspindle is 1), and qB becomes 90 - QuotaB. The method then fills the cached sines
        /// and cosines, qX/qY/qZ, gDouble4 and qI/qJ/qK, and clears _modeNormal.
        /// </summary>
        private static bool CompileRotantSaw(RecMxPezzoIn rec, RecMxPezzoOut item, double offsetZPistone, ref String errorMessage) {
            ToolCodSubWork w2 = (ToolCodSubWork) _aggregat.ToolDataInfo.subType;

            if(rec.QuotaB <= 0 || rec.QuotaB > 90) {
                errorMessage = _lang.GetMessage(1);
                return(false);
            }
            if(Math.Abs(rec.QuotaB - 90) > 0.001 && w2 == ToolCodSubWork.enFRESALAMA) {
                errorMessage = _lang.GetMessage(1);
                return(false);
            }
            //Lavorazione lama ruotante a 45 o normale
            Aggregat.ComputeUsedRotantAxe(item, _aggregat, rec.Gen5);
            item.qA = rec.QuotaC * (int) _pgmInfo.compileMode; //Mirror

            item.qB = 90; //angolo di base
            if((int) _aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 1)
                item.qB *= -1;
            // Example: QuotaC 30 with compile-mode value 1 and maxRPMspindle 0 gives qA = 30 - 90
            // = -60. QuotaB 90 gives qB 0, and QuotaB 60 gives qB 30.
            item.qA -= item.qB;
            item.qB = (90 - rec.QuotaB);
            if(_pgmInfo.compileMode == AreaMode.Area_Mirror)
                _modeMirror = true;

            // The clearance is raised to the program's maximum air height, as in CompileXYSaw.
            double tmpQAria = _usedAirQuota;
            if(_pgmInfo.S < _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir))
                tmpQAria = _pgmInfo.GetMaxHeightQAria(_aggregat.parMachine.DefaultAir) - _pgmInfo.S + tmpQAria ;

            double z1, rightMove;
            // z1 is half the tool length plus clearance. rightMove is toolFulcrum +
            // radius·_correction when maxRPMspindle is 0, and toolFulcrum - radius·_correction
            // otherwise.
            z1 = _aggregat.toolLength / 2 + _usedAirQuota;
            rightMove = _aggregat.toolDiameter / 2 * _correction;
            if((int) _aggregat.ToolDataInfo.tool["maxRPMspindle"].Value == 0) {
                rightMove = -rightMove;
            }
            rightMove = _aggregat.toolFulcrum - rightMove; //A dx o sx correttore
            // These are computed from 90 - QuotaB before the block below. Setting item.qB to 0
            // there leaves these cached values, and the positions built from them, unchanged.
            _CosB = Math.Cos(Angle.DegreesToRadian(item.qB));
            _SinB = Math.Sin(Angle.DegreesToRadian(item.qB));
            _CosC = Math.Cos(Angle.DegreesToRadian(item.qA));
            _SinC = Math.Sin(Angle.DegreesToRadian(item.qA));

            RalneVo.PrinefenMath.Point3D Offset0;

            Offset0.X=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0X;
            Offset0.Y=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Y;
            Offset0.Z=_aggregat.parMachine.ParHead[item.Ngroup-1].Offs0Z+offsetZPistone;

            // For a Fiveaxisropot reference spindle with a subtype other than 85, Offset1 is added
            // to Z and qB is set to 0. Any head offsets are rotated by qA + toolAlfaOffset:
            // offsetHeadX is subtracted along that direction, and offsetHeadY1 + offsetHeadY2 is
            // applied across it.
            if ((_aggregat.ReferenceAggragat>0) && (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].SpindleType==(ElectroSpindleType.Fiveaxisropot)) && (_aggregat.ToolDataInfo.subType!=85)) {
                    Offset0.Z=Offset0.Z+_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].Offset1; //Non docrà essere mai 0
                    item.qB=0;
                    if ((_aggregat.ReferenceAggragat>0) && (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].SpindleType==(ElectroSpindleType.Fiveaxisropot))) {
                        if ((_aggregat.offsetHeadX>0.001) || (_aggregat.offsetHeadY1>0.001) || (_aggregat.offsetHeadY2>0.001)) {
                            Offset0.X=Offset0.X-(_aggregat.offsetHeadX)*Math.Cos(Angle.DegreesToRadian((item.qA+_aggregat.toolAlfaOffset)));
                            Offset0.Y=Offset0.Y-(_aggregat.offsetHeadX)*Math.Sin(Angle.DegreesToRadian((item.qA+_aggregat.toolAlfaOffset)));

                            Offset0.X=Offset0.X+(-(_aggregat.offsetHeadY1+_aggregat.offsetHeadY2))
                                        *Math.Sin(Angle.DegreesToRadian((item.qA+_aggregat.toolAlfaOffset)));

                            Offset0.Y=Offset0.Y+((_aggregat.offsetHeadY1+_aggregat.offsetHeadY2))
                                        *Math.Cos(Angle.DegreesToRadian((item.qA+_aggregat.toolAlfaOffset)));

                        }
                    }
                }
                else if ((_aggregat.ReferenceAggragat>0) && (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].SpindleType==(ElectroSpindleType.Fiveaxisropot)) && (_aggregat.ToolDataInfo.subType==85)) {
                    // For subtype 85 on the same spindle type, the tool direction from qB and qA
                    // is converted to the spindle's own angle pair using Offset2, and that pair
                    // replaces qA and qB. With head offsets set, InverseKinematic on a zero point
                    // with those angles gives the shift added to Offset0.
                    RalneVo.PrinefenMath.Vector3D RotantVector=new RalneVo.PrinefenMath.Vector3D();
                    double Alpha, Beta;
                    RotantVector=RalneVo.PrinefenMath.Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(-90+item.qB),Angle.DegreesToRadian(item.qA));
                    RalneVo.PrinefenMath.Angle.GetCAAxisPrismaFromVector(RotantVector,Angle.DegreesToRadian(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].Offset2),out Beta,out Alpha);
                    item.qA=Angle.RadianToDegrees(Alpha);
                    item.qB=Angle.RadianToDegrees(Beta);

                    if ((_aggregat.ReferenceAggragat>0) && (_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].SpindleType==(RalneVo.Tecno.v2.ElectroSpindleType.Fiveaxisropot))) {
                        if ((_aggregat.offsetHeadX>0.001) || (_aggregat.offsetHeadY1>0.001) || (_aggregat.offsetHeadY2>0.001)) {
                            RalneVo.ElabSpline.v2.RowIsoProfile coord1=new RalneVo.ElabSpline.v2.RowIsoProfile();
                            coord1.PointXYZ.X=0;
                            coord1.PointXYZ.Y=0;
                            coord1.PointXYZ.Z=0;
                            coord1.A=Angle.RadianToDegrees(Alpha);
                            coord1.B=Angle.RadianToDegrees(Beta);
                            RalneVo.ElabSpline.v2.RowIsoProfile coord2=RalneVo.Elaborator.v2.FiveAxis.InverseKinematic(_aggregat,coord1,(_aggregat.parCorrector.Spindle[_aggregat.ReferenceAggragat-1].Offset2), true);
                            Offset0.X=Offset0.X+coord2.PointXYZ.X;
                            Offset0.Y=Offset0.Y+coord2.PointXYZ.Y;
                            Offset0.Z=Offset0.Z+coord2.PointXYZ.Z;
                        }
                    }
                }

            // qZ adds z1·cos B and rightMove·sin B to the tool Z corrector, offsetZ, S, the
            // program offset and the head Z offset.
            item.qZ = z1 * _CosB; //offset di z perchè ha valore negativo
            double z3 = rightMove * _SinB;
            item.qZ = item.qZ + z3 + _aggregat.ToolDataInfo.f_corZ + (double) _aggregat.ToolDataInfo.tool["offsetZ"].Value + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z;
            // gDouble4 uses the raised clearance and adds half the length times cos B, plus the
            // fulcrum and the radius times sin B.
            item.gDouble4 = _aggregat.ToolDataInfo.f_corZ + (double) _aggregat.ToolDataInfo.tool["offsetZ"].Value + _pgmInfo.S + _pgmInfo.pgmOffsetTotal.Z + Offset0.Z + _aggregat.toolLength / 2 * _CosB + _aggregat.toolFulcrum * _SinB + tmpQAria + (_SinB * (_aggregat.toolDiameter / 2));

            // qX and qY project z1 by sin B and qA, then subtract rightMove projected by cos B and
            // qA. They start from the end point when _modeMirror is set, else from the start
            // point. X also multiplies by the compile-mode value, with 0 counting as 1.
            item.qX = z1 * _SinB * _CosC;

            if(_modeMirror) {
                item.qX = item.qX + (_qxEnd * ((_pgmInfo.compileMode == 0) ? 1 : (short)_pgmInfo.compileMode));
            }
            else {
                item.qX = item.qX + (_qxStart * ((_pgmInfo.compileMode == 0) ? 1 : (short)_pgmInfo.compileMode));
            }
            z3 = rightMove * _CosB * _CosC;
            item.qX = item.qX - z3 + _aggregat.ToolDataInfo.f_corX + _pgmInfo.pgmOffsetTotal.X + Offset0.X ;
            item.qY = z1 * _SinB * _SinC;
            if(_modeMirror) {
                item.qY = item.qY + _qyEnd;
            }
            else {
                item.qY = item.qY + _qyStart;
            }
            z3 = rightMove * _CosB * _SinC;
            item.qY = item.qY - z3 + _aggregat.ToolDataInfo.f_corY + _pgmInfo.pgmOffsetTotal.Y + Offset0.Y; //mezza lama
            if(_pgmInfo.mirrorY)
                item.qY-= _pgmInfo.H;
            
            //Step2
            z3 = _usedAirQuota - rec.QuotaZ;
            // qI/qJ/qK move back along the tool axis by (clearance - QuotaZ). For example,
            // clearance 10 and QuotaZ -20 give 30, so with qB 0, qK = qZ - 30, and qI and qJ equal
            // qX and qY.
            item.qK = item.qZ - (z3 * _CosB);
            item.qI = item.qX - (z3 * _SinB * _CosC);
            item.qJ = item.qY - (z3 * _SinB * _SinC);

            // With _modeNormal false, CompileLinearSaw never reverses a rotating cut in normal
            // area; in mirror area _modeMirror still applies.
            _modeNormal = false; //Disinnesco la normalizzazione
            return(true);
        }
        
        /// <summary>
        ///Controlla passate con partenza dal fondo
        /// </summary>
        /// <param name="rec">record input</param>
        /// <param name="item">record output</param>
        static private void InvertQYProgrammed(RecMxPezzoIn rec, RecMxPezzoIn recPrevious, RecMxPezzoOut item) {
            //Uso il dato memorizzato nel setup per la quota di inizio in y
            _itemSetup.gDouble2 = rec.QuotaY;
            //NB tutte le variabili sono in "lunghezza" del pezzo ovvero XY inizio e fine scambiate
            item.qUsp = recPrevious.QuotaY;
        }

        /// <summary>
        /// Controlla passate con partenza dal fondo
        /// </summary>
        /// <param name="rec">record input</param>
        /// <param name="item">record output</param>
        static private void InvertQXProgrammed(RecMxPezzoIn rec, RecMxPezzoIn recPrevious, RecMxPezzoOut item) {
            // Sets the setup's gDouble1 to this record's programmed X and the cut record's rf to
            // recPrevious's programmed X, so start and end exchange without the half-chord
            // shortening.
            _itemSetup.gDouble1 = rec.QuotaX;
            //NB tutte le variabili sono in "lunghezza" del pezzo ovvero XY inizio e fine scambiate
            item.rf = recPrevious.QuotaX;
        }
        
        /// <summary>
        /// Gestione mirror y
        /// </summary>
        /// <param name="rec">record input</param>
        /// <param name="recNext">record successivo</param>
        static private void MirrorYLamata(RecMxPezzoIn rec, RecMxPezzoIn recNext) {
            // Replaces each Y with H minus Y; for example, H 600 turns 100 into 500. Unlike the
            // inline mirror in CompileSetSaw, it swaps neither the points nor X and leaves QuotaC
            // unchanged.
            rec.QuotaY = _pgmInfo.H - rec.QuotaY;
            recNext.QuotaY = _pgmInfo.H - recNext.QuotaY;
        }

    }
}
