using System;

namespace ralraRex.EDM.Data.Exceptions
{
    /// <summary>
    ///     У контрагента нет активного оператора электронного документооборота
    /// </summary>
    public class OperatorNotFoundException : Exception
    {
        public OperatorNotFoundException(string message) : base(message)
        {
        }
    }
}
