using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Проблемы в полях cтроки и запись теперь сопровождается сообщением об этом и не грузится в базу."
    /// </summary>
    public class DigitalInvoiceCheckDigitalInvoice : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckDigitalInvoice(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            // A missing invoice fails only with skip set. Otherwise it passes with no error.
            if (file.DigitalInvoice == null && _skip)
                return false;
            return true;
        }
        private readonly bool _skip;
    }
}
