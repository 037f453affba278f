/*
 * Copies lot ids from a grid into the shared LabelBuffer. When the plugin form returns a grid for
 * Grid(1), every row of that grid's data source is taken; otherwise only the grid controller's
 * selected rows are used. Rows with an empty ID_LOT_GLOBAL are skipped, and each other id is added
 * with its IS_KIZ flag.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client
{
    public class GoodsLotsAddToLabelBufer : IPluginGridAction
    {
        #region Implementation of IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            var form = gridController.PluginForm.Grid(1);
            System.Collections.IEnumerable rows = form != null ? (System.Collections.IEnumerable)form.DataSource.Rows : gridController.SelectedRows();
            foreach (DataRow r in rows)
            {
                var id = r.GetGuid("ID_LOT_GLOBAL");
                if (id == System.Guid.Empty) continue;
                var isKiz = r.GetBool("IS_KIZ");
                LabelBuffer.Instance.Add(id, isKiz);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
