namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Ids of the base error messages of the language tables
    /// </summary>
    public static class BaseLanguage
    {
        public const int LANG_ERROR_INCOMPLETE_DATA = 90;
        public const int LANG_ERROR_INVALID_FACE = 91;
        public const int LANG_ERROR_NO_TOOL_IN_MAGAZINE = 92;
        public const int LANG_ERROR_OVER_LIMIT_X_AXIS = 100;
        public const int LANG_ERROR_OVER_LIMIT_Y_AXIS = 101;
        public const int LANG_ERROR_OVER_LIMIT_Z_AXIS = 102;
        public const int LANG_ERROR_OVER_LIMIT_HEAD_HEIGHT = 103;
    }

    /// <summary>
    /// Ids of the tool and data messages of the language tables
    /// </summary>
    public enum LanguageItems
    {
        WrongData = 110,
        WrongSide = 111,
        EmptyPosErrMillDrill = 112,
        DeepMinMand = 113,
        CheckZField = 114,
        CheckQ1 = 115,
        CheckQ2 = 116,
        MaxRPMEmpty = 117,
        RPMWrongLimits = 118
    }

    /// <summary>
    /// The axis that moves a tool into the piece, by the face it works: X1 the vertical tools (face 1),
    /// Y1/Y2 and Z2/Z3 the horizontal tools of the faces 3/5 and 4/6
    /// </summary>
    public static class AxesType
    {
        public const int Asse_X1 = 1;
        public const int Asse_X2 = 2;
        public const int Asse_Y1 = 3;
        public const int Asse_Z2 = 4;
        public const int Asse_Y2 = 5;
        public const int Asse_Z3 = 6;
    }

    /// <summary>
    /// Codes of the drilling rows of the output matrix
    /// </summary>
    public enum CodingECNC
    {
        CMxP_MACHINING = 81,
        CMxP_DRILLINGDUMP = 85
    }

    /// <summary>
    /// Codes of the milling rows of the output matrix: the set-up of a mill or of a saw, a line, an arc
    /// </summary>
    public enum CodMxMachining
    {
        CodMxHoleAlongZAxis = 89,
        CodMxRectAlongZAxis = 95,
        CodMxRectAlongArc = 2412,
        CodMxRectInArc = 2413
    }

    /// <summary>
    /// Origin of a row: the machine origin
    /// </summary>
    public enum CodMxMachineType
    {
        MACHINE_ORIGIN = 0
    }

    /// <summary>
    /// Work areas (group) of a machine
    /// </summary>
    public enum WorkArea
    {
        Area1 = 1,
        Area2 = 2
    }

    /// <summary>
    /// Tool kinds (codWork of the tool data base): a drilling tool
    /// </summary>
    public enum ToolTypes
    {
        tpWorkingTool = 1
    }

    /// <summary>
    /// Places in the T[] of the loading row of the output matrix
    /// </summary>
    public enum SSG32_0
    {
        yAreaType = 7
    }
}
