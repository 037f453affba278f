using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Отчёт *по товарам"
    /// </summary>
    [Serializable]
    public class REPORT_GOODS
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public REPORT_GOODS() { }
        #endregion
        #region Реализация методов
        #region Метод ToXml(datamodel v1.0)
        /// <summary>
        /// Метод создает XML-представление объекта бизнес-класса
        /// </summary>
        /// <param name="doc">Xml-документ</param>
        /// <param name="root">Корневой узел Xml-документа</param>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            // Only the key, name, text and description are written; no user element, unlike
            // ACCOUNT and ECONOMY_OPERATION.
            Utils.AddNode(root, "ID_REPORT_GOODS", this.ID_REPORT_GOODS);
            Utils.AddNode(root, "NAME", this.NAME);
            Utils.AddNode(root, "TEXT", this.TEXT);
            Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
        }
        #endregion
        #endregion
        #region Реализация свойств
        /// <summary>
        /// Первичный ключ объекта
        /// </summary>
        [TableKeyField]
        public Int64 ID_REPORT_GOODS
        {
            get { return id_report_goods; }
            set { id_report_goods = value; }
        }
        /// <summary>
        /// Zero until a stored key is assigned; ECONOMY_OPERATION.ID_REPORT_GOODS refers to this
        /// value.
        /// </summary>
        private Int64 id_report_goods = 0;
        /// <summary>
        /// Имя отчета
        /// </summary>
        [TableField]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Unlike the other business objects, the strings here are null by default, so ToXml
        /// receives null for fields that were never set.
        /// </summary>
        private string name;
        /// <summary>
        /// Запрос
        /// </summary>
        [TableField]
        public string TEXT
        {
            get { return text; }
            set { text = value; }
        }
        private string text;
        /// <summary>
        /// Описание
        /// </summary>
        [TableField]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        private string description;
        #endregion
    }
}
