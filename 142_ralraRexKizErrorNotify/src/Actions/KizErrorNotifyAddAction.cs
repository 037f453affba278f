namespace ralraRex.Kiz.ErrorNotify.Actions
{
    using BusinessObject;
    using MetaData.Core;

    using System;
    using System.Data;

    /// <summary>
    ///  Класс действия "Добавить" для настройки оповещений о возникновении ошибок КИЗ.
    /// </summary>
    public class KizErrorNotifyAddAction : IPluginGridAction
    {
        /// <summary>
        ///  Фаза запуска (Добавить).
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // The form is built around the grid's data source and the current row, which may be
            // null when the grid is empty.
            using (var form = new KizErrorNotifySettingsForm(
                    gridController.DataSource, row))
            {
                // A fresh global id is minted here, so every Add starts a new alert; nothing is
                // loaded from the database.
                var obj = new KIZ_ERR_NOTIFY(Guid.NewGuid());
                form.Object2Control(obj);
                form.ShowDialog();
                // The grid is refreshed after the dialog closes, whatever its result, so cancelled
                // edits also trigger a reload.
                gridController.RefreshData();
            }
        }

        /// <summary>
        ///  Возвращает признак доступности действия.
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        /// <returns>  True - доступно, False - недоступно. </returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Add stays available with no row selected and for deleted rows.
            return true;
        }
    }
}
