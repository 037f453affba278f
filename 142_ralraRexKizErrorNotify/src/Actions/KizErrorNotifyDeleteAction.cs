namespace ralraRex.Kiz.ErrorNotify.Actions
{
    using BusinessObject;
    using MetaData.Core;

    using Server;

    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    ///  Класс действия "Удалить" для настройки оповещений об ошибках КИЗ.
    /// </summary>
    public class KizErrorNotifyDeleteAction : IPluginGridAction
    {
        /// <summary>
        ///  Фаза запуска (Удалить).
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // Deletion happens only on an explicit Yes; any other answer leaves the grid
            // untouched.
            if (Logger.Ask("Вы действительно хотите удалить текущее оповещение об ошибке?") == DialogResult.Yes)
            {
                var id = Utils.GetGuid(row["ID_KIZ_ERR_NOTIFY_GLOBAL"]);
                // Delete is keyed by the global id; the row stays listed with DATE_DELETED set,
                // which is what enables Restore.
                new KIZ_ERR_NOTIFY_BL().Delete(id);
                gridController.RefreshData();
            }
        }

        /// <summary>
        ///  возвращает признак доступности действия.
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        /// <returns>
        ///  True - доступность действия,
        ///  False - не доступность действия.
        /// </returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Same rule as Edit: a row already marked deleted cannot be deleted again.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == System.DateTime.MinValue;
        }
    }
}
