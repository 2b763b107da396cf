/*
 * Exception for a server that cannot be reached; unlike the other two exception types, it can also
 * be created with no message at all.
 */
using System;

namespace SELLEZO.Exceptions
{
    public class ServerNotReachableException : Exception
    {
        public ServerNotReachableException()
        {
        }

        public ServerNotReachableException(string message) : base(message)
        {
        }

        public ServerNotReachableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
