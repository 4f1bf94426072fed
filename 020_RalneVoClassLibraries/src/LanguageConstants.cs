namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Data types of the list columns that a list row fills when list dimensions are enabled: thickness low, high
    /// and step (the sizes), the policy (the description), the policy parts (the piece offsets), the repetitions
    /// and the variables
    /// </summary>
    public static class LanguageConstants
    {
        public const int ePOLICY = 162;
        public const int eREPETITION = 164;
        public const int TL = 168;
        public const int TH = 169;
        public const int TS = 170;
        public const int ePOLICY_EXPLANABLE = 171;
        public const int eVARIABLE = 172;
        public const int ePOLICY_BOX = 277;
        public const int ePOLICY_BENDER = 278;
        public const int ePOLICY_FIXED_ROLLER = 279;
    }
}
