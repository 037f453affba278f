/*
 * Flags a parsed invoice whose lot number is set while no purchase contract was matched
 * (IdContract is Guid.Empty). It returns null without a parsed invoice and false only on failure
 * with skip on. Otherwise it returns true, still carrying the error when skip is off.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Не найден договор"
    /// </summary>
    public class DigitalInvoiceCheckContract : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckContract(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            if (!string.IsNullOrEmpty(file.DigitalInvoice.LotNum) && file.IdContract == System.Guid.Empty)
            {
                error = "[Ошибка]. Не удалось подобрать договор покупки для этой накладной";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
    }
}
