namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Выгрузка документов склада в ЭДО (EDM_SENDING_TYPE склада, как его пишет карточка склада)
    /// </summary>
    public enum StoreSendingType
    {
        /// <summary>
        ///     Не выгружать
        /// </summary>
        None = 0,

        /// <summary>
        ///     Выгружать
        /// </summary>
        Upload = 1,
    }
}
