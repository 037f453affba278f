/*
 * Describes an economic operation business object and writes it as XML child nodes. Besides code,
 * name and text fields, it carries a column-name string, a column-expression string, a link to a
 * goods report by numeric id, and two flags that control posting. ToXml writes the eleven
 * properties in declaration order and then appends the current user's global id from the security
 * context.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Экономическая операция"
    /// </summary>
    [Serializable]
    public class ECONOMY_OPERATION
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public ECONOMY_OPERATION() { }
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
            // Element names are literal strings, so the XML shape is fixed here and does not
            // depend on property names.
            Utils.AddNode(root, "ID_ECONOMY_OPERATION", this.ID_ECONOMY_OPERATION);
            Utils.AddNode(root, "ID_ECONOMY_OPERATION_GLOBAL", this.ID_ECONOMY_OPERATION_GLOBAL);
            Utils.AddNode(root, "CODE", this.CODE);
            Utils.AddNode(root, "NAME", this.NAME);
            Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
            Utils.AddNode(root, "COMMENT", this.COMMENT);
            Utils.AddNode(root, "CONTENT_NAME", this.CONTENT_NAME);
            // Only the numeric report key is written here; the report's own fields are not
            // embedded.
            Utils.AddNode(root, "ID_REPORT_GOODS", this.ID_REPORT_GOODS);
            Utils.AddNode(root, "CONTENT_EXPRESSION", this.CONTENT_EXPRESSION);
            Utils.AddNode(root, "DATE_DOCUMENT_BASE", this.DATE_DOCUMENT_BASE);
            Utils.AddNode(root, "GROUP_SUBCONTO", this.GROUP_SUBCONTO);
            // The modifying user comes from SecurityContextEx at call time rather than from a
            // stored field, so the output depends on who runs the export.
            Utils.AddNode(root, "ID_USER_MODIFIED", SecurityContextEx.Context.User.Id_user_global);
        }
        #endregion
        #endregion
        #region Реализация свойств
        /// <summary>
        /// Первичный ключ объекта
        /// </summary>
        [TableKeyField]
        public Int64 ID_ECONOMY_OPERATION
        {
            get { return id_economy_operation; }
            set { id_economy_operation = value; }
        }
        private Int64 id_economy_operation = 0;
        /// <summary>
        /// Глобальный идентификатор
        /// </summary>
        [TableField]
        public Guid ID_ECONOMY_OPERATION_GLOBAL
        {
            get { return id_economy_operation_global; }
            set { id_economy_operation_global = value; }
        }
        /// <summary>
        /// Generated per instance, so every new operation gets a distinct global id unless the
        /// property is overwritten.
        /// </summary>
        private Guid id_economy_operation_global = Guid.NewGuid();
        /// <summary>
        /// Код
        /// </summary>
        [TableField]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        private string code = "";
        /// <summary>
        /// Наименование
        /// </summary>
        [TableField]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        private string name = "";
        /// <summary>
        /// Описание
        /// </summary>
        [TableField]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        private string description = "";
        /// <summary>
        /// Комментарий
        /// </summary>
        [TableField]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }
        private string comment = "";
        /// <summary>
        /// Наименование колонок
        /// </summary>
        [TableField]
        public string CONTENT_NAME
        {
            get { return content_name; }
            set { content_name = value; }
        }
        /// <summary>
        /// Initialized to an empty string, as are the other text fields, so reading a fresh object
        /// never yields null for them.
        /// </summary>
        private string content_name = "";
        /// <summary>
        /// Ссылка на отчет
        /// </summary>
        [TableField]
        public Int64 ID_REPORT_GOODS
        {
            get { return id_report_goods; }
            set { id_report_goods = value; }
        }
        /// <summary>
        /// Has no initializer, so a fresh object holds 0 here.
        /// </summary>
        private Int64 id_report_goods;
        /// <summary>
        /// Выражения колонок
        /// </summary>
        [TableField]
        public string CONTENT_EXPRESSION
        {
            get { return content_expression; }
            set { content_expression = value; }
        }
        /// <summary>
        /// Paired with CONTENT_NAME. Both are free-form strings, and this class enforces no format
        /// on either.
        /// </summary>
        private string content_expression = "";
        /// <summary>
        /// Брать дату базового документат
        /// </summary>
        [TableField]
        public Boolean DATE_DOCUMENT_BASE
        {
            get { return date_document_base; }
            set { date_document_base = value; }
        }
        /// <summary>
        /// Defaults to false, so a fresh operation does not take the base document's date.
        /// </summary>
        private Boolean date_document_base = false;
        /// <summary>
        /// True - одна проводка на один счет по контрагенту на сумму итога отчета, False - одна проводка на одну строку отчета
        /// </summary>
        [TableField]
        public Boolean GROUP_SUBCONTO
        {
            get { return group_subconto; }
            set { group_subconto = value; }
        }
        /// <summary>
        /// Defaults to true, so a fresh operation posts one entry per account per counterparty for
        /// the report total, rather than one entry per report line.
        /// </summary>
        private Boolean group_subconto = true;
        #endregion
    }
}
