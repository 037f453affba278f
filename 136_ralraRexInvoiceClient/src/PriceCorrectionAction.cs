/*
 * Grid action that opens a modal price-correction dialog for a saved invoice while an "INV_BLOCK"
 * lock is held on the document. Execute and IsEnabled both require a non-empty ID_INVOICE_GLOBAL
 * and DOCUMENT_STATE "SAVE". IsEnabled also requires TryModuleLicensed for LicensedModules.INN to
 * return false. INVOICE_BL.DividedByRateCorrection picks PriceCorrectionForm or
 * PriceCorrectionFormOld.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
  public class PriceCorrectionAction : IPluginGridAction
  {
    private IGridController _controller;
    private MetaBindableLock _metaLock;

    private void form_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Refreshes only on OK, using the document guid that Execute stored in _guidDoc.
      if ((sender as Form).DialogResult == DialogResult.OK && _controller != null)
      {
        _controller.RefreshRow(_guidDoc);
      }
      if (_metaLock != null)
      {
        _metaLock.Unlock();
        // Both release paths check for null, so setting it to null stops a second Unlock call.
        _metaLock = null;
      }
    }

    private Guid _guidDoc = Guid.Empty;

    public void Execute(IGridController gridController, DataRow row)
    {
      _controller = gridController;
      var docId = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
      var state = Utils.GetString(row, "DOCUMENT_STATE");

      // Anything other than a saved document with an id returns silently, without taking a lock.
      if (row == null || docId == Guid.Empty || state != "SAVE")
        return;

      _guidDoc = docId;
      // The document is locked before the form opens and unlocked in form_FormClosed, or at once
      // if opening the form fails.
      _metaLock = new MetaBindableLock("INV_BLOCK", docId);
      _metaLock.Lock();

      try
      {
      var bl  = new INVOICE_BL();
      var dividerByRatePolicy = bl.DividedByRateCorrection();
      if (dividerByRatePolicy)
      {
        var form = new PriceCorrectionForm();
        form.Init(docId, EEditMode.Edit, gridController);
        form.StartPosition = FormStartPosition.Manual;
        form.Location = new Point(150, 200);
        form.FormClosed += form_FormClosed;
        // ShowDialog blocks until the dialog closes, so form_FormClosed has run before Execute
        // returns.
        form.ShowDialog();
      }
      else
      {
        var form = new PriceCorrectionFormOld();
        form.Init(docId, EEditMode.Edit, gridController);
        form.StartPosition = FormStartPosition.Manual;
        form.Location = new Point(150, 200);
        form.FormClosed += form_FormClosed;
        form.ShowDialog();
      }
      }
      catch
      {
        if (_metaLock != null)
        {
          _metaLock.Unlock();
          _metaLock = null;
        }
        // The original exception is rethrown after the lock is released.
        throw;
      }
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      var docId = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
      var state = Utils.GetString(row, "DOCUMENT_STATE");

      // Repeats Execute's three checks and adds the license condition.
      return row != null && docId != Guid.Empty && state == "SAVE"
        && !LicenseChecker.TryModuleLicensed(LicensedModules.INN);
    }
  }
}
