/*
 * Turns invoice files from an import folder, or drafts stored in the database, into
 * DigitalInvoiceFile entries. Each entry is one invoice read from a file, paired with per-file
 * info that records how many invoices the file held and which of them ended with Success status.
 * LoadFiles and LoadDrafts both pass each file through FileProcessing. FileProcessing reads the
 * file with the supplier's reader, or takes the parsed list from DigitalInvoiceFileLoaderCache,
 * and builds one entry per invoice with its contractor and recipient. LoadFiles then runs the
 * duplicate check in CheckAlreadyLoaded on every entry, and contractors are kept in a static map
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Contracts;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using Logger = ralraRex.MetaData.Core.Logger;


namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public class DigitalInvoiceFileLoader : BaseLoaderClass
    {
        /// <summary>
        /// Supplier and recipient ids for this load. Only the two-argument constructor sets it, and
        /// FileProcessing, LoadDrafts and CreateDigitalInvoiceFile dereference it, so an instance
        /// built with the parameterless constructor alone has it null.
        /// </summary>
        private readonly ParentContextData _parentContextData;
        /// <summary>
        /// Built once per instance and used only for the duplicate check in CheckAlreadyLoaded.
        /// </summary>
        private readonly ISupplierDataValidator _supplierDataValidator;

        /// <summary>
        /// Loads the pricing condition parameter types and the supplier check list from their
        /// business layers. It combines them with a hierarchical table provider and an entity cache
        /// into the validator, so every new loader repeats these loads.
        /// </summary>
        internal DigitalInvoiceFileLoader()
        {
            var pricingConditionParamBl = new PRICING_CONDITION_PARAM_BL();
            IList<PRICING_CONDITION_PARAM> parameterTypes = pricingConditionParamBl.LoadParameterTypes();
            
            var cachedHierTableProvider = new SupplierDataCheck.CachedHierarchicalTableProvider();

            var settingsExprFactory =
                new SupplierDataCheck.SettingsExpressionFactory(
                    parameterTypes, cachedHierTableProvider);

            var supplierDataChecksBl = new SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL();
            IList<SupplierCheckProjection> supplierDataChecks = supplierDataChecksBl.LoadSupplierChecks();

            _supplierDataValidator = SupplierDataCheckController.CreateValidator(settingsExprFactory, supplierDataChecks,
                                                                           new SupplierDataCheck.EntityCache());
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the validator exists before the
        /// context is set. An idRecipient of 0 means the recipient is looked up per invoice in
        /// CreateDigitalInvoiceFile.
        /// </summary>
        public DigitalInvoiceFileLoader(long idRecipient, long idSupplier) : this()
        {
            _parentContextData = new ParentContextData(idRecipient, idSupplier);
        }

        #region Properties

        #endregion

        #region Initialization

        #endregion

        #region Implementation

        /// <summary>
        /// DraftLoader writes drafts to temporary files that are removed when the using block
        /// disposes it, so every draft must be read inside this block. FileProcessing is called
        /// with useCache left false, so any cached parse under the draft's file name is deleted
        /// rather than reused.
        /// </summary>
        public void LoadDrafts(Collection<DigitalInvoiceFile, InvoiceFileInfo> files, InvoiceLoaderFolderType folderType)
        {
            using (var loader = new DraftLoader())
            {
                Dictionary<DraftFileInfo, IDigitalInvoiceReader> drafts = loader.Load(_parentContextData.IdSupplier, folderType);

                foreach (var draft in drafts)
                {
                    DraftFileInfo draftFileInfo = draft.Key;
                    IDigitalInvoiceReader invoiceReader = draft.Value;

                    var fileInfo = new FileInfo(draftFileInfo.FilePath);

                    int parts;

                    List<DigitalInvoiceFile> getFilesProcessing = FileProcessing(invoiceReader, fileInfo, out parts);

                    // One info object is shared by all entries of the same draft. Its part count
                    // is the invoice count, or 0 when reading failed.
                    var invoiceFileInfo = new InvoiceFileInfoDraft(draftFileInfo.DraftId, parts);

                    foreach (DigitalInvoiceFile file in getFilesProcessing)
                    {
                        if (file.Status == InvoiceImportStatus.EStatus.Success)
                        {
                            // Only Success entries record their part index, so the info shows
                            // which invoices of the file were imported. For example, with parts 3
                            // and Success on parts 0 and 2, only 0 and 2 are recorded.
                            invoiceFileInfo.AddImportedPart(file.Part);
                        }

                        files.Add(file, invoiceFileInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Reads every file that matches the reader's mask in the subfolder chosen by folderType
        /// and turns each into entries. The duplicate check runs over all entries only after every
        /// file has been read. Any exception is logged and swallowed, which also skips
        /// _OnImportEnded.
        /// </summary>
        public void LoadFiles(Collection<DigitalInvoiceFile, InvoiceFileInfo> files,
            IDigitalInvoiceReader reader, string folder, InvoiceLoaderFolderType folderType, bool useCache)
        {
            try
            {
                _WaitingTextChanged("Получаем загрузчик данных для текущего поставщика ...");

                int step = 0;

                IList<FileInfo> getFilesProcessing = GetFiles(folder, folderType, reader.FileMask);

                _OnImportInited();

                _OnImportStarted(getFilesProcessing.Count);

                var allGetNeedActionFiles = new List<DigitalInvoiceFile>();

                foreach (var fileInfo in getFilesProcessing)
                {
                    step++;
                    _OnImportStepStarted(step);
                    string waitingText = string.Format("Загрузка данных из файлов импорта - ({0}/{1})",
                                                       step, getFilesProcessing.Count + 1);
                    _WaitingTextChanged(waitingText);

                    int parts;

                    // FileProcessing raises its own started, step and ended events for the
                    // invoices inside this file, nested within the per-file progress raised here.
                    List<DigitalInvoiceFile> processedFiles = FileProcessing(reader, fileInfo, out parts, useCache);

                    allGetNeedActionFiles.AddRange(processedFiles);

                    // Built after FileProcessing because it needs the part count returned through
                    // parts.
                    var invoiceFileInfo = new InvoiceFileInfoFile(fileInfo, parts);

                    foreach (DigitalInvoiceFile file in processedFiles)
                    {
                        if (file.Status == InvoiceImportStatus.EStatus.Success)
                        {
                            invoiceFileInfo.AddImportedPart(file.Part);
                        }

                        files.Add(file, invoiceFileInfo);
                    }
                }

                // Runs after all files are read, so the check sees the entries of every file in
                // this folder.
                if (allGetNeedActionFiles.Any())
                {
                    foreach (DigitalInvoiceFile file in allGetNeedActionFiles)
                    {
                        CheckAlreadyLoaded(file);
                    }
                }

                _OnImportEnded();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Runs only the duplicate check on the file, and leaves the file unchanged when there is
        /// no error. On an error, the status is reset to Success and earlier errors and warnings
        /// are cleared. Then, unless the first action is NoCheck, the first error's message is
        /// added back: as an error if it is Fatal, otherwise as a warning.
        /// </summary>
        public void CheckAlreadyLoaded(DigitalInvoiceFile file)
        {
            var args = new ValidationSupplierDataCheckArgs(null);

            _supplierDataValidator.ValidateEnvironment(
                new DigitalInvoiceFileEnvironment(file), args,
                SupplierDataCheck.TypeSupplierDataCheck.CheckDuplicateUtd);

            IValidationError error = args.Errors.FirstOrDefault();
            
            if (error != null)
            {
                file.Status = InvoiceImportStatus.EStatus.Success;
                file.ClearErrors();
                file.ClearWarnings();
                SupplierDataCheckAction action = args.Actions.FirstOrDefault();
                if (action != SupplierDataCheckAction.NoCheck)
                {
                    if (error.ErrorType == ValidationErrorType.Fatal)
                    {
                        file.AppendErrorInfo(error.Message);
                    }
                    else
                    {
                        file.AppendWarningInfo(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the folder type's suffix as a subfolder of folder. A missing subfolder yields an
        /// empty list rather than an exception, and only the top level of that subfolder is
        /// searched with mask.
        /// </summary>
        private IList<FileInfo> GetFiles(string folder, InvoiceLoaderFolderType folderType, string mask)
        {
            var invoiceLoaderFolderTypeDescription = new InvoiceLoaderFolderTypeDescription(folderType);
            folder = Path.Combine(folder, invoiceLoaderFolderTypeDescription.Suffix);

            var resultFiles = new List<FileInfo>();
            _WaitingTextChanged("Читаем данные о файлах в каталоге импорта ...");
            var di = new DirectoryInfo(folder);
            if (!di.Exists)
            {
                return resultFiles;
            }
            FileInfo[] files = di.GetFiles(mask);
            resultFiles.AddRange(files);
            return resultFiles;
        }

        /// <summary>
        /// Returns one entry per invoice in the file and sets parts to the invoice count. If
        /// reading fails, it returns a single error entry instead, with parts left at 0. The
        /// invoice's index becomes its part number, so a file with three invoices gives parts 3 and
        /// part numbers 0, 1 and 2.
        /// </summary>
        public List<DigitalInvoiceFile> FileProcessing(IDigitalInvoiceReader invoiceReader, FileInfo fileInfo,
            out int parts, bool useCache = false)
        {
            var resultProcessingList = new List<DigitalInvoiceFile>();
            parts = 0;
            IList<IDigitalInvoice> invoiceHeaders;
            try
            {
                // Looked up even when useCache is false, because the result also decides whether
                // an existing entry must be deleted below.
                var list = DigitalInvoiceFileLoaderCache.GetInvoice(_parentContextData.IdSupplier, fileInfo.Name);

                // With useCache and a hit, the cached list is used and the file is not read;
                // otherwise the reader parses the file from disk.
                invoiceHeaders = (useCache && list != null)
                                     ? list
                                     : invoiceReader.Read(fileInfo.FullName, _parentContextData);

                // A fresh read is stored only when caching is on and nothing was cached. With
                // caching off, an existing entry is deleted, so later cached runs read the file
                // again.
                if (useCache && (list == null) && (invoiceHeaders != null))
                {
                    DigitalInvoiceFileLoaderCache.SaveInvoice(_parentContextData.IdSupplier, fileInfo.Name, invoiceHeaders);
                }

                if (!useCache && list != null)
                {
                    DigitalInvoiceFileLoaderCache.Delete(_parentContextData.IdSupplier, fileInfo.Name);
                }
            }
            catch (FormatException ex)
            {
                // Format errors get their own message. The entry built from the file and this text
                // carries the error back to the caller, and the full exception goes to the log.
                string error = string.Format(
                    "Ошибка формата данных - [{0}]." + Environment.NewLine +
                    "За более подробной информацией необходимо обратиться к логу приложения.", ex.Message);
                var digitalInvoiceFileIncorrectFormat = new DigitalInvoiceFile(fileInfo, error);
                _WaitingTextChanged(error, ex, digitalInvoiceFileIncorrectFormat);
                Logger.ErrorException(string.Empty, ex);
                resultProcessingList.Add(digitalInvoiceFileIncorrectFormat);
                return resultProcessingList;
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the cache or the reader, is reported the
                // same way with a general message.
                string error = string.Format(
                    "Ошибка - [{0}]." + Environment.NewLine +
                    "За более подробной информацией необходимо обратиться к логу приложения.", ex.Message);
                var digitalInvoiceFileIncorrectFormat = new DigitalInvoiceFile(fileInfo, error);
                _WaitingTextChanged(error, ex, digitalInvoiceFileIncorrectFormat);
                Logger.ErrorException(string.Empty, ex);
                resultProcessingList.Add(digitalInvoiceFileIncorrectFormat);
                return resultProcessingList;
            }

            int step = 0;

            // These events track progress through the invoices of this one file and are raised
            // again for each file that LoadFiles processes.
            _OnImportInited();

            _OnImportStarted(invoiceHeaders.Count);

            parts = invoiceHeaders.Count;
            for (int i = 0; i < invoiceHeaders.Count; i++)
            {
                step++;
                _OnImportStepStarted(step);
                var waitingText = String.Format("Проверка накладных - ({0}/{1})", step, invoiceHeaders.Count);
                _WaitingTextChanged(waitingText);

                IDigitalInvoice invoiceHeader = invoiceHeaders[i];

                DigitalInvoiceFile digitalInvoiceFileBase = CreateDigitalInvoiceFile(invoiceHeader, invoiceReader,
                                                                                     fileInfo, i);

                resultProcessingList.Add(digitalInvoiceFileBase);
            }
            _OnImportEnded();

            return resultProcessingList;
        }

        private DigitalInvoiceFile CreateDigitalInvoiceFile(IDigitalInvoice invoice,
            IDigitalInvoiceReader invoiceReader,
            FileInfo fileInfo, int part)
        {
            // The id returned by GetSupplier, not the context's supplier id directly, selects both
            // the contractor and the recipient lookup below.
            long idSupplier = GetSupplier(invoiceReader, invoice, _parentContextData.IdSupplier);


            CONTRACTOR contract = LoadContractor(idSupplier);

            var digitalInvoiceFileBase = new DigitalInvoiceFile(fileInfo, invoice, contract, invoiceReader,
                                                                part,
                                                                //при выборе конкретного получателя или вычисление получателя по ифнн
                                                                _parentContextData.IdRecipient != 0
                                                                    ? _parentContextData.IdRecipient
                                                                    : new INVOICE_BL().GetContractorRecipientForDigitalInvoice(idSupplier, invoice.RecipientCode));

            return digitalInvoiceFileBase;
        }

        /// <summary>
        /// Runs the checks in order on each file. Every non-empty error text is appended to the
        /// file, reported through errorHandler with a null sender, and turns a Warning status into
        /// Error. A check returning false stops further checks for that file and removes the file
        /// from files. A file that only collects error texts while every check returns true stays
        /// in the list.
        /// </summary>
        public static void CheckFiles(IList<DigitalInvoiceFile> files, IEnumerable<IDigitalInvoiceCheck> checks, EventHandler<ErrorDigitalInvoiceCheckArg> errorHandler)
        {
            // ToArray takes a snapshot, so removing files from the list inside the loop does not
            // disturb the iteration.
            foreach (DigitalInvoiceFile file in files.ToArray())
            {
                // Stays null when checks is empty, and then the file is kept.
                bool? isValid = null;
                foreach (IDigitalInvoiceCheck check in checks)
                {
                    string errorText;
                    isValid = check.IsValid(file, out errorText);
                    if (!string.IsNullOrEmpty(errorText))
                    {
                        file.AppendErrorInfo(errorText);
                        if (errorHandler != null)
                        {
                            errorHandler(null, new ErrorDigitalInvoiceCheckArg(errorText, file));
                        }
                        if (file.Status == InvoiceImportStatus.EStatus.Warning)
                        {
                            file.Status = InvoiceImportStatus.EStatus.Error;
                        }
                    }
                    // True only when isValid is false.
                    if (!(isValid ?? false) && (isValid != null))
                        break;
                }
                if (!(isValid ?? false) && (isValid != null))
                {
                    files.Remove(file);
                }
            }
        }

        /// <summary>
        /// Static and shared by all loader instances, hence the lock. Entries are only ever added,
        /// so each supplier id's contractor is loaded at most once per process.
        /// </summary>
        private static readonly Dictionary<long, CONTRACTOR> contractorCache = new Dictionary<long, CONTRACTOR>();

        private CONTRACTOR LoadContractor(long idSupplier)
        {
            lock (contractorCache)
            {
                if (!contractorCache.ContainsKey(idSupplier))
                {
                    var bl = (CONTRACTOR_BL) BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));

                    contractorCache[idSupplier] = (CONTRACTOR)bl.Load(idSupplier);
                }
                return contractorCache[idSupplier];
            }
        }
        #endregion
    }
}
