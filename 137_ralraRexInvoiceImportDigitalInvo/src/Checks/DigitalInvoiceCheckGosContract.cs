/*
 * Flags a parsed invoice that names a state contract (GK) while GovContractGuid is still
 * Guid.Empty. It returns null without a parsed invoice. On failure the error is always set, but
 * false comes back only when skip is on, otherwise true.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Не найден госконтракт"
    /// </summary>
    public class DigitalInvoiceCheckGosContract : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckGosContract(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            if (!string.IsNullOrEmpty(file.DigitalInvoice.GK) && file.GovContractGuid == System.Guid.Empty)
            {
                error = "[Ошибка]. Не удалось подобрать госконтракт";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
    }
}
