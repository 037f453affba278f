namespace ralraRex.MetaData.Enums
{
    /// <summary>
    /// Объект восстановления (@RESTORE_DESTINATION процедуры пересчёта бонусов): значения подряд
    /// с нуля, как их хранит панель настроек задачи. Ни один файл не называет другого объекта,
    /// кроме доходности строк чеков (0 - значение настроек по умолчанию).
    /// </summary>
    public enum EBonusesRestoreDestination
    {
        [EnumDescription("Доходность строк чеков")]
        CHEQUE_ITEM_PROFIT = 0
    }
}
