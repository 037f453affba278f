/*
 * Exports one XML discount-transaction report per completed calendar month to a remote server,
 * catching up each month after the last successful send. Execute walks the months in order. For
 * each month it builds the report from a stored procedure through GetMonthlyTransactions, saves it
 * to a temporary directory, uploads it, moves it into the local archive directory and saves the
 * settings. The settings object it receives is shared state: LastSuccessfulSendingDate is advanced
 * after each upload and persisted, which lets the next run resume. A failure to load, save or
 * upload stops the run; each failure is logged and raised through Progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class ExportDiscountIBMMonthlyReportTask : ITask, IDisposable
    {
        /// <summary>
        /// Shared with the caller: Execute reads connection, path and query values from it and
        /// writes back the last sent month.
        /// </summary>
        private readonly ExportDiscountIBMMonthlyReportTaskSettings exportDiscountIBMMonthlyReportTaskSettings;

        public ExportDiscountIBMMonthlyReportTask(
            ExportDiscountIBMMonthlyReportTaskSettings exportDiscountIBMMonthlyReportTaskSettings)
        {
            this.exportDiscountIBMMonthlyReportTaskSettings = exportDiscountIBMMonthlyReportTaskSettings;
        }

        public void Execute()
        {
            // With nothing sent, the run starts at the first of the previous month; otherwise it
            // starts one month after the last upload. The loop stops before the first of the
            // current month, so the unfinished month is never exported. Example: with nothing
            // sent, any run exports only the previous month; a run after that month was sent
            // exports nothing.
            DateTime beginDate = exportDiscountIBMMonthlyReportTaskSettings.LastSuccessfulSendingDate == DateTime.MinValue
                ? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1)
                : exportDiscountIBMMonthlyReportTaskSettings.LastSuccessfulSendingDate.AddMonths(1);
            DateTime endDate = DateTime.Today;
            DateTime maxDate = new DateTime(endDate.Year, endDate.Month, 1);

            for (DateTime date = beginDate; date < maxDate; date = date.AddMonths(1))
            {
                // Only the year and month go into the name, prefix_chaincode_yyyyMM.xml, which the
                // temporary, server and archive copies share.
                string fileName = string.Format("{0}_{1}_{2:yyyyMM}.xml",
                    exportDiscountIBMMonthlyReportTaskSettings.FileNamePrefix,
                    exportDiscountIBMMonthlyReportTaskSettings.ChainCode, date);
                string fileLocalSave = string.Format("{0}/{1}",
                    exportDiscountIBMMonthlyReportTaskSettings.LocalTemporarySaveDirectory, fileName);
                string fileServerSave = string.Format("{0}/{1}",
                    exportDiscountIBMMonthlyReportTaskSettings.ServerSaveDirectory, fileName);

                MONTHLYTRANSACTIONS monthlyTransactions = null;

                try
                {
                    monthlyTransactions = GetMonthlyTransactions(date);
                    Logger.Info(string.Format("Транзакции за {0:yyyy-MM} успешно загружены", date));
                }
                catch (Exception ex)
                {
                    string errorMessage = string.Format(
                        "Ошибка! При попытке загрузить транзакции за {0:yyyy-MM} возникло исключение: {1}", date,
                        ex.Message);
                    Logger.Error(errorMessage);
                    OnProgress(new TaskProgressEventArgs(errorMessage));
                    // Breaking keeps LastSuccessfulSendingDate at the earlier month, so the next
                    // run retries this month and then the later ones.
                    break;
                }

                ExportDiscountIBMFileActions exportDiscountIBMFileActions = new ExportDiscountIBMFileActions();

                try
                {
                    exportDiscountIBMFileActions.LocalSave(monthlyTransactions, fileLocalSave);
                    Logger.Info(string.Format("Транзакции успешно сохранены в {0}", fileLocalSave));
                }
                catch (Exception ex)
                {
                    string errorMessage = string.Format(
                        "Ошибка! При попытке сохранить транзакции в {0} возникло исключение: {1}", fileLocalSave,
                        ex.Message);
                    Logger.Error(errorMessage);
                    OnProgress(new TaskProgressEventArgs(errorMessage));
                    break;
                }

                try
                {
                    exportDiscountIBMFileActions.SendFileToServer(fileLocalSave, fileServerSave,
                        exportDiscountIBMMonthlyReportTaskSettings.Host, exportDiscountIBMMonthlyReportTaskSettings.Port,
                        exportDiscountIBMMonthlyReportTaskSettings.Username, exportDiscountIBMMonthlyReportTaskSettings.Password,
                        exportDiscountIBMMonthlyReportTaskSettings.PrivateKeyPath);
                    // Advanced only after the upload returns without throwing; it is persisted by
                    // SaveConfig at the end of this iteration.
                    exportDiscountIBMMonthlyReportTaskSettings.LastSuccessfulSendingDate = date;
                    Logger.Info(string.Format("Файл {0} успешно загружен на сервер", fileLocalSave));
                }
                catch (Exception ex)
                {
                    string errorMessage = string.Format(
                        "Ошибка! При попытке загрузить файл {0} на сервер возникло исключение: {1}", fileLocalSave,
                        ex.Message);
                    Logger.Error(errorMessage);
                    OnProgress(new TaskProgressEventArgs(errorMessage));
                    break;
                }

                string savedFilePath =
                    string.Format("{0}/{1}", exportDiscountIBMMonthlyReportTaskSettings.LocalSaveDirectory,
                        fileName);

                // A move failure is only logged. The loop continues and the month still counts as
                // sent, with the file left in the temporary directory.
                try
                {
                    exportDiscountIBMFileActions.Move(fileLocalSave, savedFilePath);
                    Logger.Info(string.Format("Файл {0} успешно перенесен из временной директории в {1}", fileLocalSave,
                        savedFilePath));
                }
                catch (Exception ex)
                {
                    string errorMessage = string.Format(
                        "Ошибка! При попытке перенести файл {0} из временной директории в {1} возникло исключение: {2}",
                        fileLocalSave,
                        savedFilePath,
                        ex.Message);
                    Logger.Error(errorMessage);
                    OnProgress(new TaskProgressEventArgs(errorMessage));
                }

                // If the process stops between the upload and this save, the month is uploaded
                // again on the next run.
                exportDiscountIBMMonthlyReportTaskSettings.SaveConfig();
            }
        }

        /// <summary>
        /// Runs the monthly stored procedure with the date formatted as yyyyMMdd, plus the card
        /// prefix, attribute name and program-flag filter, then groups the rows into documents by
        /// document number.
        /// </summary>
        private MONTHLYTRANSACTIONS GetMonthlyTransactions(DateTime date)
        {
            DataRowCollection dataRows = null;
            using (CustomDataService service = new CustomDataService())
            {
                using (SqlCommand sqlCommand = new SqlCommand("DISCOUNT2_MONTHLY_REPORT"))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@date", date.ToString("yyyyMMdd"));
                    sqlCommand.Parameters.AddWithValue("@prefix",
                        exportDiscountIBMMonthlyReportTaskSettings.CardNumberPrefix);
                    sqlCommand.Parameters.AddWithValue("@attribute_name",
                        exportDiscountIBMMonthlyReportTaskSettings.AttributeName);
                    sqlCommand.Parameters.AddWithValue("@is_only_true_programflag",
                        exportDiscountIBMMonthlyReportTaskSettings.IsOnlyTrueProgramflag);
                    service.OpenConnection();
                    DataSet dataSet = service.ExecuteDataSet(sqlCommand);
                    // The rows belong to the disconnected DataSet, so they remain readable after
                    // the service and command are disposed.
                    dataRows = dataSet.Tables[0].Rows;
                }
            }

            var documentsList = new List<DOCUMENT_MONTHLY>();

            // An empty result still yields a header with no documents, and that report is saved
            // and uploaded like any other.
            if (dataRows.Count != 0)
            {
                DOCUMENT_MONTHLY document = new DOCUMENT_MONTHLY();
                int lineCounter = 1;

                // Consecutive rows with the same truncated number form one document, so the result
                // must keep the rows of a document together. Example: rows A, A, B, A give three
                // documents, the last A holding one line.
                for (int i = 0; i < dataRows.Count; i++)
                {
                    string docNumber = Truncate(Utils.GetString(dataRows[i]["DOCNUMBER"]), 30);

                    if (document.DOCNUMBER != docNumber)
                    {
                        // The placeholder document with a null number is dropped when the first
                        // row's number replaces it.
                        if (document.DOCNUMBER != null)
                        {
                            document.COUNTLINES = document.LINES.DOCLINE.Count;
                            documentsList.Add(document);
                        }

                        document = new DOCUMENT_MONTHLY
                        {
                            DOCNUMBER = docNumber,
                            LINES = new LINES_MONTHLY { DOCLINE = new List<DOCLINE_MONTHLY>() }
                        };
                        lineCounter = 1;
                    }

                    string cardNumber = Utils.GetString(dataRows[i]["CARDNUMBER"]);
                    string productCode = Utils.GetString(dataRows[i]["PRODUCTCODE"]);
                    // Beyond the daily fields, these lines carry distributor and tax amounts. Each
                    // money value is rounded to two places with banker's rounding (2.345 becomes
                    // 2.34), PERCENTNDS is read as an integer and PROGRAMFLAG is cut to its first
                    // character.
                    document.LINES.DOCLINE.Add(new DOCLINE_MONTHLY
                    {
                        LINE = lineCounter,
                        DISTRIBUTORINN = Truncate(Utils.GetString(dataRows[i]["DISTRIBUTORINN"]), 15),
                        PHARMACYINN = Truncate(Utils.GetString(dataRows[i]["PHARMACYINN"]), 15),
                        PHARMACYCODE = Truncate(Utils.GetString(dataRows[i]["PHARMACYCODE"]), 20),
                        CARDNUMBER = (cardNumber != null) ? Truncate(cardNumber, 19) : string.Empty,
                        OPERDATE = Utils.GetDate(dataRows[i]["OPERDATE"]).ToString("ddMMyyyy"),
                        PRODUCTCODE = (productCode != null) ? Truncate(productCode, 20) : string.Empty,
                        QUANTITY = Utils.GetInt(dataRows[i]["QUANTITY"]),
                        AMOUNTTOTAL = Math.Round(Utils.GetDecimal(dataRows[i]["AMOUNTTOTAL"]),2),
                        DISCOUNT = Math.Round(Utils.GetDecimal(dataRows[i]["DISCOUNT"]),2),
                        PRICE = Math.Round(Utils.GetDecimal(dataRows[i]["PRICE"]),2),
                        PRICEMINUSNDS = Math.Round(Utils.GetDecimal(dataRows[i]["PRICEMINUSNDS"]),2),
                        AMOUNTNDS = Math.Round(Utils.GetDecimal(dataRows[i]["AMOUNTNDS"]),2),
                        DISCOUNTNDS = Math.Round(Utils.GetDecimal(dataRows[i]["DISCOUNTNDS"]),2),
                        PERCENTNDS = Utils.GetInt(dataRows[i]["PERCENTNDS"]),
                        PROGRAMFLAG = Truncate(Utils.GetString(dataRows[i]["PROGRAMFLAG"]), 1)
                    });
                    lineCounter++;
                }
                // Closes the final document, which no later number change would add.
                document.COUNTLINES = document.LINES.DOCLINE.Count;
                documentsList.Add(document);
            }

            // The header carries the version and the chain code cut to 20 characters, the same
            // code used in the file name.
            return new MONTHLYTRANSACTIONS
            {
                VERSION = Truncate(Constants.XML_VERSION, 5),
                PHARMACYCHAINCODE = Truncate(exportDiscountIBMMonthlyReportTaskSettings.ChainCode, 20),
                DOCUMENT = documentsList
            };
        }

        /// <summary>
        /// Returns null for null and leaves strings at or under the limit unchanged; "ABCDEFG" with
        /// limit 5 gives "ABCDE".
        /// </summary>
        private static string Truncate(string value, int maxLength)
        {
            return value != null && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        #region Events (Progress)

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // The local copy keeps the delegate from becoming null between the check and the call
            // if a handler is removed meanwhile.
            var handler = Progress;
            if (handler != null) handler(e);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Nothing to release: the query's service and command are disposed inside
        /// GetMonthlyTransactions.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
