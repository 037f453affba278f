namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Типы критериев фильтра для списка документов "Заявка на перемещение"
    /// </summary>
    public enum MRFilterType
    {
        /// <summary>
        /// По документу
        /// </summary>
        DOC_NUM,
        /// <summary>
        /// По отправителю
        /// </summary>
        CONTRACTOR_FROM,
        /// <summary>
        /// По получателю
        /// </summary>
        CONTRACTOR_TO,
        /// <summary>
        /// По товару
        /// </summary>
        GOODS
    }
}
