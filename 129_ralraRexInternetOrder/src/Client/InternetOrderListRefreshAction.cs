using System;
using System.Data;
using System.Drawing;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Grid action that is always enabled; it refreshes orders and keeps the current row selected.
    /// </summary>
    public class InternetOrderListRefreshAction : InventorySessionLock, IPluginGridAllowAction
    {
        /// <summary>
        /// обновить данные в гриде
        /// </summary>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL blIO = new INTERNET_ORDER_BL();
            // Expired waiting orders are reset before reloading, so the refreshed grid shows their
            // new state.
            blIO.SetDocumentStateToSaveIfDateWaitToExpired();

            // The row id is taken before the refresh, because the row object belongs to the data
            // being replaced.
            Guid idRow = gridController.RowGuid(row);
            gridController.RefreshData();
            if (idRow != Guid.Empty)
            {
                ((GridController)gridController).SelectRowByGuid(idRow);
            }
        }

        /// <summary>
        /// Всегда возвращает true
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

    }

    /// <summary>
    /// Имитирование перечного стиля (не стиль таблицы для таблицы), отображать красным шрифтом при любом варианте удаления
    /// </summary>
    public class DeletedRowStyle : IRowStyle
    {
        /// <summary>
        /// Устанавливает стили строки в зависимости от условия - пометка на удаление или нет
        /// </summary>
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // Grids without either column are left unstyled, not failed.
            int indexDeletedDate = row.Table.Columns.IndexOf("DATE_DELETED");
            int indexDocumentState = row.Table.Columns.IndexOf("DOCUMENT_STATE");
            if ((indexDeletedDate >= 0) && (indexDocumentState >= 0))
            {
                // Either a deletion date or the DELETED state is enough for red text.
                if ((!(row[indexDeletedDate] is DBNull)) || (row[indexDocumentState].ToString() == "DELETED"))
                {
                    rowStyle.ForeColor = Color.Red;
                }
            }
        }
    }
}
