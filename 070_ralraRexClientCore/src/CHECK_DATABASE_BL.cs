using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Проверки базы данных: список проверок и их запуск. Проверка сообщает о найденном
    /// сообщениями сервера (PRINT), они и составляют отчёт.
    /// </summary>
    public class CHECK_DATABASE_BL
    {
        private readonly DataService_BL bl = new DataService_BL();

        private readonly SqlLoader<CHECK_DATABASE> loader = new SqlLoader<CHECK_DATABASE>();

        /// <summary>Все проверки базы данных.</summary>
        public List<CHECK_DATABASE> List()
        {
            var tables = bl.Execute("EXEC UTL_CHECK_DATABASE_LIST");
            if (tables.Tables.Count == 0)
                return new List<CHECK_DATABASE>();
            return loader.GetList(tables.Tables[0]);
        }

        /// <summary>
        /// Запускает отмеченные проверки (IS_RUN), исправляющие - с исправлением, если оно
        /// отмечено (IS_CORRECT); возвращает сообщения проверок.
        /// </summary>
        public string Check(List<CHECK_DATABASE> checks)
        {
            var report = new StringBuilder();
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                conn.FireInfoMessageEventOnUserErrors = false;
                conn.InfoMessage += (sender, e) => report.AppendLine(e.Message);
                conn.Open();
                foreach (CHECK_DATABASE check in checks)
                {
                    if (!check.IS_RUN)
                        continue;
                    report.AppendLine(check.NAME);
                    using (var cmd = new SqlCommandEx("UTL_CHECK_DATABASE", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = 0;
                        cmd.Parameters.Add(new SqlParameter("@ID_CHECK_DATABASE", SqlDbType.BigInt)).Value = check.ID_CHECK_DATABASE;
                        cmd.Parameters.Add(new SqlParameter("@IS_CORRECT", SqlDbType.Bit)).Value = check.IS_CORRECTABLE && check.IS_CORRECT;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            return report.ToString();
        }
    }
}
