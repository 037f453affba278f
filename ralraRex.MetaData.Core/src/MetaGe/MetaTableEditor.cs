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
            set { columns = value ?? new List<MetaGeColumn>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            itemType.Serialize(Utils.AddNode(node, "ITEM_TYPE"));
            Utils.AddNode(node, "SAVE_SETTINGS", saveSettings);
            XmlNode list = Utils.AddNode(node, "COLUMNS");
            foreach (MetaGeColumn column in columns)
                column.Serialize(Utils.AddNode(list, "COLUMN"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            itemType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("ITEM_TYPE");
            if (typeNode != null)
                itemType.Deserialize(typeNode);
            saveSettings = Utils.GetBool(node, "SAVE_SETTINGS");
            columns.Clear();
            XmlNodeList nodes = node.SelectNodes("COLUMNS/COLUMN");
            if (nodes == null)
                return;
            foreach (XmlNode columnNode in nodes)
            {
                Type type = FindType(Utils.GetString(columnNode, "TYPE") ?? string.Empty);
                if (type == null || !typeof(MetaGeColumn).IsAssignableFrom(type))
                    type = typeof(MetaGeColumn);
                MetaGeColumn column = (MetaGeColumn)Activator.CreateInstance(type);
                column.Deserialize(columnNode);
                columns.Add(column);
            }
        }
    }
}
