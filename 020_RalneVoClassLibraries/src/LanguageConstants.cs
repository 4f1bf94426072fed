namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Data types of the list columns that a list row fills when list dimensions are enabled: thickness low, high
    /// and step (the sizes), the policy (the description), the policy parts (the piece offsets), the repetitions
    /// and the variables
    /// </summary>
    public static class LanguageConstants
    {
        public const int ePOLICY = (int)ProgList2.KeyWords.LIST;
        public const int eREPETITION = 164;
        public const int TL = (int)ProgList2.KeyWords.MAT_I;
        public const int TH = (int)ProgList2.KeyWords.MAT_N;
        public const int TS = (int)ProgList2.KeyWords.MAT_S;
        public const int ePOLICY_EXPLANABLE = 171;
        public const int eVARIABLE = (int)ProgList2.KeyWords.VAR;
        public const int ePOLICY_BOX = (int)ProgList2.KeyWords.LIST_I;
        public const int ePOLICY_BENDER = (int)ProgList2.KeyWords.LIST_N;
        public const int ePOLICY_FIXED_ROLLER = (int)ProgList2.KeyWords.LIST_S;
    }
}
