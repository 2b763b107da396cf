/*
 * Exception for a failure while adding deals, optionally carrying the exception that caused it.
 */
using System;

namespace SELLEZO.Exceptions
{
    public class DealsAddException:Exception
    {
        public DealsAddException(string message)  : base(message)
        {
        }

        public DealsAddException(string message, Exception inner)  : base(message, inner)
        {
        }
    }
}
