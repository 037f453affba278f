using System;
using System.ComponentModel;
using System.Data;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Действие вот-вот выполнится над строкой Row; Cancel отменяет его, SetRowValue дописывает в
    /// строку значение, которое действие прочтёт.
    /// </summary>
    public class CancelActionEventArgs : CancelEventArgs
    {
        public CancelActionEventArgs(DataRow row)
        {
            Row = row;
        }

        public DataRow Row { get; private set; }

        /// <summary>
        /// Значение колонки строки; колонки нет - она добавляется в таблицу строки с типом type.
        /// </summary>
        public void SetRowValue(string columnName, object value, Type type)
        {
            if (Row == null)
                throw new InvalidOperationException("Нет строки для действия");
            DataTable table = Row.Table;
            if (!table.Columns.Contains(columnName))
                table.Columns.Add(columnName, type);
            Row[columnName] = value ?? DBNull.Value;
        }
    }

    public delegate void CancelActionEventHandler(object sender, CancelActionEventArgs e);
}
