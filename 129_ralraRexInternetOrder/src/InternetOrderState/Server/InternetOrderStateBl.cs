using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.InternetOrder.InternetOrderState.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Server
{
    /// <summary>
    /// Класс, реализующий механизмы сохранения, загрузки и удаления стандартного внутреннего статуса заказа
    /// </summary>
    public class InternetOrderStateBl
    {
        /// <summary>
        /// Функция загрузки стандартного внутреннего статуса заказа
        /// </summary>
        /// <param name="id">ID загружаемого стандартного внутреннего статуса заказа</param>
        /// <param name="isCopy">Признак того, что объект загружается для копирования</param>
        /// <returns></returns>
        public BusinessObjects.InternetOrderState Load(Guid id, bool isCopy)
        {
            // The load procedure gets the id and the copy flag. In insert mode the id is an empty
            // Guid.
            List<BusinessObjects.InternetOrderState> list = ((CollectionDataLoader<BusinessObjects.InternetOrderState>)CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_LOAD", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id), CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.InternetOrderState>>()).Collection;
            // Zero rows or more than one row both give null. The controller passes this on to the
            // caller.
            if (list.Count != 1)
            {
                return null;
            }
            return list[0];
        }

        /// <summary>
        /// Функция сохранения стандартного внутреннего статуса заказа
        /// </summary>
        /// <param name="item">Объект, содержащий данные стандартного внутреннего статуса заказа для сохранения</param>
        public void Save(BusinessObjects.InternetOrderState item)
        {
            // The id goes in as InputOutput so an insert with an empty Guid receives the new id.
            SqlParameter id = new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.InputOutput };
            id.Value = item.ID_INTERNET_ORDER_STATE_GLOBAL;
            // The object is sent as XML. Only properties marked XmlProperty reach the save
            // procedure.
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_SAVE", id, CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)).AsNonQuery();
            // The id is written back so the edited object refers to the stored row after an
            // insert.
            item.ID_INTERNET_ORDER_STATE_GLOBAL = (Guid)id.Value;
        }

        /// <summary>
        /// Функция удаления стандартного внутреннего статуса заказа
        /// </summary>
        /// <param name="item">Данные удаляемого стандартного внутреннего статуса заказа</param>
        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_DELETE", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }

        /// <summary>
        /// Функция восстановления удаленного стандартного внутреннего статуса заказа
        /// </summary>
        /// <param name="item">Данные стандартного внутреннего статуса заказа</param>
        public void Restore(DataRowItem item)
        {
            // Restore sends only the row Guid. The procedure decides how to clear the deletion
            // mark.
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_RESTORE", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }
    }
}
