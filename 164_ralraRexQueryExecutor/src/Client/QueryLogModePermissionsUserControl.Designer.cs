namespace ralraRex.QueryExecutor.Client
{
    using System.Windows.Forms;

    /// <summary>
    /// Элемент пользовательского интерфейса, отображающий разрешения режимов журнала запросов для ролей
    /// </summary>
    public class QueryLogModePermissionsUserControl : PermissionsUserControl<BusinessObject.Role, BusinessObject.QueryLogMode>
    {
        /// <summary>
        /// Инициализирует экземпляр класса QueryLogModePermissionsUserControl
        /// </summary>
        public QueryLogModePermissionsUserControl()
        {
        }
    }
}
