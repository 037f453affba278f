/*
 * Deletes a saved invoice under a metadata lock on its INVOICE_OUT record, clears the current
 * reserve held for the document, and refreshes its grid row. The lock is released in finally, so a
 * failing delete or reserve clear still unlocks the record. The action is offered only when STATE
 * is "SAVE" and EXTERNAL_STORE_LOCK is false.
 */
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InvoiceOut
{
  public class InvoiceOutDelete : IPluginGridAction
  {
    #region Реализация IPluginGridAction

    /// <summary>
    /// Выполнение
    /// </summary>
    /// <param name="grid">Грид</param>
    /// <param name="row">Строка данных</param>
    public void Execute(IGridController grid, DataRow row)
    {
      var bl = new INVOICE_OUT_BL();

      var bindableLock = new MetaBindableLock(@"INVOICE_OUT", grid.RowGuid(row));

      bindableLock.Lock();

      try
      {
        bl.Delete(grid.RowGuid(row));

        // Reserve clearing comes after the delete, so if Delete throws, the reserve is left as it
        // was.
        var reserve = new DocumentReserve();

        reserve.ClearCurrentReserve(grid.RowGuid(row));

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
    public bool IsEnabled(IGridController grid, DataRow row)
    {
      var externalStoreLock = Utils.GetBool(row, "EXTERNAL_STORE_LOCK");
      var state = Utils.GetString(row, "STATE");
      return state == "SAVE" && !externalStoreLock;
    }
    #endregion
  }
}
