/*
 * Holds the CSV export settings for a report and converts them to and from XML. Deserialize picks
 * one DATASET element from a document, then reads its direct TABLE children and their direct
 * COLUMN children into TableDescription and ColumnDescription objects. Serialize writes the same
 * shape back under a given node. The element is picked by an ordinal name comparison, while
 * FindTable compares names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.CommonEx.Reporting.CSVExport
{
    /// <summary>
    /// Настройки выгрузки данных отчёта в CSV: какие таблицы набора данных и какие их колонки
    /// выгружаются и под какими заголовками. В XML - элемент DATASET с атрибутом NAME (тип отчёта),
    /// внутри элементы TABLE и COLUMN с атрибутами NAME, CAPTION и EXPORT (1/0).
    /// </summary>
    [Serializable]
    public class DataSetDescription
    {
        public const string DataSetNode = "DATASET";
        private const string TableNode = "TABLE";
        private const string ColumnNode = "COLUMN";

        private List<TableDescription> tables = new List<TableDescription>();

        public string Name { get; set; }

        public List<TableDescription> Tables
        {
            get { return tables; }
            // Null is replaced with an empty list, so Tables is never null.
            set { tables = value ?? new List<TableDescription>(); }
        }

        public TableDescription FindTable(string name)
        {
            // Returns the first table whose name matches ignoring case, or null.
            return tables.Find(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Настройки отчёта typeName из документа (элемент DATASET с этим именем или, если имени
        /// нет ни у одного, первый DATASET); null, если их там нет.
        /// </summary>
        public static DataSetDescription Deserialize(XmlDocument doc, string typeName)
        {
            if (doc == null || doc.DocumentElement == null)
                return null;
            XmlElement found = null;
            List<XmlElement> candidates = new List<XmlElement>();
            // GetElementsByTagName lists descendants only, so the root is added separately when it
            // is itself a DATASET.
            if (doc.DocumentElement.Name == DataSetNode)
                candidates.Add(doc.DocumentElement);
            foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName(DataSetNode))
                candidates.Add(element);
            // An exact NAME match wins at once; otherwise the first element with an empty or
            // missing NAME is kept as the fallback. Example: elements NAME="" and NAME="Sales"
            // give the second for "Sales" and the first for "Stock". If every element is named and
            // none matches, the result is null.
            foreach (XmlElement element in candidates)
            {
                string name = element.GetAttribute("NAME");
                if (string.Equals(name, typeName, StringComparison.Ordinal))
                {
                    found = element;
                    break;
                }
                if (found == null && string.IsNullOrEmpty(name))
                    found = element;
            }
            return found == null ? null : Deserialize(found, typeName);
        }

        private static DataSetDescription Deserialize(XmlElement element, string typeName)
        {
            // The result takes typeName as its name even when the fallback element had none.
            DataSetDescription result = new DataSetDescription { Name = typeName };
            foreach (XmlNode tableNode in element.ChildNodes)
            {
                XmlElement tableElement = tableNode as XmlElement;
                // Only direct children are read; other element names, text and comments are
                // skipped.
                if (tableElement == null || tableElement.Name != TableNode)
                    continue;
                // EXPORT is false only for the exact text "0"; a missing attribute reads as empty
                // and means exported.
                TableDescription table = new TableDescription
                {
                    Name = tableElement.GetAttribute("NAME"),
                    Caption = tableElement.GetAttribute("CAPTION"),
                    Export = tableElement.GetAttribute("EXPORT") != "0"
                };
                foreach (XmlNode columnNode in tableElement.ChildNodes)
                {
                    XmlElement columnElement = columnNode as XmlElement;
                    if (columnElement == null || columnElement.Name != ColumnNode)
                        continue;
                    table.Columns.Add(new ColumnDescription
                    {
                        Name = columnElement.GetAttribute("NAME"),
                        Caption = columnElement.GetAttribute("CAPTION"),
                        Export = columnElement.GetAttribute("EXPORT") != "0"
                    });
                }
                result.Tables.Add(table);
            }
            return result;
        }

        /// <summary>Добавляет настройки элементом DATASET в узел parent.</summary>
        public XmlElement Serialize(XmlNode parent)
        {
            // parent may be the document itself, whose OwnerDocument is null, or any node inside a
            // document.
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement dataSet = doc.CreateElement(DataSetNode);
            // Null names and captions are written as empty attributes, which Deserialize reads
            // back as empty strings.
            dataSet.SetAttribute("NAME", Name ?? string.Empty);
            foreach (TableDescription table in tables)
            {
                XmlElement tableElement = doc.CreateElement(TableNode);
                tableElement.SetAttribute("NAME", table.Name ?? string.Empty);
                tableElement.SetAttribute("CAPTION", table.Caption ?? string.Empty);
                tableElement.SetAttribute("EXPORT", table.Export ? "1" : "0");
                foreach (ColumnDescription column in table.Columns)
                {
                    XmlElement columnElement = doc.CreateElement(ColumnNode);
                    columnElement.SetAttribute("NAME", column.Name ?? string.Empty);
                    columnElement.SetAttribute("CAPTION", column.Caption ?? string.Empty);
                    columnElement.SetAttribute("EXPORT", column.Export ? "1" : "0");
                    tableElement.AppendChild(columnElement);
                }
                dataSet.AppendChild(tableElement);
            }
            // The new element is appended after any existing children of parent and is also
            // returned.
            parent.AppendChild(dataSet);
            return dataSet;
        }
    }
}
