/*
 * Server-side data access for internet order states, where each operation runs one stored
 * procedure. Load reads rows into a collection and returns the single object. Save sends the
 * object serialized as XML and writes back the identifier the procedure returns. Delete and
 * Restore pass only the row's Guid.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.InternetOrderState.Server
{
    using ralraRex.InternetOrder.InternetOrderState.BusinessObjects;

    public class InternetOrderStateBl
    {
        public InternetOrderState Load(Guid id, bool isCopy)
        {
            List<InternetOrderState> items = CustomDataService
                .ExecStoredProc(
                    "INTERNET_ORDER_STATE_LOAD",
                    CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, id),
                    CustomDataService.CreateNullableSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<InternetOrderState>>()
                .Collection;

            // Zero rows and several rows both give null, so callers cannot tell a missing id from
            // a duplicate.
            if (items.Count != 1)
            {
                return null;
            }

            return items[0];
        }

        public void Save(InternetOrderState item)
        {
            SqlParameter id = new SqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier);
            // InputOutput lets the procedure hand back the identifier it stored, which is copied
            // onto the item after the call.
            id.Direction = System.Data.ParameterDirection.InputOutput;
            id.Value = item.ID_INTERNET_ORDER_STATE_GLOBAL;

            CustomDataService.ExecStoredProc(
                "INTERNET_ORDER_STATE_SAVE",
                id,
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)).
                AsNonQuery();

            // This unboxing cast throws if the procedure leaves the parameter as DBNull.
            item.ID_INTERNET_ORDER_STATE_GLOBAL = (Guid)id.Value;
        }

        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc(
                "INTERNET_ORDER_STATE_DELETE",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid)).
                AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            CustomDataService.ExecStoredProc(
                "INTERNET_ORDER_STATE_RESTORE",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid)).
                AsNonQuery();
        }
    }
}
