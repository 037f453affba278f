/*
 * Writes lists of typed rows to files. Exporter<T> holds the target path and an Export that does
 * nothing, and DBaseExporter<T> builds a dBase IV table from registered column definitions.
 * Callers must add columns with AddColumn before calling Export, which creates and opens the table
 * and inserts one record per item. Values are read by reflection from public properties of T whose
 * names match registered column names, so the names must agree exactly, and unmatched properties
 * are ignored. A DateTime equal to MinValue is stored as a database null rather than as a date.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;

using NLog;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Базовый класс экспорта в файл
    /// </summary>
    public class Exporter<T>
    {
        private string fFileName;

        public Exporter(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Путь к файлу назначения
        /// </summary>
        public string FileName
        {
            get { return fFileName; }
            set { fFileName = value; }
        }

        /// <summary>
        /// The base implementation writes nothing; subclasses override it to produce a concrete
        /// format.
        /// </summary>
        public virtual void Export(List<T> dataRows)
        {
        }
    }

    /// <summary>
    /// Класс экспорта в формат DBF
    /// </summary>
    public class DBaseExporter<T> : Exporter<T>
    {
        /// <summary>
        /// Length and Precision only matter for Char and Numeric columns; Date columns ignore both.
        /// </summary>
        private struct DBaseColumn
        {
            public DBaseColumnType ColumnType;
            public int Length;
            public int Precision;

            public DBaseColumn(DBaseColumnType colType, int length, int precision)
            {
                ColumnType = colType;
                Length = length;
                Precision = precision;
            }
        }

        /// <summary>
        /// Keyed by column name, which is also the property name looked up on T and the name of the
        /// DataTable column.
        /// </summary>
        private Dictionary<string, DBaseColumn> fColumns = new Dictionary<string, DBaseColumn>();

        public DBaseExporter(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Добавляет колонку экспорта
        /// </summary>
        public void AddColumn(string name, DBaseColumnType colType, int length = 0, int precision = 0)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name, so each column can be
            // registered only once.
            fColumns.Add(name, new DBaseColumn(colType, length, precision));
        }

        /// <summary>
        /// Выполняет экспорт в формат DBF
        /// </summary>
        /// <param name="dataRows"></param>
        public override void Export(List<T> dataRows)
        {
            // Uses the dBase IV layout; the target path is set before the table is created.
            DbfTable dbfTable = new DbfTable(FileFormat.DBase4);
            dbfTable.FileName = FileName;

            // In-memory DataTable that mirrors the DBF columns with matching CLR types (string,
            // decimal, DateTime); it only supplies NewRow for each record to insert.
            DataTable dataTable = new DataTable();
            // Column order in both tables follows the dictionary's enumeration of the registered
            // names.
            foreach (string colName in fColumns.Keys)
            {
                DBaseColumn colDef = fColumns[colName];

                DbfColumn dbfCol = null;
                DataColumn dbCol = null;
                switch (colDef.ColumnType)
                {
                    case DBaseColumnType.Char:
                        dbfCol = new DbfColumnChar(colName, colDef.Length);
                        dbCol = new DataColumn(colName, typeof(string));
                        break;

                    case DBaseColumnType.Numeric:
                        dbfCol = new DbfColumnNum(colName, colDef.Length, colDef.Precision);
                        dbCol = new DataColumn(colName, typeof(decimal));
                        break;

                    case DBaseColumnType.Date:
                        dbfCol = new DbfColumnDate(colName);
                        dbCol = new DataColumn(colName, typeof(System.DateTime));
                        break;
                }

                if (dbfCol != null)
                {
                    dbfTable.Columns.Add(dbfCol);
                }

                if (dbCol != null)
                {
                    dataTable.Columns.Add(dbCol);
                }
            }

            // Create must run after the loop, because the file structure is taken from the columns
            // added to dbfTable.Columns.
            dbfTable.Create();

            // One connection is opened and disposed around the whole insert loop rather than for
            // each row.
            using (System.Data.OleDb.OleDbConnection connection = dbfTable.Open())
            {
                foreach (T dataRow in dataRows)
                {
                    DataRow targetRow = dataTable.NewRow();

                    // Properties are scanned again for every row; with a six-property row type and
                    // three registered columns, three values are set and the other three skipped.
                    foreach (PropertyInfo member in typeof(T).GetProperties())
                    {
                        if (fColumns.ContainsKey(member.Name))
                        {
                            if (member.PropertyType == typeof(System.DateTime))
                            {
                                System.DateTime d = (System.DateTime)(member.GetValue(dataRow, null));
                                // MinValue is the default of an unset DateTime, such as a row
                                // loaded without BEST_BEFORE, and it becomes DBNull.
                                if (d == System.DateTime.MinValue)
                                {
                                    targetRow[member.Name] = System.DBNull.Value;
                                }
                                else
                                {
                                    targetRow[member.Name] = d;
                                }
                            }
                            else
                            {
                                // Non-date values are assigned as returned, so the property's type
                                // must fit the column's CLR type.
                                targetRow[member.Name] = member.GetValue(dataRow, null);
                            }
                        }
                    }

                    // Each filled row goes to Insert over the shared connection; the row is never
                    // added to the DataTable itself.
                    dbfTable.Insert(connection, targetRow);
                }
            }
        }
    }
}
