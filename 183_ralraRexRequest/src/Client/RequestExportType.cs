namespace ralraRex.Request.Client
{
    /// <summary>
    /// Тип экспорта
    /// </summary>
    public enum RequestExportType
    {
        /// <summary>
        /// Нет
        /// </summary>
        None,
        /// <summary>
        /// ЕПрайс
        /// </summary>
        BrareLix,
        /// <summary>
        /// ЕЗаказ
        /// </summary>
        EZakaz,
        /// <summary>
        /// GARTEREX заказ
        /// </summary>
        GarterexZakaz
    }
}
