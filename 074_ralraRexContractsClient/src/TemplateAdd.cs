/*
 * Generic grid action that opens a create dialog. Execute builds a new T controller, points it at
 * the calling grid, wraps the row in a DataRowItem and calls EditDialog in EEditMode.Create.
 * IsEnabled here always returns true, leaving subclasses to narrow it.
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
    public abstract class TemplateAdd<T, U> : IPluginGridAction
        where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
    {
        public virtual void Execute(IGridController gridController, DataRow row)
        {
            // The new() constraint on T lets every execution create its own controller instance.
            T tpl = new T();
            tpl.GridController = gridController;
            DataRowItem itemSource = new DataRowItem(gridController, row);

            tpl.EditDialog(itemSource, EEditMode.Create);
        }

        public virtual Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
