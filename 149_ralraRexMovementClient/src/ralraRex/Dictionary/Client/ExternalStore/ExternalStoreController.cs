using System;
using System.Data;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.ExternalStore
{
    /// <summary>
    /// Блокировка документа внешним складом (процедура EXTERNAL_STORE_LOCK_DOCUMENT, та же, что у
    /// действия ExternalStoreLockDocument справочника внешних складов 081): вызывается после
    /// проведения перемещения.
    /// </summary>
    public static class ExternalStoreController
    {
        public static void ExternalStoreLock(Guid idDocumentGlobal)
        {
            var paramDocGuid = CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, idDocumentGlobal);
            CustomDataService.ExecStoredProc("EXTERNAL_STORE_LOCK_DOCUMENT", paramDocGuid).AsNonQuery();
        }
    }
}
