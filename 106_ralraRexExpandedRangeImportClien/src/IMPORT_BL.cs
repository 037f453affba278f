/*
 * Wraps the SQL Server calls the import needs. It can send an XML batch to a stored procedure, run
 * a raw SQL script, save expanded goods while reading back lists of producers, and load substance
 * and ATX reference lists. Each method opens its own connection from the DataService_BL connection
 * string and disposes it before returning. The two reusable loaders are the only state carried
 * between calls.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.ExpandedRangeImport.BusinessObjects;

namespace ralraRex.ExpandedRangeImport.Client
{
    public class IMPORT_BL
    {
        /// <summary>
        /// Used only for its ConnectionString; every method builds a fresh connection from it.
        /// </summary>
        DataService_BL bl = new DataService_BL();

        /// <summary>
        /// Each loader maps the first result table to business objects; both are created once per
        /// instance and reused by GetSubstance and GetATX.
        /// </summary>
        SqlLoader<Substance> substLoader = new SqlLoader<Substance>();
        SqlLoader<ATX> atxLoader = new SqlLoader<ATX>();

        public void Save(XmlDocument doc, string procName)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx savePRiceCmd = new SqlCommandEx(procName, conn))
                {
                    savePRiceCmd.CommandType = CommandType.StoredProcedure;
                    savePRiceCmd.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText)).
                        Value = doc.InnerXml;
                    savePRiceCmd.ExecuteNonQuery();
                } //using
            } //using
        }

        /// <summary>
        /// Runs sql as a plain text command with no parameters; Import uses it for a table's
        /// preparatory script before its rows are loaded.
        /// </summary>
        public void ExecuteSQL(string sql)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx savePRiceCmd = new SqlCommandEx(sql, conn))
                {
                    savePRiceCmd.CommandType = CommandType.Text;
                    savePRiceCmd.ExecuteNonQuery();
                } //using
            } //using
        }

        /// <summary>
        /// Both lists are out parameters; if any call before their creation throws, they are never
        /// assigned and the exception propagates to the caller.
        /// </summary>
        public void Save(XmlDocument doc, out List<string> insProducer, out List<string> updProducer)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                // Runs first on the same connection, so this session setting is already in effect
                // when the procedure below is called.
                using (SqlCommandEx savePRiceCmd = new SqlCommandEx("SET QUOTED_IDENTIFIER ON", conn))
                {
                    savePRiceCmd.CommandType = CommandType.Text;
                    savePRiceCmd.ExecuteNonQuery();
                }
                using (SqlCommandEx execProdListCmd = new SqlCommandEx("USP_IMPORT_EXPANDED_GOODS_SAVE", conn))
                {
                    execProdListCmd.CommandType = CommandType.StoredProcedure;
                    execProdListCmd.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText)).
                        Value = doc.InnerXml;
                    // Reads up to two result sets; each is read through its PRODUCER column.
                    SqlDataReader rdr = execProdListCmd.SqlCommand.ExecuteReader();

                    insProducer = new List<string>();
                    updProducer = new List<string>();

                    //Прочитаем список добавленных производителей
                    while (rdr.Read())
                    {
                        insProducer.Add(rdr["PRODUCER"].GetString());
                    }
                    // When the procedure returns no second result set, updProducer stays empty.
                    if (rdr.NextResult())
                    {
                        //Прочитаем список обновленных производителей
                        while (rdr.Read())
                        {
                            updProducer.Add(rdr["PRODUCER"].GetString());
                        }
                    }
                } //using
            } //using
        }

        public List<Substance> GetSubstance()
        {
            List<Substance> result = new List<Substance>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_SUBSTANCE_LOAD", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                        // Assumes the procedure returns at least one result set; with none,
                        // indexing Tables[0] throws.
                        result.AddRange(substLoader.GetList(ds.Tables[0]));
                    }
                }
            }
            return result;
        }

        public List<ATX> GetATX()
        {
            List<ATX> result = new List<ATX>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ATS_CLASSIFIER_LOAD", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                        // Same requirement as GetSubstance: the first result table must exist.
                        result.AddRange(atxLoader.GetList(ds.Tables[0]));
                    }
                }
            }
            return result;
        }
    }
}
