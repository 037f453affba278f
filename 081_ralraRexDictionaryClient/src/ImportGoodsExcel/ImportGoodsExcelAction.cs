/*
 * Grid plugin action that opens the goods Excel import form as a modal dialog and disposes it once
 * closed.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ImportGoodsExcel
{
    public class ImportGoodsExcelAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (var form = new FrmImportGoodsExcel())
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true without looking at the grid or row, so the action stays available even when
        /// no row is selected.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
