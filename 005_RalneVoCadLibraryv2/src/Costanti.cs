namespace RalneVo.CadLibrary.v2
{
    /// <summary>
    /// Extensions of the language files of CadListLng: CadLng opens only ".lng" files, the combined and the single ones alike
    /// </summary>
    internal static class Costanti
    {
        internal const string LNS = ".lng";
        internal const string LNG = ".lng";
    }
}
