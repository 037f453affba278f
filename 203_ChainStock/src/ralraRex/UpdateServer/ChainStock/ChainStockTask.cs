using ralraRex.UpdateServer.Common;
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer.ChainStock
{
    /// <summary>
    /// Задача для заполнения таблици остатков в сети аптек
    /// </summary>
    public class ChainStockTask : MarshalByRefObject, ITask
    {
        private string _connectionString;
        /// <summary>
        /// Cтрока подключения
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Caches only a non-empty value; a missing or empty setting is read again from
                // application settings on every access.
                if (!string.IsNullOrEmpty(_connectionString))
                    return _connectionString;
                else
                    return _connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            }
        }

        /// <summary>
        /// Запускает задачу
        /// </summary>
        public void Execute()
        {
            // Sent before the connection opens, so listeners see the start even if opening or the
            // procedure fails.
            OnProgress("Запускается процедура заполнения таблицы остатков в сети аптек");
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand("USP_FILL_CHAIN_STOCK", conn))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                // Zero means no command timeout, so a long-running fill is never cut off by the
                // client.
                command.CommandTimeout = 0;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        #region ITask Members

        /// <summary>
        /// Отображает событие Progress для клиентов этой задачи
        /// </summary>
        public event Action<TaskProgressEventArgs> Progress;

        /// <summary>
        /// Освобождает все ресурсы, используемые этим объектом
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обрабатывает событие Progress
        /// </summary>
        private void OnProgress(string message)
        {
            // With no listener attached, the message is dropped.
            if (Progress != null)
                Progress(new TaskProgressEventArgs(message));
        }

        /// <summary>
        /// Обеспечивает вечное время жизни экземпляра этого класса
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoted instance alive as long as its host runs.
            return null;
        }

        #endregion
    }
}
