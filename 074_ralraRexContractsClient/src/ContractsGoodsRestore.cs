/*
 * Generic grid actions that restore a soft-deleted record. Execute builds the controller type T,
 * attaches the grid and calls its Restore with the selected row. The detail variant also refuses
 * restore while the master row itself is deleted.
 */
using System;
using System.Data;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Core;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client
{
    public abstract class TemplateRestore<T, U> : IPluginGridAction
        where T : TemplateController<U>, new()
        where U : class, ralraRex.CommonEx.Base.ObjectController.IBusinessObject, ralraRex.Contracts.BusinessObjects.IContractsXML, new()
    {
        public virtual void Execute(IGridController gridController, DataRow row)
        {
            var controller = new T();
            // The grid must be set before Restore, because the setter supplies the grid used by
            // RefreshGrid.
            controller.GridController = gridController;
            controller.Restore(new DataRowItem(gridController, row));
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only rows marked deleted, meaning a DATE_DELETED other than DateTime.MinValue, can
            // be restored.
            return row != null && row.GetDate("DATE_DELETED") != DateTime.MinValue;
        }
    }

    public abstract class TemplateDetailRestore<T, U> : TemplateRestore<T, U>
        where T : TemplateController<U>, new()
        where U : class, ralraRex.CommonEx.Base.ObjectController.IBusinessObject, ralraRex.Contracts.BusinessObjects.IContractsXML, new()
    {
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A line cannot be restored while its master record in grid 0 is still deleted.
            if (gridController.PluginForm.Grid(0).SelectedRow().GetDate("DATE_DELETED") > DateTime.MinValue)
                return false;

            return base.IsEnabled(gridController, row);
        }
    }
}
