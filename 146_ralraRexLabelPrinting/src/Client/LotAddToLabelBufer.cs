/*
 * Adds each selected grid row's lot id to the shared LabelBuffer with its IS_KIZ flag, using the
 * grid's own row Guid when ID_LOT_GLOBAL is empty.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client
{
    public class LotAddToLabelBufer : IPluginGridAction
    {
        #region Implementation of IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            foreach (DataRow r in gridController.SelectedRows())
            {
                var id = r.GetGuid("ID_LOT_GLOBAL");
                if (id == System.Guid.Empty)
                {
                    // If RowGuid is also empty, LabelBuffer.Add ignores the row.
                    id = gridController.RowGuid(r);
                }

                var isKiz = r.GetBool("IS_KIZ");
                LabelBuffer.Instance.Add(id, isKiz);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only when there is a selection; a null list counts as none.
            var rows = gridController.SelectedRows();
            return rows != null && rows.Count > 0;
        }

        #endregion
    }
}
