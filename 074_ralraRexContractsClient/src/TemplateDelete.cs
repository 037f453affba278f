/*
 * Generic delete action for contract grids. Execute creates the controller type T bound to the
 * grid and passes it the clicked row, wrapped as a DataRowItem, to delete. The action is enabled
 * only for a row without a deletion date, and TemplateDetailDelete also requires the master row
 * selected in the form grid to be undeleted.
 */
using System;
using System.Data;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client
{
	public abstract class TemplateDelete<T, U> : IPluginGridAction
		where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
	{
		#region Реализация IPluginGridAction

		public virtual void Execute(IGridController gridController, DataRow row)
		{
			var controller = new T {GridController = gridController};
            var item = new DataRowItem(gridController, row);
            controller.Delete(item);
		}

		public virtual bool IsEnabled(IGridController gridController, DataRow row)
		{
            // A row counts as live only when its DATE_DELETED equals DateTime.MinValue; any later
            // date disables deletion.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}
		#endregion
	}

    public abstract class TemplateDetailDelete<T, U> : TemplateDelete<T, U>
        where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
    {
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            var contract = gridController.PluginForm.Grid().SelectedRow();
            if (Utils.GetDate(contract, "DATE_DELETED") > DateTime.MinValue)
                return false;

            return base.IsEnabled(gridController, row);
        }
    }

}
