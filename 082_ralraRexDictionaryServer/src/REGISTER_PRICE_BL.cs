/*
 * Reads and writes registered prices. A DataService_BL runs SQL text, and a SqlLoader turns the
 * first result table into REGISTER_PRICE objects. Load, GetLastRegisterPrice, Delete and Restore
 * format their argument into an EXEC statement and run it through the data service.
 * GetActualRegisterPrices queries through Dapper, and Save sends the item as XML to a save
 * procedure over its own connection. Lookups that find nothing give null, 0 or an empty list
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    public class REGISTER_PRICE_BL : ServerComponent
    {
        /// <summary>
        /// The loader is bound to the same data service created in the constructor, so both use one
        /// connection configuration.
        /// </summary>
        private readonly SqlLoader<REGISTER_PRICE> loader;
        private readonly DataService_BL dataService;
        
        public REGISTER_PRICE_BL()
            : base()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<REGISTER_PRICE>(dataService);
        }

        public REGISTER_PRICE Load(long itemId)
        {
            var sqlCmd = String.Format("EXEC USP_REGISTER_PRICE_LOAD {0}", itemId);
            using (var t = dataService.Execute(sqlCmd))
            {
                // A null result, a result with no tables and an empty first table all count as not
                // found.
                if (t == null || t.Tables.Count < 1 || t.Tables[0].Rows.Count < 1)
                {
                    return null;
                }

                // Only the first mapped row is returned; any further rows from the procedure are
                // ignored.
                var items = (IList)loader.GetList(t.Tables[0]);
                var res = (REGISTER_PRICE)items[0];
                return res;
            }            
        }

        public decimal GetLastRegisterPrice(Guid goodsId)
        {
            // The Guid is written in its default hyphenated form between quotes, so the procedure
            // receives it as a string literal.
            var sqlCmd = String.Format("EXEC USP_REGISTER_PRICE_GET_LAST '{0}'", goodsId);
            using (var t = dataService.Execute(sqlCmd))
            {

                if (t == null || t.Tables.Count < 1 || t.Tables[0].Rows.Count < 1)
                {
                    return 0;
                }
                
                // Reads the first column of the first row; a NULL there gives 0, the same as
                // having no row at all.
                var dr = t.Tables[0].Rows[0][0];
                var price = new decimal(0);
                if (dr != System.DBNull.Value && dr != null)
                {
                    price = Utils.GetDecimal(dr);
                }
                return price;
            }
        }

        public List<Tuple<long, decimal>> GetActualRegisterPrices (List<long> goodsIds)
        {
            // Returns early because an empty id list would leave the IN clause below empty, which
            // SQL Server rejects.
            if (goodsIds == null || goodsIds.Count == 0)
            {
                return new List<Tuple<long, decimal>>();
            }
            const string query = @"
                select G.ID_GOODS, A.PRICE 
                from fn_actual_register_price(null) A
	                inner join dbo.GOODS G on A.ID_GOODS_GLOBAL = G.ID_GOODS_GLOBAL
                where G.ID_GOODS in ({0})
            ";
            // Joins the ids into the IN list; for example, ids 5 and 7 give where G.ID_GOODS in
            // (5,7).
            var sqlCmd = String.Format(query, string.Join(",", goodsIds));
            using (var c = new SqlConnection(dataService.ConnectionString))
            {
                // Each joined row becomes a tuple of goods id and price; one goods id can appear
                // several times if the function yields several rows for its global id.
                var res = c.Query<long, decimal, Tuple<long,decimal>>(sqlCmd, Tuple.Create, splitOn: "*");
                return res.ToList();
            }
        }

        public void Delete(long itemId)
        {
            var sqlCmd = String.Format("EXEC USP_REGISTER_PRICE_DELETE {0}", itemId);
            dataService.Execute(sqlCmd);
        }

        public void Restore(long itemId)
        {
            var sqlCmd = String.Format("EXEC USP_REGISTER_PRICE_RESTORE {0}", itemId);
            dataService.Execute(sqlCmd);
        }

        public void Save(REGISTER_PRICE item)
        {
            var xmlDoc = new XmlDocument();
            // Wraps the item in an XML root holding one ROW child, which is the shape the save
            // procedure receives in @XML_DATA.
            XmlNode xmlContent = Utils.AddNode(xmlDoc, "XML");
            var nodeRow = Utils.AddNode(xmlContent, "ROW");
            item.ToXml(nodeRow);
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_REGISTER_PRICE_SAVE", conn))
            {
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
                cmd.CommandType = CommandType.StoredProcedure;
                // The connection opens only after the command and its parameter are set up; both
                // are disposed when the method ends, even on error.
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
