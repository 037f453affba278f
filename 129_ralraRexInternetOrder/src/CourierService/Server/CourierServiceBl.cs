/*
 * Server-side data access for courier services, where each operation runs one stored procedure
 * through CustomDataService. Load sends the id and a copy flag and maps the result rows into
 * business objects. Save sends the whole object as XML and writes the id returned by the procedure
 * back onto the item. Delete and Restore send only a row's Guid, and TableIsEmpty reads a single
 * count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.InternetOrder.CourierService.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.CourierService.Server
{
    public class CourierServiceBl
    {
        public CourierService.BusinessObjects.CourierService Load(Guid id, bool isCopy)
        {
            SqlParameter[] parms = { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id),
                                          CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
                                        };
            var collection = ((CollectionDataLoader<CourierService.BusinessObjects.CourierService>)CustomDataService.ExecStoredProc("COURIER_SERVICE_LOAD", parms).AsCustomDataServiceReader<GenericCollectionDataLoader<CourierService.BusinessObjects.CourierService>>()).Collection;
            // Only an exact single match is returned. Zero rows, for example an unknown id, or
            // several rows both yield null.
            return collection.Count == 1 ? collection[0] : null;
        }

        public void Save(CourierService.BusinessObjects.CourierService item)
        {
            // InputOutput lets the procedure replace the id it was given. The value is read back
            // after the call and stored on the item.
            SqlParameter id = new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.InputOutput, Value = item.ID_COURIER_SERVICE_GLOBAL };
            SqlParameter[] parms = { id,
                                          CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
                                        };
            CustomDataService.ExecStoredProc("COURIER_SERVICE_SAVE", parms).AsNonQuery();
            item.ID_COURIER_SERVICE_GLOBAL = (Guid)id.Value;
        }

        public void Delete(DataRowItem item)
        {
            SqlParameter[] parms = { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid) };
            CustomDataService.ExecStoredProc("COURIER_SERVICE_DELETE", parms).AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            SqlParameter[] parms = { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid) };
            CustomDataService.ExecStoredProc("COURIER_SERVICE_RESTORE", parms).AsNonQuery();
        }

        public bool TableIsEmpty()
        {
            SqlParameter[] parms = new SqlParameter[0];
            // The scalar must be a boxed int for this cast. Any positive count means the table is
            // not empty.
            int res = (int)CustomDataService.ExecStoredProc("COURIER_SERVICE_TableIsEmpty", parms).AsScalar();
            if (res > 0) return false;
            return true;
        }
    }
}
