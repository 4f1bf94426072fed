/*
 * Stand-in for the native curve kernel TGKERN32.DLL (Windows only), which 015's FunzioniApi calls:
 * it creates and purges curve handles. The curves themselves are made and read by TgCurv32.
 */
using System.Collections.Generic;

namespace TgKern
{
    public static class TgKern32
    {
        internal static readonly Dictionary<int, Curve> Curves = new Dictionary<int, Curve>();
        private static int _LastHandle;

        /// <summary>A new empty curve; returns its handle (never 0).</summary>
        public static int tg_create_curve()
        {
            lock (Curves)
            {
                int handle = ++_LastHandle;
                Curves[handle] = new Curve();
                return handle;
            }
        }

        /// <summary>Frees the curve. Returns 0, or -1 for a handle that is not a curve.</summary>
        public static int tg_purge_curve(int pntCurve)
        {
            lock (Curves)
            {
                return Curves.Remove(pntCurve) ? 0 : -1;
            }
        }
    }
}
