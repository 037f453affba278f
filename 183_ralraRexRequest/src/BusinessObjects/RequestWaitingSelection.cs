namespace ralraRex.Request.BusinessObjects
{
    /// <summary>
    /// Признак выборки операционных заявок
    /// </summary>
    public enum RequestWaitingSelection
    {
        /// <summary>
        /// За последние N дней
        /// </summary>
        LastDays,
        /// <summary>
        /// За период
        /// </summary>
        Period
    }
}
