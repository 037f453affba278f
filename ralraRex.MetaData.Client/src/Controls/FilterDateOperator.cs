namespace ralraRex.MetaData.Controls
{
    /// <summary>
    /// Условие отбора по дате (например, по сроку годности в фильтре остатков); запрос таблицы
    /// получает его имя.
    /// </summary>
    public enum FilterDateOperator
    {
        /// <summary>Дата равна заданной.</summary>
        EqualTo,

        /// <summary>Дата не позже заданной.</summary>
        LessThanOrEquals
    }
}
