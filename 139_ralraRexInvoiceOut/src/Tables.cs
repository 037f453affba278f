using ralraRex.Common;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Идентификаторы таблиц документов, как их называет расходная накладная (значения - TABLE_DATA).
    /// </summary>
    public enum Tables : long
    {
        INVOICE_OUT = TABLE_DATA.INVOICE_OUT
    }
}
