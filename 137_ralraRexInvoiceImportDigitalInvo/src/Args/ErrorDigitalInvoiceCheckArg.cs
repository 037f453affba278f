using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Args
{
    /// <summary>
    /// Событие при не прохождении проверки при импорте
    /// </summary>
    public class ErrorDigitalInvoiceCheckArg : EventArgs
    {
        /// <summary>
        /// The shorter form leaves InvoiceFile null, so handlers must allow for an error without a
        /// file.
        /// </summary>
        public ErrorDigitalInvoiceCheckArg(string aErrorText)
        {
            ErrorText = aErrorText;
        }

        public ErrorDigitalInvoiceCheckArg(string aErrorText, Import.DigitalInvoiceFile aInvoiceFile)
        {
            ErrorText = aErrorText;
            InvoiceFile = aInvoiceFile;
        }
        
        /// <summary>
        /// Текст ошибки
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// Файл электронной накладной
        /// </summary>
        public Import.DigitalInvoiceFile InvoiceFile { get; set; }
    }
}
