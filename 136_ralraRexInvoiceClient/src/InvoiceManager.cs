/*
 * Opens the invoice editor for a grid row. In Edit mode it reuses an open editor that already
 * shows the same invoice; otherwise it creates, registers and shows a new InvoiceForm. The two
 * public Execute overloads both lead into the internal Execute, which stores the edit mode, grid
 * controller and row guid in fields. When a form closes, OnFormClosed removes its GetDocument
 * handler from AutoSaveGetObject and unlocks the invoice. On OK it refreshes the grid and
 * reselects the invoice there.
 */
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Data;
using System.Windows.Forms;


namespace ralraRex.Invoice.Client
{
  public class InvoiceManager
  {
    private EEditMode _editMode;
    private InvoiceForm _form;
    private GridController _gridController;
    private Guid _rowGuid;

    public string XmlLoggerContext { get; set; }

    internal void Execute(IGridController gridController, DataRow row, EEditMode editMode, Guid focusOnItem)
    {
      _editMode = editMode;
      // The cast throws InvalidCastException if the controller is some other IGridController
      // implementation.
      _gridController = (GridController) gridController;
      _rowGuid = Guid.Empty;
      // In ADD mode the guid stays Guid.Empty, so FindForm returns null and a fresh form always
      // opens.
      if (editMode != EEditMode.ADD)
        _rowGuid = Utils.GetGuid(row, _gridController.MetaGrid.RowGuid);
      _form = FindForm(editMode, _rowGuid);
      if (_form != null)
      {
        _form.Activate();
      }
      else
      {
        _form = new InvoiceForm();
        _form.Init(_rowGuid, _gridController, editMode, XmlLoggerContext);
        AppManager.RegisterForm(_form, "");
        _form.FormClosed += OnFormClosed;
        _form.Show();
        // FocusItem runs after Show; the public overloads pass Guid.Empty here.
        _form.FocusItem(focusOnItem);
      }
    }

    private InvoiceForm FindForm(EEditMode editMode, Guid guid)
    {
      // Only Edit mode with a real guid can match an open form; every other mode opens a new one.
      if (editMode != EEditMode.Edit)
        return null;
      if (guid == Guid.Empty)
        return null;
      return (InvoiceForm) AppManager.FindChildForm(f =>
      {
        if (f.GetType() != typeof (InvoiceForm))
          return false;
        var invoiceForm = (InvoiceForm) f;
        if (invoiceForm.EditObject.ID_INVOICE_GLOBAL != guid)
          return false;
        return true;
      });
    }

    public void Execute(IGridController gridController, DataRow row, EEditMode editMode)
    {
      Execute(gridController, row, editMode, Guid.Empty);
    }

    public void Execute(IGridController gridController, EEditMode EditMode)
    {
      // Uses the grid's currently selected row.
      Execute(gridController, gridController.SelectedRow(), EditMode);
    }

    /// <summary>
    /// This manager holds a single _form, so each Execute that opens a new editor replaces that field;
    /// this handler acts on the form that raised the event.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
      var _form = (InvoiceForm) sender;
      ((PluginFormView) _gridController.PluginForm).AutoSaveGetObject -= _form.GetDocument;
      _form.Unlock(_form.EditObject.ID_INVOICE_GLOBAL);

      /// чистим кеш при отмене
      if (_form.EditMode != EEditMode.Edit)
      {
        if (_form.DialogResult != DialogResult.OK)
        {
          InvoiceItemCalculator.OptPriceDeleteCachedInvoiceRemains(_form.EditObject.ID_INVOICE_GLOBAL);
        }
      }

      // The handler removal, unlock and cache cleanup above run before this check, so they happen
      // even when the grid is gone.
      if (GridController.IsNullOrPluginFormDisposed(_gridController))
        return;

      if (_form.DialogResult == DialogResult.OK)
      {
        _gridController.RefreshData();
        _gridController.SelectRow(
          new DataRowItem(0, _form.EditObject.ID_INVOICE_GLOBAL, string.Empty, string.Empty));
      }
    }
  }
}
