/*
 * Exports MDV data as one DBF file. Export packs the chosen binding ids into an XML list and
 * passes it, with the filter XML, to a stored procedure. SaveFile writes the first result table
 * into a DBF built in the system temp folder and copies it into tempFolder under the filter's file
 * name. Send then moves each file into the folder stored on the filter, not the one in the
 * settings, and CreateNewFilter seeds a new filter's folder and file name from the settings.
 * Filters passed in must be MDVExportFilter instances, because Export and Send cast them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using ralraRex.CommonEx.DataAccess;
using System.Data.OleDb;
using System.Data;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class MDVExporter : IExporter
    {
        private MDVExportSettings settings = new MDVExportSettings();

        #region IExporter Members

        public void Send(IExportFilter filter, string[] files)
        {
            foreach (string file in files)
            {
                // Overwrites any file of the same name in the filter folder, then removes the
                // source.
                File.Copy(file, Path.Combine(((MDVExportFilter)filter).Folder, Path.GetFileName(file)), true);
                File.Delete(file);
            }
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            XmlDocument binds_doc = new XmlDocument();
            XmlNode binds_root = Utils.AddNode(binds_doc, "XML");
            // Each selected id becomes an ID_BIND element under the XML root; with no bindings the
            // list is just the empty root.
            foreach (Guid id in binds)
            {
                Utils.AddNode(binds_root, "ID_BIND", id);
            }

            DataSet ds = ralraRex.MetaData.Server.CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_GET_DATA_MDV",
                                                                                ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@FILTER", SqlDbType.NText, filter.ToSqlFilter().InnerXml),
                                                                                ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@BINDS", SqlDbType.NText, binds_doc.InnerXml)).AsDataSet();
            string file = SaveFile(ds, tempFolder, ((MDVExportFilter)filter).FileName);
            return new string[] { file };
        }

        private string SaveFile(DataSet ds, string tempFolder, string fileName)
        {
            string file = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".dbf");
            DbfTable dbf = CreateDbfTable(file);

            using (OleDbConnection cn = new OleDbConnection(dbf.ConnectionString(dbf.FileName)))
            {
                cn.Open();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    dbf.Insert(cn, row);
                }
            }

            // The filter file name gets a .dbf extension: report.txt becomes report.dbf, and a
            // name without an extension gets .dbf added.
            string filePath = Path.Combine(tempFolder, Path.ChangeExtension(fileName, ".dbf"));
            File.Copy(file, filePath, true);
            File.Delete(file);

            return filePath;
        }

        /// <summary>
        /// Defines the five numeric columns of the DBF and creates the empty file before any rows
        /// are inserted.
        /// </summary>
        private DbfTable CreateDbfTable(string filePath)
        {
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
            // Copies the current folder and file name from the settings, so later edits to the
            // settings leave filters already created unchanged.
            return new MDVExportFilter() { Folder = settings.Folder, FileName = settings.FileName };
        }

        public ExtRefSystemExport.BusinessObjects.ExportBindSetting[] SupportedBinds
        {
            get { return new ExtRefSystemExport.BusinessObjects.ExportBindSetting[] { new ExtRefSystemExport.BusinessObjects.ExportBindSetting(ExtRefSystemExport.BusinessObjects.DictType.GOODS, "Выберите коды товаров для экспорта:"),
                                                                                      new ExtRefSystemExport.BusinessObjects.ExportBindSetting(ExtRefSystemExport.BusinessObjects.DictType.CONTRACTOR, "Выберите коды контрагентов для экспорта:") }; }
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
