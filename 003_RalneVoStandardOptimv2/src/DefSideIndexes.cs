namespace RalneVo.StandardOptim.v2 {
    /// @class DefSideIndexes
    /// @date 03/07/2012
    /// @file DefSideIndexes.cs
    /// @brief Enumeration des indexes utilisés par l'assistant d'optimisation
    /// standard pour composer une ligne <c>Side</c> (face).

        internal enum DefSideIndexes {       
        CodOp = 0,          FaceId = 1,         LeftSdr,        VerticalX = 3,      Quadrant,

        ZPositiveEntry =   5, CustomFaceId,                EqualFaceId,        SimilFaceId,
        P0X,                P0Y,                P0Z,
        P1X,                P1Y,                P1Z,
        P2X,                P2Y,                P2Z,
        XMin,               XMax,               YMin,               YMax,               ZMin,               ZMax,
        PXY_X,            PXY_Y,             PXY_Z,
        PZ_X,              PZ_Y,               PZ_Z,
        PY_X,              PY_Y,               PY_Z,

        C,
        B,      // 35 entries
    }
}
