/*
 * Runs the document-numbering stored procedures and a recycle-document cleanup against the
 * configured database. Each method opens its own connection inside a using block, so nothing is
 * held between calls and the connection is closed even when the command throws. The constructor
 * binds this accessor to DOCUMENT with a GoodMapper.
 */
using System.Data;
using System.Data.SqlClient;

using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.BusinessObjects.Documents;

namespace ralraRex.Server.Core
{
    public class DOCUMENT_DALC : DALCBase
    {
        public DOCUMENT_DALC()
            : base(typeof(DOCUMENT), "MV_DOCUMENTS", "MV_DOCUMENTS")
        {
            this.mapper = new DALCBase.GoodMapper();
        }

        /// <summary>
        /// Makes the same procedure call as GetNumber, but reads the output with as string, so a
        /// NULL output (DBNull) yields null instead of throwing; being static, it needs no
        /// instance.
        /// </summary>
        public static string GetDocumentNumber(long tableId)
        {
            string docNumber = string.Empty;

            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_DOCUMENT_NUM", conn);
                // In/out parameter seeded with an empty string; the procedure's value is read back
                // after ExecuteNonQuery, and the declared size of 50 caps how many characters come
                // back.
                DalcUtils.AddParameterIO(cmd, "@mnemocode", SqlDbType.VarChar, 50, docNumber);
                DalcUtils.AddParameterIn(cmd, "@tableId", SqlDbType.BigInt, tableId);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                docNumber = cmd.Parameters["@mnemocode"].Value as string;
                return docNumber;
            }
        }

        public string GetNumber(long tableId)
        {
            string docNumber = string.Empty;

            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_DOCUMENT_NUM", conn);
                DalcUtils.AddParameterIO(cmd, "@mnemocode", SqlDbType.VarChar, 50, docNumber);
                DalcUtils.AddParameterIn(cmd, "@tableId", SqlDbType.BigInt, tableId);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                // The direct cast throws InvalidCastException if the procedure leaves the output
                // NULL, unlike the as string read in GetDocumentNumber.
                docNumber = (string)cmd.Parameters["@mnemocode"].Value;
                return docNumber;
            }
        }
        public void CommitNumber(string number)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_DOCUMENT_NUMBER_COMMIT", conn);
                DalcUtils.AddParameterIn(cmd, "@doc_num", SqlDbType.VarChar, number);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }
        public void RollbackNumber(string number)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_DOCUMENT_NUMBER_ROLLBACK", conn);
                DalcUtils.AddParameterIn(cmd, "@doc_num", SqlDbType.VarChar, number);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Runs the procedure as an EXEC text batch through Utils.ExecuteScalar and discards
        /// whatever scalar comes back.
        /// </summary>
        public void ClearRecycleDocuments()
        {
            string cmd = "EXEC USP_CLEAR_RECYCLE_DOCUMENTS";
            Utils.ExecuteScalar(ConfigSystem.Configuration.ConnectionString, cmd);
        }

    }

}
