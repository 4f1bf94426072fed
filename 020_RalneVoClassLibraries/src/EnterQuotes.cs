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
            L = 168,
            H = 169,
            S = 170,
            R = 172,
            X = 277,
            Y = 278,
            Z = 279
        }
    }
}
