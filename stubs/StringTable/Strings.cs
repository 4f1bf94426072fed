// Stand-in for 005's hidden string table (StringTable.Strings, an obfuscator's string accessor whose data is not in the repo).
// Nothing is decoded and no text is written: every index answers null, so no check that compares with it can pass.
namespace StringTable
{
    public static class Strings
    {
        public static string x18ZyIKtY(int index)
        {
            return null;
        }
    }
}
