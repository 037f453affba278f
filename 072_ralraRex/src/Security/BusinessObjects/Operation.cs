/*
 * Serializable Operation record: an id, a name, a description, a code and flags, plus the id and
 * name of the security object it belongs to and a folder id. Most properties carry display names
 * for presentation. OPERATION_NAME is derived on read rather than stored. The DataRow constructor
 * and ToXml have empty bodies.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using System.Xml;

namespace ralraRex.Security.BusinessObjects
{
    [Serializable]
    [DisplayNameEx("Операция")]
    public class Operation : BusinessObject
	{
        #region private fields
        protected long idOperation;
        protected string name;
        protected string description;
        protected bool visual;
        /// <summary>
        /// idSecurityObject and securityObjectName both refer to the owning security object; only
        /// the name feeds OPERATION_NAME.
        /// </summary>
        protected long idSecurityObject;
        protected bool pluginPermission;
        protected string code;
        protected bool systemOperation;
        protected string securityObjectName;
        protected long idFolder;
        #endregion

        public Operation()
        {
        }

        #region ctor(s)
        /// <summary>
        /// This constructor ignores the row, so every field keeps its default value, just as with
        /// the parameterless constructor.
        /// </summary>
        public Operation(DataRow row)
		{
		}
        #endregion

        #region XML conversion
        public void ToXml(XmlDocument doc, XmlNode root)
		{
		}
        #endregion

        [DisplayNameEx("#")] 
        public long ID_OPERATION { get { return idOperation; } set { idOperation = value; } }

        [DisplayNameEx("Название")] 
        public string NAME { get { return name; } set { name = value; } }

        [DisplayNameEx("Описание")] 
        public string DESCRIPTION { get { return description; } set { description = value; } }

        [DisplayNameEx("Визуально")] 
        public bool VISUAL { get { return visual; } set { visual = value; } }

        [DisplayNameEx("# объекта безопасности")] 
        public long ID_SECURITY_OBJECT { get { return idSecurityObject; } set { idSecurityObject = value; } }

        /// <summary>
        /// The only property here without a display name.
        /// </summary>
        public bool PLUGIN_PERMISSION { get { return pluginPermission; } set { pluginPermission = value; } }

        [DisplayNameEx("Код")] 
        public string CODE { get { return code; } set { code = value; } }

        [DisplayNameEx("Системная")] 
        public bool SYSTEM_OPERATION { get { return systemOperation; } set { systemOperation = value; } }

        [DisplayNameEx("Класс")]
        public string SECURITY_OBJECT_NAME { get { return securityObjectName; } set { securityObjectName = value; } }

        [DisplayNameEx("# каталога")] 
        public long ID_FOLDER { get { return idFolder; } set { idFolder = value; } }

        /// <summary>
        /// Read-only and rebuilt on every read from SECURITY_OBJECT_NAME and the name field joined
        /// by a dot. For example, Orders and Post give Orders.Post; a null security object name
        /// becomes empty in the concatenation and gives .Post.
        /// </summary>
        [DisplayNameEx("Полное название")] 
        public string OPERATION_NAME { get { return SECURITY_OBJECT_NAME + "." + name; } }
    }
}
