using System;

namespace RalneVo.Elaborator.v2
{
    enum OptimizeError
    {

        QUOTA_BETA_NON_AMM = 1,
        QUOTA_NON_AMM = 2,
        Q_RALLE_NON_AMM = 3,
        Q_RALLU_NON_AMM = 4,
        OP_NON_AMMESSA = 5, // Di tutti i tipi
        OP_FACCIA_NON_AMM = 6,
        VEL_FOR_NON_IMP = 7,
        GIRI_NONOK = 8,
        LAVOR_FUORI_PEZZO = 9,
        MAXGIRI_NON_DEFIN = 10,
        VEL_INS_NON_IMP = 11,
        ATTREZZAGGIO_NOK = 12,
        FORI_FUORI_PANN = 13,
        TROPPE_LINEE = 14,
        FILE_DEBUG = 15,
        FUORI_LIM_ORIZ = 16,
        FUORI_LIM_LATE = 17,
        FUORI_LIM_FRES = 18,
        FUORI_LIM_LAMA = 19,
        FUORI_LIM_VERT = 20,
        QUOTE_ALFABETA_NON_AMM = 21,
        ERR_OPENPARGRU = 36,
        ERR_TOOL_NOTFOUND = 37,
        ERR_PUNTA_NOTSPECIFIED = 38,
        ERR_QUOTA_TROPPO_PROFONDA = 39,
        ERR_NOCRF_INTERP4ASSI = 40,
        ROTAZIONE_NOK = 41,
        ERR_INVALID_SPINDLE = 42,
        
        FUORI_LIM_X = 100,
        FUORI_LIM_Y = 101,
        FUORI_LIM_Z = 102,
        FUORI_LIM_Z_HEAD = 103,

        ERR_AREA_NOK = 150,

        ERR_PROGDIAM_SIDENOK = 200,

        ERR_FILE_NOTFOUND = 1000,
        ERR_FILE_NOTLOAD = 1001,
    };

    enum CustomerType
    {
        General,
        Bratelix,
        Privera
    };

    public enum enOptimizeOrder
    {
        orderNone,
        orderXpos,
        orderXneg,
        orderGeneric,
        orderSequence
    };

    public enum enOptimizeOrderWork
    {
        wkDrill = 81,
        wkRouter = 89,
        wkAngolarRouter = 91,
        wkSaw = 95,
        wkInsert = 50
    };

    public enum enSideOrder
    {
        orderXpos,
        orderXneg
    };

    public enum ProgramType : short
    {
        programTCN,
        programCNC
    };

    public enum BetaProgMode : short
    {
        betaNegativeValue = 0,
        betaPositiveValue = 1
    };

    /// <summary>
    /// Elenco degli ordinamenti applicabili alla lavorazione
    /// </summary>
    public enum OrderMode : short
    {
        /// <summary>Nessun ordinamento</summary>
        NoOrder = 0,
        /// <summary>Ordinamento crescente delle X</summary>
        XIncreasing = 1,
        /// <summary>Ordinamento decrescente delle X</summary>
        XDecreasing,
        /// <summary>Ordinamento per famiglia operazione</summary>
        ByCodop,
        /// <summary>Ordinamento per sequenza operazione</summary>
        BySequence,
        /// <summary>Ordinamento crescente delle Y</summary>
        YIncreasing,
        /// <summary>Ordinamento decrescente delle Y</summary>
        YDecreasing,
        /// <summary>Ordinamento per cammino minimo</summary>
        ShortestPath
    };

    /// <summary>
    /// Enumerato per la visualizzazione della faccia di lavorazione
    /// </summary>
    public enum AreaMode : short
    {
        /// <summary>
        /// Area specchiata
        /// </summary>
        Area_Mirror = -1,
        /// <summary> Indeterminato </summary>
        Area_NoDefined = 0,
        /// <summary>
        /// Normale visualizzazione
        /// </summary>
        Area_Normal = 1
    };

    /// <summary>
    /// Enumerato per la visualizzazione dei vicoli nel disegno
    /// </summary>
    public enum VicesMode : short
    {
        /// <summary>
        /// Vice_Disabled non visualizza il vicolo
        /// </summary>
        Vice_Disabled = -1,
        /// <summary> Indeterminato </summary>
        Vice_NoDefined = 0,
        /// <summary>
        /// Vice_Enabled visualizza il vicolo
        /// </summary>
        Vice_Enabled = 1
    };

