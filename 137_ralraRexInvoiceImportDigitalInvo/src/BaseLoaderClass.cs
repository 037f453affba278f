/*
 * Base class for invoice loaders that works out the supplier of a digital invoice and raises
 * progress events to subscribers. GetSupplier chooses between the supplier picked by the caller, a
 * lookup delegate supplied by the reader, and a query on the contractor table. The choice depends
 * on whether the reader also implements IDigitalInvoiceImportSecurity. The protected _On methods
 * let derived loaders report that the import was initialised, started with an invoice count, moved
 * to a step, or ended. The waiting-text raisers can be called at any point.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Базовый класс
    /// </summary>
    public abstract class BaseLoaderClass
    {
        #region inition of event

        public event EventHandler<EventArgs> OnImportInited;

        public event EventHandler<ImportStartedEventArgs> OnImportStarted;

        public event EventHandler<ImportStepEventArgs> OnImportStepStarted;

        public event EventHandler<EventArgs> OnImportEnded;

        public event EventHandler<WatingTextChangedEventArgs> WaitingTextChanged;

        #endregion


        /// <summary>
        /// Методы для получения поставщика из электронной накладной (ищется сначала по ГЛН, потом по ИНН + КПП)
        /// </summary>
        /// <param name="invoiceReader">Конвертер электронных накладных</param>
        /// <param name="invoice">Электронная накладная</param>
        /// <param name="selectedSupplier">по умолчанию (не задан)</param>
        protected long GetSupplier(IDigitalInvoiceReader invoiceReader, IDigitalInvoice invoice, long selectedSupplier)
        {
            // A reader that also implements IDigitalInvoiceImportSecurity takes over supplier
            // resolution. Any other reader falls back to the code-based rules further down.
            var importSecurity = invoiceReader as IDigitalInvoiceImportSecurity;
            bool secEnabled = importSecurity != null;
            bool useSelectedSupplier = secEnabled && importSecurity.UseSelectedSupplier;
            // This is read before any branch, so a null invoice throws even in cases where
            // selectedSupplier would be returned.
            string supplierCode = invoice.SupplierCode;
            if (secEnabled)
            {
                // Example: a security-enabled reader with UseSelectedSupplier set to true returns
                // selectedSupplier even when the invoice carries a supplier code.
                if (useSelectedSupplier)
                {
                    return selectedSupplier;
                }
            }
            if (secEnabled && (!useSelectedSupplier))
            {
                // When no delegate is set, the standard contractor query is used.
                if (importSecurity.GetSupplierDelegate == null)
                    return GetSupplierStandard(supplierCode);
                return importSecurity.GetSupplierDelegate(supplierCode);
            }
            // Without security support, an empty supplier code falls back to selectedSupplier,
            // which may itself be the default meaning no supplier was chosen.
            if ((!secEnabled) && string.IsNullOrEmpty(supplierCode))
                return selectedSupplier;
            if ((!secEnabled) && !string.IsNullOrEmpty(supplierCode))
                return GetSupplierStandard(supplierCode);

            return 0;
        }

        /// <summary>
        /// Стандартный метод
        /// </summary>
        private long GetSupplierStandard(string code)
        {
            // An empty code returns 0 straight away, without a database query.
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            // Matches either the contractor's own code or its invoice_import_code, skips
            // contractors with a deletion date, and takes only the first matching row.
            var result = CustomDataService.ExecText(@"select top 1 id_contractor from contractor where (code=@code or invoice_import_code=@code) and date_deleted is null",
                                   CustomDataService.CreateNullableSqlParameter("@code", SqlDbType.VarChar, code)).AsScalar();

            return Utils.GetLong(result);
        }

        /// <summary> Импорт инициализирован</summary>
        protected void _OnImportInited()
        {
            // An event with no subscribers is null, so each raiser checks it before invoking.
            if (OnImportInited != null)
            {
                OnImportInited(this, new EventArgs());
            }
        }

        /// <summary> Импорт начат</summary>
        protected void _OnImportStarted(int invoiceCount)
        {
            if (OnImportStarted != null)
            {
                OnImportStarted(this, new ImportStartedEventArgs(invoiceCount));
            }
        }

        /// <summary> Шаг импорта начат</summary>
        protected void _OnImportStepStarted(int currentStep)
        {
            if (OnImportStepStarted != null)
            {
                OnImportStepStarted(this, new ImportStepEventArgs(currentStep));
            }
        }

        /// <summary> Импорт завершен</summary>
        protected void _OnImportEnded()
        {
            if (OnImportEnded != null)
            {
                OnImportEnded(this, new EventArgs());
            }
        }

        /// <summary> Текст ожидания изменен</summary>
        protected void _WaitingTextChanged(string waitingText)
        {
            if (WaitingTextChanged != null)
            {
                WaitingTextChanged(this, new WatingTextChangedEventArgs(waitingText));
            }
        }
        /// <summary> Текст ожидания изменен</summary>
        protected void _WaitingTextChanged(string aWaitingText, Exception aEx, DigitalInvoiceFile aInvoiceFile)
        {
            // This overload is used to report a failure: along with the text it passes the
            // exception and the invoice file the failure concerns.
            if (WaitingTextChanged != null)
            {
                WaitingTextChanged(this, new WatingTextChangedEventArgs(aWaitingText, aEx, aInvoiceFile));
            }
        }
    }
}
