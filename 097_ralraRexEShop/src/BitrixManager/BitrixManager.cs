/*
 * Exchanges data with a 1C-Bitrix site. Each step is an HTTP request to the base URL with type,
 * mode and an optional filename. Every public operation first runs checkauth, which puts
 * credentials and the returned session cookie on the single shared web client, then sends init,
 * then runs its own steps, which rely on that cookie. Any step answer that does not start with
 * "success" raises InvalidOperationException and ends the operation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.ImportExport;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Interfaces.Infrastructure;
using NLog;

namespace ralraRex.EShop.BitrixManager
{
    /// <summary>
    /// Обмен с сайтом «1С-Битрикс» по протоколу обмена с 1С (type/mode в адресе обмена):
    /// заказы с сайта (sale: checkauth, query, success), статусы заказов, справочники, каталог,
    /// предложения, цены и остатки на сайт (file, затем import до ответа success).
    /// Выгружается то, что изменилось после отметки времени базы, сохранённой в окружении магазина.
    /// </summary>
    public class BitrixManager
    {
        /// <summary>
        /// Keys under which the shop environment keeps the database stamp of the last completed
        /// upload, one key per upload kind.
        /// </summary>
        internal const string LastSendedOrdersStamp = "LastSendedOrdersStamp";
        internal const string LastSendedCatalogsStamp = "LastSendedCatalogsStamp";
        internal const string LastSendedReferencesStamp = "LastSendedReferencesStamp";

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string _baseUrl;
        private readonly string _login;
        private readonly string _password;
        private readonly bool _saveOutgoingXml;
        private readonly string _outgoingXmlFolder;
        private readonly IBitrixConfiguration _configuration;
        /// <summary>
        /// A single client serves every call, so the credentials and cookie header set by CheckAuth
        /// carry over to all later requests of this instance.
        /// </summary>
        private readonly BitrixWebClient _client = new BitrixWebClient();

        public BitrixManager(string baseUrl, string login, string password, bool saveOutgoingXml,
            string outgoingXmlFolder, IBitrixConfiguration configuration)
        {
            if (baseUrl == null) throw new ArgumentNullException("baseUrl");
            if (configuration == null) throw new ArgumentNullException("configuration");
            // Trailing slashes are removed so that Url can append "?type=" directly; a base ending
            // in "/exchange/" becomes "/exchange".
            _baseUrl = baseUrl.TrimEnd('/');
            _login = login;
            _password = password;
            _saveOutgoingXml = saveOutgoingXml;
            _outgoingXmlFolder = outgoingXmlFolder;
            _configuration = configuration;
        }

        /// <summary>
        /// Builds a new exporter with fresh data managers on each call. SetCatalogs keeps one
        /// instance so that UpdateEshopGoods runs on the exporter that produced the files.
        /// </summary>
        private IBitrixExporter CreateExporter()
        {
            return new XmlBitrixExporter(new CatalogsDataManager(), new OrdersDataManager(), new ReferencesDataManager(),
                _configuration, new StatusConverter());
        }

        /// <summary>
        /// Забирает новые заказы с сайта: ответ сохраняется как входящие данные, затем разбирается
        /// в очередь заказов; сайту сообщается об успешном приёме.
        /// </summary>
        public void GetOrders(IQueue<IOrder> messageQueue)
        {
            if (messageQueue == null) throw new ArgumentNullException("messageQueue");
            CheckAuth("sale");
            Command("sale", "init");
            // The query answer is decoded with the orders encoding, while command answers are read
            // as UTF-8.
            string xml = Decode(_client.DownloadData(Url("sale", "query", null)), _configuration.OrdersEncoding);
            if (!string.IsNullOrWhiteSpace(xml))
                new EShopOrderDataManager().SaveIncomingData(xml);
            // The processor runs even when the answer was blank. Success is sent only after it
            // returns, so an exception leaves the site without a confirmation.
            new IncomingDataProcessor(messageQueue, new IncomingDataManager(), new XmlBitrixParser(new StatusConverter())).Process();
            Command("sale", "success");
        }

        /// <summary>
        /// Отправляет на сайт заказы, изменённые после прошлой выгрузки.
        /// </summary>
        public void SetOrders(IEshopEnvironment eshopEnvironment)
        {
            Upload(eshopEnvironment, LastSendedOrdersStamp, "sale", stamp =>
            {
                var orders = CreateExporter().ExportOrders(stamp);
                // A null export becomes an empty list, so Upload sends no file but still advances
                // the stamp.
                return orders == null ? new string[0] : new[] { orders };
            }, "orders", _configuration.OrdersEncoding, false);
        }

        /// <summary>
        /// Отправляет на сайт справочники, контрагентов, пакет предложений, цены и остатки.
        /// </summary>
        public void SetCatalogs(IEshopEnvironment eshopEnvironment)
        {
            var exporter = CreateExporter();
            Upload(eshopEnvironment, LastSendedCatalogsStamp, "catalog", stamp =>
            {
                var files = new List<string>();
                files.AddRange(exporter.ExportDictionaries(stamp));
                files.AddRange(exporter.ExportContractors(stamp));
                files.AddRange(exporter.ExportOffersPackage(stamp));
                files.AddRange(exporter.ExportPrices(stamp));
                files.AddRange(exporter.ExportRemains(stamp));
                return files;
            }, "import", _configuration.CatalogEncoding, true);
            // Runs only after the upload, including its stamp update, has finished without an
            // exception.
            exporter.UpdateEshopGoods();
        }

        /// <summary>
        /// Отправляет на сайт справочники регионов, пунктов выдачи и аптек.
        /// </summary>
        public void SetReferences(IEshopEnvironment eshopEnvironment)
        {
            Upload(eshopEnvironment, LastSendedReferencesStamp, "catalog",
                stamp => new[] { CreateExporter().ExportReferences(stamp) }, "references", _configuration.ReferencesEncoding, true);
        }

        /// <summary>
        /// Отметка времени берётся до выгрузки и сохраняется только после успешной отправки
        /// всех файлов, так что изменения, сделанные во время выгрузки, уйдут в следующий раз.
        /// </summary>
        private void Upload(IEshopEnvironment eshopEnvironment, string stampKey, string type,
            Func<long, IEnumerable<string>> export, string filePrefix, Encoding encoding, bool import)
        {
            if (eshopEnvironment == null) throw new ArgumentNullException("eshopEnvironment");
            long newStamp = new SynchronizationDataManager().GetLastDatabaseTimestamp();
            // A missing key gives 0, so the first run exports everything newer than stamp 0.
            long stamp = eshopEnvironment.GetLong(stampKey, 0);

            CheckAuth(type);
            Command(type, "init");
            int index = 0;
            foreach (var xml in export(stamp))
            {
                // Empty results are skipped without using up a number, so file names stay
                // consecutive: exports A, empty, B give import_0.xml and import_1.xml.
                if (string.IsNullOrEmpty(xml))
                    continue;
                string fileName = string.Format("{0}_{1}.xml", filePrefix, index++);
                SaveOutgoing(fileName, xml);
                byte[] data = (encoding ?? Encoding.UTF8).GetBytes(xml);
                // The file answer is checked before any import, and a rejection ends the loop
                // before SetLong runs.
                CheckSuccess(Decode(_client.UploadData(Url(type, "file", fileName), "POST", data), null), fileName);
                // Orders are only sent with mode=file; catalog and reference files also go through
                // the import steps.
                if (import)
                    Import(type, fileName);
            }
            eshopEnvironment.SetLong(stampKey, newStamp);
            Logger.Info("Выгрузка '{0}' на сайт завершена, файлов: {1}", filePrefix, index);
        }

        /// <summary>
        /// Сайт разбирает файл по шагам: пока он отвечает progress, запрос повторяется.
        /// </summary>
        private void Import(string type, string fileName)
        {
            // Each "progress" answer triggers another import request for the same file; any other
            // answer must start with "success".
            while (true)
            {
                string answer = Command(type, "import", fileName);
                if (answer.StartsWith("progress", StringComparison.OrdinalIgnoreCase))
                    continue;
                CheckSuccess(answer, fileName);
                return;
            }
        }

        private void CheckAuth(string type)
        {
            _client.Credentials = new NetworkCredential(_login, _password);
            string answer = Command(type, "checkauth");
            CheckSuccess(answer, "checkauth");
            string[] lines = answer.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length >= 3)
                _client.Headers[HttpRequestHeader.Cookie] = lines[1] + "=" + lines[2];
        }

        private string Command(string type, string mode, string fileName = null)
        {
            return Decode(_client.DownloadData(Url(type, mode, fileName)), null);
        }

        private string Url(string type, string mode, string fileName)
        {
            // For example, type "sale" and mode "query" give base?type=sale&mode=query. Only the
            // file name is escaped.
            string url = string.Format("{0}?type={1}&mode={2}", _baseUrl, type, mode);
            if (fileName != null)
                url += "&filename=" + Uri.EscapeDataString(fileName);
            return url;
        }

        private static void CheckSuccess(string answer, string step)
        {
            if (answer == null || !answer.StartsWith("success", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(string.Format("Сайт не принял шаг обмена '{0}': {1}", step, answer));
        }

        private static string Decode(byte[] data, Encoding encoding)
        {
            // A null byte array yields null, which CheckSuccess rejects. With no encoding given,
            // UTF-8 is used.
            return data == null ? null : (encoding ?? Encoding.UTF8).GetString(data);
        }

        private void SaveOutgoing(string fileName, string xml)
        {
            if (!_saveOutgoingXml || string.IsNullOrEmpty(_outgoingXmlFolder))
                return;
            Directory.CreateDirectory(_outgoingXmlFolder);
            // A local time prefix keeps copies from different runs apart, e.g.
            // yyyyMMdd_HHmmss_import_0.xml.
            File.WriteAllText(Path.Combine(_outgoingXmlFolder, DateTime.Now.ToString("yyyyMMdd_HHmmss_") + fileName), xml);
        }
    }
}
