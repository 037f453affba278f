using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Text.RegularExpressions;

namespace ralraRex.QueryExecutor.BusinessLogic
{
    /// <summary>
    /// Обеспечивает выполнение текста запроса и сохранение его результатов
    /// </summary>
    public class QueryWrapperBl
    {
        /// <summary>
        /// Объект для синхронизации наборов с данными
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Счётчик таблиц с данными
        /// </summary>
        private static volatile int _dataTableCounter = 1;

        /// <summary>
        /// Объект доступа к данным
        /// </summary>
        private DataService_BL _dataService;
        
        /// <summary>
        /// Объект доступа к данным
        /// </summary>
        private DataService_BL DataService
        {
            // Created lazily on first use and reused by every later Execute call of this instance.
            get { return _dataService ?? (_dataService = new DataService_BL()); }
        }
        
        /// <summary>
        /// Исполняет указанный запрос
        /// </summary>
        /// <param name="sql">Текст запроса</param>
        /// <param name="parameters">Переменные (пара элементов - краткое и полное имя переменной) для замены в исходном коде перед выполнением</param>
        /// <param name="error">Возвращает признак того, что в процессе выполнения произошла ошибка</param>
        /// <returns>Результаты выполнения запроса</returns>
        public DataTable[] Execute(string sql, Dictionary<string, string> parameters, out bool error)
        {
            return Execute(sql, parameters, null, out error);
        }
        
        /// <summary>
        /// Выполняет указанный запрос
        /// </summary>
        /// <param name="sql">Текст запроса</param>
        /// <param name="parameters">Переменные (пара элементов - краткое и полное имя переменной) для замены в исходном коде перед выполнением</param>
        /// <param name="tracer">Объект для записи информационных сообщений</param>
        /// <param name="error">Возвращает признак того, что в процессе выполнения произошла ошибка</param>
        /// <returns>Результаты выполнения запроса</returns>
        public DataTable[] Execute(string sql, Dictionary<string, string> parameters, ITracer tracer, out bool error)
        {
            // Reset first so a run without failing batches reports no error.
            error = false;
            using (var connection = new SqlConnection(DataService.ConnectionString))
            using (var cmd = new SqlCommand("", connection))
            {
                var isPossiblyResults = new List<DataTable>();
                // Parameters are substituted, and the script is split into
                // batches before anything is sent to the server.
                var sqlQueries = NormalizeSql(sql, parameters);
                // Server print and info messages go to the tracer while batches run; with no
                // tracer they are dropped.
                connection.InfoMessage += (sender, e) => { if (tracer != null) tracer.Write(e.Message); };
                cmd.CommandType = CommandType.Text; 
                // The longest allowed timeout, so long scripts are not cut off by the client.
                cmd.CommandTimeout = int.MaxValue;
                connection.Open();
                // Batches run one after another on the same open connection, so session state such
                // as temporary tables stays in place for later batches.
                foreach (var query in sqlQueries)
                {
                    var sqlDataAdapter = new SqlDataAdapter(cmd);
                    var ds = new DataSet();
                    cmd.CommandText = query;
                    try
                    {
                        // A failure stops only the current batch; the loop goes on, and the result
                        // list gets an error table in place of that batch's data.
                        sqlDataAdapter.Fill(ds);
                        while (ds.Tables.Count > 0)
                        {
                            var tmpData = ds.Tables[0];                            
                            // Tables are taken out of the DataSet one by one because a DataTable
                            // cannot belong to two DataSets, and the caller gets them free of it.
                            ds.Tables.Remove(tmpData);
                            // Every table gets a process-wide unique name, so results from
                            // different runs can be put together without name clashes.
                            tmpData.TableName = GetTableName();
                            isPossiblyResults.Add(tmpData);
                        }
                    }
                    catch (Exception exception)
                    {
                        error = true;
                        isPossiblyResults.Add(GetErrorDataTable(query, exception));
                    }
                }
                return isPossiblyResults.ToArray();
            }
        }

