using System;
using System.IO;
using System.Reflection;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Reporting.CSVExport
{
    /// <summary>
    /// Настройки выгрузки отчётов в CSV: собственные настройки отчёта - ресурс ПОЛНОЕ_ИМЯ_ТИПА.csvs
    /// в его сборке; сохранённые - BASE_SETTINGS в META_REPORT_SETTINGS_CSV_EXPORT (MetaExternReport_BL).
    /// </summary>
    public static class ExportCSVSettingsProvider
    {
        public const string Extension = ".csvs";
        public const string RootNode = "CSV_EXPORT";

        /// <summary>Собственные настройки отчёта; null, если отчёт их не содержит.</summary>
        public static DataSetDescription LoadSettings(IExternalReport report)
        {
            if (report == null)
                return null;
            Type type = report.GetType();
            Assembly assembly = type.Assembly;
            string resourceName = null;
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.Equals(type.FullName + Extension, StringComparison.OrdinalIgnoreCase)
                    || name.EndsWith("." + type.Name + Extension, StringComparison.OrdinalIgnoreCase))
                {
                    resourceName = name;
                    break;
                }
            }
            if (resourceName == null)
                return null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                doc.Load(stream);
            return DataSetDescription.Deserialize(doc, type.FullName);
        }

        /// <summary>
        /// Настройки current, в которые перенесён выбор пользователя из old (что выгружать и
        /// заголовки) для таблиц и колонок, оставшихся в отчёте, когда keepOldValues; таблицы и
        /// колонки, которых в отчёте больше нет, отбрасываются.
        /// </summary>
        public static DataSetDescription MergeFrom(DataSetDescription old, DataSetDescription current, bool keepOldValues)
        {
            if (current == null)
                return old;
            DataSetDescription result = new DataSetDescription { Name = current.Name };
            foreach (TableDescription table in current.Tables)
            {
                TableDescription oldTable = old == null || !keepOldValues ? null : old.FindTable(table.Name);
                TableDescription merged = new TableDescription
                {
                    Name = table.Name,
                    Caption = oldTable != null && !string.IsNullOrEmpty(oldTable.Caption) ? oldTable.Caption : table.Caption,
                    Export = oldTable != null ? oldTable.Export : table.Export
                };
                foreach (ColumnDescription column in table.Columns)
                {
                    ColumnDescription oldColumn = oldTable == null ? null : oldTable.FindColumn(column.Name);
                    merged.Columns.Add(new ColumnDescription
                    {
                        Name = column.Name,
                        Caption = oldColumn != null && !string.IsNullOrEmpty(oldColumn.Caption) ? oldColumn.Caption : column.Caption,
                        Export = oldColumn != null ? oldColumn.Export : column.Export
                    });
                }
                result.Tables.Add(merged);
            }
            return result;
        }

        /// <summary>
        /// Настройки отчёта typeName как узел CSV_EXPORT с элементом DATASET; его InnerXml - текст
        /// файла настроек.
        /// </summary>
        public static XmlNode Serialize(string typeName, DataSetDescription settings)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(RootNode);
            doc.AppendChild(root);
            if (settings != null)
            {
                string name = settings.Name;
                settings.Name = typeName;
                settings.Serialize(root);
                settings.Name = name;
            }
            return root;
        }
    }
}
