using RalneVo.CadGeos.v2;

namespace RalneVo.StandardOptim.v2 {
    /// @brief Structure dédiée à faciliter le travail des différentes fonctions
    /// portant sur les faces.
    public struct WorkingFace {
        /// id de la face.
        public short Id;

        /// côté SDR gauche de la pièce ou non ?
        public bool IsLeftSDR;

        /// «vertical» en X
        public bool IsVerticalX;

        /// 1, 2, 3 ou 4
        public short Quadrant;

        /// Entrée positive
        public bool IsZPositiveEntry;

        /// id de face personnalisée
        public short CustomId;

        public short EqualFaceId;

        public short SimilFaceId;
        public CAD_PNT3D P0;
        public CAD_PNT3D P1;
        public CAD_PNT3D P2;
        public double XMin;
        public double XMax;
        public double YMin;
        public double YMax;
        public double ZMin;
        public double ZMax;
        public CAD_PNT3D PXY;
        public CAD_PNT3D PZ;
        public CAD_PNT3D PY;
        public double C;
        public double B;
    }   // struct WorkingFace
}   // namespace RalneVo.StandardOptim.v2
