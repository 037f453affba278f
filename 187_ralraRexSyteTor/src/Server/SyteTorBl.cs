/*
 * Server-side data access for price lists, their items and their consumer links, run through
 * CustomDataService as stored procedures or inline SQL. Reads turn result rows into business
 * objects with GenericCollectionDataLoader. Saves stamp DateModified, serialize the object under
 * an XML root node and send it as one NText parameter, returning the new id or 0. Deletes set
 * DATE_DELETED, and restores clear it and stamp DATE_MODIFIED. LoadRemains, SaveCalculated,
 * LoadLotPrices and SaveLastAutoCalculationDate all pass the list id as @id_sytetor.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.SyteTor.BusinessObject;
using ralraRex.Pricing.Compilation;
using System.Xml;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.SyteTor.Server
{
    public class SyteTorBl
    {
        /// <summary>
        /// Загрузить список имеющихся в системе прайс-листов
        /// </summary>
        /// <returns></returns>
        public List<SyteTor.BusinessObject.SyteTor> LoadActivePriceLists()
        {
            return CustomDataService.ExecStoredProc(
                "usp_sytetor_get_self_active_list").AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTor.BusinessObject.SyteTor>>().Collection;
        }

        /// <summary>
        /// Takes the id from a grid row item; the Int64 overload further down runs the same
        /// procedure with the same nullable parameter.
        /// </summary>
        public SyteTor.BusinessObject.SyteTor LoadPriceList(DataRowItem item)
        {
            return CustomDataService.ExecStoredProc(
                    "usp_sytetor_load_by_id",
                    CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, item.Id)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTor.BusinessObject.SyteTor>>().Single;
        }

        public List<SyteTorPricingItem> LoadRemains(Int64 idPriceList)
        {
            return CustomDataService.ExecStoredProc(
                    "usp_sytetor_remains_load",
                    CustomDataService.CreateSqlParameter("@id_sytetor", SqlDbType.BigInt, idPriceList)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTorPricingItem>>().Collection;
        }

        /// <summary>
        /// From the list only IdSyteTor is read, and from each item only the lot id and
        /// RETAIL_PRICE_VAT; nothing else is sent. An empty list still creates the table and still
        /// calls usp_sytetor_remains_save, with #t empty.
        /// </summary>
        public void SaveCalculated(SyteTor.BusinessObject.SyteTor priceList, List<SyteTorPricingItem> cloned)
        {
            using (var ds = new CustomDataService())
            {
                // #t below is a local temporary table, which SQL Server keeps only for the session
                // that created it and drops when that session ends. The inserts and the procedure
                // call all run before ds is disposed.
                ds.OpenConnection();
                // создаём временную таблицу
                CustomDataService.ExecText("create table #t(id_lot_global uniqueidentifier not null primary key, price money, deleted bit)").AsNonQuery();

                // сохраняем таблицу вычисленных цен
                using (SqlCommand cmd = CustomDataService.CreateCommandText("insert into #t(id_lot_global, price) values(@id_lot, @price)"))
                {
                    // The command is prepared once and reused, with only the two parameter values
                    // changing per item. The deleted column is never set, so every row gets NULL
                    // there.
                    SqlParameter pId = new SqlParameter("@id_lot", SqlDbType.UniqueIdentifier);                    
                    SqlParameter pPrice = new SqlParameter("@price", SqlDbType.Money);
                    cmd.Parameters.AddRange(new SqlParameter[] { pId, pPrice });
                    cmd.Prepare();
                    // A duplicate ID_LOT_GLOBAL in cloned violates the primary key of #t.
                    // ExecuteNonQuery then throws part-way, after the earlier rows are already
                    // inserted. RETAIL_PRICE_VAT goes into a money column, which keeps four
                    // decimal places.
                    foreach (SyteTorPricingItem obj in cloned)
                    {
                        pId.Value = obj.ID_LOT_GLOBAL;
                        pPrice.Value = obj.RETAIL_PRICE_VAT;
                        cmd.ExecuteNonQuery();
                    }
                }                
                // This call comes after the loop, so every item is already in #t when the
                // procedure runs.
                CustomDataService.ExecStoredProc(
                        "usp_sytetor_remains_save",
                        CustomDataService.CreateSqlParameter("@id_sytetor", SqlDbType.BigInt, priceList.IdSyteTor)
                    ).AsNonQuery();
            }
        }

        public void Clean()
        {
            CustomDataService.ExecStoredProc("usp_sytetor_clean").AsNonQuery();
        }

        public List<SyteTor.BusinessObject.SyteTor> LoadActivePriceListsReadyForAutoCalculation()
        {
            return CustomDataService.ExecStoredProc(
                "usp_sytetor_get_self_active_list_by_last_autocalc").AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTor.BusinessObject.SyteTor>>().Collection;
        }

        public void SaveLastAutoCalculationDate(long idPriceList)
        {
            CustomDataService.ExecStoredProc(
                    "usp_set_last_autocalc_date_of_sytetor", 
                    CustomDataService.CreateSqlParameter("@id_sytetor", SqlDbType.BigInt, idPriceList)
                ).AsNonQuery();
        }

        public List<SyteTorLotPrice> LoadLotPrices(long idPriceList)
        {
            return CustomDataService.ExecStoredProc(
                    "usp_sytetor_lot_price_load",
                    CustomDataService.CreateSqlParameter("@id_sytetor", SqlDbType.BigInt, idPriceList)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTorLotPrice>>().Collection;
        }

        /// <summary>
        /// Сохраняем РПЛ
        /// </summary>
        /// <param name="obj"> словарное значение </param>
        /// <returns>ID - добавленной строки </returns>
        public long SavePriceList(SyteTor.BusinessObject.SyteTor obj)
        {
            // DateModified comes from the application server's local clock and travels inside the
            // XML. The restore methods instead stamp DATE_MODIFIED with the database's GETDATE().
            obj.DateModified = DateTime.Now;
            XmlDocument xml = new XmlDocument();
            XmlNode node = Utils.AddNode(xml, "XML");
            obj.ToXml(node);

            object result = CustomDataService.ExecStoredProc(
                   "USP_SYTETOR_SAVE",
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml.InnerXml)
                ).AsScalar();

            // A null scalar gives 0, so callers can treat 0 as no id returned.
            if (result != null)
                return Convert.ToInt64(result);

            return 0;
        }

        /// <summary>
        /// Удаление РПЛ
        /// </summary>
        /// <param name="id">ID РПЛ</param>
        public void DeletePriceList(Int64 id)
        {
            // Deletion is soft: the row stays and is shown in red by SyteTorCellStyle;
            // RestorePriceList clears the mark.
            string sql = "UPDATE SYTETOR SET DATE_DELETED = GETDATE() WHERE ID_SYTETOR = @id";

            // An unknown id updates no rows and raises no error. Calling this again on a deleted
            // row moves DATE_DELETED to the newer time. DATE_MODIFIED is left as it was.
            CustomDataService.ExecText(sql, CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        /// <summary>
        /// Восстановление удаленного РПЛ
        /// </summary>
        /// <param name="id">ID РПЛ</param>
        public void RestorePriceList(Int64 id)
        {
            // Restoring a row that was never deleted still runs the update and moves DATE_MODIFIED
            // to the current database time.
            CustomDataService.ExecText("UPDATE SYTETOR SET DATE_DELETED = NULL, DATE_MODIFIED = GETDATE() WHERE ID_SYTETOR = @id",
                                       CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        /// <summary>
        /// Проверка на уникальность кода
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool CheckCodePriceList(string code) {
            // Counts every row with this code, deleted ones included, since DATE_DELETED is not
            // filtered.
            object val = CustomDataService.ExecText("SELECT count(1) FROM SYTETOR WHERE CODE = @code",
                                       CustomDataService.CreateSqlParameter("@code", SqlDbType.NVarChar, code)).AsScalar();
     

            // Returns true when the code is already in use and false when it is free. For example,
            // a count of 2 gives true and a count of 0 gives false.
            if (Convert.ToInt32(val) != 0)
                return true;
            else return false;
        }
         
        /// <summary>
        /// Удаление позиций РПЛ
        /// </summary>
        /// <param name="id">ID позиции РПЛ</param>
        public void DeletePriceListItem(Int64 id)
        {
           // Same soft-delete pattern as DeletePriceList, applied to one item row: an unknown id
           // changes nothing, and DATE_MODIFIED is untouched.
           string sql = "UPDATE SYTETOR_ITEM SET DATE_DELETED = GETDATE() WHERE ID_SYTETOR_ITEM = @id";

           CustomDataService.ExecText(sql, CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        /// <summary>
        /// Восстановление позиций РПЛ
        /// </summary>
        /// <param name="id">ID позиции РПЛ</param>
        public void RestorePriceListItem(Int64 id)
        {
            CustomDataService.ExecText("UPDATE SYTETOR_ITEM SET DATE_DELETED = NULL, DATE_MODIFIED = GETDATE() WHERE ID_SYTETOR_ITEM = @id",
                                       CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        /// <summary>
        /// Удаление связи с потребителям
        /// </summary>
        /// <param name="id"></param>
        public void DeletePriceListConsumer(Int64 id)
        {
            // Same soft-delete pattern again, applied to one consumer link row.
            string sql = "UPDATE SYTETOR_CONSUMER SET DATE_DELETED = GETDATE() WHERE ID_SYTETOR_CONSUMER = @id";

            CustomDataService.ExecText(sql, CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        /// <summary>
        /// Восстановление связи с потребителем
        /// </summary>
        /// <param name="id"></param>
        public void RestorePriceListConsumer(Int64 id)
        {
            CustomDataService.ExecText("UPDATE SYTETOR_CONSUMER SET DATE_DELETED = NULL, DATE_MODIFIED = GETDATE() WHERE ID_SYTETOR_CONSUMER = @id",
                                      CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
        }

        public SyteTorItem LoadSyteTorItem(DataRowItem item)
        {
            // ID_GOODS comes back under the alias CODE. The id filter sits in the ON clause of an
            // inner join, which works like a WHERE, so an item whose goods row is absent returns
            // no row.
            string sql = @"SELECT 	ID_SYTETOR
                                                        ,RPLI.ID_GOODS AS CODE
                                                        ,GOODS.NAME as GOODS
                                                        ,MAX_ADPRICE
                                                        ,MIN_ADPRICE
                                                        ,PRICE
                                                        ,RPLI.DATE_MODIFIED
		                                                ,DATE_DELETED
		                                                ,ID_SYTETOR_ITEM
		                                                ,CODE
                                                FROM SYTETOR_ITEM AS RPLI
                                                JOIN GOODS ON RPLI.ID_GOODS = GOODS.ID_GOODS
                                                AND RPLI.ID_SYTETOR_ITEM = @id";

            return CustomDataService.ExecText(sql, CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, item.Id)).AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTorItem>>().Single;
        }

        /// <summary>
        /// Сохранение позиции
        /// </summary>
        public Int64 SavePriceListItem(SyteTorItem obj)
        {
            // Same XML save pattern as SavePriceList, including the application-clock stamp and
            // the 0 result when no scalar comes back.
            obj.DateModified = DateTime.Now;
            XmlDocument xml = new XmlDocument();
            XmlNode node = Utils.AddNode(xml, "XML");
            obj.ToXml(node);

            object result = CustomDataService.ExecStoredProc(
                   "USP_SYTETOR_ITEM_SAVE",
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml.InnerXml)
                ).AsScalar();

            if (result != null)
                return Convert.ToInt64(result);

            return 0;
        }

        /// <summary>
        /// Получение PriceList по ID
        /// </summary>
        public SyteTor.BusinessObject.SyteTor LoadPriceList(Int64 id)
        {
            return CustomDataService.ExecStoredProc(
                    "usp_sytetor_load_by_id",
                    CustomDataService.CreateNullableSqlParameter("@id", System.Data.SqlDbType.BigInt, id)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<SyteTor.BusinessObject.SyteTor>>().Single;
        }

        /// <summary>
        /// The contractor id comes first in the signature, but the list id comes first in the
        /// parameter array. Callers must follow the signature order.
        /// </summary>
        public Int64 SavePriceListConsumer(Int64 idContractor, Int64 idPriceList)
        {
            SqlParameter[] param = new SqlParameter[]
            {
                CustomDataService.CreateSqlParameter("@ID_SYTETOR", SqlDbType.BigInt, idPriceList),
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor)};

            object result = CustomDataService.ExecStoredProc(
                   "USP_SYTETOR_CONSUMER_SAVE",param).AsScalar();

            // Returns 0 when the procedure yields no scalar.
            if (result != null)
                return Convert.ToInt64(result);

            return 0;
        }
    }
}
