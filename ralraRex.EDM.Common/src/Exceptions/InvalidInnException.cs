using System;

namespace ralraRex.EDM.Common.Exceptions
{
    /// <summary>
    ///     Строка не является ИНН
    /// </summary>
    public class InvalidInnException : Exception
    {
        public InvalidInnException(string message) : base(message)
        {
        }
    }
}
