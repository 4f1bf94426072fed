/*
 * Declares COM-visible enumerations describing tools: field kind, tool-change type, rotation and
 * electrospindle type. Each member has an explicit number, and COM callers see these numbers, so
 * renumbering an existing member changes what a caller's value means.
 */
using System.Runtime.InteropServices;

namespace RalneVo.Tecno.v2 {
    #region enums
    [ ComVisible ( true )]
    public enum FieldKindEnum {
        Normal = 0x0000,
        Mirror = 0x0001,
    }

    [ ComVisible ( true )]
    public enum ChToolTypeEnum {
        NoChTool            = 0,
        LinearChTool        = 1,
        CircleChTool        = 2,
        OvalChTool          = 3 ,
        MultiRouter			= 4
    }

    [ ComVisible ( true )]
    public enum RotationInfoEnum {
        NoRotation          = 0 ,
        VRotation           = 1 ,
        V2Rotation          = 2 ,
        V3Rotation          = 3 ,
        CHUCK_LEFT          = 4 ,
        CHUCK_RIGHT         = 5 ,
        CHUCK_LEFT_RIGHT    = 6
    }

    [ ComVisible ( true ) ]
    public enum ElectroSpindleType {
        Standard            = 0 ,
        NormalCB            = 1 ,
        NormalAB            = 2 ,
        RotantTable         = 3 ,
        InterpolateLathe    = 4 ,
        Prismatic           = 5 ,
        HEAD_5_AXXIA        = 6 ,
        Fiveaxisropot       = 7 ,
        TT                  = 8 ,
        PP                  = 9 ,
        SS                  = 10
    }
    #endregion
}
