/*
 * Exports stock for one pharmacy to a DBF file and sends it through an access point. Export sends
 * two XML documents to USP_EXT_REF_SYSTEM_GET_DATA_MDV: the filter XML, extended with the
 * goods-code and price selection modes from the settings, and a list of the chosen bind ids. The
 * rows of the first result table must share exactly one non-empty ORG_ID, which names the output
 * file. SaveFile builds the DBF in the system temp folder and copies it into tempFolder. Send
 * later pushes each returned file to the access point named in the settings.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.AccessPoint;
using System.IO;
using ralraRex.CommonEx.DataAccess;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.OleDb;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Text;
using ExtRefSystemExport.BusinessObjects;
using ralraRex.MetaData.Client;
using System.Windows.Forms;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Экспорт в мдв через точку доступа
    /// </summary>
    public class MDVAccessPointExporter : IExporter
    {
        /// <summary>
        /// Export, Send and SettingsDescription all read this one settings instance, which Settings
        /// also hands out, so values loaded into it take effect on the next call.
        /// </summary>
        private MDVAccessPointExporterSettings settings = new MDVAccessPointExporterSettings();
        public MDVAccessPointExporter()
        {
        }

        public void Send(IExportFilter filter, string[] files)
        {
            // Unlike in SettingsDescription, a failure to build the access point manager is not
            // caught here and reaches the caller.
            AccessPointManager apManager = new AccessPointManager(settings.AccessPoint);
            foreach (var file in files)
                apManager.Send(file, Path.GetFileName(file));
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            // The filter must be an MDVAccessPointExportFilter; an IdContractor of zero or less
            // means no pharmacy was chosen.
            if (((MDVAccessPointExportFilter)filter).IdContractor <= 0)
                throw new ExtRefSystemFilterExportException("Не задана аптека");
            XmlDocument bindsDocument = new XmlDocument();
            XmlNode bindsRootNode = bindsDocument.AddNode("XML");
            // Each selected bind id becomes its own ID_BIND node; an empty list yields a bare XML
            // root.
            foreach (Guid id in binds)
                bindsRootNode.AddNode("ID_BIND", id);
            XmlDocument filterData = filter.ToSqlFilter();
            XmlNode filterDataRootNode = filterData.SelectSingleNode("XML");

            // The modes are passed by enum name, so the procedure sees the same text that
            // MDVAccessPointExporterSettings.Serialize stores.
            filterDataRootNode.AddNode("CODE_DESC", settings.GoodsCodeSelectMode.ToString());
            filterDataRootNode.AddNode("PRICE_DESC", settings.PriceSelectMode.ToString());

            DataSet ds = CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_GET_DATA_MDV",
                                                            new SqlParameter("@FILTER", SqlDbType.NText) { Value = filterData.InnerXml },
                                                            new SqlParameter("@BINDS", SqlDbType.NText) { Value = bindsDocument.InnerXml }
                                                        ).AsDataSet();
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                throw new ExtRefSystemFilterExportException("Нет данных для выгрузки");
          
               
     
            // Codes are collected without duplicates or empty values. Rows with ORG_ID 12, 12 and
            // an empty value give the single code 12 and the file ass12.dbf. Rows with 12 and 15
            // give two codes and abort the export.
            List<string> contractorCodes = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string code = GetContractorCode(row);
                if (!string.IsNullOrEmpty(code) && !contractorCodes.Contains(code))
                    contractorCodes.Add(code);
            }
            if (contractorCodes.Count == 0)
                throw new ExtRefSystemFilterExportException(string.Format("Аптеке {0} не присвоено кодов справочной системы", ((MDVAccessPointExportFilter)filter).ContractorName));
            if (contractorCodes.Count > 1)
                throw new ExtRefSystemFilterExportException(string.Format("Аптеке {0} присвоено слишком много кодов справочной системы", ((MDVAccessPointExportFilter)filter).ContractorName));
            return new string[] { SaveFile(tempFolder, contractorCodes[0], ds) };

        }

        /// <summary>
        /// Когда выгружается dbf файл, нельзя посылать драйверу полный путь к файлу, поэтому в начале 
        /// создается фиктивный файл во временном каталоге и в нем создается структура dbf. Потом созданный файл
        /// перемещается из временного каталога в каталог выгрузки
        /// </summary>
        private string SaveFile(string tempFolder, string contractorCode, DataSet ds)
        {
            string tempPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".dbf");
            DbfTable table = CreateDbfTable(tempPath);
            // Every row of the first table is inserted over one open connection, which is closed
            // before the file is copied.
            using (OleDbConnection cn = new OleDbConnection(table.ConnectionString(table.FileName)))
            {
                cn.Open();
                foreach (DataRow row in ds.Tables[0].Rows)
                    table.Insert(cn, row);
            }
            string tempFile = Path.ChangeExtension(string.Format("{0}{1}", MDVAccessPointExporterSettings.FILENAME_PREFIX, contractorCode), ".dbf");
            string path = Path.Combine(tempFolder, tempFile);
            // The copy overwrites any earlier file of the same name in tempFolder, and the temp
            // original is removed afterwards.
            File.Copy(tempPath, path, true);
            File.Delete(tempPath);
            return path;
        }

        private string GetContractorCode(DataRow row)
        {
            return row.GetString("ORG_ID");
        }

        private DbfTable CreateDbfTable(string filePath)
        {
            // The five numeric columns define the DBF layout; the file is created on disk before
            // SaveFile opens a connection to it.
            DbfTable table = new DbfTable(filePath);
            table.Columns.Add(new DbfColumnNum("DRUG_ID", 6, 0));
            table.Columns.Add(new DbfColumnNum("QTTY", 11, 2));
            table.Columns.Add(new DbfColumnNum("PRICE", 11, 2));
            table.Columns.Add(new DbfColumnNum("ORG_ID", 5, 0));
            table.Columns.Add(new DbfColumnNum("DEPT_NUM", 2, 0));
            table.Create(table.FileName);
            return table;
        }
 
        public IExportFilter CreateNewFilter()
        {
            return new MDVAccessPointExportFilter();
        }

        public ExportBindSetting[] SupportedBinds
        {
            get
            {
                // Offers bind choices for goods and for contractors, each with the prompt shown
                // beside it.
                return new ExportBindSetting[]
                {
                    new ExportBindSetting(DictType.GOODS, "Выберите коды товаров для экспорта:")
                    , new ExportBindSetting(DictType.CONTRACTOR, "Выберите коды аптек для экспорта:")
                };
            }
        }

        public IExportSettings Settings
        {
            get {return settings ;}
        }

        public string SettingsDescription
        {
            get
            {
                // If the manager cannot be built, apManager stays null when it reaches
                // GetApDescription; the two mode lines follow the access point description.
                AccessPointManager apManager = null;
                try
                {
                    apManager = new AccessPointManager(settings.AccessPoint);
                }
                catch
                {
                }
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(AccessPointUtils.GetApDescription(apManager));
                sb.AppendLine(string.Format("Выбор кода товара: {0}", new UnloadedByCodeDescription(settings.GoodsCodeSelectMode).Description));
                sb.AppendLine(string.Format("Выбор цены: {0}", new UnloadedByPricesDescription(settings.PriceSelectMode).Description));
                return sb.ToString();
            }
        }
    }
}
