/*
 * Describes a security object by id, category, name and description. BlObject derives from it for
 * rows that also record an assembly, interface, table and view, plus validity, document,
 * dictionary and replication flags. BlObject redeclares CATEGORY and DESCRIPTION to add display
 * names. These non-virtual properties hide the base ones but read and write the same protected
 * fields, so both types see the same value. CLASS_NAME has no field of its own and aliases NAME.
 */
using System;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
    [DisplayNameEx("Объект безопасности")]
    public class SecurityObject : BusinessObject
	{
        /// <summary>
        /// The fields are protected so that BlObject can reach them directly in its redeclared
        /// properties.
        /// </summary>
        protected long idSecurityObject;
        
        protected string category;

        protected string name;

        protected string description;

        public SecurityObject()
        {
        }

        public long ID_SECURITY_OBJECT { get { return idSecurityObject; } set { idSecurityObject = value; } }
        public string CATEGORY { get { return category; } set { category = value; } }
        public string NAME { get { return name; } set { name = value; } }
        public string DESCRIPTION { get { return description; } set { description = value; } }
    }

    #region [bl_object]
    /// <summary>
    /// описывает одно из системных объектов доступа (таб. BL_OBJECT), 
    /// необходимых дл€ описани€ системного административного 
    /// интерфейса (с каждым плагином должна быть св€зана соответствующа€ 
    /// запись BL_OBJECT, указывающа€ на класс BL в отражении)
    /// </summary>
    [Serializable]
    public class BlObject : SecurityObject
    {
        #region private fields
        /// <summary>
        /// BlObject keeps its own numeric id alongside the inherited ID_SECURITY_OBJECT; the shown
        /// code never links the two values.
        /// </summary>
        protected long idBlObject;	// : (long)
        protected string assemblyName;	// : (string)
        protected string interfaceName;	// : (string)
        protected string tableName;	// : (string)
        protected string viewName;	// : (string)
        protected bool valid;	// : (bool)
        /// <summary>
        /// isDocument and isDictionary are separate flags, and nothing here stops both from being
        /// true at once.
        /// </summary>
        protected bool isDocument;	// : (bool)
        protected bool isDictionary;	// : (bool)
        protected bool forReplication;	// : (bool)
        #endregion

        [DisplayNameEx("Использовать в репликации")]
        public bool FOR_REPLICATION
        {
            get { return forReplication; }
            set { forReplication = value; }
        }

        /// <summary>
        /// Hides SecurityObject.CATEGORY to add a display name; because the category field is
        /// shared, a value set through either type is visible through both.
        /// </summary>
        [DisplayNameEx("Категория")]
        public string CATEGORY
        {
            get { return category; }
            set { category = value; }
        }

        [DisplayNameEx("Документ")]
        public bool IS_DOCUMENT
        {
            get { return isDocument; }
            set { isDocument = value; }
        }

        [DisplayNameEx("Словарь")]
        public bool IS_DICTIONARY
        {
            get { return isDictionary; }
            set { isDictionary = value; }
        }

        #region ToXml
        public BlObject()
        {
        }
        #endregion

        /// <summary>
        /// This id is separate from ID_SECURITY_OBJECT, which is inherited and has no display name.
        /// </summary>
        [DisplayNameEx("#")] 
        public long ID_BL_OBJECT
        {
            get { return idBlObject; }
            set { idBlObject = value; }
        }

        /// <summary>
        /// им€ класса
        /// </summary>
        [DisplayNameEx("имя класса")] 
        public string CLASS_NAME
        {
            // Reads and writes the inherited NAME, so setting CLASS_NAME also changes NAME and the
            // reverse.
            get { return NAME; }
            set { NAME = value; }
        }

        /// <summary>
        /// им€ сборки
        /// </summary>
        [DisplayNameEx("имя сборки")] 
        public string ASSEMBLY_NAME
        {
            // A plain string field with no check that the assembly exists or can be loaded.
            get { return assemblyName; }
            set { assemblyName = value; }
        }

        /// <summary>
        /// описание
        /// </summary>
        [DisplayNameEx("описание")] 
        public string DESCRIPTION
        {
            // Uses the same description field as SecurityObject.DESCRIPTION; this redeclaration
            // only adds the display name.
            get { return description; }
            set { description = value;}
        }


        /// <summary>
        /// им€ интерфейса
        /// </summary>
        [DisplayNameEx("имя интерфейса")] 
        public string INTERFACE_NAME
        {
            get { return interfaceName; }
            set { interfaceName = value; }
        }

        /// <summary>
        /// им€ таблицы
        /// </summary>
        [DisplayNameEx("имя таблицы")] 
        public string TABLE_NAME
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// им€ представлени€
        /// </summary>
        [DisplayNameEx("имя представления")] 
        public string VIEW_NAME
        {
            get { return viewName; }
            set { viewName = value; }
        }

        /// <summary>
        /// проверено
        /// </summary>
        [DisplayNameEx("проверено")] 
        public bool VALID
        {
            // A stored flag only; nothing in this class sets or checks it.
            get { return valid; }
            set { valid = value; }
        }
    }
    #endregion  // [bl_object]
}
