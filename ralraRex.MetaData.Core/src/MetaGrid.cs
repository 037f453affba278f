/*
 * Holds the metadata for one grid of a plugin form: where it sits, the query that fills it, which
 * fields hold a row's id, guid, text and code, and the lists of columns, filters, actions and
 * event handlers. Serialize writes each value under an element named after its property and writes
 * each list under a container element with a fixed item name. Deserialize reads the same names and
 * passes each list's base type, which is used for the items it reads. Every list setter turns null
 * into an empty list, so serialization always has lists to walk.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Таблица формы плагина в метаданных: запрос, ключевые поля, колонки, фильтры, действия и
    /// обработчики событий.
    /// </summary>
    [Serializable]
    public class MetaGrid : MetaBaseObject
    {
        /// <summary>
        /// Written as the enum member name. Deserialize uses One when the stored text is missing or
        /// does not parse.
        /// </summary>
        private EGridPosition gridPosition;
        private string queryCommon;
        private string rowId;
        private string rowGuid;
        private string rowText;
        private string rowCode;
        /// <summary>
        /// Each list starts empty, and its setter turns null into a new empty list, so the list
        /// fields are never null.
        /// </summary>
        private List<MetaGridColumn> columns = new List<MetaGridColumn>();
        private List<MetaFilter> metaFilterList = new List<MetaFilter>();
        private List<MetaActionPluginGrid> metaActionGrid = new List<MetaActionPluginGrid>();
        /// <summary>
        /// Typed as MetaBaseObject, so handlers of different kinds can be kept in one list.
        /// </summary>
        private List<MetaBaseObject> events = new List<MetaBaseObject>();

        public EGridPosition GridPosition
        {
            get { return gridPosition; }
            set { gridPosition = value; }
        }

        /// <summary>
        /// Запрос, который заполняет таблицу.
        /// </summary>
        public string QueryCommon
        {
            get { return queryCommon; }
            set { queryCommon = value; }
        }

        /// <summary>
        /// Поле числового ключа строки.
        /// </summary>
        public string RowId
        {
            get { return rowId; }
            set { rowId = value; }
        }

        /// <summary>
        /// Поле глобального ключа строки.
        /// </summary>
        public string RowGuid
        {
            get { return rowGuid; }
            set { rowGuid = value; }
        }

        /// <summary>
        /// Поле с текстом строки.
        /// </summary>
        public string RowText
        {
            get { return rowText; }
            set { rowText = value; }
        }

        /// <summary>
        /// Поле с кодом строки.
        /// </summary>
        public string RowCode
        {
            get { return rowCode; }
            set { rowCode = value; }
        }

        public List<MetaGridColumn> Columns
        {
            get { return columns; }
            set { columns = value ?? new List<MetaGridColumn>(); }
        }

        public List<MetaFilter> MetaFilterList
        {
            get { return metaFilterList; }
            set { metaFilterList = value ?? new List<MetaFilter>(); }
        }

        public List<MetaActionPluginGrid> MetaActionGrid
        {
            get { return metaActionGrid; }
            set { metaActionGrid = value ?? new List<MetaActionPluginGrid>(); }
        }

        /// <summary>
        /// Обработчики событий таблицы (раскраска строк и ячеек, отрисовка).
        /// </summary>
        public List<MetaBaseObject> Events
        {
            get { return events; }
            set { events = value ?? new List<MetaBaseObject>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            // The name, not the number, is written, and Deserialize reads it back with
            // Enum.TryParse.
            Utils.AddNode(node, "GridPosition", gridPosition.ToString());
            Utils.AddNode(node, "QueryCommon", queryCommon);
            Utils.AddNode(node, "RowId", rowId);
            Utils.AddNode(node, "RowGuid", rowGuid);
            Utils.AddNode(node, "RowText", rowText);
            Utils.AddNode(node, "RowCode", rowCode);
            // The container name matches the property and each item element uses the class name.
            // Deserialize reads the same pairs back.
            SerializeList(node, "Columns", "MetaGridColumn", columns);
            SerializeList(node, "MetaFilterList", "MetaFilter", metaFilterList);
            SerializeList(node, "MetaActionGrid", "MetaActionPluginGrid", metaActionGrid);
            SerializeList(node, "Events", "MetaBaseObject", events);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            EGridPosition position;
            // Any text that does not parse as an EGridPosition member, including a missing
            // element, becomes EGridPosition.One.
            gridPosition = Enum.TryParse(Utils.GetString(node, "GridPosition"), out position) ? position : EGridPosition.One;
            queryCommon = Utils.GetString(node, "QueryCommon");
            rowId = Utils.GetString(node, "RowId");
            rowGuid = Utils.GetString(node, "RowGuid");
            rowText = Utils.GetString(node, "RowText");
            rowCode = Utils.GetString(node, "RowCode");
            // Each call passes the existing list instance with its container name, item element
            // name and base type, matching the pairs Serialize writes.
            DeserializeList(node, "Columns", "MetaGridColumn", columns, typeof(MetaGridColumn));
            DeserializeList(node, "MetaFilterList", "MetaFilter", metaFilterList, typeof(MetaFilter));
            DeserializeList(node, "MetaActionGrid", "MetaActionPluginGrid", metaActionGrid, typeof(MetaActionPluginGrid));
            DeserializeList(node, "Events", "MetaBaseObject", events, typeof(MetaBaseObject));
        }
    }
}
