using ralraRex.CommonEx.Controls;

namespace ralraRex.Movement.Client
{
    /// <summary>
    /// Вид документа-основания перемещения, как он хранится в ID_TABLE_DATA_DOCUMENT_BASE: ключ
    /// таблицы документов вида в описании таблиц (TABLE_DATA).
    /// </summary>
    public static class ReplicationDocumentType
    {
        public enum Values : long
        {
            None = 0,
            Invoice = 2
        }

        /// <summary>
        /// Ключ TABLE_DATA вида документа по мнемокоду его плагина; None - вид или его таблица не найдены.
        /// </summary>
        public static Values GetReplicationDocumentType(string pluginMnemocode)
        {
            var type = BaseDocumentTypeDescription.GetDocumentType(pluginMnemocode);
            if (type == BaseDocumentType.None)
                return Values.None;
            return (Values)new BaseDocumentTypeDescription(type).GetIdTableData();
        }
    }
}
