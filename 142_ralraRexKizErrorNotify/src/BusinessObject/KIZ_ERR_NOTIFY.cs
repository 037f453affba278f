namespace ralraRex.Kiz.ErrorNotify.BusinessObject
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using MetaData.Core;

    /// <summary>  Сообщение об ошибках КИЗ. </summary>
    [Serializable]
    public class KIZ_ERR_NOTIFY
    {
        /// <summary>  Инициализирует новый экземпляр. </summary>
        public KIZ_ERR_NOTIFY()
        {
            // Both lists start empty so ToXml can enumerate them without null checks; MESSAGES is
            // not initialised and stays null.
            ROLES = new List<KIZ_ERR_NOTIFY_2_USER_ROLE>();
            KIZ_DOCS = new List<KIZ_ERR_NOTIFY_2_KIZ_DOC>();
        }

        /// <summary>
        ///  Инициализирует новый экземпляр указанным глобальным идентификатором.
        /// </summary>
        /// <param name="idKizErrNotifyGlobal">
        ///  Глобальный идентификатор оповещения об ошибках КИЗ.
        /// </param>
        public KIZ_ERR_NOTIFY(Guid idKizErrNotifyGlobal)
            : this()
        {
            ID_KIZ_ERR_NOTIFY_GLOBAL = idKizErrNotifyGlobal;
        }

        /// <summary>
        ///  Инициализирует новый экземпляр из значений XML.
        /// </summary>
        /// <param name="root">  The root. </param>
        public KIZ_ERR_NOTIFY(XmlNode root)
        {
            // Missing elements are read through Utils helpers, so absent fields fall back to their
            // defaults rather than failing here.
            ID_KIZ_ERR_NOTIFY_GLOBAL = Utils.GetGuid(root, "ID_KIZ_ERR_NOTIFY_GLOBAL");
            NAME = Utils.GetString(root, "NAME");
            ID_KIZ_ERR_CODE_GLOBAL = Utils.GetGuid(root, "ID_KIZ_ERR_CODE_GLOBAL");
            ERR_TEXT = Utils.GetString(root, "ERR_TEXT");
            ERR_CODE = Utils.GetString(root, "ERR_CODE");
            ERR_DESCRIPTION = Utils.GetString(root, "ERR_DESCRIPTION");
            ID_META_REPORT_GLOBAL = Utils.GetGuid(root, "ID_META_REPORT_GLOBAL");

            // This constructor does not chain to the default one, so the lists must be created
            // explicitly even when a node is absent.
            var rolesNode = root.SelectSingleNode("ROLES");
            ROLES = new List<KIZ_ERR_NOTIFY_2_USER_ROLE>();
            
            if(rolesNode != null)
                foreach (XmlNode row in rolesNode.ChildNodes)
                {
                    // Every child of ROLES is taken as a role id whatever its element name; ToXml
                    // writes them as ID_ROLE.
                    var id = Utils.GetGuid(row.InnerText);
                    // Each link carries the parent's id, so ID_KIZ_ERR_NOTIFY_GLOBAL must already
                    // be set above.
                    ROLES.Add(new KIZ_ERR_NOTIFY_2_USER_ROLE { ID_ROLE = id, ID_KIZ_ERR_NOTIFY_GLOBAL = ID_KIZ_ERR_NOTIFY_GLOBAL });
                }

            var docsNode = root.SelectSingleNode("DOC_TYPES");
            KIZ_DOCS = new List<KIZ_ERR_NOTIFY_2_KIZ_DOC>();
            
            if(docsNode != null)
                foreach (XmlNode row in docsNode.ChildNodes)
                {
                    // The value is parsed before the emptiness check, so the check only decides
                    // whether the parsed id is kept.
                    var id = Utils.GetLong(row.InnerText);
                    // Empty entries are skipped so a blank node does not add a document-type link.
                    if (row != null && !string.IsNullOrEmpty(row.InnerText))
                        KIZ_DOCS.Add(new KIZ_ERR_NOTIFY_2_KIZ_DOC { ID_TABLE_DATA = id, ID_KIZ_ERR_NOTIFY_GLOBAL = ID_KIZ_ERR_NOTIFY_GLOBAL });
                }
        }

        /// <summary>
        ///  Gets или sets the идентификатор оповещения об ошибках КИЗ.
        /// </summary>
        /// <value>  Идентификатор оповещения об ошибках КИЗ. </value>
        public long ID_KIZ_ERR_NOTIFY { get; set; }

        /// <summary>
        ///  Gets или sets the глобальный идентификатор оповещения об
        ///  ошибках КИЗ.
        /// </summary>
        /// <value>
        ///  Глобальный идентификатор оповещения об ошибках КИЗ.
        /// </value>
        public Guid ID_KIZ_ERR_NOTIFY_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the наименование оповещения об ошибках КИЗ.
        /// </summary>
        /// <value>  Наименование оповещения об ошибках КИЗ.  </value>
        public string NAME { get; set; }

        /// <summary>
        ///  Gets or sets the глобальный идентификатор ошибки.
        /// </summary>
        /// <value>  Глобальный идентификатор ошибки.   .  </value>
        public Guid ID_KIZ_ERR_CODE_GLOBAL { get; set; }

        /// <summary>  Gets или sets the код ошибки КИЗ. </summary>
        /// <value>  The код ошибки КИЗ .</value>
        public string ERR_CODE { get; set; }

        /// <summary>  Gets или sets the описание ошибки. </summary>
        /// <value>  The описание ошибки. </value>
        public string ERR_DESCRIPTION { get; set; }

        /// <summary>  Текст ошибки . </summary>
        public string ERR_TEXT { get; set; }

        public Guid ID_META_REPORT_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the роли, которым необходимо показывать данное
        ///  оповещение.
        /// </summary>
        /// <value>  The роли. </value>
        public List<KIZ_ERR_NOTIFY_2_USER_ROLE> ROLES { get; set; }

        /// <summary>
        ///  Gets или sets the дата, когда данный справочник был удален (является неактуальным).
        /// </summary>
        /// <value>  Дата удаления записи. </value>
        public DateTime? DATE_DELETED { get; set; }

        /// <summary>
        ///  Gets или sets the сообщения об ошибках КИЗ.
        /// </summary>
        /// <value>The сообщения об ошибках КИЗ .</value>
        public List<KIZ_ERR_MESSAGE> MESSAGES { get; set; }

        /// <summary>
        ///  Gets или sets the типы документов,к которым привязывается
        ///  ошибка.
        /// </summary>
        /// <value>Типы документов.</value>
        public List<KIZ_ERR_NOTIFY_2_KIZ_DOC> KIZ_DOCS { get; set; }

        /// <summary>  Записывает объект в XML. </summary>
        /// <param name="root">  The root. </param>
        public void ToXml(XmlNode root)
        {
            // Element names here must match those read by the XmlNode constructor for the object
            // to round-trip.
            Utils.AddNode(root, "ID_KIZ_ERR_NOTIFY_GLOBAL", ID_KIZ_ERR_NOTIFY_GLOBAL);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "ID_KIZ_ERR_CODE_GLOBAL", ID_KIZ_ERR_CODE_GLOBAL);

            // Whitespace-only text is left out, so it reads back as whatever Utils.GetString
            // returns for a missing node.
            if (ERR_TEXT != null && ERR_TEXT.Trim() != string.Empty)
                Utils.AddNode(root, "ERR_TEXT", ERR_TEXT);

            Utils.AddNode(root, "ID_META_REPORT_GLOBAL", ID_META_REPORT_GLOBAL);

            // ERR_CODE and ERR_DESCRIPTION are written only when not null; an empty string is
            // still written.
            if (ERR_CODE != null)
                Utils.AddNode(root, "ERR_CODE", ERR_CODE);

            if (ERR_DESCRIPTION != null)
                Utils.AddNode(root, "ERR_DESCRIPTION", ERR_DESCRIPTION);

            // ROLES and DOC_TYPES are always written, even empty, so the reader sees the container
            // node.
            var rolesNode = Utils.AddNode(root, "ROLES", (string)null);

            foreach (KIZ_ERR_NOTIFY_2_USER_ROLE item in ROLES)
            {
                Utils.AddNode(rolesNode, "ID_ROLE", item.ID_ROLE.ToString());
            }

            var xmlNode = Utils.AddNode(root, "DOC_TYPES", (string)null);
            foreach (KIZ_ERR_NOTIFY_2_KIZ_DOC item in KIZ_DOCS)
            {
                Utils.AddNode(xmlNode, "ID_DOC_TYPE", item.ID_TABLE_DATA);
            }
        }
    }
}
