/*
 * Reads and writes the sample parameters used for pricing modelling, and asks the database for a
 * coefficient that fits a supplier price into the stability corridor. The save method serialises
 * one parameters object into XML and hands the whole text to a stored procedure. The two load
 * methods fill a DataSet from a stored procedure, by store and goods or by invoice GUID, and map
 * its first table into a list. Each method opens its own connection and disposes of it on exit.
 * The connection string comes either from configuration or from the constructor argument.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.Common.ConfigSystem;

namespace ralraRex.Pricing.Server
{
    public class PRICING_MODEL_SAMPLE_PARAMETERS_BL
    {
        /// <summary>
        /// Helper data service; here only its ConnectionString is read, by GetPercentPriceSup.
        /// </summary>
        DataService_BL bl;
        /// <summary>
        /// Connection string used by the save and both load methods.
        /// </summary>
        string connectionString;
        /// <summary>
        /// The default constructor reads the string from Configuration and builds the helper with
        /// its own default constructor.
        /// </summary>
        public PRICING_MODEL_SAMPLE_PARAMETERS_BL()
        {
            connectionString = Configuration.ConnectionString;
            bl = new DataService_BL();
        }

        /// <summary>
        /// Passes the same string to the field and to the helper, so every method here uses one
        /// database.
        /// </summary>
        public PRICING_MODEL_SAMPLE_PARAMETERS_BL(string connectionString)
        {
            this.connectionString = connectionString;
            bl = new DataService_BL(connectionString);
        }

        /// <summary>
        /// Обновление параметров выборки для модели
        /// </summary>
        /// <param name="sampleParameters"></param>
        public void SaveSampleParameters(PRICING_MODEL_SAMPLE_PARAMETERS sampleParameters)
        {
            // The root element must exist before ToXml runs, because the object writes itself
            // under DocumentElement, which is null on an empty document.
            XmlDocument xmlDoc = new XmlDocument();
            Utils.AddNode(xmlDoc, "PRICING_MODEL_SAMPLE_PARAMETERS", null);
            sampleParameters.ToXml(xmlDoc.DocumentElement);

            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("USP_PRICING_MODEL_SAMPLE_PARAMETERS_SAVE", conn))
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // InnerXml sends the full markup as one string, and the stored procedure
                    // parses it.
                    cmd.Parameters.Add(new SqlParameter("@XML_DATA", xmlDoc.InnerXml));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Rethrows to the caller; the using blocks still dispose of the command and
                    // connection.
                    conn.Close();
                    throw ex;
                }
        }

        /// <summary>
        /// Загрузка параметров выборки для моделирования
        /// </summary>
        /// <param name="idStore"></param>
        /// <param name="idGoods"></param>
        /// <returns></returns>
        public List<PRICING_MODEL_SAMPLE_PARAMETERS> LoadSampleParameters(long idStore, long idGoods)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("USP_PRICING_MODEL_SAMPLE_PARAMETERS_LOAD", conn))
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ID_STORE", idStore));
                    cmd.Parameters.Add(new SqlParameter("@ID_GOODS", idGoods));                    
                    conn.Open();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // A list is returned only when the procedure yields at least one result set;
                    // otherwise control falls through to return null.
                    if (ds.Tables.Count > 0)
                        return new SqlLoader<PRICING_MODEL_SAMPLE_PARAMETERS>().GetList(ds.Tables[0]);
                }
                catch (Exception ex)
                {
                    conn.Close();
                    throw ex;
                }
            // Reached only when the DataSet has no tables, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Загрузка параметров выборки для моделирования из документа
        /// </summary>
        /// <param name="idInvoiceGlobal"></param>
        /// <returns></returns>
        public List<PRICING_MODEL_SAMPLE_PARAMETERS> LoadSampleParameters(Guid idInvoiceGlobal)
        {
            // Same pattern as the store and goods overload, keyed by the invoice's global GUID.
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("USP_PRICING_MODEL_SAMPLE_PARAMETERS_BY_INVOICE_LOAD", conn))
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ID_INVOICE_GLOBAL", idInvoiceGlobal));
                    conn.Open();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    if (ds.Tables.Count > 0)
                        return new SqlLoader<PRICING_MODEL_SAMPLE_PARAMETERS>().GetList(ds.Tables[0]);
                }
                catch (Exception ex)
                {
                    conn.Close();
                    throw ex;
                }
            return null;
        }

        /// <summary>
        /// Получение коэффициента
        /// применимого для того чтобы, цена находилась в рамках коридора "стабильности"
        /// </summary>
        /// <param name="priceSup">цена поставщика которую необходимо привести в рамки
        /// коридора "стабильности"</param>
        /// <returns></returns>
        public decimal? GetPercentPriceSup(long idStore, long idGoods, decimal priceSup)
        {
            // Stays null when the SQL function returns NULL.
            decimal? result = null;

            // getdate() is evaluated on the server, so the coefficient is for the server's current
            // date and time.
            string query = "SELECT dbo.FN_GET_PercentPriceSup_OnStabilityCorridor(getdate(), @ID_GOODS, @PRICE_SUP, @ID_STORE)";

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    cmd.CommandType = CommandType.Text;
                    // Explicit types are used: BigInt for the ids, and Money, which carries four
                    // decimal places, for the price.
                    cmd.Parameters.Add(
                        new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value
                        = idGoods;
                    cmd.Parameters.Add(
                        new SqlParameter("@PRICE_SUP", SqlDbType.Money)).Value
                        = priceSup;
                    cmd.Parameters.Add(
                        new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value
                        = idStore;
                    object retVal = cmd.ExecuteScalar();
                    // The function returns NULL as DBNull, which leaves result null instead of
                    // converting it.
                    if (retVal != DBNull.Value)
                        result = Utils.GetDecimal(retVal);
                }
            }
            return result;
        }
    }
}
