/*
 * Grid action that opens the extreme adprice schema type form in Edit mode through the edit form
 * manager, and is enabled only when a grid row is supplied.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// 按购销存类型对象编辑
    /// </summary>
	public class ExtremeAdpriceSchemaTypeEditForm : IPluginGridAction
    {
        #region IPluginGridAction 成员
        /// <summary>
        /// 执行
        /// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
            // The manager resolves which record to edit from the controller's current row, not
            // from the row argument.
            ExtremeAdpriceSchemaTypeEditFormManager.Edit(gridController, EEditMode.Edit);
		}

        /// <summary>
        /// 是否可用
        /// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// A null row disables Edit.
			return (row != null);
		}

        #endregion
    }
}
