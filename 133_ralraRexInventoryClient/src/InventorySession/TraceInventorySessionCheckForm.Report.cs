/*
 * Writes inventory check report records to a worksheet: a header row followed by one row per
 * record, in a fixed column order.
 */
using System.Collections.Generic;

namespace ralraRex.Inventory.Client.InventorySession
{
    public partial class TraceInventorySessionCheckForm
    {
        /// <summary>
        /// Лист отчёта: строка заголовков и по строке на каждую запись отчёта.
        /// </summary>
        private static void WriteReportsDataToWorkSheet(List<INVENTORY_SESSION_CHECK_REPORT> reportData, dynamic workSheet)
        {
            string[] headers = { "Товар", "Код товара", "Партия", "Штрих-код", "ID партии", "Документ", "Номер документа", "Дата документа", "Количество" };
            for (int column = 0; column < headers.Length; column++)
            {
                // Cells takes 1-based row and column indexes, so header i goes to column i + 1 of
                // row 1.
                workSheet.Cells[1, column + 1] = headers[column];
            }

            // Data begins below the headers; for example, three records fill rows 2 to 4.
            int row = 2;
            foreach (var item in reportData)
            {
                workSheet.Cells[row, 1] = item.GOODS_NAME;
                workSheet.Cells[row, 2] = item.GOODS_CODE;
                workSheet.Cells[row, 3] = item.LOT_NAME;
                workSheet.Cells[row, 4] = item.INTERNAL_BARCODE;
                workSheet.Cells[row, 5] = item.ID_LOT;
                workSheet.Cells[row, 6] = item.DOC_NAME;
                workSheet.Cells[row, 7] = item.DOC_NUM;
                // DateTime.MinValue marks a missing document date. It is written as null so the
                // cell stays empty instead of showing that date.
                workSheet.Cells[row, 8] = item.DOC_DATE == System.DateTime.MinValue ? (object)null : item.DOC_DATE;
                workSheet.Cells[row, 9] = item.QUANTITY;
                row++;
            }
        }
    }
}
