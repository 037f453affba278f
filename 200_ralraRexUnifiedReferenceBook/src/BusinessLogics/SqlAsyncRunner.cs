using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;

namespace ralraRex.UnifiedReferenceBook.BusinessLogics
{
    /// <summary>
    /// Выполняет долгую процедуру свертки асинхронно, не замораживая окно: пока команда
    /// выполняется, обрабатываются сообщения окна. Ошибка сервера поднимается из Run.
    /// Dispose закрывает соединение команды.
    /// </summary>
    public sealed class SqlAsyncRunner : IDisposable
    {
        private readonly SqlCommand _command;

        public SqlAsyncRunner(SqlCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            _command = command;
        }

        public int Run()
        {
            if (_command.Connection.State != ConnectionState.Open)
                _command.Connection.Open();

            IAsyncResult result = _command.BeginExecuteNonQuery();
            while (!result.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return _command.EndExecuteNonQuery(result);
        }

        public void Dispose()
        {
            SqlConnection connection = _command.Connection;
            _command.Dispose();
            if (connection != null)
                connection.Dispose();
        }
    }
}
