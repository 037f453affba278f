/*
 * Grid action that deletes the selected record by passing the grid controller and the table name
 * PRICING_EXTREME_ADPRICE_SCHEMA_TYPE to the shared pricing delete wrapper. It is enabled only
 * when a row is given.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// 按购销存类型对象删除
    /// </summary>
	public class ExtremeAdpriceSchemaTypeDeleteItem : IPluginGridAction
    {
        #region IPluginGridAction 成员
        /// <summary>
        /// 执行
        /// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
            // Only the controller and the table name are handed over; the row argument is not used
            // here.
            PricingDeleteItemActionWrapper.Delete(gridController
                , "PRICING_EXTREME_ADPRICE_SCHEMA_TYPE");
		}

        /// <summary>
        /// 是否可用
        /// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// With no selected row the action is disabled and Delete cannot be triggered.
			return (row != null);
		}

        #endregion
    }
}
