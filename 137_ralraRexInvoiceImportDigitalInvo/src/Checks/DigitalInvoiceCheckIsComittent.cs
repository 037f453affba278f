/*
 * Matches the chosen store's name against the file's IS_COMITTENT flag. A name containing
 * _ПР_КОМИССИЯ (the name is upper-cased first) needs the flag set, and any other name needs it
 * clear.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Необходим выбор склада «Приемка» или «Приемка_комиссия»"
    /// </summary>
    public class DigitalInvoiceCheckIsComittent : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckIsComittent(string storyName)
        {
            _storyName = storyName.ToUpper();
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (_storyName.Contains("_ПР_КОМИССИЯ"))
            {
                if (!file.IS_COMITTENT)
                {
                    error = "Необходим выбор склада «Приемка»";
                    // A mismatch yields null plus the error, not false. There is no skip option,
                    // and DigitalInvoice is never examined.
                    return null;
                }
            }
            else
            {
                if (file.IS_COMITTENT)
                {
                    error = "Необходим выбор склада «Приемка_комиссия».";
                    return null;
                }
            }
            return true;
        }
        private readonly string _storyName;
    }
}
