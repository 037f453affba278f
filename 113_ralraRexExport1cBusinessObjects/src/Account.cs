/*
 * Holds the fields of an account business object and writes them as child XML nodes under a node
 * supplied by the caller. Each property is a plain wrapper over a backing field and is marked for
 * table mapping, with ID_ACCOUNT flagged as the key field. ToXml reads the properties in a fixed
 * order and then adds the modifying user's global id, taken from the current security context.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Счет"
    /// </summary>
    [Serializable]
    public class ACCOUNT
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public ACCOUNT() { }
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
            // Nodes are added under root in this fixed order, each through Utils.AddNode with the
            // element name spelled out. Renaming a property therefore does not change the XML
            // element name.
            Utils.AddNode(root, "ID_ACCOUNT", this.ID_ACCOUNT);
            Utils.AddNode(root, "ID_ACCOUNT_GLOBAL", this.ID_ACCOUNT_GLOBAL);
            Utils.AddNode(root, "ID_SUBCONTO", this.ID_SUBCONTO);
            Utils.AddNode(root, "CODE", this.CODE);
            Utils.AddNode(root, "NAME", this.NAME);
            Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
            Utils.AddNode(root, "COMMENT", this.COMMENT);
            // ID_USER_MODIFIED is not a field of the object. It is read from SecurityContextEx
            // when ToXml runs, so the same account written by two different users yields different
            // XML.
            Utils.AddNode(root, "ID_USER_MODIFIED", SecurityContextEx.Context.User.Id_user_global);
        }
        #endregion
        #endregion
        #region Реализация свойств
        /// <summary>
        /// Идентификатор счета
        /// </summary>
        [TableKeyField]
        public Int64 ID_ACCOUNT
        {
            get { return id_account; }
            set { id_account = value; }
        }
        /// <summary>
        /// Starts at 0 for a new object. Unlike the other properties, it carries TableKeyField
        /// rather than TableField.
        /// </summary>
        private Int64 id_account = 0;
        /// <summary>
        /// Глобальный идентификатор счета
        /// </summary>
        [TableField]
        public Guid ID_ACCOUNT_GLOBAL
        {
            get { return id_account_global; }
            set { id_account_global = value; }
        }
        /// <summary>
        /// Each new instance gets its own fresh Guid, so two objects built without assignment never
        /// share a global id.
        /// </summary>
        private Guid id_account_global = Guid.NewGuid();
        /// <summary>
        /// Идентификатор субконто
        /// </summary>
        [TableField]
        public Int64 ID_SUBCONTO
        {
            get { return id_subconto; }
            set { id_subconto = value; }
        }
        private Int64 id_subconto;
        /// <summary>
        /// Код счета
        /// </summary>
        [TableField]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        private string code = "";
        /// <summary>
        /// Наименование счета
        /// </summary>
        [TableField]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        private string name = "";
        /// <summary>
        /// Описание счета
        /// </summary>
        [TableField]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        private string description = "";
        /// <summary>
        /// Комментарий счета
        /// </summary>
        [TableField]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }
        private string comment = "";
        #endregion
    }
}
