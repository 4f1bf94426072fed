/*
 * Declares the numeric code tables for the piece model and two records that locate and hold one
 * work entry. The tables cover operation-code spans, single operation codes, parameter kinds, tool
 * and function selectors, update and compute bit masks, and side values. The enums carry no logic;
 * their numbers only matter where other code compares or stores the raw values. Renumbering or
 * inserting a member therefore changes what such code sees. The records PieceAddressLav and
 * PieceOneLav are plain field bags with no methods.
 */
using System;

namespace RalneVo.CadPiece.v2
{
  /// <summary>
  /// Most members come in I_/E_ pairs giving a low and a high number, e.g. I_COP_MACRO 1001 and
  /// E_COP_MACRO 2000. Several names share a value: MIN_COPCODE and I_COP_CUSTOM are both 1;
  /// MAX_COPCODE, E_COP_SUB and E_COP_PLUGIN are all 9999; E_COP_PART and E_COP_LINARC are both
  /// 2400. Equality tests still work by value, but ToString or Enum.GetName on such a value may
  /// return any of the equal names.
  /// </summary>
  public enum CAD_RANGECODES : short
  {
    MIN_COPCODE = 1,
    MAX_COPCODE = 9999,
    I_COP_CUSTOM = 1,
    E_COP_CUSTOM = 1000,
    /// <summary>
    /// N_COP_ARC and N_COP_LINE have no I_/E_ partner, and their values 50 and 25 also lie
    /// numerically inside 1 to 1000.
    /// </summary>
    N_COP_ARC = 50,
    N_COP_LINE = 25,
    I_COP_MACRO = 1001,
    E_COP_MACRO = 2000,
    I_COP_PART = 2001,
    E_COP_PART = 2400,
    /// <summary>
    /// The span 2010 to 2014 sits inside 2001 to 2400 and holds the same numbers as COPSUB0 to
    /// COPSUB4 in CAD_CODES.
    /// </summary>
    I_COP_SUB0 = 2010,
    E_COP_SUB0 = 2014,
    I_COP_SUBADD = 2030,
    E_COP_SUBADD = 2049,
    /// <summary>
    /// The span 2300 to 2400 also sits inside 2001 to 2400 and shares its upper number.
    /// </summary>
    I_COP_LINARC = 2300,
    E_COP_LINARC = 2400,
    I_COP_HIDE = 2401,
    E_COP_HIDE = 2700,
    I_COP_FNZCST = 2701,
    E_COP_FNZCST = 2800,
    I_COP_WMCR = 2801,
    E_COP_WMCR = 3000,
    /// <summary>
    /// The span 3001 to 9999 encloses 4901 to 5000 and 5001 to 9999. A code such as 4950 therefore
    /// falls in two spans, and the span a check reports depends on the order it tests them.
    /// </summary>
    I_COP_SUB = 3001,
    E_COP_SUB = 9999,
    I_COP_CLIENT = 4901,
    E_COP_CLIENT = 5000,
    I_COP_PLUGIN = 5001,
    E_COP_PLUGIN = 9999
  }

