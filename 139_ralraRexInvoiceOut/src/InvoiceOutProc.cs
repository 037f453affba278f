/*
 * Posts a saved invoice under a metadata lock on its INVOICE_OUT record. It loads the document,
 * runs the checks, unloads it through the robot functor, calls the business layer's Proc, then
 * clears the reserve and unload items, exports the electronic document and refreshes the grid row.
 * A failed check or unload ends the run by returning, and the finally block unlocks the record on
 * every exit, including exceptions. The action is offered only for STATE "SAVE" with no
 * EXTERNAL_STORE value.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.EDM.Actions;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.InvoiceOut.RobotBl;
using ralraRex.InvoiceOut.Validation;

namespace ralraRex.InvoiceOut
{
  public class InvoiceOutProc : InventorySessionLock
  {
    protected override void InnerExecute(IGridController grid, DataRow row)
    {
      var bl = new INVOICE_OUT_BL();

      var bindableLock = new MetaBindableLock(@"INVOICE_OUT", grid.RowGuid(row));

      bindableLock.Lock();

      try
      {
        var objectController = new DocumentReserveFeature();

        var rowGuid = grid.RowGuid(row);
        var obj = bl.Load(rowGuid);
        var mnemo = obj.MNEMOCODE;

        var kizDocType = bl.GetKizDocType(mnemo);

        objectController.LoadComplete(obj, false, EEditMode.emEdit);

        // Проверка. Печатались ли все ШК
        InvoiceOutForm.WarnNotPrintedBarCode(obj);

        var procContext = new InvoiceOutProcContext(obj);
        // Item-level validation is attached to the object before CheckInvoiceOut(true) runs, so
        // the item checks go through this proc context.
        obj.ValidateItem = procContext.CheckInvoiceOutItem;

        if (!procContext.CheckInvoiceOut(true))
          return;

        // Registrator response checks run only for the HealthCare document type. The registrator
        // registers disposal, so it runs once the other checks have passed; a rejected response
        // stops posting.
        if (kizDocType.CompareTo(@"HealthCare") == 0)
        {
          var registratorArgs = new ValidationArgs(obj);
          registratorArgs.AddError(new InvalidRegistratorResponseValidationError(obj));
          if (!ValidationUtils.ContinueWithWarningsAndBreakOnErrors(registratorArgs))
            return;
        }

        #region Выгрузка
        
        var robotFormBl = new InvoiceOutUnloadFunctor();

        if (!robotFormBl.UnloadFromRobot(obj, false))
          return;
        
        #endregion

        // Proc is reached only after the unload succeeded, so a failed unload leaves the document
        // unposted.
        bl.Proc(rowGuid);

        var reserve = new DocumentReserve();

        reserve.ClearCurrentReserve(obj.ID_INVOICE_OUT_GLOBAL);

        InvoiceOutRobotBl.ClearUnloadItems(obj.Items, obj);

        //Отправка электронного документа
        var documentExport = new DocumentExportAction();
        // The export runs after posting; if it throws, the row refresh is skipped but the record
        // is still unlocked.
        documentExport.Execute(grid, row, true);

        grid.RefreshRow(grid.RowGuid(row));
      }
      finally
      {
        bindableLock.Unlock();
      }
    }

    /// <summary>
    /// Право выполнения
    /// </summary>
    /// <param name="grid">Грид</param>
    /// <param name="row">Строка данных</param>
    /// <returns>Результат</returns>
    protected override bool InnerIsEnabled(IGridController grid, DataRow row)
    {
      var state = Utils.GetString(row, "STATE");
      var externalStore = Utils.GetString(row, "EXTERNAL_STORE");
      return state == "SAVE" && externalStore == null;
    }
  }
}
