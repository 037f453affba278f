/*
 * Writes business-layer data to a FoxPro DBF file in the temp directory: ExportCurrent picks a
 * path, builds a five-column numeric schema via InitColumns, fetches the dataset, creates the file
 * and inserts each row of its first table over one open connection.
 */
namespace ralraRex.ImportExport.SpravkaExport.Client.Exporters
{
    using ralraRex.CommonEx.DataAccess;
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public class MDVExporter : ESFIExporter
    {
        public override bool ExportCurrent(XmlDocument doc, out string err, out string tempFilePath)
        {
            err = string.Empty;
            // Only the base name of a fresh system temp file is reused; the file itself goes into
            // Utils.TempDir() with a .dbf extension.
            tempFilePath = Path.Combine(Utils.TempDir(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + ".dbf");

            DbfTable dbfTable = this.InitColumns(tempFilePath);

            DataSet dsData = base.bl.GetDataMDV(doc);
            // The file is created before the table-count check, so a dataset with no tables still
            // yields an empty DBF and a true result.
            dbfTable.Create();
            if (dsData.Tables.Count > 0)
            {
                using (OleDbConnection conn = dbfTable.Open())
                {
                    foreach (DataRow dr in dsData.Tables[0].Rows)
                    {
                        dbfTable.Insert(conn, dr);
                    }
                }
            }
            return true;
        }

        private DbfTable InitColumns(string filePath)
        {
            return new DbfTable(filePath, FileFormat.FoxProPlus)
            {
                Columns = {
                    new DbfColumnNum("DRUG_ID", 6, 0),
                    new DbfColumnNum("QTTY", 11, 2),
                    new DbfColumnNum("PRICE", 11, 2),
                    new DbfColumnNum("ORG_ID", 4, 0),
                    new DbfColumnNum("DEPT_NUM", 2, 0)
                }
            };
        }

        public override object Clone()
        {
            MDVExporter exporter = new MDVExporter();
            this.CopyTo(exporter);
            return exporter;
        }
    }
}
