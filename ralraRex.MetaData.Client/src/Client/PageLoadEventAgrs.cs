using System;
using System.Data;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Таблица загрузила очередную порцию данных.
    /// </summary>
    public class PageLoadEventAgrs : EventArgs
    {
        public PageLoadEventAgrs(DataTable table)
        {
            Table = table;
        }

        /// <summary>Загруженные строки.</summary>
        public DataTable Table { get; private set; }
    }
}
