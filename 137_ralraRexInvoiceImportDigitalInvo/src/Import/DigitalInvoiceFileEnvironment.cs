using System;
using ralraRex.MetaData.Core;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    /// <summary>
    /// Класс пришел на замен DigitalInvoiceFileViewModel т.к. он
    /// не соответствует коду логики Check классов.
    /// С DigitalInvoiceFileViewModel у нас свойства с одним и тем же именем
    /// могут принимать разные значения по факту, но при этом метод Сheck
    /// может читать одно и оно же значение в разтное время, в зависимости от того
    /// какая проверка выполняется в данный момент.
    /// </summary>
    public class DigitalInvoiceFileEnvironment : ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// Every supported value is read from this file on each access, never cached, so a check
        /// sees the file's current supplier, number and date at the moment it asks.
        /// </summary>
        private readonly DigitalInvoiceFile _file;
        
        public DigitalInvoiceFileEnvironment(DigitalInvoiceFile file)
        {
            // The null check runs at construction so a missing file fails here, not later inside
            // whichever check first reads a property.
            if (file == null)
            {
                throw new ArgumentNullException("file");
        }
            _file = file;
        }

        public SupplierDataCheckSource Source
        {
            get
            {
                // Constant for every instance: checks can use it to tell an imported file apart
                // from a saved document and skip rules that need the fields refused below.
                return SupplierDataCheckSource.FileImport;
            }
        }

        /// <summary>
        ///     Тип накладной.
        /// </summary>
        public string StoreType
        {
            get
            {
                // Refused fields throw NotSupportedException on read rather than returning a
                // default, so a check that needs them fails loudly instead of comparing against an
                // empty string, zero or an empty Guid.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support StoreType property");
            }
        }

        /// <summary>
        ///     Код склада "приходящей" накладной.
        /// </summary>
        public long IdStore
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdStore property");
            }
        }

        /// <summary>
        ///     Код склада "приходной" накладной.
        /// </summary>
        public long IdStoreIn
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdStoreIn property");
            }
        }

        /// <summary>
        ///     Код склада "уходной" накладной.
        /// </summary>
        public long IdStoreOut
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdStoreOut property");
            }
        }

        /// <summary>
        ///     Код поставщика.
        /// </summary>
        public long IdSupplier
        {
            get
            {
                // Passed through unchanged; a file with no supplier set yields whatever the file
                // holds, and no range check is made here.
                return _file.IdSupplier;
            }
        }

        /// <summary>
        ///     Номер документа.
        /// </summary>
        public string DocumentNumber
        {
            get
            {
                // May be null or empty if the file carried no number; it is returned as is, and
                // checks on the number must handle that themselves.
                return _file.DocNumber;
            }
        }

        /// <summary>
        ///     Дата документа.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                // The file date serves as the document date; OriginalDocumentDate is refused, so
                // there is no separate original date for a check to fall back to.
                return _file.Date;
            }
        }

        /// <summary>
        ///     Глобальный код накладной.
        /// </summary>
        public Guid IdInvoiceGlobal
        {
            get
            {
                // An imported file has no global invoice key yet, so uniqueness checks by this key
                // cannot run on this source.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdInvoiceGlobal property");
            }
        }

        /// <summary>
        ///     Сумма с НДС.
        /// </summary>
        public Decimal TotalSumWithVat
        {
            get
            {
                // Amounts are not exposed, so any check that compares sums must not be registered
                // for the file import source.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support TotalSumWithVat property");
            }
        }

        /// <summary>
        ///     Код контрагента документа (глобальный StoreCode).
        /// </summary>
        public long IdContractor
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdContractor property");
            }
        }

        /// <summary>
        ///     Оригинальная дата документа.
        /// </summary>
        public DateTime OriginalDocumentDate
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support OriginalDocumentDate property");
            }
        }

        /// <summary>
        ///     Глобальный код контракта в рамках контракта о поставке.
        /// </summary>
        public Guid IdGosContract
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdGosContract property");
            }
        }

        /// <summary>
        ///     Глобальный код контракта о поставке (0, если контракта не существует).
        /// </summary>
        public Guid IdContract
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IdContract property");
            }
        }

        /// <summary>
        ///     Сумма с НДС по данным поставщика.
        /// </summary>
        public Decimal SupplierSumWithVat
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support SupplierSumWithVat property");
            }
        }

        /// <summary>
        ///     Сумма НДС по данным поставщика.
        /// </summary>
        public Decimal SupplierSumVat
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support SupplierSumVat property");
            }
        }

        /// <summary>
        ///     ПОлностью собранный код маркировки.
        /// </summary>
        public string KizCode
        {
            get
            {
                // Marking codes are refused too; checks on them apply only to sources that can
                // supply them.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support KizCode property");
            }
        }

        /// <summary>
        ///     Код маркировки из файла загрузки.
        /// </summary>
        public string KizCodeSup
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support KizCodeSup property");
            }
        }

        /// <summary>
        ///     Тип приемки товаров.
        /// </summary>
        public Int16? KizAcceptionType
        {
            get
            {
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support KizAcceptionType property");
            }
        }

        /// <summary>
        ///     Любые дополнительные данные.
        /// </summary>
        public object Tag
        {
            get
            {
                // Tag throws as well, so a caller cannot use it to pass extra data through this
                // environment.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support Tag property");
            }
        }

        /// <summary>
        ///     Является ли изначальный документ агентской накладной.
        /// </summary>
        public bool IsAgentContract
        {
            get
            {
                // Reading this throws rather than returning false, so agent contract rules cannot
                // silently treat an imported file as a non-agent document.
                throw new NotSupportedException("DigitalInvoiceFileEnvironment doesn't support IsAgentContract property");
            }
        }
    }
}
