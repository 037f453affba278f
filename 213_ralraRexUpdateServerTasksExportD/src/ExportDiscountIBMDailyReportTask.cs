/*
 * Exports one XML discount-transaction report per calendar day to a remote server, catching up
 * each day from the last successful send through yesterday. Execute walks the days in order. For
 * each day it builds the report from a stored procedure through GetDailyTransactions, writes it to
 * a temporary directory, uploads it, moves it into the local archive directory and saves the
 * settings. The settings object passed to the constructor is shared state: Execute advances its
 * LastSuccessfulSendingDate after each upload and persists it, so a later run resumes from the
 * first unsent day. Every failure is logged and also raised through the Progress event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class ExportDiscountIBMDailyReportTask : ITask, IDisposable
    {
        /// <summary>
        /// Shared with the caller: Execute reads connection, path and query values from it and
        /// writes back the last sent day.
        /// </summary>
        private readonly ExportDiscountIBMDailyReportTaskSettings exportDiscountIBMDailyReportTaskSettings;

        public ExportDiscountIBMDailyReportTask(
            ExportDiscountIBMDailyReportTaskSettings exportDiscountIBMDailyReportTaskSettings)
        {
            this.exportDiscountIBMDailyReportTaskSettings = exportDiscountIBMDailyReportTaskSettings;
        }

        public void Execute()
        {
            // With no recorded send (the default DateTime.MinValue), the run starts at the first
            // of the current month; otherwise it resumes the day after the last upload. Example:
            // if nothing was sent and today is the 5th, days 1 to 4 are exported.
            DateTime beginDate = exportDiscountIBMDailyReportTaskSettings.LastSuccessfulSendingDate == DateTime.MinValue
                ? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)
                : exportDiscountIBMDailyReportTaskSettings.LastSuccessfulSendingDate.AddDays(1);
            DateTime maxDate = DateTime.Today;

            // The upper bound is exclusive, so today is never exported. If the last send was
            // yesterday, beginDate equals today and the loop does not run.
            for (DateTime date = beginDate; date < maxDate; date = date.AddDays(1))
            {
                // The same name, prefix_chaincode_yyyyMMdd.xml, is used for the temporary copy,
                // the server copy and the archived copy.
                string fileName = string.Format("{0}_{1}_{2:yyyyMMdd}.xml",
                    exportDiscountIBMDailyReportTaskSettings.FileNamePrefix,
                    exportDiscountIBMDailyReportTaskSettings.ChainCode, date);
                string fileLocalSave = string.Format("{0}/{1}",
                    exportDiscountIBMDailyReportTaskSettings.LocalTemporarySaveDirectory, fileName);
                string fileServerSave = string.Format("{0}/{1}",
                    exportDiscountIBMDailyReportTaskSettings.ServerSaveDirectory, fileName);

                DAILYTRANSACTIONS dailyTransactions = null;

                try
                {
                    dailyTransactions = GetDailyTransactions(date);
                    Logger.Info(string.Format("Транзакции за {0:yyyy-MM-dd} успешно загружены", date));
                }
                catch (Exception ex)
                {
                    string errorMessage = string.Format(
                        "Ошибка! При попытке загрузить транзакции за {0:yyyy-MM-dd} возникло исключение: {1}", date,
                        ex.Message);
                    Logger.Error(errorMessage);
                    OnProgress(new TaskProgressEventArgs(errorMessage));
                    // Stopping here leaves later days unsent and LastSuccessfulSendingDate
                    // unchanged, so the next run retries from this day.
                    break;
                }

                ExportDiscountIBMFileActions exportDiscountIBMFileActions = new ExportDiscountIBMFileActions();

                try
                {
                    exportDiscountIBMFileActions.LocalSave(dailyTransactions, fileLocalSave);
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
                        exportDiscountIBMDailyReportTaskSettings.Host, exportDiscountIBMDailyReportTaskSettings.Port,
                        exportDiscountIBMDailyReportTaskSettings.Username, exportDiscountIBMDailyReportTaskSettings.Password,
                        exportDiscountIBMDailyReportTaskSettings.PrivateKeyPath);
                    // Advanced only after the upload returns without throwing; it reaches the
                    // config file through SaveConfig at the end of this iteration.
                    exportDiscountIBMDailyReportTaskSettings.LastSuccessfulSendingDate = date;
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
                    string.Format("{0}/{1}", exportDiscountIBMDailyReportTaskSettings.LocalSaveDirectory,
                        fileName);

                // A failed move is only logged. The loop goes on and the sent day is still saved,
                // with the file left in the temporary directory.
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

                // Saving once per day means that if the process stops after an upload but before
                // this call, that day is uploaded again on the next run.
                exportDiscountIBMDailyReportTaskSettings.SaveConfig();
            }
        }

        /// <summary>
        /// Runs the daily stored procedure for one day and groups its rows into documents by
        /// document number, numbering lines from 1 inside each document.
        /// </summary>
        private DAILYTRANSACTIONS GetDailyTransactions(DateTime date)
        {
            DataRowCollection dataRows = null;
            using (CustomDataService service = new CustomDataService())
            {
                using (SqlCommand sqlCommand = new SqlCommand("DISCOUNT2_DAILY_REPORT"))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@date", date.ToString("yyyyMMdd"));
                    sqlCommand.Parameters.AddWithValue("@prefix",
                        exportDiscountIBMDailyReportTaskSettings.CardNumberPrefix);
                    sqlCommand.Parameters.AddWithValue("@attribute_name",
                        exportDiscountIBMDailyReportTaskSettings.AttributeName);
                    service.OpenConnection();
                    DataSet dataSet = service.ExecuteDataSet(sqlCommand);
                    // The rows belong to the disconnected DataSet, so they stay usable after the
                    // command and service are disposed.
                    dataRows = dataSet.Tables[0].Rows;
                }
            }

            var documentsList = new List<DOCUMENT_DAILY>();

            // With no rows, the report still has its header and an empty document list, so an
            // empty report is saved and uploaded.
            if (dataRows.Count != 0)
            {
                DOCUMENT_DAILY document = new DOCUMENT_DAILY();
                int lineCounter = 1;

                for (int i = 0; i < dataRows.Count; i++)
                {
                    string docNumber = Truncate(Utils.GetString(dataRows[i]["DOCNUMBER"]), 30);

                    if (document.DOCNUMBER != docNumber)
                    {
                        // The starting document has a null number and no lines, so it is replaced
                        // rather than added.
                        if (document.DOCNUMBER != null)
                        {
                            document.COUNTLINES = document.LINES.DOCLINE.Count;
                            documentsList.Add(document);
                        }

                        document = new DOCUMENT_DAILY
                        {
                            DOCNUMBER = docNumber,
                            LINES = new LINES_DAILY { DOCLINE = new List<DOCLINE_DAILY>() }
                        };
                        lineCounter = 1;
                    }

                    string cardNumber = Utils.GetString(dataRows[i]["CARDNUMBER"]);
                    string productCode = Utils.GetString(dataRows[i]["PRODUCTCODE"]);
                    // Text fields are cut to fixed maximum lengths. A null card number or product
                    // code becomes an empty string, while other null strings stay null. Money
                    // values use Math.Round with its default banker's rounding, so 2.345 becomes
                    // 2.34 and 2.355 becomes 2.36.
                    document.LINES.DOCLINE.Add(new DOCLINE_DAILY
                    {
                        LINE = lineCounter,
                        PHARMACYINN = Truncate(Utils.GetString(dataRows[i]["PHARMACYINN"]), 15),
                        PHARMACYCODE = Truncate(Utils.GetString(dataRows[i]["PHARMACYCODE"]), 20),
                        CARDNUMBER = (cardNumber != null) ? Truncate(cardNumber, 19) : string.Empty,
                        OPERDATE = Utils.GetDate(dataRows[i]["OPERDATE"]).ToString("ddMMyyyy"),
                        CASHREGISTERNUMBER = Truncate(Utils.GetString(dataRows[i]["CASHREGISTERNUMBER"]), 20),
                        SHIFTNUMBER = Truncate(Utils.GetString(dataRows[i]["SHIFTNUMBER"]), 20),
                        PRODUCTCODE = (productCode != null) ? Truncate(productCode, 20) : string.Empty,
                        QUANTITY = Utils.GetInt(dataRows[i]["QUANTITY"]),
                        AMOUNTTOTAL = Math.Round(Utils.GetDecimal(dataRows[i]["AMOUNTTOTAL"]),2),
                        DISCOUNT = Math.Round(Utils.GetDecimal(dataRows[i]["DISCOUNT"]),2),
                        PRICE = Math.Round(Utils.GetDecimal(dataRows[i]["PRICE"]),2),
                    });
                    lineCounter++;
                }
                // Closes the last document, which the loop never adds because no later number
                // change follows it.
                document.COUNTLINES = document.LINES.DOCLINE.Count;
                documentsList.Add(document);
            }

            return new DAILYTRANSACTIONS
            {
                VERSION = Truncate(Constants.XML_VERSION, 5),
                PHARMACYCHAINCODE = Truncate(exportDiscountIBMDailyReportTaskSettings.ChainCode, 20),
                DOCUMENT = documentsList
            };
        }

        /// <summary>
        /// Returns null for null and leaves shorter strings unchanged; "ABCDEFG" with length 5
        /// becomes "ABCDE".
        /// </summary>
        private static string Truncate(string value, int maxLength)
        {
            return value != null && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        #region Events (Progress)

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // Copying the delegate first keeps a handler removed on another thread from nulling
            // the field between the check and the call.
            var handler = Progress;
            if (handler != null) handler(e);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
