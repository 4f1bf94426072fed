namespace RalneVo.ClassLibraries.ProgList2
{
    /// <summary>
    /// Data types of the list columns (the "#type=value" keys of a list row)
    /// </summary>
    public enum KeyWords
    {
        FileName = 161,
        MAT_I = 168,
        MAT_N = 169,
        MAT_S = 170,
        VAR = 172,
        LIST_I = 277,
        LIST_N = 278,
        LIST_S = 279,
        LIST = 162
    }
}