  /// <summary>
  /// The values fall inside CAD_RANGECODES spans. COPIF 2001 equals I_COP_PART, and COPFOR 2801
  /// equals I_COP_WMCR. The numbering has gaps, such as 2003 and 2004. Of the A series 2102 and
  /// 2103 are unnamed, and only COPL01 and COPL24 of the L series are named.
  /// </summary>
  public enum CAD_CODES : short
  {
    COPIF = 2001,
    COPENDIF = 2002,
    COPELSE = 2005,
    COPMCRPNT = 2006,
    COPPRGVAR = 2007,
    COPVARALL = 2008,
    COPPRGERROR = 2009,
    COPSUB0 = 2010,
    COPSUB1 = 2011,
    COPSUB2 = 2012,
    COPSUB3 = 2013,
    COPSUB4 = 2014,
    COPPRGVAR_T = 2015,
    COPMCRPNTE = 2016,
    COPEXIT = 2017,
    COPELSEIF = 2018,
    COPWARNING = 2019,
    COPNEWSIDE = 2020,
    COPSUBSIDE = 2021,
    COPNOP = 2022,
    COPA01 = 2101,
    COPA04 = 2104,
    COPA05 = 2105,
    COPA06 = 2106,
    COPA07 = 2107,
    COPA08 = 2108,
    COPA09 = 2109,
    COPA10 = 2110,
    COPL01 = 2201,
    COPL24 = 2224,
    /// <summary>
    /// These four codes, 2410 to 2413, fall in the span 2401 to 2700.
    /// </summary>
    COPGPNT = 2410,
    COPGSET = 2411,
    COPGLINE = 2412,
    COPGARC = 2413,
    /// <summary>
    /// The codes 2801 to 2813 fall in the span 2801 to 3000, and 2803 and 2807 to 2812 have no
    /// member.
    /// </summary>
    COPFOR = 2801,
    COPENDFOR = 2802,
    COPMCRVAR = 2804,
    COPBREAK = 2805,
    COPCONTINUE = 2806,
    COPMCRVAR_T = 2813
  }

