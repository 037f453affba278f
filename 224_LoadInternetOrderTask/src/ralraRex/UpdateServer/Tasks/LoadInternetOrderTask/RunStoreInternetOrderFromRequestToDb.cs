/*
 * Calls USP_INTERNET_ORDER_SAVE_FromRequest once on a newly opened connection, passing the same
 * fixed state-modifier GUID the loader uses. No result is read, and any exception goes to the
 * caller.
 */
using System;


using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    /// <summary>
    /// Сохранение в БД загруженных интернет заказов
    /// </summary>
    public class RunStoreInternetOrderFromRequestToDb {
        //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
        private Guid mDOCUMENT_STATE_MODIFIER = new Guid("43BE2781-6490-4DEA-B1FE-825526BC14AB");

        public void Execute() {
            using(MetaData.Server.CustomDataService service = new MetaData.Server.CustomDataService()) {
                service.OpenConnection();

                using(SqlCommand cmd = new SqlCommand(@"USP_INTERNET_ORDER_SAVE_FromRequest")) {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Raised from the SqlCommand default of 30 seconds; a timeout still reaches
                    // the caller as a SqlException, and the caller logs it.
                    cmd.CommandTimeout = 180; //180 секунд
                    //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
                    cmd.Parameters.AddWithValue("@DOCUMENT_STATE_MODIFIER", mDOCUMENT_STATE_MODIFIER);

                    service.ExecuteNonQuery(cmd);
                }
            }
        }

    }
}
