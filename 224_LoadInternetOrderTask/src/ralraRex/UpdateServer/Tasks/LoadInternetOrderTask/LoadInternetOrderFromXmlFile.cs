/*
 * Loads the orders of one XML file into the database, one order per stored-procedure call.
 * StoreInternetOrderToDb resets all per-file state through the FileName setter and reads the file.
 * It then wraps each XML/ORDER node in a document of its own and sends it to
 * USP_INTERNET_ORDER_SAVE_FromXml_ToRequest, which reports back an inserted-row count. Each order
 * is counted as inserted, not saved, or failed. Failures are recorded with the order's global id,
 * and SQL timeouts are also counted on their own. After a call, HasError,
 * HasDatabaseTimeoutErrors, IsInserted and ReportToString describe only that file, so one instance
 * can be reused across files.
 */
using System;


using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    public class LoadInternetOrderFromXmlFile {
        #region private fields --------------------------------------------------
        private string mFileName;
        private XmlDocument mXml;

        /// <summary>
        /// mOrderInXml counts every ORDER node seen, mOrderInserted those with a positive row
        /// count, mOrderMissing those with zero, and mOrderError those that threw; a negative count
        /// raises only mOrderInXml, which ReportToString then shows as Warning.
        /// </summary>
        private int mOrderInXml;
        private int mOrderInserted;
        private int mOrderMissing;
        private int mOrderError;
        /// <summary>
        /// Counts only SQL timeouts (error number -2); every such order is also counted in
        /// mOrderError.
        /// </summary>
        private int databaseTimeoutError;

        //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
        private Guid mDOCUMENT_STATE_MODIFIER = new Guid("43BE2781-6490-4DEA-B1FE-825526BC14AB");

        /// <summary>
        /// One entry per failed order, in the order the failures happened; emptied by Init at the
        /// start of each file.
        /// </summary>
        private readonly List<XmlLoadErrorList> mXmlLoadErrorList = new List<XmlLoadErrorList>();

        private readonly bool mIsGetLockToRequest;
        #endregion

        public LoadInternetOrderFromXmlFile(bool aIsGetLockToRequest) {
            Init();
            mIsGetLockToRequest = aIsGetLockToRequest;
        }
        /// <summary>
        /// Resets everything a previous file left behind, so counters and errors never mix results
        /// from two files.
        /// </summary>
        private void Init() {
            mXml = null;
            mFileName = null;

            mOrderInXml = 0;
            mOrderInserted = 0;
            mOrderMissing = 0;
            mOrderError = 0;
            databaseTimeoutError = 0;
            mXmlLoadErrorList.Clear();
        }
        /// <summary>
        /// Write-only; assigning it first clears all per-file state, so StoreInternetOrderToDb must
        /// set it before reading the file.
        /// </summary>
        private string FileName {
            set {
                Init();
                mFileName = value;
            }
        }
        public bool HasError {
            get {
                return mOrderError > 0;
            }
        }

        public bool HasDatabaseTimeoutErrors {
            get {
                return databaseTimeoutError > 0;
            }
        }

        #region Получить XmlDocument ---------------------------------------------
        private XmlDocument ReadBodyOfXmlFile(string aPathFileName) {
            // A missing file raises a plain Exception, and Load raises on malformed XML; neither
            // is caught here, so the caller handles the whole file as failed.
            if(!File.Exists(aPathFileName)) throw new Exception(string.Format("Не найден файл: {0}", aPathFileName));
            var xmlDoc = new XmlDocument();
            // With no resolver, the document does not fetch external resources such as DTDs or
            // external entities that the file refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(aPathFileName);

            return xmlDoc;
        }
        #endregion

        #region загрузка Интернет заказов из XML-файла в БД
        public void StoreInternetOrderToDb(string aFileName) {
            //инициализация
            FileName = aFileName;
            //чтение из файла
            mXml = ReadBodyOfXmlFile(mFileName);

            databaseTimeoutError = 0;

            // Keeps the id of the order being processed, so that a failure can be recorded against
            // that order.
            var idInternetOrderGlobal = "";

            //разбор заказов из XML-документа
            XmlNodeList orders = mXml.SelectNodes("XML/ORDER");
            if(orders != null) {
                XmlDocument xmlDoc;
                XmlNode xmlRoot;
                XmlNode xmlOrder;
                int rowCountInserted;
                string errorText;


                // Each order has its own try, so one failing order is recorded and the loop moves
                // on to the next.
                foreach(XmlNode order in orders) {
                    try {
                        mOrderInXml++;
                        //формирование XML-доумента с одним заказом
                        idInternetOrderGlobal = (Utils.GetString(order, "ID_INTERNET_ORDER_GLOBAL"));


                        // Only the children and text of the source ORDER are copied into the new
                        // ORDER element, not its attributes; the procedure receives a document
                        // holding exactly one order.
                        xmlDoc = new XmlDocument();
                        xmlRoot = Utils.AddNode(xmlDoc, "XML");
                        xmlOrder = Utils.AddNode(xmlRoot, "ORDER");
                        xmlOrder.InnerXml = order.InnerXml;

                        //загрузка заказа в INTERNET_ORDER_REQUEST
                        rowCountInserted = StoreInternetOrderFromXmlToDbRequest(xmlDoc);

                        // For example, a returned count of 1 counts the order as inserted and 0 as
                        // not saved.
                        if(rowCountInserted > 0) mOrderInserted++;
                        else if(rowCountInserted == 0) mOrderMissing++;
                    }
                    catch(Exception ex) {
                        errorText = ex.Message;
                        // Number -2 is the client-side command timeout; the message is replaced by
                        // one that names the file and quotes the order's XML. The timeout count
                        // makes the caller leave the file in place for the next run.
                        if((ex is SqlException) && ((SqlException)ex).Number == -2) {
                            errorText = string.Format("Ошибка: ошибка создания заявки в БД. Файл будет обработан повторно при следующем запуске задачи. Имя файла: {1}{0}Заказ:{2}{1}Ошибка: {3}", Environment.NewLine, aFileName, order.InnerXml, ex.Message);
                            databaseTimeoutError++;
                        }

                        mOrderError++;
                        mXmlLoadErrorList.Add(new XmlLoadErrorList(idInternetOrderGlobal, errorText));
                    }
                }
            }
        }
        /// <summary>
        /// Opens a new data service for each order and returns ROWCOUNT_INSERTED from the first row
        /// of the first result table; a missing table or row throws, and the loop records that
        /// order as failed.
        /// </summary>
        private int StoreInternetOrderFromXmlToDbRequest(XmlDocument aXml) {
            int rowCountInserted;

            using(MetaData.Server.CustomDataService service = new MetaData.Server.CustomDataService()) {
                using(SqlCommand cmd = new SqlCommand(@"USP_INTERNET_ORDER_SAVE_FromXml_ToRequest")) {
                    cmd.CommandType = CommandType.StoredProcedure;
                    //Интернет заказ в формате XML
                    cmd.Parameters.AddWithValue("@XML_DATA", aXml.InnerXml);
                    //Код состояния установщика заявок в INTERNET_ORDER_REQUEST
                    cmd.Parameters.AddWithValue("@DOCUMENT_STATE_MODIFIER", mDOCUMENT_STATE_MODIFIER);
                    cmd.Parameters.AddWithValue("@IS_GET_LOCK_TO_REQUEST", mIsGetLockToRequest);

                    // The connection is opened only after the command is fully built; both the
                    // command and the service are disposed when the using blocks end, even on an
                    // exception.
                    service.OpenConnection();

                    using(DataSet ds = service.ExecuteDataSet(cmd)) {
                        rowCountInserted = Utils.GetInt(ds.Tables[0].Rows[0]["ROWCOUNT_INSERTED"]);//USP_INTERNET_ORDER_SAVE_FromXml_ToRequest
                    }
                }
            }

            return rowCountInserted;
        }
        #endregion

        /// <summary>
        /// The status is Error if any order failed, otherwise OK when every order was counted
        /// inserted or not saved. For example, 5 read, 4 saved, 1 not saved and 0 errors gives OK;
        /// each recorded error then follows on its own tab-indented line.
        /// </summary>
        public string ReportToString() {
            var report = new StringBuilder();

            if(mOrderError > 0) {
                report.Append("Error   ");
            }
            else {
                report.Append((mOrderInXml == mOrderInserted + mOrderMissing) ? "OK      " : "Warning ");
            }
            report.Append(string.Format("Загружен файл: {0} (Заказов: Получено: {1} / Сохранено: {2} / Не сохранено: {3} / Ошибок: {4})", mFileName, mOrderInXml, mOrderInserted, mOrderMissing, mOrderError));

            foreach(var errRow in mXmlLoadErrorList) {
                report.Append(string.Format("\n\tЗаказ: {0} - Ошибка: {1}", errRow.IdInternetOrderGlobal, errRow.Text));
            }

            return report.ToString();
        }

        /// <summary>
        /// True when at least one order of the last processed file was inserted.
        /// </summary>
        public bool IsInserted {
            get { return mOrderInserted > 0; }
        }
    }
}