  /// <summary>
  /// Unlike most enums here this one is int-based. Values run from 1 to 8981 in separate blocks,
  /// and 0, the default, is no member.
  /// </summary>
  public enum CAD_KINDPAR : int
  {
    PRQX = 1,
    PRQY = 2,
    PRQZ = 3,
    PRQA = 4,
    PRQB = 5,
    PRSIDE = 6,
    PRQI = 31,
    PRQJ = 32,
    PRQK = 33,
    PRVERSO = 34,
    PRPIANO = 35,
    PRRAD_RF = 36,
    PRCORNER_HI = 37,
    PRCORR_TOZP = 38,
    PRCORR_CONT = 39,
    PRCORR_RF = 40,
    PRCORR_AXEB = 41,
    PRCORR_MODE = 42,
    PRTOOL_AUTO = 44,
    PRCORR_RED = 45,
    PRCORR_REDABS = 46,
    PRDIRZ = 47,
    PRREL_BETA = 48,
    PRCORR_CHG = 49,
    PRSETUP_NEXT = 50,
    PRDIRZ_HOOK = 52,
    PRDIR_VERT = 53,
    PRN_MAC = 201,
    PRN_GRP = 203,
    PRN_SUBGRP = 204,
    PRN_TOOL = 205,
    PRTIPO_TOOL = 1001,
    PRFI_TOOL = 1002,
    PRSTPR_Q5 = 8001,
    PRSTPR_Q6 = 8002,
    PRSTPR_Q7 = 8003,
    PRSTPR_Q8 = 8004,
    PRSTPR_Q9 = 8005,
    PRSTPR_I5 = 8006,
    PRSTPR_I6 = 8007,
    PRSTPR_I7 = 8008,
    PRSTPR_I8 = 8009,
    PRSTPR_I9 = 8010,
    PRASSINC_P1 = 8014,
    PRASSINC = 8015,
    PRRADIUS = 8017,
    PRVERSO1 = 8018,
    PRROTAUTO = 8019,
    PRQX1 = 8020,
    PRQY1 = 8021,
    PRQZ1 = 8022,
    PRQX2 = 8023,
    PRQY2 = 8024,
    PRQZ2 = 8025,
    PRQX3 = 8026,
    PRQY3 = 8027,
    PRQZ3 = 8028,
    PRQX4 = 8029,
    PRQY4 = 8030,
    PRQZ4 = 8031,
    PRANG30 = 8032,
    PRANG45 = 8033,
    PRANG90 = 8034,
    PRQI1 = 8035,
    PRQJ1 = 8036,
    PRQK1 = 8037,
    PRQI2 = 8038,
    PRQJ2 = 8039,
    PRQK2 = 8040,
    PRVET = 8041,
    PRVET1 = 8042,
    PRVET2 = 8043,
    PRANG = 8044,
    PRANG1 = 8045,
    PRANG2 = 8046,
    PRTG_IN = 8048,
    PRTG_OUT = 8049,
    PRGEO_SOL = 8050,
    PROFFX = 8054,
    PROFFY = 8055,
    PROFFZ = 8056,
    PRCONDIZ1 = 8060,
    PRCONDIZ2 = 8061,
    PRCONDIZ3 = 8062,
    PRLOGIC1 = 8065,
    PRLOGIC2 = 8066,
    PRLOGIC3 = 8067,
    /// <summary>
    /// Numeric order differs from name order: 8070 to 8075 are PRESPR1, 3, 5, 2, 4, 6.
    /// Enum.GetValues, which sorts by value, lists them in that order.
    /// </summary>
    PRESPR1 = 8070,
    PRESPR3 = 8071,
    PRESPR5 = 8072,
    PRESPR2 = 8073,
    PRESPR4 = 8074,
    PRESPR6 = 8075,
    PRNOENDIF = 8076,
    PRREPORT = 8084,
    PRSIDE_AUTO = 8090,
    PRSIDE_IN = 8091,
    PRSETSUBPATH = 8092,
    PRSETSUBEXT = 8093,
    PRSETGEO = 8094,
    PRSETEMPTY = 8095,
    PRMULTIPLE = 8096,
    PRSIDE1 = 8097,
    PRSETMCRNAM = 8098,
    PRSTARTEND = 8100,
    PRLKPROFILE = 8101,
    PRMIRRORX = 8103,
    PRMIRRORY = 8104,
    PRMIRRORXY = 8105,
    PRMIRROR = 8106,
    PRASSINC_PN = 8107,
    PRLINK_PN = 8108,
    PRCOUNT_PN = 8109,
    PRLINK_XY = 8110,
    PRSIDEPOS = 8111,
    PRSIDENEG = 8112,
    PRCOUNT_PNX = 8113,
    PRCOUNT_PNY = 8114,
    PRREP_ONLY = 8115,
    PRTABLE_REP = 8116,
    PRSETLAVNAM = 8117,
    PRSTRETCH = 8118,
    PRFATSTR = 8119,
    PRSTR3D = 8120,
    PRQINX = 8121,
    PRQINY = 8122,
    PRQINZ = 8123,
    PRIN_DX = 8124,
    PRIN_DY = 8125,
    PROUT_DX = 8126,
    PROUT_DY = 8127,
    PRCOPPOINT = 8130,
    PRCOPSETUP = 8131,
    PRRECT_XY = 8132,
    PRPOLARE = 8133,
    PRCORR_RF2 = 8134,
    PRCRF_INIT = 8135,
    PRCRF_END = 8136,
    PRSTOOLPR = 8137,
    PRRECT_XNOY = 8138,
    PRRECT_YNOX = 8139,
    PR_EMPTY = 8140,
    PREMP_ISLE = 8141,
    PREMP_EXT = 8142,
    PREMP_OVER = 8143,
    PREMP_ZINI = 8144,
    PREMP_ZEND = 8145,
    PREMP_ZDLT = 8146,
    PREMP_ZARIA = 8147,
    PREMP_Z2 = 8148,
    PREMP_ONLY = 8149,
    PREMP_MAC = 8150,
    PREMP_GR = 8151,
    PREMP_SGR = 8152,
    PREMP_TOOL = 8153,
    PREMP_TIPT = 8154,
    PREMP_FEEDIN = 8155,
    PREMP_FEEDROT = 8156,
    PREMP_FEEDINT = 8157,
    PREMP_FEEDARIA = 8158,
    PREMP_T2 = 8159,
    PREMP_MAC2 = 8160,
    PREMP_GR2 = 8161,
    PREMP_SGR2 = 8162,
    PREMP_TOOL2 = 8163,
    PREMP_TIPT2 = 8164,
    PREMP_FEEDIN2 = 8165,
    PREMP_FEEDROT2 = 8166,
    PREMP_OVER2 = 8167,
    PREMP_OUTRF = 8168,
    PR_SPLINE = 8170,
    PRSPL_ONLY = 8171,
    PRSPL_MODO = 8172,
    PRSPL_STEP = 8173,
    PREMP_INEN = 8174,
    PREMP_INTIPO = 8175,
    PREMP_INLL = 8176,
    PREMP_INANG = 8177,
    PREMP_INZETA = 8178,
    PREMP_INFEED = 8179,
    PRIN_EN = 8180,
    PRIN_TIPO = 8181,
    PRIN_LL = 8182,
    PRIN_ANG = 8183,
    PRIN_ZETA = 8184,
    PROUT_EN = 8185,
    PROUT_TIPO = 8186,
    PROUT_LL = 8187,
    PROUT_ANG = 8188,
    PROUT_ZETA = 8189,
    PRIN_FEED = 8190,
    PROUT_FEED = 8191,
    PRSTPR_Q1 = 8192,
    PRSTPR_Q2 = 8193,
    PRSTPR_Q3 = 8194,
    PRSTPR_Q4 = 8195,
    PRSTPR_I1 = 8196,
    PRSTPR_I2 = 8197,
    PRSTPR_I3 = 8198,
    PRSTPR_I4 = 8199,
    PRSUB_J = 8350,
    /// <summary>
    /// No named member lies between the members of each pair that follows. PRSETMCRVAR to
    /// PRSETMCRVARN covers 300 values. The next two pairs cover 50 values each, and the four pairs
    /// from 8900 cover 20 each.
    /// </summary>
    PRSETMCRVAR = 8500,
    PRSETMCRVARN = 8799,
    PRSETMCRNI = 8800,
    PRSETMCRNIN = 8849,
    PRSETMCRSTRI = 8850,
    PRSETMCRSTRN = 8899,
    PRSET_DIRNI = 8900,
    PRSET_DIRNIN = 8919,
    PRN_DIRNI = 8920,
    PRN_DIRNIN = 8939,
    PRSET2_DIRNI = 8940,
    PRSET2_DIRNIN = 8959,
    PRSET_DIRSTRI = 8960,
    PRSET_DIRNISTRN = 8979,
    /// <summary>
    /// These two are single adjacent values, 8980 and 8981, not a pair bounding a block.
    /// </summary>
    PRN_JNI = 8980,
    PRSET_JNI = 8981
  }

