/*
 * Checks that the selected goods rows share one GTIN and then passes them to GoodsCollapseForm,
 * refreshing the grid when the form returns OK. The action is offered only when exactly two rows
 * are selected.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Goods;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class GoodsCollapseAction : IPluginGridAction
    {

        public void Execute(IGridController gridController, DataRow row)
        {
           

            if (this.CanExecute(gridController, row))
            {
                using (GoodsCollapseForm frm = new GoodsCollapseForm())
                {
                    frm.Init(gridController.SelectedRows());
                   
                    if (frm.ShowDialog() == DialogResult.OK)
                        gridController.RefreshData();
                }
            }
        }


        /// <summary>
        /// Distinct plus Single throws unless the selection holds exactly one GTIN value. A null
        /// GTIN counts as the empty string, so one filled and one null GTIN give two values and
        /// stop the action.
        /// </summary>
        protected bool CanExecute(IGridController gridController, DataRow row)
        {
            try
            {
                gridController.SelectedRows()
                    .Select(g => g.GetString("GTIN") ?? "")
                    .Distinct()
                    .Single();
            }
            catch
            {
                MessageBoxEx.ShowErr("Процесс свертки товаров остановлен из-за ошибки: GTIN коды отличаются!");
                return false;
            }
            return true;
        }


        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            return rows != null && rows.Count == 2;
        }
    }
}
