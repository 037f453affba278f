/*
 * Wraps the order stored procedures for load, save, delete, restore, post and unpost, plus line
 * lookups by goods ids and by remaining stock. Load reads through DrugStoreOrderLoader, which
 * takes the header from the first result set and its lines from the second. Save passes the order
 * id on its own and the rest as XML built from XmlProperty members. Posting turns a database error
 * whose message starts with 50001 into a stock-shortage exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using System.Xml;

namespace ralraRex.TorviLor.Server
{
    ///-------------------------------------------------------------------
    /// <summary>
    /// Класс-помощник
    /// </summary>
    public class TorviLorBl
    {
        /// -------------------------------------------------------------------
        /// <summary>
        /// Loads the specified id drug store order.
        /// </summary>
        /// <param name="id">The id drug store order.</param>
        /// <returns></returns>
        public TORVILOR Load(Guid id, bool isCopy)
        {
            // isCopy goes to the procedure as @IS_COPY; the result is null unless the first result
            // set held a header row.
            return CustomDataService.ExecStoredProc("TORVILOR_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, id),
                 CustomDataService.CreateNullableSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy)
                ).AsCustomDataServiceReader<DrugStoreOrderLoader>().Single;
        }

        /// <summary>
        /// Загружает позиции заказа по товарам
        /// </summary>
        /// <param name="doc">Список товаров</param>
        /// <returns></returns>
        private List<TORVILOR_ITEM> LoadItems(XmlDocument doc)
        {
            // Sends the whole goods XML in @XMLPARAMS and returns every line row the procedure
            // gives back.
            return
                ((CollectionDataLoader<TORVILOR_ITEM>)CustomDataService.ExecStoredProc(
                    "TORVILOR_ITEM_LOAD_PARAMS",
                    CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", System.Data.SqlDbType.NText,
                                                                 doc.InnerXml)).AsCustomDataServiceReader
                    <GenericCollectionDataLoader<TORVILOR_ITEM>>()).Collection;
        }


        /// <summary>
        /// Загружает позиции заказа по товарам
        /// </summary>
        /// <param name="goods">Список товаров</param>
        /// <returns></returns>
        public List<TORVILOR_ITEM> LoadItems(List<long> goods)
        {
            // ID_GOODS is the name each id takes in the XML, so the list of goods ids becomes the
            // parameter document for the private overload.
            XmlDocument doc = ObjectXmlSerializer.ToXml(goods, "ID_GOODS");

            return LoadItems(doc);
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Сохраняет заказ
        /// </summary>
        /// <param name="item"></param>
        public void Save(TORVILOR item)
        {
            // Built from IdDrugStoreOrder because that property has no XmlProperty and so is
            // missing from the XML below.
            SqlParameter paramId = CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.IdDrugStoreOrder);
            XmlDocument doc = ObjectXmlSerializer.ToXml(item);

            CustomDataService.ExecStoredProc("TORVILOR_SAVE",
                 paramId,
                 CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, doc.InnerXml)
                ).AsNonQuery();
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Deletes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Delete(MetaData.Client.DataRowItem item)
        {
            // Keys the delete by the row's Guid.
            CustomDataService.ExecStoredProc("TORVILOR_DEL",
                 CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid)
                ).AsNonQuery();
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Проверка остатков
        /// </summary>
        /// <param name="itemId"></param>
        public List<TORVILOR_ITEM> LoadRemains(long itemId)
        {
            // Takes a numeric id as BigInt and returns the line rows the procedure gives back.
            return ((CollectionDataLoader<TORVILOR_ITEM>)CustomDataService.ExecStoredProc("TORVILOR_LOAD_REMAINS",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.BigInt, itemId))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<TORVILOR_ITEM>>()).Collection;
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Провести документ
        /// </summary>
        /// <param name="itemId">The id drug store order.</param>
        public void Proc(Guid itemId)
        {
            try
            {
                CustomDataService.ExecStoredProc("TORVILOR_PROC",
                    CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, itemId)
                   ).AsNonQuery();
            }
            catch (SqlException exception)
            {
                // Only a message beginning with 50001 is replaced, and the new exception carries
                // the shortage text without the original as inner exception; any other
                // SqlException is rethrown with throw, keeping its stack trace.
                if (exception.Message.StartsWith("50001"))
                {
                    throw new Exception("Недостаточно товара на складе");
                }
                throw;
            }


        }
        /// -------------------------------------------------------------------
        /// <summary>
        /// Отменить проведение документа
        /// </summary>
        /// <param name="itemId">The id drug store order.</param>
        public void UnProc(Guid itemId)
        {
            // Unlike Proc, errors here reach the caller unchanged.
            CustomDataService.ExecStoredProc("TORVILOR_UNPROC",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, itemId)
               ).AsNonQuery();
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Восстановить документ
        /// </summary>
        /// <param name="item">The item.</param>
        public void Restore(MetaData.Client.DataRowItem item)
        {
            CustomDataService.ExecStoredProc("TORVILOR_RESTORE",
                 CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Id)
                ).AsNonQuery();
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Подзагрузчик заказв
        /// </summary>
        private class DrugStoreOrderLoader : GenericCollectionDataLoader<TORVILOR>
        {
            /// <summary>
            /// Gets the single.
            /// </summary>
            /// <value>The single.</value>
            public TORVILOR Single
            {
                get
                {
                    // Null for zero or several rows; InternalRead adds at most one, so here null
                    // means no header row was read.
                    if (Collection.Count != 1)
                        return null;
                    return Collection[0];
                }
            }

            /// <summary>
            /// Reads the collection.
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="e">The <see cref="ralraRex.MetaData.Server.SqlDataReaderEventArgs"/> instance containing the event data.</param>
            /// <returns></returns>
            private List<T> ReadCollection<T>(SqlDataReaderEventArgs e) where T : new()
            {
                // Reads the current result set into a new list through a child loader, with this
                // loader as sender.
                GenericCollectionDataLoader<T> loader = new GenericCollectionDataLoader<T>();
                loader.Read(this, e);
                return loader.Collection;
            }

            /// <summary>
            /// Internals the read.
            /// </summary>
            /// <param name="reader">The reader.</param>
            protected override void InternalRead(SqlDataReader reader)
            {
                // The break stops after the first row, so extra header rows are left unread and
                // Collection holds zero or one order.
                while (reader.Read())
                {
                    TORVILOR  item = Create();
                    Collection.Add(item);
                    break;
                }
                // Without a second result set the order keeps an empty item list.
                if (!reader.NextResult())
                    return;

                // With no header row the item result set is not read at all.
                if (Single == null)
                    return;

                SqlDataReaderEventArgs e = new SqlDataReaderEventArgs(reader);
                // Lines are appended to the Items list that the TORVILOR constructor created.
                Single.Items.AddRange(ReadCollection<TORVILOR_ITEM>(e));
            }
        }

    }
}
