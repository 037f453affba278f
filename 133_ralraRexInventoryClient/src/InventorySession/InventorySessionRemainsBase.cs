using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.StockFilter.New;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Opens the stock form with remains shown on a date picked by the subclass; the base uses the
    /// current moment.
    /// </summary>
    public class InventorySessionRemainsBase : IPluginGridAction
    {
        /// <summary>
        /// Получает  дату отображения складских остатков
        /// </summary>
        /// <param name="grid">текущий грид</param>
        /// <param name="row">текущая строка</param>
        /// <returns>дата отображения складских остатков</returns>
        protected virtual DateTime GetDate(IGridController grid, DataRow row)
        {
            return DateTime.Now;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            PluginFormView uiForm = AppManager.GetPluginView("STOCK");
            UCStockFilter filter = (UCStockFilter)uiForm.FindControl(typeof(UCStockFilter));
            // The date is set on the filter before the form is shown.
            filter.RemainsOnDate = this.GetDate(grid, row);
   
            uiForm.SelectMode = ESelectMode.Single;
            AppManager.RegisterForm(uiForm, "");
            uiForm.Show();            
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Enabled only when there is a grid and a current row, because subclasses read columns
            // of that row.
            return grid != null && row != null;
        }
    }

    /// <summary>
    /// Плагин открытия формы складских остатков на дату открытия инвентаризационной сессии
    /// </summary>
    public class InventorySessionRemainsOnOpen : InventorySessionRemainsBase
    {
        protected override DateTime GetDate(IGridController grid, DataRow row)
        {
            // Uses the session's OPENED column.
            return Utils.GetDate(row["OPENED"]);
        }
    }

    /// <summary>
    /// Плагин открытия формы складских остатков на дату закрытия инвентаризационной сессии
    /// </summary>
    public class InventorySessionRemainsOnClose : InventorySessionRemainsBase
    {
        protected override DateTime GetDate(IGridController grid, DataRow row)
        {
            // Uses the session's CLOSED column.
            return Utils.GetDate(row["CLOSED"]);
        }
    }
}
