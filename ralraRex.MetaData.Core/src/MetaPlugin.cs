/*
 * Describes a plugin form: its grids, its components and two flags for filter settings and catalog
 * rights. Both lists are never null, because their setters replace null with an empty list.
 * CheckValues walks the grids, their actions and the components, and reports every missing code,
 * query or type in one exception. Serialize and Deserialize store the flags and both lists after
 * the base typed object's data, using the same container and item element names on both sides.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Форма плагина в метаданных: таблицы и компоненты.
    /// </summary>
    [Serializable]
    public class MetaPlugin : MetaTypedObject
    {
        private List<MetaGrid> metaGrids = new List<MetaGrid>();
        private List<MetaComponent> components = new List<MetaComponent>();
        private bool saveSettings;
        private bool useCatalog;

        /// <summary>
        /// A plugin always starts as kind MetaPlugin; Deserialize may still replace the kind from
        /// XML.
        /// </summary>
        public MetaPlugin()
            : base(EMetaType.MetaPlugin)
        {
        }

        public List<MetaGrid> MetaGrids
        {
            get { return metaGrids; }
            set { metaGrids = value ?? new List<MetaGrid>(); }
        }

        public List<MetaComponent> Components
        {
            get { return components; }
            set { components = value ?? new List<MetaComponent>(); }
        }

        /// <summary>
        /// Форма сохраняет настройки фильтров между запусками.
        /// </summary>
        public bool SaveSettings
        {
            get { return saveSettings; }
            set { saveSettings = value; }
        }

        /// <summary>
        /// Права на форму задаются по справочникам (каталогам).
        /// </summary>
        public bool UseCatalog
        {
            get { return useCatalog; }
            set { useCatalog = value; }
        }

        /// <summary>
        /// Проверяет описание: у формы есть код, у таблиц - запрос, у компонентов и действий -
        /// тип. Ошибка - исключение со списком найденного.
        /// </summary>
        public void CheckValues()
        {
            // All problems are gathered before anything is thrown, so one call reports every
            // missing value, not just the first.
            StringBuilder errors = new StringBuilder();
            if (string.IsNullOrEmpty(Mnemocode))
                errors.AppendLine("Не задан код плагина");
            foreach (MetaGrid grid in metaGrids)
            {
                if (string.IsNullOrEmpty(grid.QueryCommon))
                    errors.AppendLine(string.Format("Таблица [{0}]: не задан запрос", grid.Name));
                foreach (MetaActionPluginGrid action in grid.MetaActionGrid)
                {
                    if (string.IsNullOrEmpty(action.NetType.TypeName))
                        errors.AppendLine(string.Format("Таблица [{0}]: у действия [{1}] не задан тип", grid.Name, action.Text));
                }
            }
            foreach (MetaComponent component in components)
            {
                if (string.IsNullOrEmpty(component.MetaNetType.TypeName))
                    errors.AppendLine(string.Format("Компонент [{0}]: не задан тип", component.Name));
            }
            // Nothing is thrown while the builder stays empty; otherwise the message is the plugin
            // code, a line break and the collected lines, e.g. an empty code plus a grid G without
            // a query gives two lines.
            if (errors.Length > 0)
                throw new InvalidOperationException(string.Format("Плагин [{0}]:{1}{2}", Mnemocode, Environment.NewLine, errors));
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "SaveSettings", saveSettings);
            Utils.AddNode(node, "UseCatalog", useCatalog);
            SerializeList(node, "MetaGrids", "MetaGrid", metaGrids);
            SerializeList(node, "Components", "MetaComponent", components);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            saveSettings = Utils.GetBool(node, "SaveSettings");
            useCatalog = Utils.GetBool(node, "UseCatalog");
            // The container and item names mirror those in Serialize above, so the two must be
            // changed together.
            DeserializeList(node, "MetaGrids", "MetaGrid", metaGrids, typeof(MetaGrid));
            DeserializeList(node, "Components", "MetaComponent", components, typeof(MetaComponent));
        }
    }
}