  /// <summary>
  /// Members take implicit values 0 to 6, so enModelSetup is also the default value.
  /// </summary>
  public enum CAD_TIPOMODEL : short
  {
    enModelSetup,
    enModelLinear,
    enModelArc,
    enModelCircle,
    enModelRect,
    enModelPoligon,
    enModelOval
  }

  /// <summary>
  /// Values run from 1 to 25, so a default CAD_PRTOOL holds 0, which matches no member.
  /// </summary>
  public enum CAD_PRTOOL : short
  {
    TOOL_BREAK = 1,
    TOOL_DEPLACE = 2,
    TOOL_INVERT = 3,
    TOOL_STRETCH = 4,
    TOOL_LINK = 5,
    TOOL_CONNECT = 6,
    TOOL_LINKAUTO = 7,
    TOOL_FILLET = 8,
    TOOL_SMUSSO = 9,
    TOOL_CORNER = 10,
    TOOL_INPROFILE = 11,
    TOOL_OUTPROFILE = 12,
    TOOL_LINEZ = 13,
    TOOL_CLOSEPR = 14,
    TOOL_SETUP = 15,
    TOOL_PRCRF = 16,
    TOOL_PRMIN = 17,
    TOOL_PRMAX = 18,
    TOOL_PRBREAK = 19,
    TOOL_PRATT = 20,
    TOOL_PREXTEND = 21,
    TOOL_SPLINE = 22,
    TOOL_PLANE = 23,
    TOOL_TEXT = 24,
    TOOL_EMPTY = 25
  }


