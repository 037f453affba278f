/*
 * Writes one DBF file per pharmacy and moves the files into a configured folder. Export runs a
 * stored procedure with the filter XML and expects two tables. The first lists contractors with
 * ID_CONTRACTOR and NAME; the second holds data rows, which are matched to each contractor by
 * ID_CONTRACTOR. SaveFile builds each DBF in the system temp folder, fills it through an OLE DB
 * connection, and copies it under a name made from the cleaned contractor name and the current
 * minute. Send then moves every file into the settings folder; the binding list is never read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ralraRex.MetaData.Server;
using System.Data;
using ralraRex.CommonEx.DataAccess;
using System.Data.OleDb;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class FarmSpravkaKrasnodarExporter : IExporter
    {
        private KrasnodarExportSettings settings = null;

        public FarmSpravkaKrasnodarExporter()
        {
            settings = new KrasnodarExportSettings();
        }

        #region IExporter Members

        public void Send(IExportFilter filter, string[] files)
        {
            foreach (string file in files)
            {
                // Copies with overwrite and then deletes, so a file of the same name already in
                // the destination is replaced.
                File.Copy(file, Path.Combine(settings.Folder, Path.GetFileName(file)), true);
                File.Delete(file);
            }
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            DataSet ds = CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_GET_DATA_KRASNODAR",
                                                          CustomDataService.CreateNullableSqlParameter("@FILTER", SqlDbType.NText, filter.ToSqlFilter().InnerXml)).AsDataSet();
            List<string> files = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long id_contractor = Utils.GetLong(row, "ID_CONTRACTOR");
                string contractor_name = Utils.GetString(row, "NAME");
                // The filter expression embeds the numeric id, for example ID_CONTRACTOR = 42; a
                // contractor with no matching rows still gets a file, with no data rows in it.
                DataRow[] rows = ds.Tables[1].Select(string.Format("ID_CONTRACTOR = {0}", id_contractor));
                string file = SaveFile(contractor_name, rows, tempFolder);
                files.Add(file);
            }
            return files.ToArray();
        }

        private string SaveFile(string contractor_name, DataRow[] rows, string folder)
        {
            // Each character that is not allowed in file names is replaced with an underscore, so
            // a name like A/B becomes A_B.
            char[] invalidchars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidchars)
            {
                contractor_name = contractor_name.Replace(c, '_');
            }
            // The DBF is built under a random name in the system temp path and is copied to the
            // target folder only after the connection has closed.
            string file = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".dbf");
            DbfTable table = new DbfTable(file);
            table.Columns.Add(new DbfColumnChar("NAMES", 100));
            table.Columns.Add(new DbfColumnChar("VENDOR", 60));
            table.Columns.Add(new DbfColumnNum("KOLVO", 10, 0));
            table.Columns.Add(new DbfColumnNum("PRICE", 10, 2));
            table.Columns.Add(new DbfColumnDate("SROK"));
            table.Create(table.FileName);

            using (OleDbConnection cn = new OleDbConnection(table.ConnectionString(table.FileName)))
            {
                cn.Open();
                foreach (DataRow row in rows)
                {
                    table.Insert(cn, row);
                }
            }

            // The minute-precision timestamp keeps runs apart, and a numeric suffix keeps apart
            // two pharmacies whose cleaned names match within the same minute.
            DateTime stamp = DateTime.Now;
            string filePath = Path.Combine(folder, string.Format("{0}_{1:yyMMdd_HHmm}.dbf", contractor_name, stamp));
            int suffix = 1;
            while (File.Exists(filePath))
            {
                filePath = Path.Combine(folder, string.Format("{0}_{1:yyMMdd_HHmm}_{2}.dbf", contractor_name, stamp, suffix++));
            }
            File.Copy(file, filePath, true);
            File.Delete(file);

            return filePath;
        }

        public IExportFilter CreateNewFilter()
        {
            return new FarmSpravkaKrasnodarExportFilter();
        }

        public ExtRefSystemExport.BusinessObjects.ExportBindSetting[] SupportedBinds
        {
            // No bindings are requested, because Export never reads its binds argument.
            get { return new ExtRefSystemExport.BusinessObjects.ExportBindSetting[] { }; }
        }

        public IExportSettings Settings
        {
            get { return this.settings; }
        }

        public string SettingsDescription
        {
            get { return string.Empty; }
        }
        #endregion
    }
}