    // Input parameter
    public enum ExeField : short
    {
        N_Field = 0,
        M_Field,
        S_Field,
        A_Field,
        T_Field,
        R_Field,
        N1_Field,
        M1_Field,
        S1_Field,
        A1_Field,
        T1_Field,
        R1_Field,
        // Definisce la faccia di sicurezza (nostro 0) nel caso di utilizzo della faccia 0
        NC_Field,
        MC_Field,
        SC_Field,
        AC_Field,
        TC_Field,
        RC_Field,
        N1C_Field,
        M1C_Field,
        S1C_Field,
        A1C_Field,
        T1C_Field,
        R1C_Field,
        // Definisce la faccia di sicurezza comune alle facce di lavorazione (nostro x:n)
        NC0_Field,
        MC0_Field,
        SC0_Field,
        AC0_Field,
        TC0_Field,
        RC0_Field,
        // Definisce la faccia di sicurezza comune alle facce di lavorazione x:-n
        NC1_Field,
        MC1_Field,
        SC1_Field,
        AC1_Field,
        TC1_Field,
        RC1_Field,
        // Vengono utilizzate per la selezione lato in caso di bloccchi fiancati
        Nbis_Field,
        Mbis_Field,
        Sbis_Field,
        Abis_Field,
        Tbis_Field,
        Rbis_Field,
        N1bis_Field,
        M1bis_Field,
        S1bis_Field,
        A1bis_Field,
        T1bis_Field,
        R1bis_Field,
        // Definisce la faccia di sicurezza (nostro 0) nel caso di utilizzo della faccia 0
        NCbis_Field,
        MCbis_Field,
        SCbis_Field,
        ACbis_Field,
        TCbis_Field,
        RCbis_Field,
        N1Cbis_Field,
        M1Cbis_Field,
        S1Cbis_Field,
        A1Cbis_Field,
        T1Cbis_Field,
        R1Cbis_Field,
        // Definisce la faccia di sicurezza comune alle facce di lavorazione (nostro x:n)
        NC0bis_Field,
        MC0bis_Field,
        SC0bis_Field,
        AC0bis_Field,
        TC0bis_Field,
        RC0bis_Field,
        // Definisce la faccia di sicurezza comune alle facce di lavorazione x:-n
        NC1bis_Field,
        MC1bis_Field,
        SC1bis_Field,
        AC1bis_Field,
        TC1bis_Field,
        RC1bis_Field,
    };

    // Type of Area push or pull
    public enum AreaType : short
    {
        Field_Push = 0,
        Field_Pull = 1
    };

    // Type of wrap projection
    enum WrapProjection
    {
        None = 0,
        Wrap = 1,
        Projecion = 2
    };

    // Aggregat rotation
    public enum AggregatRotation : short
    {
        RotM03 = 0, RotDefault = RotM03,
        RotM04 = 0x01,
        RotM03M04 = 0x02
    }

    // Piece rotation
    public enum PieceRotation : short
    {
        RotationNone = 0,
        Rotation90Pos,
        Rotation90Neg
    }

    // Attrezzo
    public enum ToolCodWork : short
    {
        enFORO = 1,
        enFRESA = 2,
        enLAMA = 3,
        enINSERIMENTO = 4,
        enMASCHIATORE = 5,
        enTASTATORI = 6
    };

    public enum ToolCodSide : short
    {
        enToolSide1 = 1,
        enToolSide2 = 2,
        enToolSide12 = 3,
        enToolSide3 = 4,
        enToolSide4 = (short) (1 << 3),
        enToolSide5 = (short) (1 << 4),
        enToolSide6 = (short) (1 << 5),
        enToolSide35 = 4 + 16,
        enToolSide46 = 8 + 32,
        enToolSide3456 = 4 + 8 + 16 + 32,
        enToolSide13456 = 1 + 4 + 8 + 16 + 32,
        enToolSide123456 = 1 + 2 + 4 + 8 + 16 + 32
    };

    public enum ToolCodSubWork : short
    {
        enFOROCIECO = 0,
        enFOROPASSANTE = 1,
        enFOROSVASATO = 2,
        enFOROLAMATA = 3,
        enFITTINGXCIECO = 4,
        enFITTINGXPASSANTE = 5,
        enFITTINGYCIECO = 6,
        enFITTINGYPASSANTE = 7,
        enFOROCERNIERA = 8,
        enFOROROTANTE = 9,
        enFOROGENERICO = 10,
        enFRESAPASSANTE = 40,
        enFRESASAGOMATA = 41,
        enFRESATOROIDALE = 42,
        enFRESAROTANTE = 43,
        enFRESALEVIGATORE = 44,
        enFRESATAGLIO = 45,
        enFRESAGENERICO = 46,
        enFRESAROTANTEDISASSATAY = 47,
        enFRESAROTANTEDISASSATAX = 48,
        enFRESAROTANTE2PUNTE = 49,
        enFRESAROTANTE4PUNTE = 50,
        enFRESALAMAROTANTE = 51,
        enFRESASAGOMATORE = 52,
        enFRESANOCHING = 53,
        enFRESALAMA = 54,
        enFRESAMULTIFRESA = 55,
        enFRESACOLIBRI = 56,
        enFRESAANUBA = 57,
        enFRESASOTTOSQUADRA = 58,
        enFRESAROTANTE_SCASSOSERRATURA = 59,
        enFRESAROTANTE_1PUNTA_FACCIA2 = 60,
        enFRESAROTANTE_2PUNTE_FACCIA2 = 61,
        enFRESAALAMA = 62,
        enFRESAMULTIPROFILO = 63,
        enCUFFIAPARATRUCIOLO = 64,
        enFRESATAGLIOFMP = 65,
        enFRESASAGOMATAFMP = 66,
        enFRESATOROIDALEFMP = 67,
        enLAMAFMP = 68,
        enFIVEMOTIONPLUS = 69,
        enFRESAMOLAGIORETTILINEA = 70,
        enFRESASCANALATURA = 71,
        enFRESAFRESAF3 = 72,

        enLAMAX = 80,
        enLAMAY = 81,
        enLAMAZ = 82,
        enLAMAROTANTE090 = 83,
        enLAMAROTANTE0360 = 84,
        enLAMAGENERICA = 85,
        enSCANALATURAROTANTE = 86,
        enBUSSOLA = 120,
        enBASETTA = 121,
        enBARILOTTO = 122,
        enSPINA = 123,
        enCERNIERA = 124,
        enREGGIPIANO = 125,
        enSPRUZZACOLLA = 126,
        enGENERICO = 127,
        enPIPETTA = 128,
        enCARIGLIONE = 129,

        enMASCHIATORESTANDARD = 160,

        enMISURAX = 171,
        enMISURAY = 172,
        enMISURAZ = 173
    };
}
