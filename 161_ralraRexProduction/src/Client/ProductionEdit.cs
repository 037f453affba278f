/*
 * Grid action for editing a production order: Execute passes a DataRowItem for the row to
 * ProductionController.Edit with EEditMode.Edit.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Production.Client
{
	/// <summary>
	///修改生产单
	/// </summary>
    public class ProductionEdit : IPluginGridAction
    {
        #region IPluginGridAction 成员

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            new ProductionController(gridController).Edit(new DataRowItem(gridController, row),  EEditMode.Edit);
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Unlike deletion, editing is not limited by DOCUMENT_STATE; any selected row enables
            // it.
            return row != null;
        }
        #endregion

    }
}
