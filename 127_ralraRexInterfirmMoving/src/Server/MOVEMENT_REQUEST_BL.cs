/*
 * Loads, saves and changes the state of movement requests on the server by running one stored
 * procedure per public method through CustomDataService. Methods that act on an existing request
 * pass its global Guid, and Save and Import pass an XML payload. The outer class holds no fields,
 * so calls share no state and need no set order. Load hands its reader to the nested
 * MovementRequestLoader. That loader builds one request from the first result set and fills its
 * items, lots and stores from the result sets that follow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    public class MOVEMENT_REQUEST_BL
    {
        public MOVEMENT_REQUEST Load(Guid id_global, bool isCopy)
        {
            // An empty Guid is sent as SQL NULL rather than as an all-zero identifier.
            object id_param = DBNull.Value;
            if (id_global != Guid.Empty)
            {
                id_param = id_global;
            }
            // The isCopy flag goes to the procedure as a bit. The result is the loader's Item,
            // which is null when the procedure's first result set has no rows.
            var item = CustomDataService.ExecStoredProc(
               "USP_MOVEMENT_REQUEST_LOAD",
               CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, id_param),
               CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
               )
               .AsCustomDataServiceReader<MovementRequestLoader>()
               .Item
               ;
            return item;
        }
        /// <summary>
        /// Получить строки заявки
        /// </summary>
        public List<MOVEMENT_REQUEST_ITEM> LoadItems(List<long> goodsList)
        {
            // The goods ids are serialized to XML under the name "GOODS", and only the InnerXml
            // text is passed as NText.
            var collection = CustomDataService.ExecStoredProc(
                "USP_MOVEMENT_REQUEST_ITEM_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(goodsList, "GOODS").InnerXml)
                )
                .AsCustomDataServiceReader<GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM>>()
                .Collection;
            return collection;
        }
        /// <summary>
        /// Получить строки партии заявки
        /// </summary>
        public MOVEMENT_REQUEST_ITEM_LOT LoadLotItem(DataRowItem item)
        {
            // Only the row's Id is used, as the lot key.
            var collection = CustomDataService.ExecStoredProc(
                "USP_MOVEMENT_REQUEST_ITEM_LOT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_LOT", SqlDbType.BigInt, item.Id)
                )
                .AsCustomDataServiceReader<GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM_LOT>>()
                .Collection;

            // Only the first returned row is used. An empty result set makes this index throw
            // instead of returning null.
            return collection[0];
        }
        public void Save(MOVEMENT_REQUEST request)
        {
            // The whole request object is serialized, and its InnerXml is the single procedure
            // argument.
            var xml = ObjectXmlSerializer.ToXml(request);
            CustomDataService.ExecStoredProc(
                "USP_MOVEMENT_REQUEST_SAVE",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, xml.InnerXml)
                ).AsNonQuery();
        }
        /// <summary>
        /// The caller's document is passed as its InnerXml without any change or check here.
        /// </summary>
        public void Import(XmlDocument doc)
        {
            CustomDataService.ExecStoredProc(
              "USP_MOVEMENT_REQUEST_IMPORT",
              CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, doc.InnerXml)
              ).AsNonQuery();
        }
        public void Delete(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
                "USP_MOVEMENT_REQUEST_DELETE",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
                ).AsNonQuery();
        }

        public void Restore(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
               "USP_MOVEMENT_REQUEST_RESTORE",
               CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
               ).AsNonQuery();
        }

        public void Prepare(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
                "USP_MOVEMENT_REQUEST_PREPARE",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
                ).AsNonQuery();
        }

        public void UnPrepare(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
                 "USP_MOVEMENT_REQUEST_UNPREPARE",
                 CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
                 ).AsNonQuery();
        }
        public void Proc(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
               "USP_MOVEMENT_REQUEST_PROC",
               CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
               ).AsNonQuery();
        }
        public void UnProc(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
               "USP_MOVEMENT_REQUEST_UNPROC",
               CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
               ).AsNonQuery();
        }
        /// <summary>
        /// Unlike the other state calls, this one also sends the current user's id taken from
        /// SecurityContextEx.
        /// </summary>
        public void CreateMovement(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc(
              "USP_MOVEMENT_REQUEST_CREATE_MOVEMENT",
              CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, dataRowItem.Guid),
              CustomDataService.CreateSqlParameter("@ID_USER", SqlDbType.Int, SecurityContextEx.ID_USER)
              ).AsNonQuery();
        }
        #region CustomLoader
        /// <summary>
        /// Reads up to four result sets in a fixed order: request header, items, lots, stores. The
        /// stored procedure must return them in that order, or rows go into the wrong collections.
        /// </summary>
        public class MovementRequestLoader : GenericCollectionDataLoader<MOVEMENT_REQUEST>
        {
            /// <summary>
            /// There is one sub-loader per following result set. Each reads the reader's current
            /// set into its own Collection.
            /// </summary>
            private readonly GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM> _itemLoader = new GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM>();
            private readonly GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM_LOT> _lotLoader = new GenericCollectionDataLoader<MOVEMENT_REQUEST_ITEM_LOT>();
            private readonly GenericCollectionDataLoader<MOVEMENT_REQUEST_STORE> _storeLoader = new GenericCollectionDataLoader<MOVEMENT_REQUEST_STORE>();

            private MOVEMENT_REQUEST _item;
            public MOVEMENT_REQUEST Item { get { return _item; } }

            protected override void InternalRead(SqlDataReader reader)
            {
                // Only the first row builds the request, and the break ignores any further rows.
                // Create() maps the current row.
                while (reader.Read())
                {
                    _item = Create();
                    break;
                }
                // Stops when there is no header or when the procedure returns no further result
                // set. The request is then returned with its lists unfilled.
                if (_item == null || !reader.NextResult())
                    return;

                // When the first result set had rows, _item holds the request, and the AddRange
                // calls below use it. If that set was empty, reading stops above and _item stays
                // null.
                _itemLoader.Read(this, new SqlDataReaderEventArgs(reader));
                _item.Items.AddRange(_itemLoader.Collection);

                // Each later result set is optional. A missing set leaves that list and all the
                // lists after it untouched.
                if (!reader.NextResult())
                    return;

                _lotLoader.Read(this, new SqlDataReaderEventArgs(reader));
                // Lots are appended after the items, so a request with 3 item rows and 5 lot rows
                // ends with Items.Count 3 and LotItems.Count 5, assuming both lists start empty.
                _item.LotItems.AddRange(_lotLoader.Collection);

                if (!reader.NextResult())
                    return;

                // The stores set is read last. It is only reached when the items and lots sets
                // were both present.
                _storeLoader.Read(this, new SqlDataReaderEventArgs(reader));
                _item.Stores.AddRange(_storeLoader.Collection);
            }
        }
        #endregion
    }
}
