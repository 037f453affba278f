namespace ralraRex.Request.Client
{
    /// <summary>
    /// Поля в документе заявки
    /// </summary>
    public enum RequestDocItemField
    {
        /// <summary>
        /// Identifies a document line field by name rather than by value.
        /// </summary>
        Goods,
        Quantity
    }
}
