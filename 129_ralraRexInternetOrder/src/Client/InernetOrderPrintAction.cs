/*
 * Makes an internet-order grid action available only for a selected row whose DATE_DELETED column
 * holds database null, that is, one with no deletion date.
 */
using System;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Печать Интернет-заказа
    /// </summary>
    public class InernetOrderPrintAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
        }
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && row["DATE_DELETED"] == DBNull.Value;
        }
    }
}
