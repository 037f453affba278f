/*
 * Grid action that opens the min adprice schema type form in Copy mode through the edit form
 * manager. It is enabled only when a grid row is supplied, and the manager takes the source id
 * from the controller.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// 按购销存类型对象复制
    /// </summary> 
	public class MinAdpriceSchemaTypeCopyForm : IPluginGridAction
    {
        #region IPluginGridAction 成员
       
        /// <summary>
        /// 执行
        /// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
            // The row parameter is not forwarded; the manager reads the current row id itself.
            MinAdpriceSchemaTypeEditFormManager.Edit(gridController, EEditMode.Copy);
		}

        /// <summary>
        /// 是否可用
        /// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
            // A null row disables Copy, so it never starts without a selected row.
            return (row != null);
		}

        #endregion
    }
}
