namespace ralraRex.EDM.Core.Exceptions
{
    using System;

    /// <summary>
    ///     Документ не найден в системе электронного документооборота
    /// </summary>
    public class DocumentNotFoundException : Exception
    {
        public DocumentNotFoundException(string message) : base(message)
        {
        }
    }
}
