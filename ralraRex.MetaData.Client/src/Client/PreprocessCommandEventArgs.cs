using System;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Команда запроса таблицы перед выполнением: соединение уже открыто.
    /// </summary>
    public class PreprocessCommandEventArgs : EventArgs
    {
        public PreprocessCommandEventArgs(SqlCommand sqlCommand, EFilterKind context)
        {
            SqlCommand = sqlCommand;
            Context = context;
        }

        public SqlCommand SqlCommand { get; private set; }

        public EFilterKind Context { get; private set; }
    }
}