  /// <summary>
  /// CAD_POSLAV repeats these names and the values 0 to 4, and differs only at 5 (ALBPOS_KIND here,
  /// ALBPOS_KEY there). Being separate types, the shared names must be qualified, and passing one
  /// where the other is expected needs a cast.
  /// </summary>
  public enum CAD_POSPAR : short
  {
    ALBPOS_LABEL = 0,
    ALBPOS_FIRST = 1,
    ALBPOS_LAST = 2,
    ALBPOS_NEXT = 3,
    ALBPOS_PREV = 4,
    ALBPOS_KIND = 5
  }

  /// <summary>
  /// Implicit values run from 0 (ALBLAV_ACT) to 6 (ALBLAV_PROFILE).
  /// </summary>
  public enum CAD_SELLAV : short
  {
    ALBLAV_ACT = 0,
    ALBLAV_PROG,
    ALBLAV_SEL,
    ALBLAV_BS,
    ALBLAV_CLIP,
    ALBLAV_MATCH,
    ALBLAV_PROFILE
  }

  public enum CAD_POSLAV : short
  {
    ALBPOS_LABEL = 0,
    ALBPOS_FIRST = 1,
    ALBPOS_LAST = 2,
    ALBPOS_NEXT = 3,
    ALBPOS_PREV = 4,
    ALBPOS_KEY = 5
  }

  /// <summary>
  /// Each member is a distinct power of two from 1 to 65536, so members combine with | and are
  /// tested with &amp;. No Flags attribute is present, so ToString on MASK_ON | MASK_VN, which is
  /// 12, prints "12" rather than the names.
  /// </summary>
  public enum CAD_UPDATEMASK : long
  {
    MASK_LHS_SIDE = 1,
    MASK_LHS = 2,
    MASK_ON = 4,
    MASK_VN = 8,
    MASK_RN = 16,
    MASK_JN = 32,
    MASK_TEC = 64,
    MASK_EXE = 128,
    MASK_SUB = 256,
    MASK_DOLN = 512,
    MASK_GEOS = 1024,
    MASK_STOOL = 2048,
    MASK_SCTSPEC = 4096,
    MASK_SCTOPTI = 8192,
    MASK_SCTLINK = 16384,
    MASK_SCTINFO = 32768,
    MASK_MODEL = 65536
  }

  /// <summary>
  /// Bits run from 1 to 4194304, 2 to the 22nd power, and the default 0 sets no bit.
  /// COMPUTE_SCTSPEC echoes MASK_SCTSPEC but uses a different bit (131072 against 4096). A value
  /// cast from one mask type to the other therefore does not land on the like-named member.
  /// </summary>
  public enum CAD_PIECEMASK : long
  {
    UPDATE_ALL = 1,
    COMPUTE_EXE = 2,
    COMPUTE_RF = 4,
    COMPUTE_MULT = 8,
    COMPUTE_VARV = 16,
    COMPUTE_OFF = 32,
    COMPUTE_VARS = 64,
    COMPUTE_GEO = 128,
    COMPUTE_ELAB = 256,
    COMPUTE_ELABNOK = 512,
    COMPUTE_SETUP = 1024,
    COMPUTE_RECT = 2048,
    COMPUTE_ELABCST = 4096,
    COMPUTE_ARCXYZ = 8192,
    COMPUTE_ARCSZ = 16384,
    COMPUTE_RCT_ARC = 32768,
    COMPUTE_INOUTPR = 65536,
    COMPUTE_SCTSPEC = 131072,
    COMPUTE_SCTOPTI = 262144,
    COMPUTE_SCTLINK = 524288,
    COMPUTE_SCTINFO = 1048576,
    COMPUTE_MODEL = 2097152,
    COMPUTE_CORNERPR = 4194304
  }

