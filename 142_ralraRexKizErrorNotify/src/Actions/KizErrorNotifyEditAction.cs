namespace ralraRex.Kiz.ErrorNotify.Actions
{
    using BusinessObject;
    using MetaData.Core;

    using Server;

    using System.Data;

    /// <summary>
    ///  Класс действия "Редактирование" для настройки оповещений об ошибках КИЗ.
    /// </summary>
    public class KizErrorNotifyEditAction : IPluginGridAction
    {
        /// <summary>
        ///  Фаза запуска (Редактирование).
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // The record is reloaded by its global id rather than built from grid columns, so the
            // form shows roles and document types too.
            var obj = new KIZ_ERR_NOTIFY_BL().LoadSingle(
                    Utils.GetGuid(
                        row["ID_KIZ_ERR_NOTIFY_GLOBAL"]),
                    true,
                    false);
            using (var form = new KizErrorNotifySettingsForm(
                    gridController.DataSource, row))
            {
                // The object must be pushed into the form before ShowDialog, because the dialog
                // blocks until closed.
                form.Object2Control(obj);
                form.ShowDialog();
                gridController.RefreshData();
            }
        }

        /// <summary>
        ///  возвращает признак доступности действия.
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        /// <returns>
        ///  True - действие доступно,
        ///  False - действие недоступно.
        /// </returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Editing is allowed only for a live row; a DATE_DELETED read back as
            // DateTime.MinValue marks it as not deleted.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == System.DateTime.MinValue;
        }
    }
}
