/*
 * Opens the grid's current invoice for editing in a non-modal form, or activates a form already
 * open for the same invoice instead of creating a second one. FindForm searches the application's
 * child forms for an InvoiceOutForm whose invoice global id equals the row guid. On close, the
 * form's Unlock is called for the invoice and the row is refreshed whatever the dialog result,
 * unless the grid controller or its plugin form is gone.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut
{
  public class InvoiceOutEdit : InventorySessionLock
  {
    protected override void InnerExecute(IGridController grid, DataRow row)
    {
      gridController = (GridController)grid;

      var form = FindForm(grid.RowGuid());
      if (form != null)
      {
        form.Activate();
        return;
      }

      form = new InvoiceOutForm();

      try
      {
        form.InitForm(grid.RowGuid(), gridController, EEditMode.emEdit, null);

        AppManager.RegisterForm(form);
        form.FormClosed += InvoiceOutForm_Closed;
        form.Show();
      }
      catch (OperationCanceledException)
      {
      }
    }
    private InvoiceOutForm FindForm(Guid rowGuid)
    {
      // An empty guid never matches an open form, so a new form is created for it.
      if (rowGuid == Guid.Empty)
        return null;

      return (InvoiceOutForm)AppManager.FindChildForm(
        f =>
        {
          // The exact-type comparison means subclasses of InvoiceOutForm are never matched.
          if (f.GetType() != typeof(InvoiceOutForm))
            return false;

          var form = (InvoiceOutForm)f;
          if (form.InvoiceOut.ID_INVOICE_OUT_GLOBAL != rowGuid)
            return false;

          return true;
        }
        );
    }

    protected override bool InnerIsEnabled(IGridController grid, DataRow row)
    {
      return grid != null && row != null;
    }

    void InvoiceOutForm_Closed(object sender, FormClosedEventArgs e)
    {
      var form = sender as InvoiceOutForm;
      if (form == null)
        return;

      form.Unlock(form.InvoiceOut.ID_INVOICE_OUT_GLOBAL);

      if (GridController.IsNullOrPluginFormDisposed(gridController))
        return;

      gridController.RefreshRow(form.InvoiceOut.ID_INVOICE_OUT_GLOBAL);
    }

    /// <summary>
    /// Контроллер грида
    /// </summary>
    GridController gridController;
  }
}
