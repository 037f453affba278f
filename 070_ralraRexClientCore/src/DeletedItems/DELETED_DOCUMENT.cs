using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Client.Core.DeletedItems
{
    /// <summary>
    /// Удаляемый документ
    /// </summary>
    public class DELETED_DOCUMENT : ITableEditorItem
    {
        /// <summary>
        /// Наименование таблицы
        /// </summary>
        private string table_name;

        /// <summary>
        /// Наименование таблицы (описательная часть)
        /// </summary>
        private string table_name_descr;
        
        /// <summary>
        /// Глобальная ссылка
        /// </summary>
        private Guid id_global;
        
        /// <summary>
        /// Мнемокод документа
        /// </summary>
        private string mnemocode;

        /// <summary>
        /// Дата документа
        /// </summary>
        private DateTime date;

        /// <summary>
        /// Метод перегенерации данных в виде Xml
        /// </summary>
        /// <param name="root">Основной узел в XML (может быть пустым)</param>
        public void ToXml(System.Xml.XmlNode root)
        {
            // Only the global id is sent for a document; mnemocode, date and description are for
            // display.
            var tableNode = Utils.AddNode(root, TABLE_NAME);
            Utils.AddNode(tableNode, "ID_GLOBAL", id_global);
        }

        /// <summary>
        /// Наименование таблицы
        /// </summary>
        public string TABLE_NAME
        {
            get { return table_name; }
            set { table_name = value; }
        }

        /// <summary>
        /// Наименование таблицы (описательная часть)
        /// </summary>
        public string TABLE_NAME_DESCR
        {
            get { return table_name_descr; }
            set { table_name_descr = value; }
        }

        /// <summary>
        /// Глобальная ссылка
        /// </summary>
        public Guid ID_GLOBAL
        {
            get { return id_global; }
            set { id_global = value; }
        }

        /// <summary>
        /// Мнемокод документа
        /// </summary>
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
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
