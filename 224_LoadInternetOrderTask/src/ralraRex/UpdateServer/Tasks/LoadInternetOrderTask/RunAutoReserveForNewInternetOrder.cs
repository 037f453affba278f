/*
 * Calls USP_INTERNET_ORDER_AUTO_RESERVE once on a newly opened connection, passing the same fixed
 * state-modifier GUID the loader uses. No result is read, and any exception goes to the caller,
 * which logs it.
 */
using System;


using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    /// <summary>
    /// Автоматическое резервирование заявок после загрузки
    /// </summary>
    public class RunAutoReserveForNewInternetOrder {
        //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
        private Guid mDOCUMENT_STATE_MODIFIER = new Guid("43BE2781-6490-4DEA-B1FE-825526BC14AB");

        /// <summary>
        /// No CommandTimeout is set, so the SqlCommand default of 30 seconds applies, unlike the
        /// 180 seconds of the move step.
        /// </summary>
        public void Execute() {
            using(MetaData.Server.CustomDataService service = new MetaData.Server.CustomDataService()) {
                service.OpenConnection();

                using(SqlCommand cmd = new SqlCommand(@"USP_INTERNET_ORDER_AUTO_RESERVE")) {
                    cmd.CommandType = CommandType.StoredProcedure;
                    //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
                    cmd.Parameters.AddWithValue("@DOCUMENT_STATE_MODIFIER", mDOCUMENT_STATE_MODIFIER);

                    service.ExecuteNonQuery(cmd);
                }
            }
        }

    }
}
