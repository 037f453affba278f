namespace ralraRex.Contracts.BusinessObjects
{
    /// <summary>
    /// В каких днях считается отсрочка платежа по договору.
    /// </summary>
    public enum TypeOfDelay
    {
        /// <summary>
        /// Банковские дни
        /// </summary>
        BankDays,
        /// <summary>
        /// Календарные дни
        /// </summary>
        CalendarDays,
    }
}
