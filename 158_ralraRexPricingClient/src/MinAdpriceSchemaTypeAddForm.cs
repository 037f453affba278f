/*
 * Grid action that opens the min adprice schema type form in Add mode through its edit form
 * manager; it ignores the row argument and is available in every grid state.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// 按购销存类型对象增加
    /// </summary>
	public class MinAdpriceSchemaTypeAddForm : IPluginGridAction
    {
        #region IPluginGridAction 成员
        /// <summary>
        /// 执行
        /// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
            // The manager still reads the current row id before opening the form in Add mode.
            MinAdpriceSchemaTypeEditFormManager.Edit(gridController, EEditMode.Add);
		}

        /// <summary>
        /// 是否可用
        /// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Always returns true, so Add is enabled even when row is null.
			return true;
		}

        #endregion
    }
}
