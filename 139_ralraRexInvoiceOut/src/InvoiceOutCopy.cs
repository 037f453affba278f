/*
 * Opens a copy of the grid's current invoice in a non-modal form and, when that form closes, calls
 * its Unlock for the invoice and refreshes that row in the grid only if the user confirmed with
 * OK. The grid controller is kept in a field because the close handler runs later and needs it.
 * The handler skips the refresh when the controller or its plugin form is gone.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut
{
  public class InvoiceOutCopy : InventorySessionLock
  {
    protected override void InnerExecute(IGridController grid, DataRow row)
    {
      gridController = (GridController)grid;

      var form = new InvoiceOutForm();

      string logXml = ActionLogger.GetXmlContext(gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID);

      try
      {
        // An OperationCanceledException thrown while initializing is swallowed, so the form is
        // then neither registered nor shown.
        form.InitForm(grid.RowGuid(), gridController, EEditMode.emCopy, logXml);

        AppManager.RegisterForm(form);
        form.FormClosed += InvoiceOutForm_Closed;
        form.Show();
      }
      catch (System.OperationCanceledException)
      {
      }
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

      if (form.DialogResult == DialogResult.OK)
        gridController.RefreshRow(form.InvoiceOut.ID_INVOICE_OUT_GLOBAL);
    }

    /// <summary>
    /// Контроллер грида
    /// </summary>
    GridController gridController;
  }
}
