namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    /// <summary>
    /// Импортируемая таблица: запрос к внешней базе, процедура сохранения и размер пакета.
    /// </summary>
    public interface TableForImport
    {
        TableRowForImport CreateRow();
        string DataSourceQuery();
        string TableName();
        string TableDescription();
        string ImportProcName();
        int PacketSize();
        string ScriptBeforeImport();
    }
}
