using System;

namespace ralraRex.CommonEx.Reporting.CSVExport
{
    /// <summary>Колонка таблицы в настройках выгрузки в CSV.</summary>
    [Serializable]
    public class ColumnDescription
    {
        public ColumnDescription()
        {
            Export = true;
        }

        public string Name { get; set; }

        /// <summary>Заголовок колонки в файле (пусто - имя колонки).</summary>
        public string Caption { get; set; }

        /// <summary>Колонка выгружается.</summary>
        public bool Export { get; set; }
    }
}