  /// <summary>
  /// Members are declared in falling order, 200, 100 and 0, and rel_edicad is the default.
  /// </summary>
  public enum CAD_PIECEREL : short
  {
    rel_tpacad = 200,
    rel_tpaedi = 100,
    rel_edicad = 0
  }

  public enum CAD_PIECETYPE : short
  {
    piece_prg = 0,
    piece_macro = 1,
    piece_sub = 2
  }

  /// <summary>
  /// Implicit values run from 0 to 12. enSectVarO to enSectGeo (2 to 5) match enFunzVarO to
  /// enFunzGeo numerically, but later members diverge, e.g. enSectSpec is 7 and enFunzCstSpec is
  /// 13.
  /// </summary>
  public enum CAD_PIECESECT : short
  {
    enSectNone = 0,
    enSectDims,
    enSectVarO,
    enSectVarV,
    enSectVarR,
    enSectGeo,
    enSectSeq,
    enSectSpec,
    enSectOpti,
    enSectLink,
    enSectInfo,
    enSectExe,
    enSectModel
  }

  /// <summary>
  /// Implicit values run from 0 to 18, with enFunzCorner at 18.
  /// </summary>
  public enum CAD_PIECEFUNZ : short
  {
    enFunzNone = 0,
    enFunzLoad,
    enFunzVarO,
    enFunzVarV,
    enFunzVarR,
    enFunzGeo,
    enFunzSide,
    enFunzIf,
    enFunzRf,
    enFunzStpMlt,
    enFunzFresa,
    enFunzArcXyz,
    enFunzInOut,
    enFunzCstSpec,
    enFunzCstOpti,
    enFunzCstLink,
    enFunzCstInfo,
    enFunzModel,
    enFunzCorner,
    // Kinds that 006 CadOpti reads and no member above stands for.
    CAD_PIECEFUNZ_VAR_EXECUTE,
    /// <summary>
    /// The appended members continue the implicit count, 19 to 23, so PROPERTY_EDGE is 20. Adding a
    /// member anywhere above them renumbers every one of them.
    /// </summary>
    CAD_PIECEFUNZ_PROPERTY_EDGE,
    CAD_PIECEFUNZ_PROPERTY_GEOM,
    CAD_PIECEFUNZ_PROPERTY_SIDE,
    CAD_PIECEFUNZ_PROPERTY_VERT
  }

  /// <summary>
  /// Values 0 to 2, with inst_slave as the default.
  /// </summary>
  public enum CAD_PIECEINST : short
  {
    inst_slave = 0,
    inst_main,
    inst_mainred
  }

  /// <summary>
  /// FNZ_UPDATE to FNZ_AUX are 0 to 9.
  /// </summary>
  public enum CAD_FNZTOOL : short
  {
    FNZ_UPDATE = 0,
    FNZ_TECNO,
    FNZ_PRMIN,
    FNZ_PRMAX,
    FNZ_LINK,
    FNZ_REPVAR,
    FNZ_REPCOP,
    FNZ_REPPAR,
    FNZ_REPPROP,
    FNZ_AUX,
    // Functions that 006 CadOpti calls and no member above stands for.
    CAD_FNZTOOL_TRAN_CAD,
    /// <summary>
    /// The appended members take 10 to 14, so TRAN_LMIN is 11, and an insertion above shifts them
    /// all.
    /// </summary>
    CAD_FNZTOOL_TRAN_LMIN,
    CAD_FNZTOOL_TRAN_LMAX,
    CAD_FNZTOOL_TRAN_STEP,
    CAD_FNZTOOL_TRAN_DTHC
  }

  /// <summary>
  /// The negative members lie below all the others, which run from 0 to 500, so a test such as
  /// value &gt;= NUM_SIDE0 separates them. The default value 0 is NUM_SIDE0.
  /// </summary>
  public enum CAD_SIDES : short
  {
    NO_SIDE = -1,
    ACT_SIDE = -2,
    ALL_SIDE = -3,
    MASTER_SIDE = -4,
    NUM_SIDE0 = 0,
    NUM_SIDE_BASE = 6,
    NUM_SIDE = 99,
    AUTO_SIDE = 100,
    NUM_SIDE_AUTO = 500
  }

