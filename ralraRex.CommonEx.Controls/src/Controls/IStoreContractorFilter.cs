namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Фильтр справочника складов, которым поле выбора склада (StoreContractor) ограничивает
    /// выбор своими складами.
    /// </summary>
    public interface IStoreContractorFilter
    {
        /// <summary>Только склады своих аптек.</summary>
        bool IsSelf { get; set; }

        /// <summary>Пользователь может снять отбор своих складов.</summary>
        bool IsSelfEnabled { get; set; }
    }
}
