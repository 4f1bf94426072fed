// Stand-in for the CAD system's conversion and string-buffer helpers (CadType, CadStr of RalneVo.CadModel.v2),
// as 006 CadOpti calls them.
using System.Globalization;

namespace RalneVo.CadModel.v2
{
    public static class CadType
    {
        public static int CastToInt(string stValue, int nDefault)
        {
            int n;
            return int.TryParse((stValue ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : nDefault;
        }

        public static bool CastToBool(string stValue, bool bDefault)
        {
            string st = (stValue ?? string.Empty).Trim();
            bool b;
            if (bool.TryParse(st, out b))
                return b;
            int n = CastToInt(st, int.MinValue);
            return n == int.MinValue ? bDefault : n != 0;
        }
    }

    public static class CadStr
    {
        /// Finds the field "key=value" in a buffer of fields split by stSep: stValue gets its text and
        /// nValue its number, when it has one. Both stay as they are when the buffer holds no such field.
        public static bool SbufToOneField(string stBuf, string stKey, string stSep, ref string stValue, ref int nValue)
        {
            if (string.IsNullOrEmpty(stBuf) || string.IsNullOrEmpty(stKey))
                return false;
            foreach (string stField in stBuf.Split(new string[] { stSep }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (stField.StartsWith(stKey, System.StringComparison.OrdinalIgnoreCase))
                {
                    stValue = stField.Substring(stKey.Length);
                    nValue = CadType.CastToInt(stValue, nValue);
                    return true;
                }
            }
            return false;
        }
    }
}
