namespace RalneVo.FictitiousFields.v2
{
    /// <summary>
    /// One fictitious field: its name and number (Value), the machine field it works like
    /// (SimilFields, a field name such as N_Field), its offsets from that field, whether its
    /// references pull, whether it is mirrored and whether its references are the real ones.
    /// </summary>
    public class FieldsData
    {
        /// <summary>
        /// The names of the machine's own fields, set by whoever knows them; a field number past
        /// their count is a fictitious one.
        /// </summary>
        public static string[] PossibleSimilFields { get; set; }

        public string Name { get; set; }
        public int Value { get; set; }
        public string SimilFields { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }
        public bool PullingReferences { get; set; }
        public bool MirrorField { get; set; }
        public bool RealReferences { get; set; }
    }
}
