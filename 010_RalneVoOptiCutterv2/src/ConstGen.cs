/*
 * Declares one assembly-wide constant, SCARTO, with the value 0.001.
 */
namespace RalneVo.OptiCutter.v2
{
    //
    // Costanti generali
    //
    internal static class ConstGen
    {
        internal const double SCARTO = 0.001;
    }
}
