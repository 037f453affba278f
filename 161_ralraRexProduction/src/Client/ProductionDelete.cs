/*
 * Grid action for deleting a production order: Execute wraps the row in a DataRowItem and passes
 * it to ProductionController.Delete.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Production.Client
{
	/// <summary>
	/// 生产单删除
	/// </summary>
    public class ProductionDelete : IPluginGridAction
    {
        #region IPluginGridAction 成员

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            new ProductionController(gridController).Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Enabled only when DOCUMENT_STATE equals "SAVE" exactly; the comparison is
            // case-sensitive, so "save" or any other state disables deletion.
            return Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }

        #endregion
    }
}
