namespace ralraRex.Kiz.ErrorNotify.Actions
{
    using BusinessObject;
    using MetaData.Core;

    using Server;
    
    using System.Data;

    /// <summary>
    ///  Класс действия "Восстановить" для настройки оповещений об ошибках КИЗ.
    /// </summary>
    public class KizErrorNotifyRestoreAction : IPluginGridAction
    {
        /// <summary>
        ///  Фаза запуска (Восстановить).
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // No confirmation is asked here, unlike Delete.
            var id = Utils.GetGuid(row["ID_KIZ_ERR_NOTIFY_GLOBAL"]);
            new KIZ_ERR_NOTIFY_BL().Restore(id);
            gridController.RefreshData();
        }

        /// <summary>
        ///  Возвращает признак доступности действия.
        /// </summary>
        /// <param name="gridController">  The grid controller. </param>
        /// <param name="row">             Текущая строка. </param>
        /// <returns>
        ///  True - доступность действия,
        ///  False - не доступность действия.
        /// </returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The inverse of the Delete check: Restore is enabled only when DATE_DELETED holds a
            // real date.
            return row != null && Utils.GetDate(row, "DATE_DELETED") != System.DateTime.MinValue;
        }
    }
}
