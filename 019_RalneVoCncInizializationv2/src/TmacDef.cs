namespace RalneVo.CncInizialization.v2
{
    /// <summary>
    /// Definitions shared with the CNC controller's machine description.
    /// </summary>
    public static class TmacDef
    {
        /// <summary>
        /// How an axis is moved by hand: CAXTYPE_PLANCETTA (0) axes have the full axis window
        /// ("plancetta", BeamBoard's AxisControl); the others are moved by steps.
        /// </summary>
        public enum TundefAxisHandlingType
        {
            CAXTYPE_PLANCETTA = 0
        }
    }
}
