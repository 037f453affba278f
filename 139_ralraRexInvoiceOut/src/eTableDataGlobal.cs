using ralraRex.Common;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Идентификатор данных, к которым привязаны строки оперативных заявок, подобранные в расходную
    /// накладную (REQUEST_OPERATIONAL_2_DOCUMENT_ITEM.ID_TABLE_DATA): таблица расходных накладных.
    /// </summary>
    public enum eTableDataGlobal : long
    {
        UTM_INVOICE_OUT_GOODS = TABLE_DATA.INVOICE_OUT
    }
}
