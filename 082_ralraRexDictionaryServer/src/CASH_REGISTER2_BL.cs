/*
 * Loads, saves and deletes cash register records and a few related settings in SQL Server. Both
 * constructors set up one DataService_BL and two SqlLoader instances that share it: one maps
 * CASH_REGISTER rows, the other CASH_REGISTER_2_STORE rows. Reads go either through the loader or
 * through stored procedures whose DataSets the loaders map. Writes open a new SqlConnection per
 * call from the service's connection string and run a stored procedure, passing the record as XML
 * in an NText parameter. No state besides the three fields is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server
{
    public class CASH_REGISTER2_BL
    {
        private DataService_BL dataService;
        private SqlLoader<CASH_REGISTER> loader;
        private SqlLoader<CASH_REGISTER_2_STORE> loaderStore;

        public CASH_REGISTER2_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<CASH_REGISTER>("CASH_REGISTER", dataService);
            loaderStore = new SqlLoader<CASH_REGISTER_2_STORE>("CASH_REGISTER_2_STORE", dataService);
        }

        public CASH_REGISTER2_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
            loader = new SqlLoader<CASH_REGISTER>("CASH_REGISTER", dataService);
            loaderStore = new SqlLoader<CASH_REGISTER_2_STORE>("CASH_REGISTER_2_STORE", dataService);
        }

        /// <summary>
        /// Passes the filter text unchanged to the loader bound to CASH_REGISTER.
        /// </summary>
        public List<CASH_REGISTER> GetList(string whereExpression)
        {
            return loader.GetList(whereExpression);
        }

        /// <summary>
        /// Expects the procedure to return the register in its first table and, if present, its
        /// store links in the second. Returns null when the first table maps to no rows, and throws
        /// a generic exception when no DataSet or no table comes back.
        /// </summary>
        public CASH_REGISTER LoadServer(long idCashRegister)
        {
            var ds = dataService.Execute(string.Format("USP_CASH_REGISTER_LOAD_SERVER {0}", idCashRegister));
            if (ds == null || ds.Tables.Count == 0)
            {
                throw new Exception("Ошибка при вызове USP_CASH_SESSION_LOAD_SERVER");
            }

            var list = loader.GetList(ds.Tables[0]);
            if (list.Count == 0)
            {
                return null;
            }

            // Only the first mapped row is used; any further rows are ignored.
            var cashRegister = list[0];
            // A missing second table leaves STORE_LIST as the loader produced it rather than
            // failing.
            if (ds.Tables.Count > 1)
            {
                cashRegister.STORE_LIST = loaderStore.GetList(ds.Tables[1]);
            }
            return cashRegister;
        }

        /// <summary>
        /// The XML goes as a typed parameter, so unlike the BAR_CODE save it needs no quote
        /// escaping.
        /// </summary>
        public void Save(CASH_REGISTER cashRegister)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode nodeRoot = Utils.AddNode(xmlDoc, "XML");
            cashRegister.ToXml(nodeRoot);
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("USP_CASH_REGISTER_SAVE", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xmlDoc.InnerXml;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds the same XML as Save but sends it to the server variant of the procedure. The
        /// procedure's scalar result is written into ID_CASH_REGISTER, so the caller's object holds
        /// the key after the call; Utils.GetLong decides how a null result converts.
        /// </summary>
        public void SaveServer(CASH_REGISTER cashRegister)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode nodeRoot = Utils.AddNode(xmlDoc, "XML");
            cashRegister.ToXml(nodeRoot);
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("USP_CASH_REGISTER_SAVE_SERVER", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xmlDoc.InnerXml;
                cashRegister.ID_CASH_REGISTER = Utils.GetLong(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// The procedure must return at least one row, because Rows[0] is read without a row count
        /// check; the first cell becomes EXT_SETTING.
        /// </summary>
        public void InitExtSetting(CASH_REGISTER cashRegister)
        {
            var ds = dataService.Execute("EXEC USP_GET_CASH_REGISTER_EXT_SETTING");
            if (ds == null || ds.Tables.Count == 0)
            {
                throw new Exception("Ошибка при вызове USP_GET_CASH_REGISTER_EXT_SETTING");
            }

            cashRegister.EXT_SETTING = Utils.GetString(ds.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Closes the session identified by its global GUID at the given date and records the
        /// current user's GUID from SecurityContextEx as the user who closed it.
        /// </summary>
        public void CloseCashSession(Guid idCashSessionGlobal, DateTime date)
        {
            using (var sqlConnect = new SqlConnection(dataService.ConnectionString))
            {
                sqlConnect.Open();
                var query = new MetaData.Server.SqlCommandEx("USP_CASH_SESSION_CLOSE", sqlConnect);
                query.CommandType = System.Data.CommandType.StoredProcedure;
                query.AddParameterIn("@IDCASHSESSIONGLOBAL", System.Data.SqlDbType.UniqueIdentifier, idCashSessionGlobal);
                query.AddParameterIn("@DATECLOSE", System.Data.SqlDbType.DateTime, date);
                query.AddParameterIn("@idUserCloseGlobal", System.Data.SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID);
                query.ExecuteNonQuery();
            }
        }

        public void Delete(long itemId, bool deleting)
        {
            using (var sqlConnect = new SqlConnection(dataService.ConnectionString))
            {
                sqlConnect.Open();
                var query = new SqlCommandEx("USP_CASH_REGISTER_DEL", sqlConnect);
                query.CommandType = CommandType.StoredProcedure;
                query.AddParameterIn("@IDCASHREGISTER", SqlDbType.BigInt, itemId);
                // The flag is sent as a bit, 1 for true and 0 for false; the procedure decides
                // what each means.
                query.AddParameterIn("@DELETING", SqlDbType.Bit, (deleting) ? 1 : 0);
                query.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first VALUE for the code from SYS_OPTION, converted by Utils.GetString. With
        /// no matching row ExecuteScalar gives null and that conversion decides the result. The
        /// code is bound as a parameter rather than pasted into the text.
        /// </summary>
        public string GetSysOptionValue(string code)
        {
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                string commandText = string.Format(@"SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE=@code");
                using (SqlCommand command = new SqlCommand(commandText, connection))
                {
                    SqlParameter codeParam = new SqlParameter("@code", SqlDbType.NVarChar)
                    {
                        Value = code
                    };
                    command.Parameters.Add(codeParam);
                    connection.Open();
                    object scalarVal = command.ExecuteScalar();
                    return Utils.GetString(scalarVal);
                }
            }
        }

        /// <summary>
        /// Writes kkmNumber for the given register through a stored procedure, with both values
        /// passed as typed parameters.
        /// </summary>
        public void UpdateKKMNumber(long idCashRegister, string kkmNumber)
        {
            using (var sqlConnect = new SqlConnection(dataService.ConnectionString))
            {
                sqlConnect.Open();
                var query = new SqlCommandEx("dbo.USP_CASH_REGISTER_UPDATE_KKM_NUMBER", sqlConnect);
                query.CommandType = CommandType.StoredProcedure;
                query.AddParameterIn("@ID_CASH_REGISTER", SqlDbType.BigInt, idCashRegister);
                query.AddParameterIn("@KKM_NUMBER", SqlDbType.NVarChar, kkmNumber);
                query.ExecuteNonQuery();
            }
        }
    }
}
