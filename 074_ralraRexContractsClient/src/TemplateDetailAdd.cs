/*
 * Specializes the add action for detail grids. Adding is allowed only when grid 0 has a row whose
 * DATE_DELETED is unset, and the form refreshes after each add.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Server;

namespace ralraRex.Contracts.Client
{
    public abstract class TemplateDetailAdd<T, U> : TemplateAdd<T, U>
        where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);
            // The refresh follows base.Execute, so the form is reloaded after the EditDialog call
            // returns.
            gridController.PluginForm.RefreshForm();
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A RowGuid of Guid.Empty on grid 0 disables the action.
            if (gridController.PluginForm.Grid(0).RowGuid() == Guid.Empty)
            {
                return false;
            }

            // Any DATE_DELETED above DateTime.MinValue on grid 0's selected row counts as deleted
            // and disables adding.
            if (Utils.GetDate(gridController.PluginForm.Grid(0).SelectedRow(), "DATE_DELETED") > DateTime.MinValue)
            {
                return false;
            }

            return base.IsEnabled(gridController, row);
        }
    }
}
