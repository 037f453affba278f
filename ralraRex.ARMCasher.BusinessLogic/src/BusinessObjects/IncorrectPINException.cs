using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Неверный ПИН-код или код авторизации.
    /// </summary>
    public class IncorrectPINException : Exception
    {
        public IncorrectPINException(string message)
            : base(message)
        {
        }
    }
}
