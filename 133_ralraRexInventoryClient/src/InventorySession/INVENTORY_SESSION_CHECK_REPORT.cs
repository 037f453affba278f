/*
 * Plain row type for the inventory session check report. It holds goods and lot names, goods code,
 * barcode, lot id, a document's name, number and date, and a quantity, all as auto-properties.
 */
using System;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Строка отчета "Проверка сессии" инвентаризации
    /// </summary>
    public class INVENTORY_SESSION_CHECK_REPORT
    {
        public string GOODS_NAME { get; set; }
        public string GOODS_CODE { get; set; }
        public string LOT_NAME { get; set; }
        public string INTERNAL_BARCODE { get; set; }
        public long ID_LOT { get; set; }
        public string DOC_NAME { get; set; }
        public string DOC_NUM { get; set; }
        public DateTime DOC_DATE { get; set; }
        public decimal QUANTITY { get; set; }
    }
}
