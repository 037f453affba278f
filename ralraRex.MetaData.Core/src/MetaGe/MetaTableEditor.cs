/*
 * Holds the metadata for an editor table: the row type, the ordered list of column descriptions,
 * and a flag that tells the control to keep the user's layout. Serialize writes these below the
 * base object's data. Deserialize reads them back and re-creates each column as the class named in
 * its TYPE element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Описание таблицы редактора строк документа: тип строки и колонки.
    /// </summary>
    [Serializable]
    public class MetaTableEditor : MetaTypedObject
    {
        private MetaNetType itemType = new MetaNetType();
        private List<MetaGeColumn> columns = new List<MetaGeColumn>();
        private bool saveSettings;

        public MetaTableEditor()
            : base(EMetaType.TableEditor)
        {
        }

        /// <summary>
        /// Тип строки таблицы.
        /// </summary>
        public MetaNetType ItemType
        {
            get { return itemType; }
            // A null value becomes an empty type description, so Serialize and Deserialize never
            // meet a null itemType.
            set { itemType = value ?? new MetaNetType(); }
        }

        /// <summary>
        /// Таблица запоминает раскладку колонок пользователя (ширину, порядок, видимость).
        /// </summary>
        public bool SaveSettings
        {
            get { return saveSettings; }
            set { saveSettings = value; }
        }

        public List<MetaGeColumn> Columns
        {
            get { return columns; }
            // A null value becomes an empty list, so the foreach in Serialize always has a list to
            // walk.
            set { columns = value ?? new List<MetaGeColumn>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            itemType.Serialize(Utils.AddNode(node, "ItemType"));
            Utils.AddNode(node, "SaveSettings", saveSettings);
            XmlNode list = Utils.AddNode(node, "Columns");
            foreach (MetaGeColumn column in columns)
                column.Serialize(Utils.AddNode(list, "MetaGeColumn"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Starts from a fresh object, so nothing from an earlier load survives when the
            // ItemType element is missing.
            itemType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("ItemType");
            if (typeNode != null)
                itemType.Deserialize(typeNode);
            saveSettings = Utils.GetBool(node, "SaveSettings");
            // Empties the existing list instead of making a new one, so a list taken earlier from
            // Columns sees the loaded columns.
            columns.Clear();
            XmlNodeList nodes = node.SelectNodes("Columns/MetaGeColumn");
            if (nodes == null)
                return;
            foreach (XmlNode columnNode in nodes)
            {
                // If the stored name resolves to no type, or to a type not derived from
                // MetaGeColumn, the base column class is used instead.
                Type type = FindType(Utils.GetString(columnNode, "TYPE") ?? string.Empty);
                if (type == null || !typeof(MetaGeColumn).IsAssignableFrom(type))
                    type = typeof(MetaGeColumn);
                // The chosen class must have a public parameterless constructor for Activator to
                // create it.
                MetaGeColumn column = (MetaGeColumn)Activator.CreateInstance(type);
                column.Deserialize(columnNode);
                columns.Add(column);
            }
        }
    }
}
