using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Класс, реализующий механизм определения цвета строки грида в случае, если запись была удалена
    /// </summary>
    public class InternetOrderStateDeletedRowStyle : IRowStyle
    {
        /// <summary>
        /// Процедура установки стиля
        /// </summary>
        /// <param name="row">Строка данных</param>
        /// <param name="rowStyle">Объект для стилирования строки грида</param>
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // The deletion mark is the same MinValue test that delete and restore use.
            bool isDeleted = row.GetDate("DATE_DELETED") != DateTime.MinValue;
            if (isDeleted)
            {
                // The selected-row colors are also set, so a deleted row stays red when it is
                // highlighted.
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedBackColor = Color.Red;
                rowStyle.SelectedCellForeColor = Color.Red;
            }
        }
    }
}
