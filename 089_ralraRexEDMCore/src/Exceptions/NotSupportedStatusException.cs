namespace ralraRex.EDM.Core.Exceptions
{
    using System;

    /// <summary>
    ///     Операция недоступна для документа в текущем статусе
    /// </summary>
    public class NotSupportedStatusException : Exception
    {
        public NotSupportedStatusException(string message) : base(message)
        {
        }
    }
}
