/*
 * Server-side data access for delivery time records, each operation being a single stored
 * procedure call through CustomDataService. Load reads the result rows into business objects and
 * accepts only a single match, Save sends the whole object as XML and writes back the key the
 * procedure leaves in @ID, and Delete and Restore pass only the row's Guid.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Server;
using ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects;

using System.Collections.Generic;


namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Server
{
    public class InternetOrderDeliveryTimeBl
    {
        public ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime Load(Guid id, bool isCopy)
        {
            List<ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime> result = CustomDataService.ExecStoredProc("INTERNET_ORDER_DELIVERY_TIME_LOAD",
					CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id),
					CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy))
				.AsCustomDataServiceReader<GenericCollectionDataLoader<ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime>>().Collection;
            // Both no row and more than one row yield null rather than an exception.
            if (result.Count != 1)
                return null;
            return result[0];
        }

        public void Save(ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime item)
        {
            SqlParameter pkParam = new SqlParameter("@ID", SqlDbType.UniqueIdentifier);
            // InputOutput lets the procedure replace the key, so whatever Guid it sets is readable
            // from pkParam after the call.
            pkParam.Direction = ParameterDirection.InputOutput;
            pkParam.Value = item.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL;

			// The object is serialized with ObjectXmlSerializer and its inner XML goes in one
			// NText parameter, so the procedure receives the properties marked for XML.
			CustomDataService.ExecStoredProc("INTERNET_ORDER_DELIVERY_TIME_SAVE",
				pkParam,
					CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml))
				.AsNonQuery();
			
			// Requires the procedure to leave a non-null Guid in @ID; after this the item carries
			// the stored key.
			item.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL = (Guid)pkParam.Value;
        }

        /// <summary>
        /// Delete and Restore take only the Guid of the grid row item, not a loaded business
        /// object.
        /// </summary>
        public void Delete(ralraRex.MetaData.Client.DataRowItem item)
        {
			CustomDataService.ExecStoredProc("INTERNET_ORDER_DELIVERY_TIME_DELETE",
					CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid))
				.AsNonQuery();
        }
        public void Restore(ralraRex.MetaData.Client.DataRowItem item)
        {
			CustomDataService.ExecStoredProc("INTERNET_ORDER_DELIVERY_TIME_RESTORE",
					CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid))
				.AsNonQuery();
        }
	
	}
}
