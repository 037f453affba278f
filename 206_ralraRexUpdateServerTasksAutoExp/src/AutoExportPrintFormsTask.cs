/*
 * Exports print forms for outgoing invoices and buyer return acts into a shared folder and uploads
 * them to SBIS. Execute loads the report settings per packet name and the export root folder,
 * groups pending invoices by route round, and exports each round into a temporary
 * underscore-prefixed folder that is later merged into its final name. Each invoice's forms go
 * into a consignee subfolder and are sent to SBIS together; the invoice is marked exported only
 * when none of its steps failed. Return acts are exported afterwards into contractor folders and
 * flagged in the database after their upload. Loaded reports and sender lookups are cached for the
 * life of the task object, and all progress and errors go out through the Progress event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;
using ralraRex.Sbis;
using System.Reflection;
using ralraRex.MetaData.Client;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import;
using ralraRex.InvoiceOut;
using ralraRex.CommonEx;

namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
    /// <summary>
    /// Derives from MarshalByRefObject so the host can call it across an application domain
    /// boundary; InitializeLifetimeService below keeps the remote proxy from expiring.
    /// </summary>
    public class AutoExportPrintFormsTask : MarshalByRefObject, ITask
    {
        /// <summary>
        /// Registered SBIS contractors keyed by contractor id; filled in Execute and read by both
        /// send methods, so Execute must fill it before any export runs.
        /// </summary>
        private IDictionary<long, ContractorSbisInfo> _sbisContractors;
        /// <summary>
        /// Report settings grouped by packet name; invoice forms are looked up by their Pack value,
        /// while return acts always use the RN group.
        /// </summary>
        private Dictionary<string, List<ReportExportSettingsItem>> _settings;
        /// <summary>
        /// Loaded reports by report type name, so each report is loaded once per task instance and
        /// shared between invoices and return acts.
        /// </summary>
        private readonly Dictionary<string, IExternalReport> _reports = new Dictionary<string, IExternalReport>();
        private readonly AutoExportBl _bl = new AutoExportBl();
        private readonly SbisBl _sbisBl = new SbisBl();
        private readonly INVOICE_OUT_BL _invoiceOutBl = new INVOICE_OUT_BL();
        /// <summary>
        /// Sender contractor by invoice global id, filled lazily in SendToSbis so each invoice is
        /// looked up once.
        /// </summary>
        private readonly Dictionary<Guid, ContractorSbisInfo> _contractorByInvoiceOut = new Dictionary<Guid, ContractorSbisInfo>();
        private readonly ralraRex.MetaData.MetaExternReport_BL _reportBl = new ralraRex.MetaData.MetaExternReport_BL();
        /// <summary>
        /// Root folder for all exported files; Execute throws when the back end returns none.
        /// </summary>
        private string _accessPoint;
        /// <summary>
        /// Optional text put before every SBIS task name; null or empty means no prefix.
        /// </summary>
        private string _sbisPrefix;
        private const string ActReturnBuyer = "ActReturnBuyer";
        private const string RN = "RN";
        private const string PRK = "PRK";
        private const string TYPAL_ROUTE_ROUND = "TYPAL_ROUTE_ROUND";
        private const string INVOICE_OUT = "INVOICE_OUT";


        private readonly List<string> _pluginCodes = new List<string> { TYPAL_ROUTE_ROUND, INVOICE_OUT, ActReturnBuyer }; //формы интл упаковок и актов возврата
        private readonly List<string> _packetNames = new List<string> { RN, PRK }; //РН, ПРК

        /// <summary>
        /// Turns on SBIS logging into a SbisLog folder next to this assembly; a failure is only
        /// reported through OnError and does not stop construction.
        /// </summary>
        public AutoExportPrintFormsTask()
        {
            try
            {
                var dllName = Assembly.GetExecutingAssembly();
                string path = Path.GetDirectoryName(dllName.Location);
                _sbisBl.EnableSbisLog(path + "\\SbisLog");
            }
            catch (Exception ex)
            {
                OnError("Не удалось включить логирование СБИС. Ошибка: " + GetExceptionMessage(ex), ex);
            }
        }

        /// <summary>
        /// Returning null gives the remoting lease an infinite lifetime, so the object stays
        /// reachable as long as the host holds it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Запуск задачи
        /// </summary>
        public void Execute()
        {
            OnProgress("Автоматический экспорт расходных накладных...");
            //Получаем настройки отчетов для экспорта
            _settings = _bl.GetReportExportSettings(_pluginCodes, _packetNames);

            // The root folder is checked before invoices are queried, so nothing is exported
            // without a target.
            _accessPoint = _bl.GetAutoExportAccessPoint();

            if (string.IsNullOrEmpty(_accessPoint))
            {
                throw new Exception("Не удалось получить точку доступа для экспорта расходных накладных и актов возврата от покупателя");
            }

            // Each returned row becomes one InvoiceOutItem; rows are grouped below by RoundId so
            // that every route round gets one folder and one exported mark.
            var dt = _bl.GetInvoceOutListForAutoExport();

            var typalRouteRounds = new Dictionary<Guid, TypalRouteRoundInfo>();

            //Данные из системных опций
            _sbisPrefix = SysOption.GetValue("NAME_PREFIX_SBIS_DOCUMENT");

            //Получаем список контрагентов, зарегистрированных в СБИС (спр.контрагентов и счета у них - ID, Ключ и т.д.)
            _sbisContractors = _sbisBl.GetSbisContractors() ?? new Dictionary<long, ContractorSbisInfo>();

            OnProgress(String.Format("Получено {0} расходных накладных для экспорта", dt.Rows.Count));

            foreach (DataRow row in dt.Rows)
            {
                var item = InvoiceOutItem.MakeItem(row);
                TypalRouteRoundInfo roundInfo;

                // The first row of a round creates its info from that row's round code and route
                // name; later rows with the same RoundId only append their invoice.
                if (!typalRouteRounds.TryGetValue(item.RoundId, out roundInfo))
                {
                    roundInfo = new TypalRouteRoundInfo
                    {
                        Id = item.RoundId,
                        Mnemocode = item.RoundCode,
                        Name = item.RouteName,
                        InvoiceOutList = new List<InvoiceOutItem>()
                    };
                    typalRouteRounds.Add(item.RoundId, roundInfo);
                }

                roundInfo.InvoiceOutList.Add(item);
            }

            // Rounds are exported one by one; an exception from one round is reported and the loop
            // moves on, so one failing round does not block the others.
            foreach (var routeId in typalRouteRounds.Keys)
            {
                var roundInfo = typalRouteRounds[routeId];
                try
                {
                    ExportTypalRouteRound(roundInfo);
                }
                catch (Exception ex)
                {
                    OnError(String.Format("Ошибка экспорта рейса \"{0}\": {1}", roundInfo.Name, GetExceptionMessage(ex)), ex);
                }
            }

            // Return acts are exported after all rounds, reusing the settings, root folder, prefix
            // and contractors loaded above; exceptions from it leave Execute.
            ExportActReturnBuyers();
        }

        /// <summary>
        /// Выгрузка типальных рейсов
        /// </summary>
        /// <param name="roundInfo"></param>
        private void ExportTypalRouteRound(TypalRouteRoundInfo roundInfo)
        {
            // This counts failures for the whole round. An invoice skips the exported mark only
            // when its own forms or upload fail, while any failure skips the round's mark.
            var wasNotExportedForms = 0;
            // The work folder gets a leading underscore: name "North" and mnemocode "R7" give
            // "_North R7", renamed at the end to "North R7" by MoveDirectory.
            var roundFolder = String.Format("_{0} {1}", roundInfo.Name, roundInfo.Mnemocode);
            var roundPath = Path.Combine(_accessPoint, roundFolder);
            if (!Directory.Exists(roundPath))
            {
                Directory.CreateDirectory(roundPath);
            }

            foreach (InvoiceOutItem item in roundInfo.InvoiceOutList)
            {
                var id = item.RowItem.Guid;
                var fileNames = new List<string>();
                // The round's failure count before this invoice; comparing it after the upload
                // tells whether this invoice added a failure.
                var failedBeforeInvoice = wasNotExportedForms;
                List<ReportExportSettingsItem> reportsSettings;
                // An invoice whose Pack has no settings is skipped entirely: no files, no SBIS
                // upload, no mark and no failure counted.
                if (_settings.TryGetValue(item.Pack, out reportsSettings))
                {
                    // Only forms for the invoice and route-round plugin codes are used here;
                    // ActReturnBuyer settings in the same group are handled by
                    // ExportActReturnBuyer.
                    List<ReportExportSettingsItem> items = reportsSettings
                        .Where(w => string.Compare(w.PluginCode, INVOICE_OUT, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(w.PluginCode, TYPAL_ROUTE_ROUND, StringComparison.OrdinalIgnoreCase) == 0)
                        .ToList();
                    foreach (ReportExportSettingsItem workItem in items)
                    {
                        IExternalReport report;
                        // Loads the report on first use and keeps it in the cache for later
                        // invoices and acts.
                        if (!_reports.TryGetValue(workItem.ReportTypeName, out report))
                        {
                            report = _reportBl.Load(workItem.ReportTypeName);
                            _reports.Add(workItem.ReportTypeName, report);
                        }
                        var extRep = report as IExternalReportWithDefaultParams;
                        string fileName = string.Empty;
                        // A report without default-parameter support cannot be rendered
                        // unattended, so it counts as a failure and the invoice will not be
                        // marked.
                        if (extRep == null)
                        {
                            wasNotExportedForms++;
                            OnProgress(string.Format("Печатная форма \"{0}\" не адаптирована для автоматического экспорта", report.ReportName));
                        }
                        else
                        {
                            // RN keeps the last 5 characters of the document number and PRK the
                            // last 8 (see GetInvoiceOutFileName); any other pack uses the full
                            // number with the raw format as extension.
                            switch (item.Pack)
                            {
                                case RN:
                                    fileName = GetInvoiceOutFileName(item.DocNumber, extRep.CodeName,
                                        workItem.DataFormat, 5);
                                    break;
                                case PRK:
                                    fileName = GetInvoiceOutFileName(item.DocNumber, extRep.CodeName,
                                        workItem.DataFormat, 8);
                                    break;
                                default:
                                    fileName = item.DocNumber + "." + workItem.DataFormat;
                                    break;
                            }

                            try
                            {
                                // Files go into a per-consignee subfolder of the round folder,
                                // with the consignee name passed through
                                // ReportUtils.CleanUpReportExportFileName before use as a folder
                                // name.
                                var consigneePath = new DirectoryInfo(Path.Combine(roundPath, ReportUtils.CleanUpReportExportFileName(item.Consignee)));
                                if (!consigneePath.Exists)
                                {
                                    consigneePath.Create();
                                }
                                var filePath = Path.Combine(consigneePath.FullName, fileName);

                                // The report is executed with the connection string and reports
                                // folder before either export path below uses it.
                                report.Execute(_bl.ConnectionString, _reportBl.ExternReportsFolder);

                                var xmlReport = report as IReportToXML;
                                // A report that writes XML picks its own file in the consignee
                                // folder and returns its path, so the file name computed above is
                                // not used for it.
                                if (xmlReport != null)
                                {
                                    filePath = xmlReport.ToXML(item.RowItem, consigneePath.FullName);
                                    OnProgress(String.Format("Печатная форма была экспортирована в XML-файл {0}", filePath));
                                }
                                else
                                {
                                    OnProgress(String.Format("Экспорт печатной формы в файл {0}", filePath));

                                    // Otherwise the form is exported to the computed path, and in
                                    // finally it is disposed, even when Export throws, if it is a
                                    // WinForms Form not yet disposed.
                                    var reportForm = extRep.GetReportForm(item.RowItem, workItem.DefaultParams);
                                    try
                                    {
                                        reportForm.Export(workItem.DataFormat, filePath);
                                    }
                                    finally
                                    {
                                        var form = reportForm as Form;
                                        if (form != null && !form.IsDisposed)
                                        {
                                            form.Dispose();
                                        }
                                    }
                                }
                                // Only files written without an exception are attached to the SBIS
                                // upload.
                                fileNames.Add(filePath);
                            }
                            catch (Exception ex)
                            {
                                // A failed form counts as a failure, but the invoice's remaining
                                // forms are still tried.
                                wasNotExportedForms++;
                                OnInvoiceOutError(
                                    String.Format("Ошибка экспорта в печатную форму \"{0}\": {1}", report.ReportName,
                                        GetExceptionMessage(ex)), ex, id);
                            }
                        }
                    }
                    try
                    {
                        // The upload runs even with no files; SendToSbis does nothing when the
                        // recipient is not a registered SBIS contractor, and that does not count
                        // as a failure.
                        SendToSbis(fileNames, item);
                    }
                    catch (Exception ex)
                    {
                        wasNotExportedForms++;
                        var sb = new StringBuilder();
                        sb.AppendLine("Не удалось сохранить документ в СБИС");
                        sb.Append("ID: ").AppendLine(id.ToString());
                        // Braces in the exception text are turned into square brackets before the
                        // message is reported.
                        sb.AppendLine(GetExceptionMessage(ex).Replace('{', '[').Replace('}', ']'));
                        OnInvoiceOutError(sb.ToString(), ex, id);
                    }

                    if (wasNotExportedForms == failedBeforeInvoice)
                    {
                        _bl.MarkInvoiceOutAsAutoExported(id);
                    }
                }
            }
            // The round folder is merged into its final name whether or not failures occurred;
            // only the round's exported mark depends on a run with no failures.
            if (Directory.Exists(roundPath))
            {
                roundFolder = String.Format("{0} {1}", roundInfo.Name, roundInfo.Mnemocode);
                roundFolder = Path.Combine(_accessPoint, roundFolder);
                if (wasNotExportedForms == 0)
                {
                    _bl.MarkTypalRouteRoundAsExported(roundInfo.Id);
                }
                // If a folder with the final name already exists, the work folder is merged into
                // it and same-named files are overwritten.
                MoveDirectory(roundPath, roundFolder);
            }
        }

        /// <summary>
        /// Moves every file and subfolder of sourceDir into targetDir, recursing into subfolders
        /// and replacing files that already exist, then deletes sourceDir; the non-recursive delete
        /// relies on the loops having emptied it.
        /// </summary>
        static void MoveDirectory(string sourceDir, string targetDir)
        {
            Directory.CreateDirectory(targetDir);
            foreach (var file in Directory.GetFiles(sourceDir))
            {
                var targetFilePath = Path.Combine(targetDir, Path.GetFileName(file));
                if (File.Exists(targetFilePath))
                {
                    // File.Move with two arguments throws when the target exists, so an existing
                    // target file is deleted first.
                    File.Delete(targetFilePath);
                }
                File.Move(file, targetFilePath);
            }
            foreach (var directory in Directory.GetDirectories(sourceDir))
            {
                MoveDirectory(directory, Path.Combine(targetDir, Path.GetFileName(directory)));
            }
            Directory.Delete(sourceDir);
        }

        /// <summary>
        /// Выгрузка актов возврата от покупателя
        /// </summary>
        private void ExportActReturnBuyers()
        {
            OnProgress("Автоматический экспорт актов возврата от покупателя...");

            // One data context serves both the query and the IS_AUTOEXPORTED updates, so the acts
            // being changed stay tracked by it.
            using (var context = new DataClassesDataContext(_bl.ConnectionString))
            {
                //Сдвиг дат загрузки для документов
                SYS_OPTION offsetParam =
                    context.SYS_OPTIONs.FirstOrDefault(
                        f =>
                            String.Compare(f.CODE, "DATE_OFFSET_FOR_INVOICEOUT_AUTO_EXPORT",
                                StringComparison.OrdinalIgnoreCase) == 0);
                // A missing option means no offset; a value that does not parse also leaves 0,
                // since int.TryParse sets its output to 0 on failure.
                var daysOffset = 0;
                if (offsetParam != null)
                {
                    int.TryParse(offsetParam.VALUE, out daysOffset);
                }

                // The server's date, not the local clock, defines today.
                DateTime dateNow = context.GetServerDate().Date;
                // Takes acts not yet exported, in state PROC in any letter case, with a base
                // document in table 21, whose date shifted back by the offset is today: offset 2
                // and a server date of the 10th select acts dated the 12th; the blank bill-number
                // check runs in memory after AsEnumerable.
                var buyerActs =
                    context.ACT_RETURN_TO_BUYERs.Where(
                            w =>
                                (!w.IS_AUTOEXPORTED.HasValue || w.IS_AUTOEXPORTED == false) &&
                                w.ID_DOCUMENT_BASE_GLOBAL.HasValue &&
                                w.ID_TABLE_DATA_DOCUMENT_BASE == 21 &&
                                String.Compare(w.DOCUMENT_STATE, "PROC", StringComparison.OrdinalIgnoreCase) == 0 &&
                                w.DATE.AddDays(-daysOffset).Date == dateNow)
                        .AsEnumerable()
                        .Where(w => !String.IsNullOrWhiteSpace(w.INCOMING_BILL_NUMBER))
                        .ToList();
                if (buyerActs.Count > 0)
                {
                    // The distinct base ids are checked against INVOICE_OUTs in one query, and
                    // acts whose base invoice is not found there are dropped.
                    var invoicesOutIds = buyerActs.Select(s => s.ID_DOCUMENT_BASE_GLOBAL)
                        .Where(i => i.HasValue)
                        .Select(i => i.Value)
                        .Distinct()
                        .ToList();
                    var invoices =
                        context.INVOICE_OUTs.Where(w => invoicesOutIds.Contains(w.ID_INVOICE_OUT_GLOBAL))
                            .Select(s => s.ID_INVOICE_OUT_GLOBAL).ToList();
                    var actReturns =
                        buyerActs.Where(w => w.ID_DOCUMENT_BASE_GLOBAL.HasValue && invoices.Contains(
                            w.ID_DOCUMENT_BASE_GLOBAL.Value)).ToList();

                    OnProgress(String.Format("Получено {0} актов возврата от покупателя для экспорта", actReturns.Count));

                    // Each act is exported and uploaded on its own; an act whose export produced
                    // no files is neither uploaded nor marked.
                    foreach (var actReturn in actReturns)
                    {
                        var fileNames = ExportActReturnBuyer(actReturn, context);
                        if (fileNames.Count > 0)
                        {
                            try
                            {
                                SendActReturnBuyerToSbis(fileNames, actReturn);
                                // The flag is set and saved only after the upload returns without
                                // an exception; a failure in either step is reported against the
                                // act.
                                actReturn.IS_AUTOEXPORTED = true;
                                context.SubmitChanges();
                            }
                            catch (Exception ex)
                            {
                                var id = actReturn.ID_ACT_RETURN_TO_BUYER_GLOBAL;
                                var sb = new StringBuilder();
                                sb.AppendLine("Не удалось сохранить документ в СБИС");
                                sb.Append("ID: ").AppendLine(id.ToString());
                                sb.AppendLine(GetExceptionMessage(ex).Replace('{', '[').Replace('}', ']'));
                                OnActReturnError(sb.ToString(), ex, id);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Выгрузка акта возврата от покупателя
        /// </summary>
        /// <param name="act"></param>
        /// <param name="context"></param>
        private List<string> ExportActReturnBuyer(ACT_RETURN_TO_BUYER act, DataClassesDataContext context)
        {
            // The act's global id is used in every error reported for it.
            var actReturnId = act.ID_ACT_RETURN_TO_BUYER_GLOBAL;
            var fileNames = new List<string>();

            try
            {
                List<ReportExportSettingsItem> reportsSettings;
                // Return-act forms are configured under the RN packet only, filtered by the
                // ActReturnBuyer plugin code.
                if (_settings.TryGetValue(RN, out reportsSettings))
                {
                    var items = reportsSettings
                        .Where(w => String.Compare(w.PluginCode, ActReturnBuyer, StringComparison.OrdinalIgnoreCase) == 0)
                        .ToList();
                    foreach (ReportExportSettingsItem workItem in items)
                    {
                        IExternalReport report;
                        if (!_reports.TryGetValue(workItem.ReportTypeName, out report))
                        {
                            report = _reportBl.Load(workItem.ReportTypeName);
                            _reports.Add(workItem.ReportTypeName, report);
                        }
                        var extRep = report as IExternalReportWithDefaultParams;
                        // Unlike invoices, a non-adapted report here is only reported as progress
                        // and does not stop the act from being uploaded with its other files.
                        if (extRep == null)
                        {
                            OnProgress(string.Format("Печатная форма \"{0}\" не адаптирована для автоматического экспорта", report.ReportName));
                        }
                        else
                        {
                            try
                            {
                                // Act files go into a folder named after the receiving contractor
                                // directly under the root folder, not inside a round folder.
                                var invOutPath =
                                    new DirectoryInfo(Path.Combine(_accessPoint,
                                        ReportUtils.CleanUpReportExportFileName(act.CONTRACTOR_TO.NAME)));
                                if (!invOutPath.Exists)
                                {
                                    invOutPath.Create();
                                }


                                // The file is named after the incoming bill number: "B-15" with
                                // format PDF gives "B-15.pdf".
                                var fileName = act.INCOMING_BILL_NUMBER + GetFileExtension(workItem.DataFormat);
                                var filePath = Path.Combine(invOutPath.FullName, fileName);

                                report.Execute(_bl.ConnectionString, _reportBl.ExternReportsFolder);

                                // The report addresses the act through a DataRowItem holding the
                                // act's numeric and global ids in place of an invoice row.
                                var rowItem = new DataRowItem
                                {
                                    Id = act.ID_ACT_RETURN_TO_BUYER,
                                    Guid = act.ID_ACT_RETURN_TO_BUYER_GLOBAL
                                };

                                var xmlReport = report as IReportToXML;
                                if (xmlReport != null)
                                {
                                    filePath = xmlReport.ToXML(rowItem, invOutPath.FullName);
                                    OnProgress(String.Format("Печатная форма была экспортирована в XML-файл {0}", filePath));
                                }
                                else
                                {
                                    OnProgress(String.Format("Экспорт печатной формы в файл {0}", filePath));

                                    var reportForm = extRep.GetReportForm(rowItem, workItem.DefaultParams);
                                    try
                                    {
                                        reportForm.Export(workItem.DataFormat, filePath);
                                    }
                                    finally
                                    {
                                        var form = reportForm as Form;
                                        if (form != null && !form.IsDisposed)
                                        {
                                            form.Dispose();
                                        }
                                    }
                                }
                                fileNames.Add(filePath);
                            }
                            catch (Exception ex)
                            {
                                // A failed form is reported against the act and skipped; the other
                                // forms are still tried.
                                OnActReturnError(String.Format("Ошибка экспорта в печатную форму \"{0}\": {1}", report.ReportName, GetExceptionMessage(ex)), ex, actReturnId);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, for example while loading a report, ends this act's export;
                // files written before it are still returned.
                OnActReturnError(String.Format("Ошибка экспорта акта возврата от покупателя \"{0}\": {1}", actReturnId, GetExceptionMessage(ex)), ex, actReturnId);
            }
            // The caller treats an empty list as nothing to upload.
            return fileNames;
        }

        /// <summary>
        /// Формирование имени файла для расходной накладной, опираясь на тип файла, код формы и номер документа
        /// </summary>
        /// <param name="docNumber">Номер документа</param>
        /// <param name="reportName">Код формы</param>
        /// <param name="fileFormat">Формат файла, в который осуществляется экспорт</param>
        /// <param name="numSymbols">Количество символов в имени файла для расходной накладной</param>
        /// <returns></returns>
        private string GetInvoiceOutFileName(string docNumber, string reportName, string fileFormat, int numSymbols)
        {
            // A null or empty number becomes the text "null", and a longer number keeps only its
            // last numSymbols characters: "ABC-000123", code "F1", format "PDF" and 5 give
            // "00123_F1.pdf", while "42" stays whole.
            if (String.IsNullOrEmpty(docNumber))
            {
                docNumber = "null";
            }

            if (docNumber.Length > numSymbols)
            {
                docNumber = docNumber.Substring(docNumber.Length - numSymbols);
            }

            return docNumber + "_" + reportName + GetFileExtension(fileFormat);
        }

        /// <summary>
        /// Отправка расходной накладной в СБИС
        /// </summary>
        /// <param name="fileNames">Файлы, которые будут прикреплены к IBody</param>
        /// <param name="item">Информация о расходной накладной</param>
        private void SendToSbis(List<String> fileNames, InvoiceOutItem item)
        {
            ContractorSbisInfo contractorTo;
            // The recipient must be a registered SBIS contractor; otherwise the method returns
            // without uploading and without an exception.
            if (_sbisContractors.TryGetValue(item.ContractorToId, out contractorTo))
            {
                // The invoice is reloaded by global id to build its checksum string and checksum;
                // only the checksum's last two characters go into the task name.
                ralraRex.InvoiceOut.INVOICE_OUT invoiceOut = _invoiceOutBl.Load(item.RowItem.Guid);
                string checkSumData = invoiceOut.GetInvoiceOutChecksumData();
                string checksum = invoiceOut.GetChecksum(checkSumData);
                string lastTwoDigits = GetLastTwoDigs(checksum);
                // RN uses DOC_NUM, falling back to MNEMOCODE when it is empty; every other pack
                // uses MNEMOCODE.
                string name = item.Pack == RN
                            ? string.IsNullOrEmpty(invoiceOut.DOC_NUM)
                                  ? invoiceOut.MNEMOCODE
                                  : invoiceOut.DOC_NUM
                            : invoiceOut.MNEMOCODE;
                // Name "123", a checksum ending in "9f" and prefix "P" give the task name "P 123
                // КС:9f".
                string taskName = String.Format("{0} КС:{1}", name, lastTwoDigits);
                if (!String.IsNullOrEmpty(_sbisPrefix))
                {
                    taskName = String.Format("{0} {1}", _sbisPrefix, taskName);
                }

                OnProgress(String.Format(
                        "Загрузка в СБИС документа {0}; Кол-во вложений: {1}; Строка для расчёта KC: {2} KC: {3}",
                        name, fileNames.Count, checkSumData, lastTwoDigits));

                ContractorSbisInfo contractorFrom;

                // The sender is fetched once per invoice and then reused from the cache.
                if (!_contractorByInvoiceOut.TryGetValue(invoiceOut.ID_INVOICE_OUT_GLOBAL, out contractorFrom))
                {
                    contractorFrom = _sbisBl.GetContractorInfoByInvoiceOut(invoiceOut.ID_INVOICE_OUT_GLOBAL);
                    _contractorByInvoiceOut.Add(invoiceOut.ID_INVOICE_OUT_GLOBAL, contractorFrom);
                }

                // Files, invoice global id, task name and both contractors go to WriteDocToSbis;
                // its exceptions reach the caller, which counts them as a failure.
                _sbisBl.WriteDocToSbis(fileNames, item.RowItem.Guid, DocumentType.InvoiceOut, taskName, contractorFrom, contractorTo);

                OnProgress("Загрузка документа в СБИС завершена.");
            }
        }

        private void SendActReturnBuyerToSbis(List<String> fileNames, ACT_RETURN_TO_BUYER item)
        {
            // The recipient is found by scanning the registered contractors for a matching
            // ID_CONTRACTOR; with no match nothing is uploaded, yet the caller still marks the act
            // exported.
            ContractorSbisInfo contractorTo = _sbisContractors.Values.FirstOrDefault(w => w.ID_CONTRACTOR == item.ID_CONTRACTOR_TO);
            if (contractorTo != null)
            {
                string checkSumData = item.GetChecksumData();
                // The checksum comes from DigitalInvoceHelper.CalculateMD5Hash over the act's
                // checksum string, and its last two characters mark the task name as they do for
                // invoices.
                string checksum = DigitalInvoceHelper.CalculateMD5Hash(checkSumData);
                string lastTwoDigits = GetLastTwoDigs(checksum);
                string taskName = String.Empty;
                {
                    taskName = String.Format("{0} КС:{1}", item.INCOMING_BILL_NUMBER, lastTwoDigits);
                    if (!String.IsNullOrEmpty(_sbisPrefix))
                    {
                        taskName = String.Format("{0} {1}", _sbisPrefix, taskName);
                    }

                    OnProgress(String.Format(
                        "Загрузка в СБИС документа {0}; Кол-во вложений: {1}; Строка для расчёта KC: {2} KC: {3}",
                        item.INCOMING_BILL_NUMBER, fileNames.Count, checkSumData, lastTwoDigits));
                }

                // The sender is looked up the same way and may be null when it is not registered;
                // it is passed on as found.
                ContractorSbisInfo contractorFrom = _sbisContractors.Values.FirstOrDefault(w => w.ID_CONTRACTOR == item.ID_CONTRACTOR_FROM);

                _sbisBl.WriteDocToSbis(fileNames, item.ID_ACT_RETURN_TO_BUYER_GLOBAL, DocumentType.ActReturnToBuyer, taskName, contractorTo, contractorFrom);

                OnProgress("Загрузка документа в СБИС завершена.");
            }
        }

        /// <summary>
        /// Получение последней пары цифр у строки
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string GetLastTwoDigs(string str)
        {
            // Returns the last two characters, whatever they are: "a1b2c3" gives "c3"; null, empty
            // and one-character strings come back unchanged.
            if (String.IsNullOrEmpty(str))
            {
                return str;
            }

            if (str.Length < 2)
            {
                return str;
            }

            return str.Substring(str.Length - 2, 2);
        }

        /// <summary>
        /// Формирует текст ошибки по всему стэку InnerException
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        private static string GetExceptionMessage(Exception exception)
        {
            // Joins the messages of the exception and each InnerException below it, one per line,
            // outermost first.
            var builder = new StringBuilder();
            builder.Append(exception.Message);

            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
                builder.AppendFormat("{0}{1}", Environment.NewLine, exception.Message);
            }

            return builder.ToString();
        }

        /// <summary>Получение расширения файла в зависимости от формата, в котором сохраняется файл
        /// </summary>
        /// <param name="dataFormat">Формат файла</param>
        /// <returns></returns>
        public string GetFileExtension(string dataFormat)
        {
            // The match is made on the upper-cased format: "excel" gives ".xls", "Pdf" gives
            // ".pdf", and any other format is used as given, so "xml" gives ".xml".
            switch (dataFormat.ToUpper())
            {
                case "EXCEL":
                    {
                        return ".xls";
                    }
                case "PDF":
                    {
                        return ".pdf";
                    }
                default:
                    {
                        return "." + dataFormat;
                    }
            }
        }

        #region Реализация ITask Члены

        /// <summary>
        /// Событие прогресса
        /// </summary>
        public event Action<TaskProgressEventArgs> Progress;

        /// <summary>
        /// Вызывает событие прогресса с переданным сообщением
        /// </summary>
        /// <param name="message">Сообщение</param>
        private void OnProgress(String message)
        {
            // Nothing is raised when no handler is attached.
            if (Progress != null)
            {
                var args = new TaskProgressEventArgs(message);
                Progress(args);
            }
        }

        /// <summary>
        /// Вызывает событие ошибки с переданным сообщением
        /// </summary>
        /// <param name="message">Сообщение</param>
        private void OnError(String message, Exception ex, Guid? documentId = null, int? documentTypeId = null)
        {
            try
            {
                // The handler list is copied before the null check, and any exception thrown by a
                // handler is caught and written to Logger together with the original exception, so
                // error reporting never throws into the export code.
                var progress = Progress;
                if (progress != null)
                {
                    var args = new TaskErrorEventArgs(message, ex, documentId, documentTypeId);
                    progress(args);
                }
            }
            catch (Exception e)
            {
                Logger.Error(ex.ToString());
                Logger.Error(e.ToString());
            }
        }

        private void OnInvoiceOutError(string message, Exception ex, Guid? documentId)
        {
            // Tags invoice errors with document type id 21; OnActReturnError uses 12 for return
            // acts.
            OnError(message, ex, documentId, 21);
        }

        private void OnActReturnError(string message, Exception ex, Guid? documentId)
        {
            OnError(message, ex, documentId, 12);
        }

        #endregion

        #region Реализация IDisposable Члены

        /// <summary>
        /// Releases nothing; the cached reports and business objects are left as they are.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
