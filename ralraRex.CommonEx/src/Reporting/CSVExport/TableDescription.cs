/*
 * Describes one table of the CSV export settings together with its column list. A new table is
 * exported by default, which matches Deserialize treating a missing EXPORT attribute as exported.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.CommonEx.Reporting.CSVExport
{
    /// <summary>Таблица набора данных отчёта в настройках выгрузки в CSV.</summary>
    [Serializable]
    public class TableDescription
    {
        private List<ColumnDescription> columns = new List<ColumnDescription>();

        public TableDescription()
        {
            Export = true;
        }

        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>Таблица выгружается.</summary>
        public bool Export { get; set; }

        public List<ColumnDescription> Columns
        {
            get { return columns; }
            // Null becomes an empty list, so Columns is never null.
            set { columns = value ?? new List<ColumnDescription>(); }
        }

        public ColumnDescription FindColumn(string name)
        {
            // Returns the first column whose name matches ignoring case, or null.
            return columns.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
