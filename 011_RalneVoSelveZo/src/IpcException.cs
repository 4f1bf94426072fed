/*
 * Carries a command string together with the exception that caused it.
 */
using System;

namespace RalneVo.SelveZo
{
    public class IpcException : Exception
    {
        #region Private members

        private string _command;

        #endregion

        #region Public properties

        public string Command
        {
            get { return _command; }
        }

        #endregion

        /// <summary>
        /// The command serves as both the Message and the Command property, and exc becomes the
        /// InnerException.
        /// </summary>
        public IpcException(string command, Exception exc)
            : base(command, exc)
        {
            _command = command;
        }
    }
}
