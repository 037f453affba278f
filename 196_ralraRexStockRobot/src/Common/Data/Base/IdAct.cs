namespace ralraRex.StockRobot.Common.Data.Base
{
    /// <summary>
    /// Базовый объект для номеров, типа id акта
    /// </summary>
    public class IdActBase
    {
        /// <summary>
        /// Значение номера
        /// </summary>
        public long Value { get; private set; }

        /// <summary>
        /// То же, что и Value, но null, если не найден
        /// </summary>
        public long? ValueN
        {
            // Null whenever Value is zero or negative, matching IsNotFound.
            get
            {
                if (IsNotFound)
                    return null;
                return Value;
            }
        }

        /// <summary>
        /// No validation is done. Zero or a negative number is stored and simply reads as not
        /// found.
        /// </summary>
        public IdActBase(long from)
        {
            Value = from;
        }

        /// <summary>
        /// Акт возврата не был найден
        /// </summary>
        public bool IsNotFound
        {
            // Zero and negative values both count as not found. For example, new
            // IdActReturn(0).ValueN is null.
            get { return Value <= 0; }
        }

        /// <summary>
        /// Акт возврата найден
        /// </summary>
        public bool IsFound
        {
            get { return Value > 0; }
        }
    }

    /// <summary>
    /// Derived types only add a name, so that act and cheque numbers are not mixed up in
    /// signatures.
    /// </summary>
    public class IdActReturn : IdActBase
    {
        public IdActReturn(long actReturn)
            :base(actReturn)
        {
            
        }
    }

    public class IdCheque : IdActBase
    {
        public IdCheque(long idCheque)
            :base(idCheque)
        {
            
        }
    }
}
