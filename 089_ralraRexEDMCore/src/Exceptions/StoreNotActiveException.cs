namespace ralraRex.EDM.Core.Exceptions
{
    using System;

    /// <summary>
    ///     Склад не является активным складом электронного документооборота
    /// </summary>
    public class StoreNotActiveException : Exception
    {
        public StoreNotActiveException(string message) : base(message)
        {
        }
    }
}
