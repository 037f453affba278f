using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Обслуживание БД кассы. Что и за какой срок удалять, решает процедура обслуживания в самой
    /// БД кассы (из того же ряда USP_UTILS_CareDB_..., что переиндексация и сжатие БД); программа
    /// только вызывает её при запуске и при открытии смены.
    /// </summary>
    public static class ArmUtilsCareDB
    {
        private const string DeleteRecProcedure = "USP_UTILS_CareDB_DeleteRecOnARM";

        /// <summary>
        /// Удаляет устаревшие записи в БД кассы. Ошибка обслуживания записывается в журнал и не
        /// останавливает работу кассы.
        /// </summary>
        public static void DeleteRecOnARM()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                using (SqlCommand command = new SqlCommand(DeleteRecProcedure, connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                ARMLogger.ErrorException("Ошибка при удалении устаревших записей в БД кассы", ex);
            }
        }
    }
}
