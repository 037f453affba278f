namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Тип колонки экспорта в DBF: строка (DbfColumnChar), число (DbfColumnNum), дата (DbfColumnDate).
    /// </summary>
    public enum DBaseColumnType
    {
        Char,
        Numeric,
        Date
    }
}
