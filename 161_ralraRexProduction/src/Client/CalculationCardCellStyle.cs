/*
 * Colours grid cells red when their row has a DATE_EXCLUDED value, as read by Utils.GetDate, other
 * than DateTime.MinValue. The field name is ignored, so a matching row is coloured across every
 * column.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Production.Client
{
    /// <summary>
    /// Реализация тиснения строк грида документа
    /// </summary>
    public class CalculationCardCellStyle : ICellStyle
    {
        public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
        {
            var dateValid = Utils.GetDate(row, "DATE_EXCLUDED");

            if (dateValid != DateTime.MinValue)
            {
                SetDeletedStyle(e);
            }
        }

        private void SetDeletedStyle(CellStyleEventArgs e)
        {
            e.BackColor = Color.Red;
            e.FocusedCellForeColor = Color.Red;
            e.FocusedRowBackColor = Color.Red;
        }
    }
}
