/*
 * Posts the cheque in a grid row while holding a lock on the cheque's Guid. Cheques tied to a
 * benefit are turned away. A return cheque with no generated lots gets them generated first. The
 * posting procedure then runs, followed by the update of the cheque's cash session totals and a
 * refresh of the row. The lock is released in finally, even when a message ends the run early or a
 * procedure throws. IsEnabled offers the action only for rows in state SAVE or PRINTED.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;

namespace ralraRex.Client.Core
{
  public class ChequeProcess : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      long rowId = gridController.RowId();
      Guid idCheque = gridController.RowGuid();
      MetaBindableLock chequeLock = new MetaBindableLock("CHEQUE", idCheque);
      // The lock is taken before try, so if Lock itself throws, Unlock is never called.
      chequeLock.Lock();
      try
      {
        string recipeSerialNumber = ralraRex.MetaData.Core.Utils.GetString(row, "LGOTA_RECIPE_SERIA_NUMBER");
        // A non-empty recipe serial number marks a benefit-linked cheque, which must be posted
        // through the workstation, so nothing runs and the row is not refreshed.
        if (!string.IsNullOrEmpty(recipeSerialNumber))
        {
          MessageBox.Show("Проведение чека связанного с льготой необходимо проводить через АРМ.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
       
          return;
        }
        if (ralraRex.MetaData.Core.Utils.GetString(row, "CHEQUE_TYPE") == "RETURN")
        {
          SqlParameter generatedParam = CustomDataService.CreateOutputSqlParameter("@CHEQUE_GENERATED_LOT", SqlDbType.Bit);
          CustomDataService.ExecStoredProc("USP_CHECK_RETURN_CHEQUE_GENERATED_LOT",
            new[] { CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idCheque), generatedParam }).AsNonQuery();
          // The output bit is read only after the procedure has run; a false value means the lots
          // must be generated here, because the posting below runs next.
          bool chequeGenerated = (bool)generatedParam.Value;
          if (!chequeGenerated)
          {
            MessageBox.Show("При сохранении чека не были созданы партии для возвращаемых товаров.\nПартии будут созданы перед проведением чека.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Logger.Info("Чек возврата " + idCheque + " был создан в старой версии программы и для него не была сгенерирована партия.\nБудет вызвана USP_RETURN_CHEQUE_LOT_GEN");
            CustomDataService.ExecStoredProc("USP_RETURN_CHEQUE_LOT_GEN",
              new[] { CustomDataService.CreateSqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idCheque) }).AsNonQuery();
          }
        }
        CustomDataService.ExecStoredProc("USP_CHEQUE_PROCESS",
          new[] { CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idCheque),
        CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)}).AsNonQuery();

        // With the Gardelia module licensed, the shift totals go through its own procedure instead.
        var update = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia) ? "USP_CASH_SESSION_UPDATE_GARDELIA" : "USP_CASH_SESSION_UPDATE";
        // The cash session Guid comes from the grid row, and the session update runs only after
        // posting has succeeded.
        var idCashSessionGlobal = ralraRex.MetaData.Core.Utils.GetGuid(row["ID_CASH_SESSION_GLOBAL"]);
        CustomDataService.ExecStoredProc(update,
          new[] { CustomDataService.CreateSqlParameter("@idCashSessionGlobal", SqlDbType.UniqueIdentifier, idCashSessionGlobal)}).AsNonQuery();

        // The row is refreshed by the row id captured before any procedure ran.
        gridController.RefreshRow(rowId);
      }
      finally
      {
        chequeLock.Unlock();
      }
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      string state = ralraRex.MetaData.Core.Utils.GetString(row, "DOCUMENT_STATE");
      return state == "SAVE" || state == "PRINTED";
    }
  }
}
