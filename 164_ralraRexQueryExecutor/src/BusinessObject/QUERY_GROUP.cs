/*
 * Node in the tree of query groups, holding local and global ids, the parent's global id, a
 * sibling ordinal, name, note, modifier and creation, modification and deletion dates. Through
 * INodeObject it exposes Id as the global Guid and ParentId as a nullable object. Internally a
 * root group is stored as Guid.Empty, so tree code works with null while the field stays a plain
 * Guid. ToXml writes every field for saving, but it takes the modifier from the current security
 * context rather than from the stored ID_MODIFIER.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.QueryExecutor.BusinessObject
{
    /// <summary>
    /// Объект групп запросов
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class QUERY_GROUP : INodeObject
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Идентификатор локальный
        /// </summary>
        private Int64 id_query_group = 0;

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        private Guid id_query_group_global = Guid.NewGuid();

        /// <summary>
        /// Идентификатор глобальный родителя
        /// </summary>
        private Guid id_parent_group_global;

        /// <summary>
        /// Упорядоченность
        /// </summary>
        private int _ordinal;

        /// <summary>
        /// Наименование
        /// </summary>
        private string name;

        /// <summary>
        /// Примечание
        /// </summary>
        private string note;

        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        private Guid id_modifier = Guid.Empty;

        /// <summary>
        /// Дата создания
        /// </summary>
        private DateTime date_created;

        /// <summary>
        /// Дата модификации
        /// </summary>
        private DateTime date_modified;

        /// <summary>
        /// Дата удаления
        /// </summary>
        private DateTime date_deleted;

        /// <summary>
        /// Writes the node in the same element order as the fields below. DATE_CREATED,
        /// DATE_MODIFIED and DATE_DELETED are written as held, including DateTime.MinValue when
        /// unset.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "ID_QUERY_GROUP", ID_QUERY_GROUP);
            Utils.AddNode(root, "ID_QUERY_GROUP_GLOBAL", ID_QUERY_GROUP_GLOBAL);
            Utils.AddNode(root, "ID_PARENT_GROUP_GLOBAL", ID_PARENT_GROUP_GLOBAL);
            // Cast to long, the same type the local id is written with.
            Utils.AddNode(root, "ORDINAL", (long)ORDINAL);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "NOTE", NOTE);
            // Always writes the current user, so whoever saves the group is recorded as its
            // modifier, whatever ID_MODIFIER holds.
            Utils.AddNode(root, "ID_MODIFIER", SecurityContextEx.USER_GUID);
            Utils.AddNode(root, "DATE_CREATED", DATE_CREATED);
            Utils.AddNode(root, "DATE_MODIFIED", DATE_MODIFIED);
            Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
        }

        /// <summary>
        /// The tree identifies a node by its global Guid, not by the local numeric id.
        /// </summary>
        public object Id
        {
            get
            {
                return ID_QUERY_GROUP_GLOBAL;
            }
        }

        public object ParentId
        {
            get
            {
                // Guid.Empty marks a root. For example, a new group never given a parent keeps the
                // default Guid.Empty here, so ParentId returns null.
                return ID_PARENT_GROUP_GLOBAL == Guid.Empty ? null : (object)ID_PARENT_GROUP_GLOBAL;
            }
            set
            {
                // Null is stored as Guid.Empty. Any other value must be a boxed Guid, or the cast
                // throws InvalidCastException.
                ID_PARENT_GROUP_GLOBAL = (value == null ? Guid.Empty : (Guid)value);
            }
        }

        /// <summary>
        /// Writes the same field as the ORDINAL setter.
        /// </summary>
        public void SetOrdinal(int ordinal)
        {
            _ordinal = ordinal;
        }

        /// <summary>
        /// Lists and trees show the group by name; the result is null while NAME is unset.
        /// </summary>
        public override string ToString()
        {
            return NAME;
        }

        /// <summary>
        /// Идентификатор локальный
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Int64 ID_QUERY_GROUP
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_group;
            }
            set
            {
                id_query_group = value;
            }
        }

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_QUERY_GROUP_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_group_global;
            }
            set
            {
                id_query_group_global = value;
            }
        }

        /// <summary>
        /// Идентификатор глобальный родителя
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_PARENT_GROUP_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_parent_group_global;
            }
            set
            {
                id_parent_group_global = value;
            }
        }

        /// <summary>
        /// Упорядоченность
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public int ORDINAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _ordinal;
            }
            set
            {
                _ordinal = value;
            }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public string NAME
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Примечание
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public string NOTE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return note;
            }
            set
            {
                note = value;
            }
        }

        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_MODIFIER
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_modifier;
            }
            set
            {
                id_modifier = value;
            }
        }

        /// <summary>
        /// Дата создания
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_CREATED
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_created;
            }
            set
            {
                date_created = value;
            }
        }

        /// <summary>
        /// Дата модификации
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_MODIFIED
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_modified;
            }
            set
            {
                date_modified = value;
            }
        }

        /// <summary>
        /// Дата удаления
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_DELETED
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_deleted;
            }
            set
            {
                date_deleted = value;
            }
        }
    }
}
