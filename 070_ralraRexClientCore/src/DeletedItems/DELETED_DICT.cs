using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Client.Core.DeletedItems
{
    /// <summary>
    /// Данные по справочнику к удалению
    /// </summary>
    public class DELETED_DICT : ITableEditorItem
    {
        /// <summary>
        /// Наименование основной таблицы
        /// </summary>
        private string table_name;

        /// <summary>
        /// Наименование основной таблицы описательное
        /// </summary>
        private string table_name_descr;

        /// <summary>
        /// Значение в таблице
        /// </summary>
        private long id;

        /// <summary>
        /// Глобальное значение ссылки
        /// </summary>
        private Guid id_global;

        /// <summary>
        /// Наименование
        /// </summary>
        private string name;

        /// <summary>
        /// Метод перегенерации данных в виде Xml
        /// </summary>
        /// <param name="root">Основной узел в XML (может быть пустым)</param>
        public void ToXml(System.Xml.XmlNode root)
        {
            // The element name is the table name itself, so TABLE_NAME must be a valid XML name;
            // null or empty values make node creation fail.
            var tableNode = Utils.AddNode(root, TABLE_NAME);
            Utils.AddNode(tableNode, "ID", id);
            Utils.AddNode(tableNode, "ID_GLOBAL", id_global);
        }

        /// <summary>
        /// Наименование основной таблицы
        /// </summary>
        public string TABLE_NAME
        {
            get { return table_name; }
            set { table_name = value; }
        }

        /// <summary>
        /// Наименование основной таблицы описательное
        /// </summary>
        public string TABLE_NAME_DESCR
        {
            get { return table_name_descr; }
            set { table_name_descr = value; }
        }

        /// <summary>
        /// Значение в таблице
        /// </summary>
        public long ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Глобальное значение ссылки
        /// </summary>
        public Guid ID_GLOBAL
        {
            get { return id_global; }
            set { id_global = value; }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Выбранный/невыбранный
        /// </summary>
        private bool selected = true;

        /// <summary>
        /// Выбранный/невыбранный
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }
    }
}
