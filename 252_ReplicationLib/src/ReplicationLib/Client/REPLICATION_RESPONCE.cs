/*
 * Carries replication session responses between the database and the client. REPLICATION_RESPONCE
 * is a plain record of a session's number, id, sender and receiver ids and codes, and model.
 * REPLICATION_RESPONCE_BL opens its own SqlConnection for each call, using DataService_BL's
 * connection string. LoadResponce hands a received response to a stored procedure. NoResponce
 * returns the rows of REPL_SESSION_RESP_EMPTY for a contractor as REPLICATION_RESPONCE objects.
 */
using System;
using System.Collections.Generic;
using ralraRex.Replication;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;

namespace ReplicationLib.Client
{
    public class REPLICATION_RESPONCE
    {
        int session_number;
        /// <summary>
        /// Номер сессии репликации
        /// </summary>
        public int SESSION_NUMBER
        {
            get { return this.session_number; }
            set { this.session_number = value; }
        }

        Guid id_replication_session;
        /// <summary>
        /// ID сессии репликации
        /// </summary>
        public Guid ID_REPLICATION_SESSION
        {
            get { return this.id_replication_session; }
            set { this.id_replication_session = value; }
        }

        Guid id_contractor_from_global;
        /// <summary>
        /// ID отправителя
        /// </summary>
        public Guid ID_CONTRACTOR_FROM_GLOBAL
        {
            get { return this.id_contractor_from_global; }
            set { this.id_contractor_from_global = value; }
        }

        Guid id_contractor_to_global;
        /// <summary>
        /// ID получателя
        /// </summary>
        public Guid ID_CONTRACTOR_TO_GLOBAL
        {
            get { return this.id_contractor_to_global; }
            set { this.id_contractor_to_global = value; }
        }

        /// <summary>
        /// Defaults to DOC, so a record whose model is never assigned reads as a document session.
        /// </summary>
        EReplicationModel replication_model = EReplicationModel.DOC;
        public EReplicationModel REPLICATION_MODEL
        {
            get { return this.replication_model; }
            set { this.replication_model = value; }
        }

        string global_code_from;
        /// <summary>
        /// Код ЦФО отправителя
        /// </summary>
        public string GLOBAL_CODE_FROM
        {
            get { return this.global_code_from; }
            set { this.global_code_from = value; }
        }

        string global_code_to;
        /// <summary>
        /// Код ЦФО получателя
        /// </summary>
        public string GLOBAL_CODE_TO
        {
            get { return this.global_code_to; }
            set { this.global_code_to = value; }
        }
    }

    /// <summary>
    /// БЛ по работе с информаицей об ответах до которых не было достучаться
    /// </summary>
    public class REPLICATION_RESPONCE_BL
    {
        /// <summary>
        /// Загружает ответ
        /// </summary>
        /// <param name="contractorCode"></param>
        /// <param name="sessionNum"></param>
        /// <param name="data"></param>
        public void LoadResponce(string contractorCode, int sessionNum, string data)
        {
            DataService_BL bl = new DataService_BL();

            // A separate connection, not the shared ReplicationConnection one. The using block
            // closes it even if the procedure throws.
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("REPL_SESSION_RESP_LOAD", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The contractor is identified by code rather than by id. Procedure errors
                    // propagate to the caller.
                    cmd.AddParameterIn("@CONTRACTOR_CODE", SqlDbType.VarChar, contractorCode);
                    cmd.AddParameterIn("@SESSION_NUMBER", SqlDbType.Int, sessionNum);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.VarChar, data);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Возвращает строки со статусом "выгружено" по всем ЦФО
        /// </summary>
        /// <param name="contractorId">id контрагента</param>
        public List<REPLICATION_RESPONCE> NoResponce(Guid contractorId)
        {
            DataService_BL bl = new DataService_BL();

            DataSet set = new DataSet();
            // The connection is never opened here: SqlDataAdapter.Fill opens it for the query and
            // closes it again.
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("EXEC REPL_SESSION_RESP_EMPTY @CONTRACTOR_ID", conn))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                cmd.Parameters.Add("@CONTRACTOR_ID", SqlDbType.UniqueIdentifier).Value = contractorId;
                // Fill puts each result set of the procedure in its own table.
                adapter.Fill(set);
            }

            var loader = new SqlLoaderEx<REPLICATION_RESPONCE>();
            // Only the first result table is mapped. If the procedure returns no result set,
            // Tables[0] throws.
            return loader.GetList(set.Tables[0]);
        }
    }
}
