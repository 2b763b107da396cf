/*
 * Exception signalling that no internet connection is available, optionally wrapping the
 * underlying exception that caused it.
 */
using System;

namespace SELLEZO.Exceptions
{
    public class InternetNotAvailableException : Exception
    {
        public InternetNotAvailableException(string message) : base(message)
        {
        }

        public InternetNotAvailableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
