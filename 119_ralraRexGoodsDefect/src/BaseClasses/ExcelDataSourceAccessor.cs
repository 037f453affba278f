/*
 * Reads defect records from the first sheet of an .xls workbook through the Jet OLE DB provider
 * and exposes them as DataTable rows behind IDataSourceAccessor. InitDataSet lists the sheets with
 * GetSheetList and reads typed records with LoadData, which first discards leading rows through
 * SkipRows and stops at the first blank record. It then splits each letter reference into a number
 * and a date and caches the table in ds together with a row enumerator. GetFields and
 * GetRowEnumerator trigger loading for a path, while GetRowCount and GetRow only walk the cached
 * enumerator and see nothing until one of those has run.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.GoodsDefect.BaseClasses
{
	public class ExcelDataSourceAccessor : IDataSourceAccessor
	{
		private DataSet ds = new System.Data.DataSet();
		/// <summary>
		/// lastUri and inited act as the cache key: InitDataSet reloads only when the path differs
		/// from lastUri or when the previous load left inited false.
		/// </summary>
		private string lastUri = string.Empty;
		private bool inited = false;
		/// <summary>
		/// A single enumerator over ds.Tables[0].Rows, shared by GetRowEnumerator, GetRow and
		/// GetRowCount. GetRow and GetRowCount both reset it, so do not call them while iterating
		/// the object returned by GetRowEnumerator, or that iteration restarts.
		/// </summary>
		private IEnumerator enumerator;

        /// <summary>
        /// Settings for one LoadData call: the workbook path, a sheet name in the form GetSheetList
        /// returns, the number of leading rows to discard and the mapping used to read columns into
        /// DEFECT_PARAMS.
        /// </summary>
        public class DefectLoadParams
        {
            private string fileName;
            private string sheetName;
            private int skipRows;
            private readonly DefectColumnsMapping columnsMapping;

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

            public DefectColumnsMapping ColumnsMapping
            {
                get { return columnsMapping; }
            }

            public DefectLoadParams(string fileName, string sheetName, int skipRows, DefectColumnsMapping columnsMapping)
            {
                this.fileName = fileName;
                this.sheetName = sheetName;
                this.skipRows = skipRows;
                this.columnsMapping = columnsMapping;
            }
        }

        static object missing = System.Reflection.Missing.Value;

        /// <summary>
        /// Reads the sheet row by row into DEFECT_PARAMS and treats the first record with NUMBER 0
        /// and an empty DRUGTXT as the end of data, so rows after such a gap are never read.
        /// Connection, command and reader are disposed on every exit, including exceptions.
        /// </summary>
        public static List<DEFECT_PARAMS> LoadData(DefectLoadParams p)
        {
            List<DEFECT_PARAMS> result = new List<DEFECT_PARAMS>();

            using (OleDbConnection conn = new OleDbConnection(ConnectionString(p.FileName)))
            {
                // Brackets let sheet names with spaces or a trailing $ be used as the table name.
                using (OleDbCommand cmd = new OleDbCommand(string.Format("SELECT * FROM [{0}]", p.SheetName)))
                {
                    cmd.Connection = conn;
                    conn.Open();

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        // With HDR=NO the header lines arrive as ordinary rows, so they must be
                        // consumed before mapping starts.
                        SkipRows(reader, p.SkipRows);
                        while (reader.Read())
                        {
                            var param = DEFECT_PARAMS.FromDataReader(reader, p.ColumnsMapping);

                            if (param.NUMBER == 0 && String.IsNullOrEmpty(param.DRUGTXT))
                            {
                                break;
                            }

                            result.Add(param);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Пропустить n строк в OleDbDataReader
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="skipRows"></param>
        private static void SkipRows(OleDbDataReader reader, int skipRows)
        {
            // Reads and discards up to skipRows rows, and a value of zero or less reads nothing.
            // If the sheet is shorter, the reader is left exhausted and the caller's loop does not
            // run. For example, skipRows 4 calls Read four times and returns after the fourth.
            int count = 0;
            if (skipRows <= count)
                return;

            while (reader.Read())
            {
                if (++count == skipRows)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Получение списка листов в файле Excel
        /// </summary>
        /// <param name="uri">Имя файла</param>
        /// <returns></returns>
        public static List<string> GetSheetList(string uri)
        {
            List<string> result = new List<string>();
            using (OleDbConnection conn = new OleDbConnection(ConnectionString(uri)))
            {
                conn.Open();

                // получение списка таблиц в файле
                DataTable sheets = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                // Checks for the TABLE_NAME column before the row loop indexes it.
                if (!sheets.Columns.Contains("TABLE_NAME"))
                    throw new Exception(String.Format("Поле TABLE_NAME не найдено в файле {0}", uri));

                string tableName;
                foreach (DataRow row in sheets.Rows)
                {
                    tableName = row["TABLE_NAME"] as string;
                    // Quoted names such as 'My Sheet$' become My Sheet$, which LoadData then wraps
                    // in brackets.
                    if (!String.IsNullOrEmpty(tableName))
                        result.Add(tableName.Replace("'", ""));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a Jet 4.0 connection string for Excel 97-2003 files. HDR=NO keeps the first row
        /// as data, and MAXSCANROWS=10 limits how many rows the driver samples to guess column
        /// types. The string passes through DBFUtils.FormatConnectionString before use.
        /// </summary>
        public static string ConnectionString(string fileName)
        {
            string format = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;"
                                                           + "Data Source={0};"
                                                           + "Extended properties=\"Excel 8.0;HDR=NO;MAXSCANROWS=10;IMEX=0\";",
                                                             fileName);
            return DBFUtils.FormatConnectionString(format);
        }

		private void InitDataSet(string uri)
		{
			// A new path invalidates the cache, and the same path returns at once after a
			// successful load.
			if (uri != lastUri)
			{
				inited = false;
                lastUri = uri;
			}

			if (inited)
				return;

            // Only .xls paths (in any letter case) are loaded; for other extensions the method
            // returns without loading.
            if (Path.GetExtension(uri).ToUpper() != ".XLS")
            {
                return;
            }

            // Создаём таблицу нужной структуры
            DataTable table = new DataTable();
            // This is the column set exposed through GetFields. Only LETTERDATE is typed, and the
            // other columns hold strings.
            table.Columns.Add("DRUGTXT");
            table.Columns.Add("MNFNM");
            table.Columns.Add("COUNTRYR");
            table.Columns.Add("SERIESNR");
            table.Columns.Add("SPECNM");
            table.Columns.Add("LETTERNR");
            table.Columns.Add("LETTERDATE", typeof (DateTime));

            // Checking existence before opening gives a FileNotFoundException for a missing file
            // instead of a provider error.
            if (!File.Exists(uri))
                throw new FileNotFoundException(string.Format("Файл {0} не найден", uri), uri);

            var sheets = GetSheetList(uri);
            if (sheets.Count == 0)
                throw new Exception(String.Format("Не найдены листы в файле {0}", uri));

            // Only the first sheet, in the order the provider reports them, is loaded.
            string sheetName = sheets[0];

            // Four leading rows are discarded as header lines, and columns are read with
            // DefectColumnsMapping.Default.
            var loadParam = new DefectLoadParams(uri, sheetName, 4, DefectColumnsMapping.Default);
            var defects = LoadData(loadParam);
            string buff;
            // The array is reused across iterations, but both branches below set elements 0 and 1
            // before they are read, so nothing carries over from the previous defect.
            string[] arrNumDate = new string[] { "", "" };

            foreach (var defect in defects)
            {
                buff = defect.LETTERNR;

                // Splits a reference made of the fixed prefix, "№ ", a number, " от " and a date.
                // For example, "<prefix>№ 12-34 от D" becomes "12-34 от D" after everything
                // through "№ " is removed, then "12-34;D", then ["12-34", "D"]. A reference
                // without the prefix (matched case-insensitively) or without " от " yields an
                // empty number and no date. LETTERNR must be non-null because StartsWith is called
                // on it.
                if (buff.StartsWith("Письмо ФСН № ", true, System.Globalization.CultureInfo.CurrentCulture)
                    && buff.IndexOf(" от ") > 0)
                {
                    // обрезаем хвост
                    buff = buff.Remove(0, buff.IndexOf("№ ") + 2);
                    // заменяем разделитель между номером и датой на точку с запятой
                    buff = buff.Replace(" от ", ";");
                    arrNumDate = buff.Split(';');
                }
                else
                {
                    arrNumDate[0] = "";
                    arrNumDate[1] = "";
                }

                defect.LETTERNR = arrNumDate[0];
                // An empty date part becomes DateTime.MinValue. A non-empty one is parsed with the
                // current culture, and Convert.ToDateTime throws a FormatException if it is not a
                // date. Any further " от " pieces after the second element are ignored.
                defect.LETTERDATE = String.IsNullOrEmpty(arrNumDate[1])
                                        ? DateTime.MinValue
                                        : Convert.ToDateTime(arrNumDate[1]);

                // Values go in the same order as the columns declared above.
                table.Rows.Add(new object[]
                        {
                            defect.DRUGTXT,
                            defect.MNFNM,
                            defect.COUNTRYR,
                            defect.SERIESNR,
                            defect.SPECNM,
                            defect.LETTERNR,
                            defect.LETTERDATE
                        });
            }

		    // Clearing first makes a reload replace the previous data instead of adding a second
		    // table.
		    ds.Clear();
			ds.Tables.Clear();
		    // An empty result adds no table. The check below then sets inited to false and the
		    // enumerator to null, so the next call for the same path reads the file again.
		    if (table.Rows.Count > 0)
		        ds.Tables.Add(table); 


			if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
			{
				inited = false;
				enumerator = null;
				return; 
			}

			enumerator = ds.Tables[0].Rows.GetEnumerator();
			inited = true;
		}


        /// <summary>
        /// Column names are returned upper-cased, and an empty list means nothing was loaded for
        /// this path.
        /// </summary>
        public List<string> GetFields(string uri)
        {
            InitDataSet(uri);
            List<string> resultCollection = new List<string>();

            if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
                return resultCollection;

            foreach (DataColumn column in ds.Tables[0].Columns)
                resultCollection.Add(column.ColumnName.ToUpper());

            return resultCollection;
        }

        /// <summary>
        /// Returns the shared enumerator rewound to the start, or null when nothing was loaded, so
        /// callers must check for null before calling MoveNext.
        /// </summary>
        public IEnumerator GetRowEnumerator(string uri)
        {
            InitDataSet(uri);
            if (enumerator != null)
                enumerator.Reset();
            return enumerator;
        }

		/// <summary>
		/// Returns null when row is not a DataRow and DBNull.Value when the column is absent.
		/// DataColumnCollection lookup ignores case, so the upper-cased names from GetFields still
		/// match.
		/// </summary>
		public object GetValue(object row, string fieldName)
		{
			if (row == null || !(row is DataRow))
				return null;

			if (((DataRow)row).Table.Columns.Contains(fieldName))
				return ((DataRow)row)[fieldName];
			else
				return DBNull.Value;
		}
		

		/// <summary>
		/// First counts all rows, then moves index+1 steps and takes Current; for example, index 2
		/// calls MoveNext three times and returns the third row. The enumerator is reset
		/// afterwards, so each call makes two passes over the rows.
		/// </summary>
		public object GetRow(int index)
		{
			int count = GetRowCount();
			if (index < 0 || index > count - 1)
				return null;

			if (enumerator == null)
				return null;

			int i = 0;
			while (i <= index)
				if (enumerator.MoveNext()) i++;

			object rowObj = enumerator.Current;
			enumerator.Reset();

			return rowObj;
		}

		/// <summary>
		/// Возвращает количество строк в выборке
		/// </summary>
		public int GetRowCount()
		{
			// Counts with a full pass over the enumerator and rewinds it before and after; returns
			// 0 when nothing is loaded.
			if (enumerator == null)
				return 0;

			int count = 0;
			enumerator.Reset();
			while (enumerator.MoveNext())
				count++;

            enumerator.Reset();
			return count;
		}
	}
}
