namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Тип печатаемого элемента. Ценник или этикетка
    /// </summary>
    public enum PrintEntityType
    {
        /// <summary>
        /// Этикетка
        /// </summary>
        Label,

        /// <summary>
        /// Ценник
        /// </summary>
        Price,

        /// <summary>
        /// Этикетка и ценник
        /// </summary>
        Both
    }
}
