using System;
using System.Runtime.InteropServices;

namespace RalneVo.CncInizialization.v2
{
    /// <summary>
    /// Sink handed to the CNC program by Notify: the CNC calls it for each error, cycle error and
    /// message that it adds (add = true) or removes, and it raises the matching event.
    /// </summary>
    [ComVisible(true)]
    public class ErrorNotify : MarshalByRefObject
    {
        public event CncError.NewErrorEventHandler NewError;
        public event CncError.NewCycleErrorEventHandler NewCycleError;
        public event CncError.NewMessageEventHandler NewMessage;

        public void OnNewError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            if (NewError != null)
                NewError(add, nMod, task, code, msg, numInfo);
        }

        public void OnNewCycleError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            if (NewCycleError != null)
                NewCycleError(add, nMod, task, code, msg, numInfo);
        }

        public void OnNewMessage(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            if (NewMessage != null)
                NewMessage(add, nMod, task, code, msg, numInfo);
        }

        /// <summary>
        /// The CNC program keeps the sink as long as it likes
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
