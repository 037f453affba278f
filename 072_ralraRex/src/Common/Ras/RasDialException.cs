/*
 * Exception for RAS failures, built either from a numeric RAS error code placed in the message or
 * from a ready-made message.
 */
using System;

namespace ralraRex.Common.Ras
{
    public class RasDialException : Exception
    {
        public RasDialException(int errorNumber)
            : base("Ras dial error = " + errorNumber.ToString())
        { 
        }
        public RasDialException(string message) : base(message) { }
    }
}
