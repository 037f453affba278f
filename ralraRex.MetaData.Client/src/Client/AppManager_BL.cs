namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Операции приложения над документами, вызываемые серверной логикой документов (те же, что у
    /// AppManager).
    /// </summary>
    public class AppManager_BL
    {
        /// <summary>
        /// Восстанавливает помеченный удалённым документ таблицы tableName (состояние SAVE).
        /// </summary>
        public void DeleteRestore(string tableName, long id)
        {
            AppManager.DeleteRestore(tableName, id);
        }
    }
}
