/*
 * Runs report stored procedures and returns their result sets as a DataSet. GetData accepts any
 * procedure name and one XML parameter, on the configured connection or on one the caller
 * supplies. GetActDisassemblingData calls rep_ActDisassembling with a document id. Each call opens
 * its own connection for the length of the query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
    [SecurityPluginBaseWrapper(typeof(REPORTS_BL))]
    [DisplayNameEx("Отчеты")]
    public class REPORTS_BL : BusinessLogicBase, IREPORTS_BL
    {
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public DataSet GetData(string procedure, string xmlParam)
        {
            return GetData(procedure, xmlParam, ConfigSystem.Configuration.ConnectionString);
        }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public DataSet GetData(string procedure, string xmlParam, string connectionString)
        {
            // The DataSet is completely filled before it is returned, so it stays usable after the
            // using blocks dispose the command and the connection.
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                using (SqlCommandEx cmd = new SqlCommandEx(procedure, con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // All report arguments travel as one NText value named @xmlParam, so every
                    // procedure called this way must declare that parameter.
                    cmd.AddParameterIn("@xmlParam", SqlDbType.NText, xmlParam);
                    SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
                    DataSet ds = new DataSet();
                    // Fill adds one table to the DataSet for each result set the procedure
                    // returns.
                    da.Fill(ds);
                    return ds;
                }
            }
        }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public DataSet GetActDisassemblingData(Int64 documentId)
        {
            using (SqlConnection con = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                con.Open();
                
                try
                {
                    using (SqlCommandEx cmd = new SqlCommandEx("rep_ActDisassembling", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.AddParameterIn("@actDisassemblingID", SqlDbType.BigInt, documentId);
                        SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
                        DataSet ds = new DataSet();
                        da.Fill(ds);
                        return ds;
                    }
                }
                finally
                {
                    // Both this Close and the Dispose from the using block run; closing a
                    // connection that is already closed does nothing.
                    con.Close();
                }
            }
        }

        public override DALCBase mainDALC
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }

}
