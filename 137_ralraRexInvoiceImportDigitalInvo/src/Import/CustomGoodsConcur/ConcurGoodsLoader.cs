/*
 * Looks up goods for invoice import through two stored procedures. LoadGoods fills a session temp
 * table with dictionary keys, then runs a procedure filtered by selector code, supplier and
 * invoice date, and returns distinct results. GetGoodsByCode sends goods codes to a second
 * procedure as XML, 30 codes per call, with AppendGoods keeping only the first row for each CODE.
 * Both paths build ConcurGoods rows through ConcurGoodsMapping, which finds column positions once
 * per reader and returns null for absent columns or database nulls.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class ConcurGoodsLoader
    {
        private readonly DataService_BL _bl;

        public ConcurGoodsLoader()
        {
            _bl = new DataService_BL();
        }


        /// <summary>
        /// Ищет продукты в базе по определенному условию.
        /// </summary>
        public List<ConcurGoods> LoadGoods(KeywordsSelector selector, Dictionary<long, int> concured, long id_supplier, DateTime invoiceDate)
        {
            var result = new List<ConcurGoods>();
            // A single connection carries all three commands because the #concured temp table
            // exists only for this session; the stored procedure called below reads it from the
            // same session.
            using (var tempConnection = new SqlConnection(_bl.ConnectionString))
            {
                tempConnection.Open();
                using (var command = new SqlCommandEx("create table #concured(id bigint not null primary key)", tempConnection))
                    command.ExecuteNonQuery();
                using (var command = new SqlCommandEx("insert into #concured(id) values(@id)", tempConnection))
                {
                    var param = new SqlParameter("@id", System.Data.SqlDbType.BigInt);
                    command.Parameters.Add(param);
                    // The command is prepared once and then reused, changing only the parameter
                    // value. Only the dictionary keys are inserted and its int values are ignored.
                    // An empty dictionary leaves the table empty, but the procedure still runs.
                    command.SqlCommand.Prepare();
                    foreach (long concuredDictionaryLink in concured.Keys)
                    {
                        param.Value = concuredDictionaryLink;
                        command.ExecuteNonQuery();
                    }
                }

                using (var command = new SqlCommandEx("USP_INVOICE_IMPORT_CONCURED_GOODS_LOAD", tempConnection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@selector", System.Data.SqlDbType.VarChar, 11)).Value =
                        new KeywordsSelectorDescription(selector).Code;
                    command.Parameters.Add(new SqlParameter("@id_supplier", System.Data.SqlDbType.BigInt)).Value = id_supplier;
                    command.Parameters.Add(new SqlParameter("@INVOICE_DATE", System.Data.SqlDbType.DateTime)).Value = invoiceDate;

                    using (var reader = command.SqlCommand.ExecuteReader())
                    {
                        var mapping = new ConcurGoodsMapping(reader);

                        while (reader.Read())
                        {
                            var r = ConcurGoods.FromMapping(mapping);
                            result.Add(r);
                        }
                    }
                }
            }

            // Removes duplicates using the equality that ConcurGoods itself defines.
            result = result.Distinct().ToList();

            return result;
        }


        public List<ConcurGoods> GetGoodsByCode(List<DigitalInvoiceItemGoodsLink> items, long id_supplier, DateTime invoiceDate)
        {
            var result = new List<ConcurGoods>();
            //насчитаем
            var doc = new XmlDocument();
            var root = doc.AddNode("XML");

            var counter = 0;
            foreach (var item in items)
            {
                counter++;
                root.AddNode("GOODS_CODE", item.InvoiceItemGoodsCode);

                // Sends every full batch of 30 codes. For example, 65 items trigger calls after
                // the 30th and 60th codes, and the remaining 5 go through the check below. An
                // empty list never reaches the database and returns an empty list.
                if ((counter % 30) == 0)
                {
                    //зацепить
                    AppendGoods(result, id_supplier, invoiceDate, root);
                    // Clears the batch codes and also the ID_SUPPLIER and INVOICE_DATE nodes that
                    // AppendGoods appended to root, so the next batch starts empty instead of
                    // piling onto the last one.
                    root.RemoveAll();
                }
            }
            if (root.HasChildNodes)
            {
                AppendGoods(result, id_supplier, invoiceDate, root);
            }
            return result;
        }

        /// <summary>
        /// Adds the supplier and date nodes to the caller's root, so the caller must clear root
        /// before reusing it.
        /// </summary>
        private void AppendGoods(List<ConcurGoods> goods, long idSupplier, DateTime invoiceDate, XmlNode root)
        {
            //id поставщика и дата накладной
            root.AddNode("ID_SUPPLIER", idSupplier);
            root.AddNode("INVOICE_DATE", invoiceDate);

            using (var tempConnection = new SqlConnection(_bl.ConnectionString))
            {
                using (var command = new SqlCommandEx("USP_INVOICE_IMPORT_CONCURED_GOODS_GET_BY_CODE", tempConnection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The whole owning document is serialized, so the procedure receives the codes
                    // plus the supplier and date nodes under the XML root.
                    command.Parameters.Add(new SqlParameter("@XMLPARAM", System.Data.SqlDbType.NText)).Value = root.OwnerDocument.InnerXml;

                    tempConnection.Open();
                    using (var reader = command.SqlCommand.ExecuteReader())
                    {
                        var mapping = new ConcurGoodsMapping(reader);

                        while (reader.Read())
                        {
                            var cg = ConcurGoods.FromMapping(mapping);
                            // Deduplicates by CODE across all batches, and the first row seen
                            // wins. Each check scans the whole list, so the cost grows with the
                            // square of the result size.
                            if (!goods.Exists(e => e.CODE == cg.CODE))
                                goods.Add(cg);
                        }
                    }
                }
            }
        }

    }

    public class ConcurGoodsMapping
    {
        private SqlDataReader reader;
        /// <summary>
        /// Maps each ConcurGoodsField to its column ordinal in the reader. A field with no matching
        /// column has no entry.
        /// </summary>
        private Dictionary<ConcurGoodsField, int> map = new Dictionary<ConcurGoodsField, int>();

        public ConcurGoodsMapping(SqlDataReader reader)
        {
            this.reader = reader;

            //построим соответствия между колонками в ридере и полями БЛ объекта
            var fields = Enum.GetValues(typeof(ConcurGoodsField));
            foreach (ConcurGoodsField field in fields)
            {
                try
                {
                    // Columns are matched by the enum member's name. GetOrdinal throws
                    // IndexOutOfRangeException for a missing column, and that exception is
                    // swallowed so the field simply stays unmapped.
                    map.Add(field, reader.GetOrdinal(field.ToString()));
                }
                catch (IndexOutOfRangeException) { }
            }
        }

        public object GetValue(ConcurGoodsField field)
        {
            if (!map.ContainsKey(field))
                return null;
            // Reads from the reader's current row, so this only works after Read has returned
            // true.
            var obj = reader.GetValue(map[field]);
            if (obj == DBNull.Value)
                return null;
            return obj;
        }

        public long GetLong(ConcurGoodsField field)
        {
            var value = GetValue(field);
            return Utils.GetLong(value);
        }

        public Guid GetGuid(ConcurGoodsField field)
        {
            var value = GetValue(field);
            return Utils.GetGuid(value);
        }

        public string GetString(ConcurGoodsField field)
        {
            var value = GetValue(field);
            return Utils.GetString(value);
        }

        public bool GetBool(ConcurGoodsField field)
        {
            var value = GetValue(field);
            return Utils.GetBool(value);
        }

        public decimal GetDecimal(ConcurGoodsField field)
        {
            var value = GetValue(field);
            return Utils.GetDecimal(value);
        }
    }
}
