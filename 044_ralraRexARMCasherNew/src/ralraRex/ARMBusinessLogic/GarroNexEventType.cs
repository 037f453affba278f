namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Тип маркетингового мероприятия ФД (GarroNex): ID_EVENT_TYPE таблиц GARRONEX_MARKETING_EVENT и
    /// GARRONEX_MARKETING_EVENT_GOODS_PLAN.
    /// </summary>
    public enum GarroNexEventType
    {
        /// <summary>Товар дня: план продаж провизора по товару (без шкалы бонуса и итогов по ЮЛ).</summary>
        GoodsDay = 50
    }
}
