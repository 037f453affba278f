/*
 * Downloads electronic invoice files for one supplier from a remote catalog through the job
 * context's download manager, parses and checks them, stores each file as a database draft,
 * imports the invoices and then archives fully loaded files on the remote side. Execute drives the
 * run: DownloadFiles fills a dictionary keyed by FileData with null values, ReadFiles replaces
 * each value with the parsed invoices and part count or drops the file, LoadFilesToDataBase writes
 * the draft id and loaded part count back onto each key, ImportFiles imports, and
 * MoveRemoteFilesToArchiveFolder compares those counts. Progress text goes to the Progress event,
 * and errors are also written to the database through LogErrorToDb. Remote operations catch and
 * report their own errors, so one failing file does not stop the rest, while any other exception
 * ends Execute at its single catch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Hosts;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Checks;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Tasks;
using System.Linq;
using ralraRex.SupplierDataCheck;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using ralraRex.Common.DigitalInvoice.Interfaces;
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Hosts;
    using ralraRex.Invoice.Import.DigitalInvoicesImport;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Checks;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
    using ralraRex.MetaData.Core;
    using ralraRex.UpdateServer.Common;

    /// <summary>
    /// Задача по загрузке и разбору электронных накладных с удаленного сервера
    /// </summary>
    public class ImportDigitalInvoiceTask : ITask, IDisposable
    {
        #region Поля и свойства

        /// <summary>
        /// Supplies the download manager used for every remote call and the CreateSendData factory
        /// used when uploading to the archive folder.
        /// </summary>
        private readonly IJobContext _context;

        /// <summary>
        /// Run settings: supplier id, remote catalog, optional import provider and format file
        /// path, and the contractor-to-store map used for imports without a recipient code.
        /// </summary>
        private readonly ImportDigitalInvoiceSettings _settings;

        /// <summary>
        /// Each outgoing send-data object is registered with this sponsor only for the duration of
        /// its upload; the sponsor is closed in Dispose.
        /// </summary>
        private readonly System.Runtime.Remoting.Lifetime.ClientSponsor _sponsor;

        /// <summary>
        /// Local session folder that all remote files are downloaded into; created in the
        /// constructor and deleted in Dispose, so the task must be disposed to clean it up.
        /// </summary>
        private readonly string _tempFoler;
        #endregion

        #region Конструкторы
        /// <summary>
        /// The temp folder is created here rather than in Execute, so a failed creation only
        /// surfaces when Execute finds the path empty.
        /// </summary>
        public ImportDigitalInvoiceTask(IJobContext context, ImportDigitalInvoiceSettings settings)
        {
            _context = context;
            _settings = settings;
            _sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();
            _tempFoler = DirUtils.CreateLocalSessionDir();
        }
        #endregion

        #region Методы
        /// <summary>
        /// Removes the local session folder together with any downloaded files, then closes the
        /// remoting sponsor.
        /// </summary>
        public void Dispose()
        {
            DirUtils.RemoveDir(_tempFoler);
            _sponsor.Close();
        }

        /// <summary>
        /// Runs the whole pipeline in a fixed order, because each stage consumes what the previous
        /// one stored in the shared files dictionary. Any exception thrown here or by an uncaught
        /// stage is reported through OnProgressError and not rethrown, so the caller sees no
        /// failure beyond the progress messages and the database log.
        /// </summary>
        public void Execute()
        {
            try
            {
                OnProgress(new TaskProgressEventArgs("Загрузка файлов с электронными накладными."));
                
                OnProgress(new TaskProgressEventArgs("Создание временной папки"));

                // An empty path means CreateLocalSessionDir produced no folder; the thrown
                // exception is caught at the end of this method and reported, and nothing is
                // downloaded.
                if (string.IsNullOrEmpty(_tempFoler))
                {
                    throw new Exception("Невозможно создать временную папку. Загрука проводиться не будет");
                }

                OnProgress(new TaskProgressEventArgs("Поиск загрузчика"));
                
                // Without a download manager no remote listing, download or archive move is
                // possible, so the run stops at this point.
                var downloadManager = _context.ClientCollection.DownloadManager;

                if (downloadManager == null)
                {
                    throw new Exception(
                        "Не доступен загрузчик. Загрузка проводиться не будет. Запустите ralraRex.DownloadManager.exe");
                }

                var contractorDataProvider = new CONTRACTOR_BL();
                // Load returns an untyped object, hence the cast; a missing supplier stops the run
                // before anything is downloaded.
                var currentContractor = (CONTRACTOR)contractorDataProvider.Load(_settings.ContragentId);

                if (currentContractor == null)
                {
                    throw new Exception("Не найден поставщик, загрузка проводиться не будет");
                }

                // A non-blank provider in the settings overrides the supplier's own
                // IMPORT_PROVIDER; for example, settings value " " falls back to the supplier's
                // provider because IsNullOrWhiteSpace treats it as empty.
                var importProvider = string.IsNullOrWhiteSpace(_settings.ImportProvider)
                                         ? currentContractor.IMPORT_PROVIDER
                                         : _settings.ImportProvider;
                
                // The reader's FileMask decides which remote files are listed, and the same reader
                // later parses them and may grant supplier-info trust in ImportFiles.
                var invoiceReader = DigitalInvoiceReadersFactory.GetDigitalInvoiceReader(importProvider, _settings.PathToFormatXml);

                OnProgress(new TaskProgressEventArgs("Загрузка файлов начата"));

                // The returned dictionary holds only files that downloaded successfully, each with
                // a null value until ReadFiles fills it.
                var downloadFiles = DownloadFiles(downloadManager, _settings.Catalog, _tempFoler, invoiceReader.FileMask);

                OnProgress(new TaskProgressEventArgs("Загрузка файлов завершена"));

                // Both the contractor's id and the resolved provider name are passed on so the
                // draft record stores which reader parsed the file.
                TryImportInvoice(downloadFiles, invoiceReader, currentContractor.ID_CONTRACTOR, importProvider);

                // Runs after import so that the loaded part counts written by LoadFilesToDataBase
                // are available for deciding which files to archive.
                MoveRemoteFilesToArchiveFolder(downloadManager, downloadFiles, _settings.Catalog);
            }
            catch (Exception ex)
            {
                OnProgressError("При загрузке накладных произошла ошибка.", ex);
            }
        }

        /// <summary>
        /// Parsing, draft storage and import must run in this order: ReadFiles removes files
        /// without invoices, LoadFilesToDataBase assigns DraftId and LoadedParts to the remaining
        /// keys, and ImportFiles needs DraftId for its draft records. The recipient-code option is
        /// read once and shared by the read checks and the importer.
        /// </summary>
        private void TryImportInvoice(Dictionary<FileData, InvoicesInFile> filesData, IDigitalInvoiceReader reader, long IdSupplier, string importProvider)
        {
            bool checkRecipientCode = Utils.GetBool(SysOption.GetValue("INVOICE_IMPORT_CHK_RECIPIENT_CODE"));

            ReadFiles(filesData, reader, checkRecipientCode);

            LoadFilesToDataBase(filesData, IdSupplier, importProvider);

            ImportFiles(filesData, reader, checkRecipientCode);
        }

        private void MoveRemoteFilesToArchiveFolder(DownloadManagerUpdateHostClientWrapper2 downloadManager, Dictionary<FileData, InvoicesInFile> filesData, string remoteUrl)
        {
            // Nothing survived download and reading, so no archive folder is created.
            if (!filesData.Any())
            {
                return;
            }
            
            // The target is the source catalog plus the suffix of the Archive folder type, and that
            // same combined path is passed both as the URL and as the folder name.
            remoteUrl = Path.Combine(remoteUrl, (new InvoiceLoaderFolderTypeDescription(InvoiceLoaderFolderType.Archive)).Suffix);
            
            // Failure here is only reported; the copies below are still attempted against the same
            // path.
            CreateRemoteFolder(downloadManager, remoteUrl, remoteUrl);

            foreach (var data in filesData)
            {
                // A file is archived only when every part found by the reader was stored; for
                // example, Parts 3 with LoadedParts 3 moves the file, while LoadedParts 2 leaves
                // it in the source catalog, where the next listing will find it again.
                if (data.Value.Parts == data.Key.LoadedParts)
                {
                    var localFile = new FileInfo(Path.Combine(data.Key.LocalFileUrl, data.Key.FileName));
                    // The archive copy is uploaded from the local download, not copied on the
                    // server, and then the source file is deleted; each helper catches and reports
                    // its own error, so the loop continues with the next file.
                    CopyFileToRemoteUrl(downloadManager, remoteUrl, localFile);
                    DeleteRemoteFile(downloadManager, data.Key.RemoteFileUrl, data.Key.FileName);
                }
            }
        }

        /// <summary>
        /// Both arguments are forwarded unchanged; errors are reported instead of thrown so
        /// archiving of individual files still proceeds.
        /// </summary>
        private void CreateRemoteFolder(DownloadManagerUpdateHostClientWrapper2 downloadManager, string remouteUrl, string folderName)
        {
            try
            {
                downloadManager.CreateRemoteFolder(remouteUrl, folderName);
            }
            catch (Exception ex)
            {
                OnProgressError(
                    string.Format("При создании папки {0} произошла ошибка.", folderName), ex);
            }
        }

        /// <summary>
        /// Deletes the source file after it was copied to the archive; errors are reported and
        /// swallowed.
        /// </summary>
        private void DeleteRemoteFile(DownloadManagerUpdateHostClientWrapper2 downloadManager, string remoteUrl, string fileName)
        {
            try
            {
                var msg = string.Format("Удаление файла {0} из {1}", fileName, remoteUrl);

                OnProgress(new TaskProgressEventArgs(msg));

                downloadManager.DeleteRemoteFile(remoteUrl, fileName);
            }
            catch (Exception ex)
            {
                OnProgressError(string.Format("При удалении файла {0} произошла ошибка.", fileName), ex);
            }
        }

        /// <summary>
        /// Uploads one local file into the remote folder under its own name, after removing any
        /// file of the same name that already exists there.
        /// </summary>
        private void CopyFileToRemoteUrl(DownloadManagerUpdateHostClientWrapper2 downloadManager, string remoteUrl, FileInfo localFile)
        {
            try
            {
                // Clears a same-named file left in the archive from an earlier run before the new
                // copy is sent.
                DeleteFileFromRemoteFolder(downloadManager, remoteUrl, localFile.Name);

                var header = new SendDataHeader("FileName", localFile.Name);

                // Opened read-only with FileShare.Read and a 4 KB buffer; the using block closes
                // the stream whether or not Send succeeds.
                using (var stream = new FileStream(localFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read, (int)(4 * 1024)))
                {
                    var sendData = _context.CreateSendData(new[] { header }, stream);
                    // Registering keeps the send-data object's remoting lease renewed while Send
                    // streams the file, and it is unregistered right after.
                    _sponsor.Register(sendData);
                    downloadManager.Send(new SendProtoBase(remoteUrl), sendData);
                    _sponsor.Unregister(sendData);
                }

                {
                    // The message reports the move once the upload is done; the source file is
                    // deleted afterwards by the caller.
                    var msg = string.Format("Файл {0} перемещен в {1}", localFile.Name, remoteUrl);
                    OnProgress(new TaskProgressEventArgs(msg));
                }
            }
            catch (Exception ex)
            {
                OnProgressError(string.Format("При перемещении файла {0} в {1} произошла ошибка.", localFile.Name, remoteUrl), ex);
            }
        }

        /// <summary>
        /// Same remote delete as DeleteRemoteFile, used for the target folder and with an error
        /// text that also names the folder.
        /// </summary>
        private void DeleteFileFromRemoteFolder(DownloadManagerUpdateHostClientWrapper2 downloadManager, string remoteFolderUrl, string fileName)
        {
            try
            {
                var msg = string.Format("Удаление файла {0} из {1}", fileName, remoteFolderUrl);

                OnProgress(new TaskProgressEventArgs(msg));

                downloadManager.DeleteRemoteFile(remoteFolderUrl, fileName);
            }
            catch (Exception ex)
            {
                OnProgressError(string.Format("При удалении файла {0} из {1} произошла ошибка.", fileName, remoteFolderUrl), ex);
            }
        }

        /// <summary>
        /// Parses every downloaded file with the reader, runs the read-time checks on its invoices
        /// and stores the result per file. Files that yield no invoices keep their null value and
        /// are removed, so later stages only see files with at least one invoice.
        /// </summary>
        private void ReadFiles(Dictionary<FileData, InvoicesInFile> digitalInvoiceFiles, IDigitalInvoiceReader reader, bool checkRecipientCode)
        {
            var digitalInvoiceFileLoader = new DigitalInvoiceFileLoader(_settings.CurrentContractor,
                                                                        _settings.ContragentId);

            // Loader status texts are forwarded to progress and, when they carry an error, also
            // saved to the database.
            digitalInvoiceFileLoader.WaitingTextChanged += digitalInvoiceFileLoader_WaitingTextChanged;

            // Cache of recipient-code lookups for this call, keyed by the (id, code) pair, shared
            // by the three checks that take the recipientCodes delegate.
            var contractorCodes = new Dictionary<Tuple<long, string>, List<CONTRACTOR_CODE>>();

            Func<long, string, List<CONTRACTOR_CODE>> recipientCodes = delegate(long id, string code)
            {
                var key = new Tuple<long, string>(id, code);

                // On a miss the lookup result is stored; a repeated pair such as (12, "A1") across
                // several invoices hits RecipientCodeUtils only once.
                if (!contractorCodes.TryGetValue(key, out List<CONTRACTOR_CODE> value))
                {
                    value = RecipientCodeUtils.RecipientCodes(id, code);
                    contractorCodes.Add(key, value);
                }
                return value;
            };

            // Tells the recipient-code check whether any contractor-to-store mappings are
            // configured, which matters for invoices without a recipient code.
            var contractorsStoresIsAny = _settings.ContractorsStores.Any();

            // The leading flag is true for the first three checks and false for the rest; failures
            // are not thrown but reported through the error callback passed to CheckFiles.
            var checks = new IDigitalInvoiceCheck[]
            {
                new DigitalInvoiceCheckDigitalInvoice(true),
                new DigitalInvoiceCheckRecipientCodeUnknownAndNoneSetStores(true, recipientCodes, contractorsStoresIsAny, checkRecipientCode),
                new DigitalInvoiceCheckRecipientCodeForSelectedRecipient(true, _settings.CurrentContractor, recipientCodes),
                new DigitalInvoiceCheckPayerCode(false, recipientCodes),
                new DigitalInvoiceCheckQuantity(false),
                new DigitalInvoiceCheckSupplier(false),
                new DigitalInvoiceCheckStoreByMCod(false),
                new DigitalInvoiceCheckContract(false), 
                new DigitalInvoiceCheckGosContract(false),
                new DigitalInvoiceCheckImported(false) 
            };

            // Iterates over a snapshot of the keys because the loop assigns and removes dictionary
            // entries, which would break an enumerator over the live collection.
            foreach (var fileData in digitalInvoiceFiles.Keys.ToArray())
            {
                OnProgress(new TaskProgressEventArgs(string.Format("Анализ файла '{0}'", fileData.FileName)));

                var file = new FileInfo(Path.Combine(fileData.LocalFileUrl, fileData.FileName));

                int parts;

                // parts receives the number of parts the reader found in the file, later compared
                // with the stored part count to decide archiving.
                var invoices = digitalInvoiceFileLoader.FileProcessing(reader, file, out parts);

                // мы делаем отдельную проверку при импорте - не надо выполнять повторно
                // проверка itemized не должна вызывать сообщений, если позиции накладной не заполнены - это будет отдельное сообщение об ошибке
                DigitalInvoiceFileLoader.CheckFiles(invoices, checks, digitalInvoiceFileLoader_OnErrorDigitalInvoiceCheck);
                
                if (invoices.Any())
                {
                    // Only a non-empty invoice list replaces the null placed by DownloadFiles.
                    digitalInvoiceFiles[fileData] = new InvoicesInFile(parts, invoices);
                }
                // Still null means the file produced no invoices, so it is dropped and will be
                // neither stored as a draft nor archived.
                if (digitalInvoiceFiles[fileData] == null)
                {
                    digitalInvoiceFiles.Remove(fileData);
                }
            }

            OnProgress(new TaskProgressEventArgs(string.Format("Загружено {0} файлов", digitalInvoiceFiles.Count)));
        }

        /// <summary>
        /// Imports each parsed invoice whose status allows it and records the outcome on the file's
        /// draft. Status rules per invoice: a VAT check description marks it NotLoaded, an
        /// already-loaded message marks it AlreadyLoaded, NotLoaded invoices are skipped entirely,
        /// AlreadyLoaded ones update the draft without importing, and all others are imported and
        /// then recorded.
        /// </summary>
        private void ImportFiles(Dictionary<FileData, InvoicesInFile> digitalInvoiceFiles, IDigitalInvoiceReader invoiceReader, bool checkRecipientCode)
        {
            var invoiceReaderSecurity = (invoiceReader is IDigitalInvoiceImportSecurity) ? (IDigitalInvoiceImportSecurity)invoiceReader : null;

            // Supplier goods info is trusted only when the reader implements the security
            // interface and enables UseSupplierGoodsInfo; any other reader gets false.
            var trustSupplierInfo = invoiceReaderSecurity != null && invoiceReaderSecurity.UseSupplierGoodsInfo;

            var dictionaryContaragentsStores = new Dictionary<long, long>();

            foreach (var item in _settings.ContractorsStores)
            {
                // Maps contractor id to store id; a contractor appearing twice in the settings
                // would make Add throw, ending the run in Execute's catch.
                dictionaryContaragentsStores.Add(item.Key.Id, item.Value.Id);
            }
            
            var vatCheckDescription = string.Empty;

            var checkRegisterPrice = Utils.GetBool(SysOption.GetValue("INVOICE_IMPORT_CHK_REGISTER_PRICE"));
            var checkVatRate = Utils.GetBool(SysOption.GetValue("INVOICE_IMPORT_CHK_VAT_RATE"));

            // Only the VAT 18-to-20 check runs at import time, addressed below as checks[0].
            var checks = new IDigitalInvoiceCheck[] {new DigitalInvoiceCheckVat18To20(false)};

            // Goods matching is delegated to ConcurGoodsByCode and VAT correction to
            // CorrectSupplierVat; the option values read above are passed so the importer applies
            // the same register-price, VAT-rate and recipient-code checks configured for the
            // system.
            var digitalInvoiceImporter = new DigitalInvoiceImporter(0,
                                                                                trustSupplierInfo,
                                                                                true,
                                                                                "ByBarcode,ByCode",
                                                                                true,
                                                                                ConcurGoodsByCode,
                                                                                CorrectSupplierVat,
                                                                                null,
                                                                                dictionaryContaragentsStores,
                                                                                checkVatRate,
                                                                                checkRegisterPrice,
                                                                                checkRecipientCode);

            digitalInvoiceImporter.WaitingTextChanged += digitalInvoiceFileLoader_WaitingTextChanged;

            OnProgress(new TaskProgressEventArgs("Подготовка импорта файлов"));

            foreach (var digitalInvoiceFile in digitalInvoiceFiles)
            {
                foreach (var invoiceFile in digitalInvoiceFile.Value.Loaded)
                {
                    // The out description is overwritten on every call, so a value from a previous
                    // invoice cannot leak into this one.
                    checks[0].IsValid(invoiceFile, out vatCheckDescription);
                    if (!string.IsNullOrEmpty(vatCheckDescription))
                    {
                        invoiceFile.Status = InvoiceImportStatus.EStatus.NotLoaded;
                        OnProgress(new TaskProgressEventArgs("{0}: {1}", invoiceFile.FileName, vatCheckDescription));
                    }

                    // An already-loaded message takes priority and sets AlreadyLoaded even if the
                    // VAT check has just set NotLoaded; a warning alone is only reported and
                    // leaves the status unchanged.
                    var messages = CheckAlreadyLoaded(invoiceFile);

                    if (!messages.IsEmpty)
                    {
                        if (!messages.IsMessageEmpty)
                        {
                            invoiceFile.Status = InvoiceImportStatus.EStatus.AlreadyLoaded;
                            OnProgress(new TaskProgressEventArgs("{0}: {1}", invoiceFile.FileName, messages.Message));
                        }
                        else
                        {
                            if (!messages.IsWarningEmpty)
                            {
                                OnProgress(new TaskProgressEventArgs("{0}: {1}", invoiceFile.FileName, messages.WarningMessage));
                            }
                        }
                    }
                    if (invoiceFile.Status != InvoiceImportStatus.EStatus.NotLoaded)
                    {
                        if (invoiceFile.Status != InvoiceImportStatus.EStatus.AlreadyLoaded)
                        {
                            OnProgress(new TaskProgressEventArgs("Импорт файла {0}", invoiceFile.FileName));
                            // Without a recipient code the invoice is imported once per configured
                            // contractor; for example, a map {5→12, 7→14} calls Import with 5 and
                            // then 7, and an empty map imports nothing.
                            if (invoiceFile.DigitalInvoice != null &&
                                RecipientCodeUtils.IsRecipientCodeEmpty(invoiceFile.DigitalInvoice.RecipientCode))
                            {
                                // загрузка по контрагентам
                                foreach (var contract in dictionaryContaragentsStores)
                                {
                                    digitalInvoiceImporter.Import(invoiceFile, contract.Key);
                                }
                            }
                            else
                            {
                                // A recipient code is present, so contractor id 0 is passed and no
                                // per-contractor import is made.
                                digitalInvoiceImporter.Import(invoiceFile, 0);
                            }
                        }

                        // The draft is identified by the DraftId assigned in LoadFilesToDataBase,
                        // so that stage must have run first.
                        var draft = new InvoiceFileInfoDraft(digitalInvoiceFile.Key.DraftId, digitalInvoiceFile.Value.Parts);
                        draft.ProcessImported(invoiceFile, InvoiceLoaderFolderType.Import);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the already-loaded check in Movement state and wraps its two texts;
        /// NotSupportedException is treated as no messages, while any other exception propagates to
        /// Execute and ends the run.
        /// </summary>
        private CheckAlreadyLoadedMessages CheckAlreadyLoaded(DigitalInvoiceFile invoiceFile)
        {
            var logic = new ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.InvoiceAlreadyLoadedCheckLogic();
            string message;
            string warningMessage;

            try
            {
                logic.Check(new DigitalInvoiceFileEnvironment(invoiceFile),
                            null,
                            ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.SupplierDataCheckValidationState.Movement,
                            null,
                            out message,
                            out warningMessage);
            }
            catch (NotSupportedException)
            {
                message = null;
                warningMessage = null;
            }

            return new CheckAlreadyLoadedMessages(message, warningMessage);
        }

        /// <summary>
        /// Saves every remaining file as a draft and copies the returned draft id and stored part
        /// count onto its FileData key, which later drive ImportFiles and archiving.
        /// </summary>
        private void LoadFilesToDataBase(Dictionary<FileData, InvoicesInFile> files,
                                         long idSupplier,
                                         string invoiceReader)
        {
            foreach (var key in files.Keys)
            {
                var file = new FileInfo(Path.Combine(key.LocalFileUrl, key.FileName));
                // Joins the part numbers of the parsed invoices, e.g. invoices from parts 1 and 3
                // give "1,3".
                var loadedParts = string.Join(",", files[key].Loaded.ConvertAll(l => l.Part));
                var loadedDraft = LoadFileToDataBase(file, files[key].Parts, loadedParts, idSupplier, invoiceReader);
                key.DraftId = loadedDraft.DraftId;
                key.LoadedParts = loadedDraft.LoadedParts;
                OnProgress(new TaskProgressEventArgs(string.Format("Файл {0} загружен в базу данных как черновик", file.Name)));
            }
        }

        /// <summary>
        /// Определяет необходимость в корректировке НДС для товара поставщика
        /// Всегда возвращает false
        /// </summary>
        private bool CorrectSupplierVat(object item, ArrayList taxTypes)
        {
            return false;
        }

        /// <summary>
        /// Shared handler for both the file loader and the importer: every text goes to progress,
        /// and LogErrorToDb saves it only when the params report an error.
        /// </summary>
        private void digitalInvoiceFileLoader_WaitingTextChanged(object sender, WatingTextChangedEventArgs e)
        {
            OnProgress(new TaskProgressEventArgs(e.WaitingText));
            LogErrorToDb(new LogErrorToDbParams(_settings, e));
        }

        /// <summary>
        /// Called by CheckFiles for each failed read-time check; the error is saved first and then
        /// shown as progress.
        /// </summary>
        private void digitalInvoiceFileLoader_OnErrorDigitalInvoiceCheck(object sender, ErrorDigitalInvoiceCheckArg aError)
        {
            LogErrorToDb(new LogErrorDigitalInvoiceCheckToDbParams(_settings, aError));
            OnProgress(new TaskProgressEventArgs(aError.ErrorText));
        }

        /// <summary>
        /// Сохраняет информацию об ошибках в базу данных
        /// </summary>
        private static void LogErrorToDb(ILogErrorToDbParams aParams)
        {
            // Nothing is written when the params carry no error, so plain status texts reach only
            // the progress event.
            if (!aParams.IsHasError)
            {
                return;
            }

            // The params serialize themselves under a root XML node, and the whole document is
            // sent as one xml parameter to the save procedure.
            var logXml = new XmlDocument();
            var nodeParam = Utils.AddNode(logXml, "XML", null);
            aParams.ToXml(nodeParam);

            using (var cmd =
                CustomDataService.ExecStoredProc("USP_INVOICE_LOAD_ERROR_SAVE",
                                                 CustomDataService.CreateSqlParameter("@PARAMS_XML",
                                                                                      System.Data.SqlDbType.Xml,
                                                                                      logXml.InnerXml)))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Получение списка товаров, которые внесены в файл и уже путем анализа были сопоставлены с товарами поставщика
        /// </summary>
        private static void OnGetDigitalInvoiceItemGoodsLink(object sender, GetDigitalInvoiceItemGoodsLinkArg aArg)
        {
            // Attached only around the code-matching pass in ConcurGoodsByCode, so the log
            // collects code-matching results only.
            CustomGoodsConcurLog.Add(aArg);
        }
        
        /// <summary>
        /// Matching callback given to the importer: builds one unmatched link per invoice item,
        /// runs barcode and code matching in the configured order, and returns true only when every
        /// item was matched. On false, links holds only the matched items.
        /// </summary>
        private bool ConcurGoodsByCode(IDigitalInvoice invoice, CONTRACTOR supplier, long idStore, bool trustSupplierInfo, IDigitalInvoiceImportSecurity security, string alternateConcursionFlags, out List<DigitalInvoiceItemGoodsLink> links)
        {
            links = new List<DigitalInvoiceItemGoodsLink>();

            // Without a supplier no matching can run; links stays empty and false is returned.
            if (supplier == null)
            {
                return false;
            }

            foreach (var item in invoice.Items)
            {
                var link = new DigitalInvoiceItemGoodsLink
                               {
                                   InvoiceItem = item,
                                   ConcuredGoods = null,
                                   TrustSupplierGoodsInfo = trustSupplierInfo
                               };
                links.Add(link);
            }

            // дата_поступления

            var tmp = ((IInvoiceMethods)invoice).GetInvoice();

            // The relevance date passed to both matching passes is chosen by
            // RegisterPriceCache.Coalesce from the incoming bill date, incoming date and document
            // date, in that order.
            var relevanceDate =
                RegisterPriceCache.Coalesce(tmp.INCOMING_BILL_DATE, tmp.INCOMING_DATE, tmp.DOCUMENT_DATE);

            // The priority option decides which pass runs first. Each pass is handed the same
            // links and relies on the concur helpers to fill in only the links still unmatched;
            // the log is cleared before the code pass, and the event handler is attached only
            // during the code pass, so only code matching is logged.
            if (SysOption.GetValue("INVOICE_IMPORT_CONCUR_PRIORITY") == "ШК")
            {
                // сначала сопоставляем по штрихкоду, затем по коду
                CustomGoodsConcur.OnGetDigitalInvoiceItemGoodsLink -= OnGetDigitalInvoiceItemGoodsLink;
                // Makes sure the handler is detached so barcode matches do not reach the log.
                CustomGoodsConcur.ConcurGoodsByBarcode(links, supplier.ID_CONTRACTOR, relevanceDate, security);
                // Clears the log between passes, so only the code pass that follows is recorded.
                CustomGoodsConcurLog.Clear();
                CustomGoodsConcur.OnGetDigitalInvoiceItemGoodsLink += OnGetDigitalInvoiceItemGoodsLink;
                CustomGoodsConcur.ConcurGoodsByCode(links, supplier.ID_CONTRACTOR, relevanceDate, security);
                CustomGoodsConcur.OnGetDigitalInvoiceItemGoodsLink -= OnGetDigitalInvoiceItemGoodsLink;
            }
            else
            {
                // сначала сопоставляем по коду, затем по штрихкоду
                CustomGoodsConcurLog.Clear();
                // Code pass first: the log is cleared and the handler attached just for this pass.
                CustomGoodsConcur.OnGetDigitalInvoiceItemGoodsLink += OnGetDigitalInvoiceItemGoodsLink;
                CustomGoodsConcur.ConcurGoodsByCode(links, supplier.ID_CONTRACTOR, relevanceDate, security);
                CustomGoodsConcur.OnGetDigitalInvoiceItemGoodsLink -= OnGetDigitalInvoiceItemGoodsLink;
                // The barcode pass runs after the handler is detached, so its results are not
                // logged.
                CustomGoodsConcur.ConcurGoodsByBarcode(links, supplier.ID_CONTRACTOR, relevanceDate, security);
            }
            // An item counts as unmatched if it was matched neither by code nor by barcode or has
            // no goods assigned.
            var unconcuredGoods =
                links.Where(
                    link =>
                    (link.ConcuredBy != ConcuredType.ByCode && link.ConcuredBy != ConcuredType.ByBarcode) ||
                    link.ConcuredGoods == null).ToList();

            // Example: five items with two unmatched saves and shows the log, returns the three
            // matched links and false.
            if (unconcuredGoods.Any())
            {
                // The log text is saved with the invoice and then cleared so it does not carry
                // over to the next invoice.
                LogErrorToDb(new LogTextErrorToDbParams(_settings, CustomGoodsConcurLog.ToString(), invoice));
                OnProgress(new TaskProgressEventArgs(CustomGoodsConcurLog.ToString()));
                CustomGoodsConcurLog.Clear();
                links = links.Except(unconcuredGoods).ToList();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the file bytes, part information, supplier, reader name and format file contents
        /// as a draft through the stored procedure, and reads back the single row with the draft id
        /// and stored part count.
        /// </summary>
        private LoadedDraft LoadFileToDataBase(FileInfo file, int parts, string loadedParts, long idSupplier, string invoiceReader)
        {
            var fileBlob = File.ReadAllBytes(file.FullName);
            // The 16-byte MD5 matches the Binary(16) size of the @MD5_HASH parameter.
            var md5Hash = GetMd5Hash(fileBlob);

            // With no format file configured a null is sent through the nullable parameter instead
            // of file bytes.
            var invoiceReaderSettings = !string.IsNullOrWhiteSpace(_settings.PathToFormatXml) ? File.ReadAllBytes(_settings.PathToFormatXml) : null;

            using (var cmd =
                CustomDataService.ExecStoredProc("DRAFT_INVOICE_FILES_LOAD",
                                                 CustomDataService.CreateSqlParameter("@FILE_NAME",
                                                                                      System.Data.SqlDbType.NVarChar,
                                                                                      file.Name),
                                                 CustomDataService.CreateSqlParameter("@PARTS",
                                                                                      System.Data.SqlDbType.Int,
                                                                                      parts),
                                                 CustomDataService.CreateSqlParameter("@LOADED_PARTS",
                                                                                      System.Data.SqlDbType.VarChar,
                                                                                      loadedParts),
                                                 CustomDataService.CreateSqlParameter("@FILE_BLOB",
                                                                                      System.Data.SqlDbType.VarBinary,
                                                                                      fileBlob),
                                                 CustomDataService.CreateSqlParameter("@ID_SUPPLIER",
                                                                                      System.Data.SqlDbType.BigInt,
                                                                                      idSupplier),
                                                 CustomDataService.CreateSqlParameter("@MD5_HASH",
                                                                                      System.Data.SqlDbType.Binary, 16,
                                                                                      md5Hash),
                                                 CustomDataService.CreateSqlParameter("@INVOICE_READER",
                                                                                      System.Data.SqlDbType.VarChar,
                                                                                      invoiceReader),
                                                 CustomDataService.CreateNullableSqlParameter(
                                                     "@INVOICE_READER_SETTINGS", System.Data.SqlDbType.VarBinary,
                                                     invoiceReaderSettings)))
            {
                // Single returns the only row mapped into LoadedDraft through its DataProperty
                // columns.
                return cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<LoadedDraft>>().Single;
            }
        }
        
        /// <summary>
        /// Computes the MD5 of the whole file content; the provider is disposed after each call.
        /// </summary>
        private byte[] GetMd5Hash(byte[] bytes)
        {
            using (MD5CryptoServiceProvider lMd5 = new MD5CryptoServiceProvider())
            {
                return lMd5.ComputeHash(bytes);
            }
        }

        /// <summary>
        /// Removes the format XML from the listing when it sits in the same catalog and matches the
        /// mask. The comparison is exact and case-sensitive, e.g. path "C:\fmt\format.xml" drops
        /// "format.xml" but keeps "FORMAT.XML"; an empty path leaves the list unchanged.
        /// </summary>
        private string[] ExcludeFormatFile(string[] files)
        {
            var formatFileName = Path.GetFileName(_settings.PathToFormatXml);

            var result = !string.IsNullOrEmpty(formatFileName) ? files.Where(f => Path.GetFileName(f) != formatFileName).ToArray() : files;

            return result;
        }

        private Dictionary<FileData, InvoicesInFile> DownloadFiles(DownloadManagerUpdateHostClientWrapper2 downloadManager, string remoteUrl, string localUrl, string mask)
        {
            var result = new Dictionary<FileData, InvoicesInFile>();

            // Lists remote entries that match the reader's mask; each entry is reduced to its file
            // name before download.
            var files = downloadManager.ListContents(remoteUrl, mask);
            // формат скачивается, а загружаем мы его как элетронную накладную 

            files = ExcludeFormatFile(files);

            foreach (var file in files)
            {
                try
                {
                    OnProgress(new TaskProgressEventArgs(string.Format("Загрузка файла {0}", file)));
                    var newFile = Path.GetFileName(file);
                    downloadManager.Download(remoteUrl, newFile, localUrl);
                    // The null value marks a file that is downloaded but not yet parsed; ReadFiles
                    // fills or removes it.
                    result.Add(new FileData(newFile, localUrl, remoteUrl), null);

                    OnProgress(new TaskProgressEventArgs(string.Format("Файл {0} загружен на диск", file)));
                }
                catch (Exception ex)
                {
                    // A failed file is reported and left out of the result, so it is neither
                    // imported nor archived nor deleted remotely.
                    var error = string.Format("Не удалось загрузить файл {0} на диск", file);
                    OnProgressError(error, ex);
                }
            }

            return result;
        }
        
        /// <summary>
        /// Per-file parse result: the number of parts the reader found and the invoices actually
        /// read, whose count may be smaller.
        /// </summary>
        private class InvoicesInFile
        {
            public int Parts { 
                get 
                {
                    return _parts;
                } 
            }
            
            public List<DigitalInvoiceFile> Loaded
            {
                get
                {
                    return _loaded; 
                }
            }

            public InvoicesInFile(int parts, List<DigitalInvoiceFile> loaded)
            {
                _parts = parts;
                _loaded = loaded;
            }

            private readonly List<DigitalInvoiceFile> _loaded;

            private readonly int _parts;
      }

      /// <summary>
      /// Row returned by the draft load procedure; LoadedParts is compared with
      /// InvoicesInFile.Parts to decide archiving.
      /// </summary>
      private class LoadedDraft
      {
          [DataProperty("INVOICE_FILE_ID")]
          public long DraftId { get; set; }

          [DataProperty("LOADED_PARTS_COUNT")]
          public int LoadedParts { get; set; }
      }


#region Implementation of ITask

        public event Action<TaskProgressEventArgs> Progress;

        /// <summary>
        /// Raising is skipped when nobody subscribes, so progress texts are simply dropped.
        /// </summary>
        private void OnProgress(TaskProgressEventArgs e)
        {
            if (Progress == null)
            {
                return;
            }
            Progress(e);
        }

        /// <summary>
        /// The error is saved to the database before the subscriber check, so it is recorded even
        /// with no Progress listener; listeners then receive the exception text first and the
        /// message second.
        /// </summary>
        private void OnProgressError(string aMsg, Exception aEx)
        {
            LogErrorToDb(new LogTextErrorToDbParams(_settings, aMsg, aEx));

            if (Progress == null)
            {
                return;
            }

            if (aEx != null)
            {
                Progress(new TaskProgressEventArgs(aEx.ToString()));
            }

            if (!string.IsNullOrEmpty(aMsg))
            {
                Progress(new TaskProgressEventArgs(aMsg));
            }
        }

        #endregion
      #endregion
   }
}
