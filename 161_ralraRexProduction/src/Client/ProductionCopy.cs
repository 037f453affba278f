/*
 * Grid action for copying a production order: Execute wraps the selected row in a DataRowItem and
 * passes it to ProductionController.Edit with EEditMode.Copy.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Production.Client
{
	/// <summary>
	/// 复制生产单
	/// </summary>
    public class ProductionCopy:IPluginGridAction
    {
        #region IPluginGridAction 成员

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            new ProductionController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Only requires a selected row, whatever its DOCUMENT_STATE, so Execute never receives
            // null through this check.
            return row != null;
        }
        #endregion

    }
}
