/*
 * Generic edit action for contract grids. Execute builds controller T for the grid and opens its
 * edit dialog for the clicked row. Afterwards it refreshes the row at the grid's current RowGuid
 * and reselects the edited item by its Guid, which requires the grid controller to be a
 * GridController. The action is enabled whenever a row is given.
 */
using System;
using System.Data;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client
{
    public abstract class TemplateEdit<T, U> : IPluginGridAction
        where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
    {
        public virtual void Execute(IGridController gridController, DataRow row)
        {
            var controller = new T { GridController = gridController };

            var item = new DataRowItem(gridController, row);
            controller.EditDialog(item, EEditMode.Edit);

            gridController.PluginForm.Grid().RefreshRow(gridController.PluginForm.Grid().RowGuid());
            ((GridController)gridController).SelectRowByGuid(item.Guid);
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
