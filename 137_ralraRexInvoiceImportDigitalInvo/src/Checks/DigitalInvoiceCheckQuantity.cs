/*
 * Flags an invoice in which any item quantity is negative or has a fractional part.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Невалидное количество товара в накладной"
    /// </summary>
    public class DigitalInvoiceCheckQuantity : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckQuantity(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // The fraction is Abs(q) minus Floor(Abs(q)): 2.5 gives 0.5 and fails, and -3 gives 0
            // but fails as negative. Quantities of 0 and 4 pass, and an empty item list passes.
            if (file.DigitalInvoice.Items.Exists(item => System.Math.Abs(item.Quantity) - System.Math.Floor(System.Math.Abs(item.Quantity)) > 0 || item.Quantity < 0))
            {
                error = "[Ошибка]. Количество товара в накладной должно быть целым положительным числом или 0.";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
    }
}
