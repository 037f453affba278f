/*
 * Reads one named worksheet of an Excel workbook into a DataSet through the Jet OLE DB provider.
 * LoadData first calls GetSheetList, which opens its own connection to read the workbook's table
 * schema. Only when the requested sheet appears in that list does it run a SELECT over the sheet,
 * on a second connection. Both connections use the string built by ConnectionString.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Server
{
    /// <summary>
    /// Загрузки данных с Excel-файлов
    /// </summary>
    public class ExcelDataLoader
    {
        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public static DataSet LoadData(string fileName, string sheetName)
        {
            var dataSet = new DataSet();
            var sheetList = GetSheetList(fileName);
            
            // The match is exact and case-sensitive against names with their apostrophes stripped,
            // so sheetName must be passed without quotes. Any mismatch throws ArgumentException
            // before any data is read.
            if (sheetList == null || sheetList.Count == 0 || !sheetList.Contains(sheetName))
            {
                throw new ArgumentException(String.Format("Не найден лист {0} в файле {1}", sheetName, fileName));
            }
            
            using (OleDbConnection conn = new OleDbConnection(ConnectionString(fileName)))
            {
                using (OleDbCommand cmd = new OleDbCommand(String.Format("SELECT * FROM [{0}]", sheetName), conn))
                {
                    using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
					{
						// Fill opens and closes the connection itself and puts the rows into a new
						// table of dataSet; because of HDR=Yes, the first sheet row becomes the
						// column names.
						da.Fill(dataSet);
					}
				}
			}
			
			return dataSet;
        }

        /// <summary>
        /// Получение списка страниц
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static List<string> GetSheetList(string uri)
        {
            List<string> sheetsName = new List<string>();
            using (OleDbConnection conn = new OleDbConnection(ConnectionString(uri)))
            {
                conn.Open();
                DataTable tab = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (!tab.Columns.Contains("TABLE_NAME"))
                {
                    throw new Exception(string.Format("Поле TABLE_NAME не найдено в файле {0}", uri));
                }

                foreach (DataRow row in tab.Rows)
                {
                    // A DBNull name becomes null through the as cast and is skipped below.
                    string nametable = row["TABLE_NAME"] as string;
                    if (!string.IsNullOrEmpty(nametable))
                    {
                        sheetsName.Add(nametable.Replace("'", ""));
                    }
                }
            }

            return sheetsName;
        }

        /// <summary>
        /// Строка подключения
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string ConnectionString(string fileName)
        {
            // IMEX=1 makes the provider read mixed-type columns as text.
            return DBFUtils.FormatConnectionString(String.Format(
                @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended properties=""Excel 8.0;HDR=Yes;IMEX=1"";", fileName));
        }
    }
}
