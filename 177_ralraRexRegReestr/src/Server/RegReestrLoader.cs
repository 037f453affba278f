/*
 * Reads REG_REESTR records from an Excel workbook through the Jet OLE DB provider. GetLoaderParams
 * checks the file, lists its worksheets with GetSheetList, and packs the first one, a skip count
 * of 6 and the caller's column mapping into a RegReestrLoadParams. LoadData then opens its own
 * connection, selects the whole sheet, discards the skipped rows and maps each remaining row with
 * REG_REESTR.FromDataReader. Each step opens and closes a separate connection, so nothing is
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.RegReestr.BusinessObjects;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using System.Data.OleDb;
using System.Data;
using ralraRex.CommonEx.DataAccess;
using System.IO;
using ralraRex.MetaData.Core;

namespace ralraRex.RegReestr.Server
{
    public class RegReestrLoader
    {
        public static string ConnectionString(string fileName)
        {
            // HDR=NO treats the first sheet row as data, not column names, so any heading rows
            // come through the reader and are dropped by SkipRows.
            string cs = String.Format(
                @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended properties=""Excel 8.0;HDR=NO;MAXSCANROWS=10;IMEX=0"";",
                fileName
            );
            return DBFUtils.FormatConnectionString(cs);
        }

        public static RegReestrLoadParams GetLoaderParams(string fileName, RegReestrColumnsMapping  columnsMapping)
        {
            // A missing file raises FileNotFoundException, and a workbook with no worksheet names
            // raises a plain Exception, before any params are built.
            if (!File.Exists(fileName)) {
                throw new FileNotFoundException(String.Format("Файл {0} не найден", fileName), fileName);
            }

            List<string> sheets = GetSheetList(fileName);
            if (sheets.Count == 0)
            {
                throw new Exception(String.Format("Не найдены листы в файле {0}", fileName));
            }

            // Only the first worksheet the provider reports is used (it lists them by name, not in the
            // workbook's order), and 6 leading rows are skipped.
            string sheetName = sheets[0];
            return new RegReestrLoadParams(
                fileName,
                sheetName,
                6,
                columnsMapping
            );
        }

        private static void SkipRows(OleDbDataReader reader, int skipRows)
        {
            // Consumes up to skipRows rows: with 6 it stops after the sixth Read; a sheet with
            // fewer rows just ends the loop, and zero or negative skips nothing.
            int i = 0;
            if (skipRows>0)
            {
                while (reader.Read())
                {
                    i++;
                    if (i == skipRows) break;
                }
            }
        }

        public static List<REG_REESTR> LoadData(RegReestrLoadParams p)
        {
            List<REG_REESTR> items = new List<REG_REESTR>();

            using (OleDbConnection cn = new OleDbConnection(ConnectionString(p.FileName))) {
                // The sheet name goes inside brackets, e.g. SELECT * FROM [Sheet1$], so names with
                // spaces work.
                using (OleDbCommand comm = new OleDbCommand(String.Format("SELECT * FROM [{0}]", p.SheetName)))
                {
                    comm.Connection = cn;
                    cn.Open();
                    using (OleDbDataReader r = comm.ExecuteReader())
                    {
                        SkipRows(r, p.SkipRows);

                        int i = 0;
                        while (r.Read())
                        {
                            REG_REESTR reg_reestr = (REG_REESTR)REG_REESTR.FromDataReader(r, p.ColumnsMapping);
                            items.Add(reg_reestr);
                            i++;

                            // In test mode reading stops after 10 mapped rows, counted after the
                            // skipped ones.
                            if ((i >= 10) && p.Test) break;
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Returns the worksheet names (those ending in $) in the order the provider reports them,
        /// by name, with single quotes removed; named ranges and empty or missing names are skipped.
        /// </summary>
        public static List<string> GetSheetList(string uri)
        {
            List<string> names = new List<string>();
            using (OleDbConnection cn = new OleDbConnection(ConnectionString(uri)))
            {
                cn.Open();
                DataTable dt = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                // Without a TABLE_NAME column in the schema table no sheet can be listed, so this
                // throws instead of returning an empty list.
                if (!dt.Columns.Contains("TABLE_NAME"))
                {
                    throw new Exception(String.Format(
                        "Поле TABLE_NAME не найдено в файле {0}", uri
                    ));
                }

                foreach (DataRow r in dt.Rows)
                {
                    string sheetName = r["TABLE_NAME"] as string;
                    // Quoted names such as 'My Sheet$' have the closing quote trimmed before the $
                    // check, then are stored as My Sheet$ with all quotes removed.
                    if (!String.IsNullOrEmpty(sheetName) && sheetName.TrimEnd('\'').EndsWith("$"))
                    {
                        names.Add(sheetName.Replace("'", ""));
                    }
                }
            }
            return names;
        }    
    }

    /// <summary>
    /// Carries everything LoadData needs; every value except the column mapping can be changed
    /// after construction, and Test starts false.
    /// </summary>
    public class RegReestrLoadParams
    {
        private string fileName;
        private string sheetName;
        private int skipRows;
        private bool test;

        private readonly RegReestrColumnsMapping columnsMapping;

        public bool Test
        {
            get { return test; }
            set { test = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public int SkipRows
        {
            get { return skipRows; }
            set { skipRows = value; }
        }

        public RegReestrColumnsMapping ColumnsMapping
        {
            get { return columnsMapping; }
        }

        public RegReestrLoadParams(
            string fileName,
            string sheetName,
            int skipRows,
            RegReestrColumnsMapping columnsMapping
        )
        {
            this.fileName = fileName;
            this.sheetName = sheetName;
            this.skipRows = skipRows;
            this.columnsMapping = columnsMapping;
        }
    }
}
