namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Quotes that are entered for a program row
    /// </summary>
    public static class EnterQuotes
    {
        /// <summary>
        /// Data types of the list columns of each quote: the dimensions L, H, S, the R variables, the offsets X, Y, Z
        /// </summary>
        public enum TeachKeys
        {
            L = (int)ProgList2.KeyWords.MAT_I,
            H = (int)ProgList2.KeyWords.MAT_N,
            S = (int)ProgList2.KeyWords.MAT_S,
            R = (int)ProgList2.KeyWords.VAR,
            X = (int)ProgList2.KeyWords.LIST_I,
            Y = (int)ProgList2.KeyWords.LIST_N,
            Z = (int)ProgList2.KeyWords.LIST_S
        }
    }
}
