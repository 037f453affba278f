/*
 * Exports goods and prices for the Irkutsk filter as two tab-separated text files packed into one
 * archive, and sends the result through an access point. Export runs
 * USP_EXT_REF_SYSTEM_GET_DATA_IRKUTSK with the filter's XML. It writes the goods table to Code.nom
 * and the price table to Code.apr in code page 1251, archives both, and returns only the archive
 * path. Send then opens the access point named by the settings' AP_MNEMOCODE and transmits each
 * returned file under its bare file name. The settings object lives as long as the exporter and is
 * the one exposed by Settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.IO;
using System.Data.SqlClient;
using System.Globalization;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.DataAccess;
using ralraRex.CommonEx.AccessPoint;

namespace ExtRefSystemExport.Client.Exporters
{
  public  class GorSpravkaIrkutskExporter : IExporter
    {
        private IrkutskExportSettings settings;

        public GorSpravkaIrkutskExporter()
        {
            settings = new IrkutskExportSettings();
        }
        /// <summary>
        /// отправляет выгруженные данные на точку доступа 
        /// </summary>
        /// <param name="files"></param>
        public void Send(IExportFilter filter, string[] files)
        {
            AccessPointManager apManager;
            try
            {
                // If the manager cannot be constructed, the failure is replaced by an exception
                // that names the mnemocode, or <Не задано> when it is an empty string; the
                // original exception is not passed on.
                apManager = new AccessPointManager(settings.AP_MNEMOCODE);
            }
            catch
            {
                throw new Exception(
                        string.Format("Не удалось найти или загрузить точку доступа [{0}] для экспорта данных", settings.AP_MNEMOCODE == string.Empty ? "<Не задано>" : settings.AP_MNEMOCODE));
            }
            foreach (string file in files)
                apManager.Send(file, Path.GetFileName(file));
        }

        /// <summary>
        /// выгружает данные и возвращает полные имена сохранённых файлов
        /// </summary>
        /// <param name="binds">связки для выгрузки</param>
        /// <param name="tempFolder">временный каталог для промежуточной выгрузки</param>
        /// <returns>полные имена выгруженных файлов</returns>
        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            // The filter must be a GorSpravkaIrkutskExportFilter, as returned by CreateNewFilter;
            // each cast in this method throws InvalidCastException otherwise. The procedure must
            // return at least two tables, goods rows first and price rows second.
            DataSet ds = CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_GET_DATA_IRKUTSK",
                                                    new SqlParameter("@FILTER", SqlDbType.NText) { Value = ((GorSpravkaIrkutskExportFilter)filter).ToSqlFilter().InnerXml }).AsDataSet();

            DateTime currentTime = DateTime.Now;
            string nomenklFileName = string.Format("{0}.nom", ((GorSpravkaIrkutskExportFilter)filter).Code);
            string priceFileName = string.Format("{0}.apr", ((GorSpravkaIrkutskExportFilter)filter).Code);
            // The archive name appends the local time to the code. For example, code 123 gives
            // 123_ followed by twelve digits for the two-digit year, month, day, hour, minute and
            // second.
            string resultFileName = string.Format("{0}_{1:yyMMddHHmmss}.rar", ((GorSpravkaIrkutskExportFilter)filter).Code, currentTime);
            NumberFormatInfo formatProvider = (NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
            // Clearing the group separator keeps numbers free of thousands grouping, while the
            // current culture still picks the decimal separator. So 12345 with n0 becomes 12345,
            // and 1234.5 with n2 becomes 1234.50 or 1234,50.
            formatProvider.NumberGroupSeparator = string.Empty;
            using (StreamWriter numklWriter = new StreamWriter(Path.Combine(tempFolder, nomenklFileName), false, Encoding.GetEncoding(1251)))
            {
                // Each text file has a password section, then a data section with one
                // tab-separated line per row, then an [END] marker.
                numklWriter.WriteLine("[PASSWORD]");
                numklWriter.WriteLine(((GorSpravkaIrkutskExportFilter)filter).Password);
                numklWriter.WriteLine("[NOMENKL]");
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    numklWriter.WriteLine(string.Format("{0}\t{1}\t{2}",
                                                        string.Format(formatProvider, "{0:n0}", row.GetLong("ID_GOODS")),
                                                        row.GetString("GOODS_NAME"),
                                                        row.GetString("PRODUCER_NAME")));
                }
                numklWriter.WriteLine("[END]");
            }
            using (StreamWriter priceWriter = new StreamWriter(Path.Combine(tempFolder, priceFileName), false, Encoding.GetEncoding(1251)))
            {
                priceWriter.WriteLine("[PASSWORD]");
                priceWriter.WriteLine(((GorSpravkaIrkutskExportFilter)filter).Password);
                priceWriter.WriteLine("[PRICE]");
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    priceWriter.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}"
                        , string.Format(formatProvider, "{0:n0}", row.GetLong("ID_GOODS"))
                        , string.Format(formatProvider, "{0:n2}", row.GetDecimal("PRICE_SAL"))
                        , string.Format(formatProvider, "{0:n2}", row.GetDecimal("REST"))
                        , string.Format(formatProvider, "{0:n0}", row.GetInt("QUANTITY"))
                        , row.GetDate("BEST_BEFORE") == DateTime.MinValue ? string.Empty : string.Format("{0:dd.MM.yyyy}", row.GetDate("BEST_BEFORE"))
                        , string.Format(formatProvider, "{0:n0}", row.GetInt("ID_LOT"))
                        , row.GetString("TRANSIT")
                        , row.GetString("INTERNAL_BARCODE")
                        ));
                }

                priceWriter.WriteLine("[END]");

            }

            string archFile = Path.Combine(tempFolder, resultFileName);
            // Only the archive path is returned, so the .nom and .apr files stay in tempFolder and
            // Send transmits just the archive.
            RarUtils.Arhive(new string[] { Path.Combine(tempFolder, nomenklFileName), Path.Combine(tempFolder, priceFileName) }, archFile);
            return new string[] { archFile };
        }
        /// <summary>
        /// создает новый фильтр для выгрузки
        /// </summary>
        public IExportFilter CreateNewFilter()
        {
            return new GorSpravkaIrkutskExportFilter();
        }
        /// <summary>
        /// получает описание связок, которые поддерживаются экспортом
        /// </summary>
        public ExtRefSystemExport.BusinessObjects.ExportBindSetting[] SupportedBinds { get { return new ExtRefSystemExport.BusinessObjects.ExportBindSetting[] { }; } }
        /// <summary>
        /// Возвращает настроки выгрузки
        /// </summary>
        public IExportSettings Settings
        {
            get { return settings; }
        }

        public string SettingsDescription
        {
            get
            {
                // Construction failures do not escape this property; apManager is then passed to
                // GetApDescription as null.
                AccessPointManager apManager = null;
                try
                {
                    apManager = new AccessPointManager(settings.AP_MNEMOCODE);
                }
                catch
                {
                }
                return ExtRefSystemExport.BusinessObjects.AccessPointUtils.GetApDescription(apManager);
            }
        }
    }
}
