/*
 * Writes one pharmacy's data from USP_EXT_REF_SYSTEM_GET_DATA_SAMARA to a DBF file and delivers it
 * by copying it into a folder. Export checks the filter and runs the procedure with the contractor
 * id. SaveFile then builds the DBF in the system temp folder and copies it into tempFolder under
 * the filter's file name. Send finally moves each returned file into the folder held by the
 * settings.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.AccessPoint;
using System.IO;
using ralraRex.CommonEx.DataAccess;
using System.Data;
using System.Data.OleDb;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ExtRefSystemExport.BusinessObjects;
using ralraRex.CommonEx.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Экспорт в dbf файл в заданный каталог
    /// </summary>
    public class SamaraExporter : IExporter
    {
        private SamaraExportSettings _settings = new SamaraExportSettings();

        #region Methods
        /// <summary>
        /// The layout has eleven columns: text fields for code, description, producer, currency and
        /// VALIDDATE, five price fields, and an amount. The file is created before any connection
        /// is opened.
        /// </summary>
        private DbfTable CreateDbfTable(string filePath)
        {
            DbfTable table = new DbfTable(filePath);
            table.Columns.Add(new DbfColumnChar("CODE", 13));
            table.Columns.Add(new DbfColumnChar("DESCR", 100));
            table.Columns.Add(new DbfColumnChar("PRODUCER", 40));
            table.Columns.Add(new DbfColumnNum("PRICE", 9, 2));
            table.Columns.Add(new DbfColumnNum("PRICE_1", 9, 2));
            table.Columns.Add(new DbfColumnNum("PRICE_2", 9, 2));
            table.Columns.Add(new DbfColumnNum("PRICE_3", 9, 2));
            table.Columns.Add(new DbfColumnNum("PRICE_4", 9, 2));
            table.Columns.Add(new DbfColumnChar("CURRENCY", 2));
            table.Columns.Add(new DbfColumnChar("VALIDDATE", 1));
            table.Columns.Add(new DbfColumnNum("AMOUNT", 9, 2));
            table.Create(table.FileName);
            return table;
        }
        #endregion
        #region IExporter Members

        public void Send(IExportFilter filter, string[] files)
        {
            foreach (var file in files)
            {
                // A file of the same name in the target folder is overwritten, and the source is
                // deleted only after its copy succeeds. An empty Folder makes the target a bare
                // file name, relative to the working directory.
                File.Copy(file, Path.Combine(_settings.Folder, Path.GetFileName(file)), true);
                File.Delete(file);
            }
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            SamaraExportFilter deniedFilter = (SamaraExportFilter)filter;

            // Zero or less means no pharmacy was chosen; the cast above throws if the filter is
            // not a SamaraExportFilter.
            if (deniedFilter.IdContractor <= 0)
                throw new ExtRefSystemFilterExportException("Не задана аптека");

            DataSet ds = CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_GET_DATA_SAMARA",
                                                            new SqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt) { Value = deniedFilter.IdContractor }
                                                        ).AsDataSet();

            string tempFile = SaveFile(ds, tempFolder, deniedFilter.FileName);

            return new string[] { tempFile };
        }

        /// <summary>
        /// Когда выгружается dbf файл, нельзя посылать драйверу полный путь к файлу, поэтому в начале 
        /// создается фиктивный файл во временном каталоге и в нем создается структура dbf. Потом созданный файл
        /// перемещается из временного каталога в каталог выгрузки
        /// </summary>
        private string SaveFile(DataSet ds, string tempFolder, string fileName)
        {
            string tempPath = Path.ChangeExtension
                (Path.Combine(Path.GetTempPath(), 
                Path.GetRandomFileName()), ".dbf");

            DbfTable table = CreateDbfTable(tempPath);

            using (OleDbConnection cn = new OleDbConnection(table.ConnectionString(table.FileName)))
            {
                cn.Open();
                // Only the first result table is written, as one DBF record per row.
                foreach (DataRow row in ds.Tables[0].Rows)
                    table.Insert(cn, row);
            }
            
            // ChangeExtension forces the .dbf extension, so a FileName of price gives price.dbf,
            // and so does price.txt.
            string path = Path.Combine(tempFolder, Path.ChangeExtension(fileName, ".dbf"));
            File.Copy(tempPath, path, true);
            File.Delete(tempPath);
            return path;
        }

        public IExportFilter CreateNewFilter()
        {
            return new SamaraExportFilter();
        }

        public ExportBindSetting[] SupportedBinds
        {
            get
            {
                // No bind choices are offered for this export.
                return new ExportBindSetting[]
                {
                };
            }
        }

        public IExportSettings Settings
        {
            get {return _settings ;}
        }

        public string SettingsDescription
        {
            get
            {
                // Shows the target folder, or a note that none is set when it is null or empty.
                return
                    string.Format("Экспорт данных в: {0}",
                        string.IsNullOrEmpty(_settings.Folder) ? "каталог не задан" : _settings.Folder);
            }
        }

        #endregion
    }
}
