// Stand-in for the hardware key (dongle) COM server TpaUBQ / PrinefenUBQ (HWKeysQuery[Class]).
// No key can be had on this machine: every query answers "no key" (CheckHardwareKeyPresence 1, ReadHardwareKey null).
namespace TpaUBQ
{
    public interface HWKeysQuery
    {
        int CheckHardwareKeyPresence(int keyCode);
        object ReadHardwareKey(int keyCode);
    }

    public class HWKeysQueryClass : HWKeysQuery
    {
        /// <summary>0 when the key with this code is present; 1: no key.</summary>
        public int CheckHardwareKeyPresence(int keyCode)
        {
            return 1;
        }

        /// <summary>The key's memory (byte[]); null: no key.</summary>
        public object ReadHardwareKey(int keyCode)
        {
            return null;
        }
    }
}

namespace PrinefenUBQ
{
    public interface HWKeysQuery : TpaUBQ.HWKeysQuery
    {
    }

    public class HWKeysQueryClass : TpaUBQ.HWKeysQueryClass, HWKeysQuery
    {
    }
}
