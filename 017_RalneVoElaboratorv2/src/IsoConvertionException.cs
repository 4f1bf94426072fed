/*
 * Application exception type that carries a message and, in its second constructor, the inner
 * exception that caused it.
 */
using System;

namespace RalneVo.Elaborator.v2
{
    class IsoConvertionException : ApplicationException
    {
        public IsoConvertionException(string message)
            : base(message)
        {
        }
        public IsoConvertionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
