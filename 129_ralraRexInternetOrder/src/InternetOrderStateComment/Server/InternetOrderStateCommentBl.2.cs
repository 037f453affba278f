using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Server
{
    /// <summary>
    /// Класс, реализующий механизмы сохранения, загрузки и удаления комментария к внутреннему статусу заказа
    /// </summary>
    public class InternetOrderStateCommentBl
    {
        /// <summary>
        /// Функция загрузки комментария к внутреннему статусу заказа
        /// </summary>
        /// <param name="id">ID загружаемого комментария</param>
        /// <param name="isCopy">Признак того, что объект загружается для копирования</param>
        /// <returns></returns>
        public BusinessObjects.InternetOrderStateComment Load(Guid id, bool isCopy)
        {
            // The load procedure gets the id and the copy flag. With the copy flag, the server
            // side decides what to reset for the new record.
            List<BusinessObjects.InternetOrderStateComment> list = ((CollectionDataLoader<BusinessObjects.InternetOrderStateComment>)CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_COMMENT_LOAD", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id), CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.InternetOrderStateComment>>()).Collection;
            // Zero rows or more than one row both count as not found. Callers must handle null.
            if (list.Count != 1)
            {
                return null;
            }
            return list[0];
        }

        /// <summary>
        /// Функция сохранения комментария к внутреннему статусу заказа
        /// </summary>
        /// <param name="item">Объект, содержащий данные комментария к внутреннему статусу заказ для сохранения</param>
        public void Save(BusinessObjects.InternetOrderStateComment item)
        {
            // The id goes in as InputOutput. An empty Guid on insert is replaced by the id the
            // save procedure returns.
            SqlParameter id = new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.InputOutput };
            id.Value = item.ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL;
            // The whole object travels as XML in one NText parameter. Properties without an
            // XmlProperty attribute are not sent.
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_COMMENT_SAVE", id, CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)).AsNonQuery();
            // The returned id is written back so later saves of the same object update the row
            // instead of inserting another one.
            item.ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL = (Guid)id.Value;
        }

        /// <summary>
        /// Функция удаления комментария к внутреннему статусу заказа
        /// </summary>
        /// <param name="item">Данные удаляемого комментария</param>
        public void Delete(DataRowItem item)
        {
            // Delete passes only the row Guid. Whether the row is removed or marked with a date is
            // up to the procedure.
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_COMMENT_DELETE", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }

        /// <summary>
        /// Функция восстановления удаленного комментария к внутреннему статусу заказа
        /// </summary>
        /// <param name="item">Данные комментария к внутреннему статусу заказа</param>
        public void Restore(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_STATE_COMMENT_RESTORE", CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }
    }
}
