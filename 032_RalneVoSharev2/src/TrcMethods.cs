using System.Diagnostics;

namespace RalneVo.Share.v2
{
    /// <summary>
    /// Method tracing of the debug builds
    /// </summary>
    public static class TrcMethods
    {
        /// <summary>
        /// Notes in the trace that a method starts
        /// </summary>
        public static void MethodStarting(string methodName)
        {
            Trace.WriteLine(methodName);
        }
    }
}