  /// <summary>
  /// Counting starts at 1, so TOOL_RUOTA is 2 and TOOL_RELATIVE is 12, and the default 0 is no
  /// member.
  /// </summary>
  public enum CAD_TOOL : short
  {
    TOOL_TRASLA = 1,
    TOOL_RUOTA,
    TOOL_SPECULA_X,
    TOOL_SPECULA_Y,
    TOOL_SPECULA_XY,
    TOOL_SPECULA,
    TOOL_RIPETE,
    TOOL_EXPLODE,
    TOOL_SERIE,
    TOOL_FREEZE,
    TOOL_ABSOLUTE,
    TOOL_RELATIVE
  }

  /// <summary>
  /// posizione
  /// </summary>
  public struct PieceAddressLav
  {
    /// <summary>
    /// lista corrente
    /// </summary>
    public short nList;
    /// <summary>
    /// posizione record di programma
    /// </summary>
    public Int32 numProg;
    /// <summary>
    /// posizione record di lavorazione
    /// </summary>
    public Int32 numKey;
  }

  /// <summary>
  /// lavorazione
  /// </summary>
  public struct PieceOneLav
  {
    /// <summary>
    /// posizione record di programma
    /// </summary>
    public Int32 numProg;
    /// <summary>
    /// posizione record di lavorazione
    /// </summary>
    public Int32 numKey;
    /// <summary>
    /// codice lavorazione
    /// </summary>
    public Int16 nCode;
    /// <summary>
    /// tipo di lavorazione 0-no 1-utente 2-subcall 3:4-library
    /// </summary>
    public Int16 nTipo;
    /// <summary>
    /// descrizione
    /// </summary>
    public string stDescr;
    /// <summary>
    /// chiave di collegamento al ProgExp
    /// </summary>
    public Int32 numExp;
    /// <summary>
    /// campo variabile F
    /// </summary>
    public string fieldF;
    /// <summary>
    /// campo variabile numerico
    /// lato di lavorazione in nefiesh
    /// </summary>
    public Int32 numSide;
    /// <summary>
    /// campo variabile N
    /// </summary>
    public string fieldN;
    /// <summary>
    /// campo variabile C
    /// </summary>
    public Int16 fieldC;
    /// <summary>
    /// campo variabile B
    /// </summary>
    public Int16 fieldB;
    /// <summary>
    /// campo variabile L
    /// </summary>
    public Int16 fieldL;
    /// <summary>
    /// campo variabile O
    /// </summary>
    public Int16 fieldO;
    /// <summary>
    /// campo variabile M
    /// </summary>
    public Int32 fieldM;
    /// <summary>
    /// campo variabile K
    /// </summary>
    public Int32 fieldK;
    /// <summary>
    /// campo variabile H
    /// </summary>
    public Int16 fieldH;
    /// <summary>
    /// campo variabile J
    /// </summary>
    public Int16 fieldJ;
    /// <summary>
    /// campo variabile Q
    /// </summary>
    public Int16 fieldQ;
    /// <summary>
    /// campo variabile R
    /// </summary>
    public Int16 fieldR;
    /// <summary>
    /// campo variabile V
    /// </summary>
    public Int16 fieldV;
    /// <summary>
    /// Like every string field of PieceOneLav, this one is null in a default value. Unlike the
    /// structs in PieceTypes, this struct has no Initialize method to set its strings to empty.
    /// </summary>
    public string stPropsPar;
    public string stPropsState;
    /// <summary>
    /// (2019.09.05) campo variabile S
    /// </summary>
    public Int32 fieldS;
    /// <summary>
    /// (2019.09.23) campo variabile SO
    /// </summary>
    public Int16 fieldSO;
  }
}
