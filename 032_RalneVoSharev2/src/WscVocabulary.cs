namespace RalneVo.Share.v2
{
    /// <summary>
    /// Operation codes (CodOp) of the piece program rows that the worksuite and its elaborator read.
    /// The codes of the matrix rows are the same numbers (81 drill, 85 drill with dump, 89 set-mill,
    /// 95 set-saw, 2412 line, 2413 arc, ...).
    /// </summary>
    public enum WscVocabulary : short
    {
        OPERA_START = 1,
        OPERA_SET_DELAY_MSG = 4,
        OPERA_SET_INSERT_LATERAL = 50,
        OPERA_SET_INSERTION_FRONT = 51,
        OPERA_SET_INSERTION_BACK = 52,
        OPERA_SET_INSERTION_HINGE = 53,
        OPERA_SET_INSERTION_CHAIR = 54,
        OPERA_SET_INSERTION_LEFT = 55,
        OPERA_SET_COLLA = 56,
        OPERA_SET_INSERTION_RIGHT = 57,
        OPERA_FIVE_AXIS_PROFILE = 60,
        OPERA_MULTPOINTS = 61,
        OPERA_SET_MASCHIATURA = 62,
        OPERA_DRILL = 81,
        OPERA_DRILL_BLIND = 82,
        OPERA_HOLE = 85,
        OPERA_MORTISATRICE = 87,
        OPERA_SET = 89,
        OPERA_PROFILE = 91,
        OPERA_BEGINCONTOUR = 94,
        OPERA_SAW = 95,
        OPERA_SET_SAW_ORIENTED = 96,
        OPERA_SET_SAW_LIN = 97,
        OPERA_SET_FILL_RECTANGLE = 98,
        OPERA_SET_DELAY = 100,
        OPERA_SET_MSG = 101,
        OPERA_RAPID = 102,
        OPERA_MEASURE = 104,
        OPERA_MEASURE_EDGE = 105,
        OPERA_MEASURE_THICKNESS = 106,
        OPERA_RAPID_TRANSLATION = 110,
        OPERA_SET_FIVE_AXIS = 203,
        OPERA_SET_MILL_GENERATRICE = 204,
        OPERA_SUBSTITUTION = 1050,
        OPERA_LIN_SAW = 2450,
        OPERA_LIN = 2412,
        OPERA_ARC = 2413,
        OPERA_PIECE_INFO = 2501,
        OPERA_SIDE_INFO = 2502,
        OPERA_VARIABLES = 2503,
        OPERA_NOMEPEZZ = 2511,
        OPERA_INICOMMENT = 2512,
        OPERA_FINECOMMENT = 2513,
        OPERA_INITIAL_MESSAGE = 2514,
        OPERA_INITIAL_MESSAGE_GO = 2515,
        OPERA_STOP = 32000
    }

    /// <summary>
    /// Ids of the elaborator's messages in the worksuite language table
    /// </summary>
    public static class WscMessageID
    {
        public const int MSG_ELABORATOR_NOT_OPENED = 5001;
        public const int MSG_ELABORATOR_PIECE_NOT_OPENED = 5002;
        public const int MSG_ELABORATOR_INVALID_CODE = 5003;
        public const int MSG_ELABORATOR_MATCHING_FAILED = 5004;
        public const int MSG_ELABORATOR_NOT_LATERAL_SIDE_SELECTED = 5005;
        public const int MSG_ELABORATOR_SAW_INVALID_SIDE = 5006;
        public const int MSG_ELABORATOR_AXISB_SHOULD_BE_90 = 5007;
        public const int MSG_ELABORATOR_SET45_ISNOTPERMESSED = 5008;
    }
}
