/*
 * Runs the export stored procedures and turns each result set into a list of the matching row type
 * from the BusinessObjects namespace. Every export method follows one path: open a fresh
 * connection from AppConfig.ConnectionString, bind the date range and, for some exports, a
 * contractor filter built by ConvertContractorListToXml, buffer the whole reader into a DataTable,
 * then hand that table to SqlLoaderEx. No state is kept between calls, so methods can be called in
 * any order. GetUser differs by reading one column from the first row instead of mapping a table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Xml.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Security;

namespace ralraRex.Export.BusinessLogic
{
    /// <summary>
    /// Holds no fields; each call creates and disposes its own connection, command and reader.
    /// </summary>
    public class ExportServiceBl
    {
        //REFUND CHEQUE
        public List<ralraRex.Export.BusinessObjects.DATA_REFUND_CHEQUE> GetRefunChequeList(DateTime dateFrom, DateTime dateTo, List<Guid> contractors)
        {
            // Connection and command are disposed when the method leaves, including when Open or
            // ExecuteReader throws.
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_REFUND_CHEQUE_LIST", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // AddWithValue infers SqlDbType.DateTime from a DateTime, whose range is narrower
                // than .NET's, so passing default(DateTime) (year 1) fails when the command runs.
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);
                // A null list still sends a filter, because the helper returns an empty XML root
                // rather than null.
                cmd.Parameters.AddWithValue("CONTRACTOR_LIST", ConvertContractorListToXml(contractors));

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    // Load reads every row before any mapping, so the full result set sits in
                    // memory at once; an empty result gives a table with no rows.
                    res.Load(sqlDataReader);

                    // SqlLoaderEx works from the buffered table, not the open reader, and its list
                    // is returned as is.
                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_REFUND_CHEQUE>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Same flow as GetRefunChequeList against USP_EXPORT_KM6, with the same dates and
        /// contractor XML.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_KM6> GetKM6(DateTime dateFrom, DateTime dateTo, List<Guid> contractors)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
                using (var cmd = new SqlCommand("USP_EXPORT_KM6", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);
                cmd.Parameters.AddWithValue("CONTRACTOR_LIST", ConvertContractorListToXml(contractors));

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_KM6>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Same flow with the contractor filter, against USP_EXPORT_CASH.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_CASH> GetCash(DateTime dateFrom, DateTime dateTo, List<Guid> contractors)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_CASH", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);
                cmd.Parameters.AddWithValue("CONTRACTOR_LIST", ConvertContractorListToXml(contractors));

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_CASH>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Binds only the date range; no contractor list is sent to this procedure.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_IN_OUT> GetInOut(DateTime dateFrom, DateTime dateTo)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_IN_OUT", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_IN_OUT>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Sends no parameters at all, so the result depends only on the procedure and the data at
        /// call time.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_STOCK> GetStock()
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_STOCK", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_STOCK>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Date range only, with no contractor filter.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_MARGIN> GetMargin(DateTime dateFrom, DateTime dateTo)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_MARGIN", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_MARGIN>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Date range only, against USP_EXPORT_RETAIL_PROCEEDS.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_RETAIL_PROCEEDS> GetRetailProceeds(DateTime dateFrom, DateTime dateTo)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_RETAIL_PROCEEDS", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_RETAIL_PROCEEDS>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Date range only, against USP_EXPORT_CASHIER.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_CASHIER> GetCashierReport(DateTime dateFrom, DateTime dateTo)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_CASHIER", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_CASHIER>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Date range only, against USP_EXPORT_WHOLESALE_PROCEEDS.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_WHOLESALE_PROCEEDS> GetWholesaleProceeds(DateTime dateFrom, DateTime dateTo)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_WHOLESALE_PROCEEDS", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);

                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_WHOLESALE_PROCEEDS>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Looks up a user by the hashcode parameter and builds a User from the NAME column of the
        /// first row only; further rows are ignored, and no row gives null.
        /// </summary>
        public User GetUser(string hashcode)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_GET_USER_BY_HASHCODE", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("hashcode", hashcode);

                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Resolving the ordinal by name keeps this working if the procedure
                        // reorders its columns; a NULL NAME makes GetString throw.
                        int i = reader.GetOrdinal("NAME");

                        User user = new User(reader.GetString(i));
                        return user;
                    }
                }
            }

            // Reached only when the reader returns no row.
            return null;
        }

        /// <summary>
        /// Same flow as the refund cheque list, with the contractor filter, against
        /// USP_EXPORT_TRADE_REPORT.
        /// </summary>
        public List<ralraRex.Export.BusinessObjects.DATA_TRADE_REPORT> GetTradeReport(DateTime dateFrom, DateTime dateTo, List<Guid> contractors)
        {
            using (var connection = new SqlConnection(AppConfig.ConnectionString))
            using (var cmd = new SqlCommand("USP_EXPORT_TRADE_REPORT", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("DATE_FROM", dateFrom);
                cmd.Parameters.AddWithValue("DATE_TO", dateTo);
                cmd.Parameters.AddWithValue("CONTRACTOR_LIST", ConvertContractorListToXml(contractors));


                connection.Open();
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    var res = new DataTable();
                    res.Load(sqlDataReader);

                    var itemList = new SqlLoaderEx<ralraRex.Export.BusinessObjects.DATA_TRADE_REPORT>().GetList(res);
                    return itemList;
                }
            }
        }

        /// <summary>
        /// Builds the CONTRACTOR_LIST payload: an XML root holding one ID_CONTRACTOR_GLOBAL element
        /// per Guid, in list order, with duplicates kept. Guid.ToString gives the hyphenated
        /// lowercase form. For two ids a and b the result is an XML element containing an
        /// ID_CONTRACTOR_GLOBAL element for a and then one for b, each on its own indented line,
        /// since XDocument.ToString formats its output.
        /// </summary>
        private string ConvertContractorListToXml(List<Guid> list)
        {
            // Null short-circuits to an empty root. An empty non-null list renders instead as the
            // self-closing form, which XML parsers read as the same empty element.
            if (list == null)
                return "<XML></XML>";

            XDocument contractorsXdoc = new XDocument(
                new XElement("XML",
                    from contractor in list
                    select
                        new XElement("ID_CONTRACTOR_GLOBAL", contractor.ToString())
                )
            );

            // ToString omits any XML declaration, so the string starts directly with the root
            // element.
            return contractorsXdoc.ToString();
        }
    }
}