        /// <summary>
        /// Возвращает таблицу с ошибкой для запроса
        /// </summary>
        private static DataTable GetErrorDataTable(string query, Exception exception)
        {
            // One row with the batch text, the short message and the full exception text including
            // the stack trace.
            return new DataTable
                       {
                           Columns =
                               {{"Запрос", typeof(string)}, {"Ошибка", typeof (string)}, {"Описание", typeof (string)}},
                           Rows = {new object[] {query, exception.Message, exception.ToString()}}
                       };
        }

        /// <summary>
        /// Нормализует код запроса для выполнения
        /// </summary>
        /// <param name="sql">Текст исходного кода для нормализации</param>
        /// <param name="parameters">Переменные (пара элементов - краткое и полное имя переменной) для замены в исходном коде перед выполнением</param>
        /// <returns>Набор запросов</returns>
        private static string[] NormalizeSql(string sql, Dictionary<string, string> parameters)
        {
            // The script keeps its original case. Keys are matched ignoring case, and the values
            // are inserted as given.
            if (parameters != null)
            {
                foreach (var parameter in parameters.Keys)
                {
                    var value = parameters[parameter];
                    sql = Regex.Replace(sql, Regex.Escape(parameter), m => value, RegexOptions.IgnoreCase);
                }
            }
            // GO counts as a separator only when a non-word character or a text edge is on both
            // sides; for example "GOTO" is not split. Those neighbouring characters are consumed
            // by the split.
            var re = new Regex(@"(^|[\W])GO([\W]|$)", RegexOptions.IgnoreCase);
            var newSql = re.Split(sql);
            var result = new List<string>();
            foreach (var t in newSql)
            {
                // Parts of two characters or fewer are dropped, such as the empty or
                // single-character leftovers around each GO.
                if (t.Length > 2)
                    result.Add(t);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Возвращает новое имя для таблицы с данными
        /// </summary>
        /// <returns>Новое имя для таблицы с данными</returns>
        private static string GetTableName()
        {
            string result;
            lock (_syncRoot)
            {
                // The counter is raised under the lock, so names start at Table2 and are never
                // handed out twice across threads.
                result = string.Format("Table{0}", ++_dataTableCounter);
            }
            return result;
        }

        /// <summary>
        /// Сохраняет данные в csv-файл
        /// </summary>
        /// <param name="fileName">Путь к файлу для сохранения</param>
        /// <param name="dataTable">Данные для сохранения</param>
        /// <returns>Ошибка при сохранении или <c>null</c> - при удачном сохранении</returns>
        public Exception SaveToCsv(string fileName, DataTable dataTable)
        {
            try
            {
                // The file is overwritten, not appended to, and written in the Windows-1251 code
                // page.
                using (var stream = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                {
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        string value = GetCsvField(dataColumn.ColumnName);
                        stream.Write(value);
                    }
                    stream.WriteLine();
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        foreach (DataColumn dataColumn in dataTable.Columns)
                        {
                            string value = GetCsvField(Utils.GetString(dataRow[dataColumn]));
                            stream.Write(value);
                        }
                        stream.WriteLine();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are returned instead of thrown, and a file may be left partly written.
                return exception;
            }
            return null;
        }

        /// <summary>
        /// Конвертирует строку в поле csv-файла
        /// </summary>
        private static string GetCsvField(string value)
        {
            var result = new StringBuilder();
            var prevChar = (string)null;
            if (value != null)
            {
                foreach (var c in value)
                {
                    var nextchar = c.ToString();
                    // Line breaks and tabs become spaces, and runs of spaces shrink to one, so
                    // each record stays on one line. For example "a\r\n b" becomes "a b".
                    if ("\n\t\r".Contains(nextchar))
                        nextchar = " ";
                    if (prevChar == " " && nextchar == " ")
                        continue;
                    prevChar = nextchar;
                    // A quote mark is doubled inside the quoted field; prevChar keeps the single
                    // quote, so only spaces are collapsed.
                    if ("\"".Contains(nextchar))
                        nextchar += nextchar;
                    result.Append(nextchar);
                }
            }
            // Every field is quoted and ends with ";", including the last one in a row. A null
            // value becomes "";.
            return string.Format("\"{0}\";", result);
        }
    }
}
