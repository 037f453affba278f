/*
 * Data object for a stored query: local and global ids, state, name, group, note, creation date,
 * the compressed command bytes with their signature, the roles that hold permissions and the
 * query's log entries. A new instance gets a fresh global Guid and local id 0. Properties marked
 * TableField are the ones a table-mapping layer can fill; STATE_DESCRIPTION is not one of them.
 * ToXml writes only the ids, state, name, note and permissions. QueryWrapper uses that output in
 * its change fingerprint, and it reads, rewrites and re-signs COMMAND and SIGNED_HASH itself.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.QueryExecutor.BusinessObject
{
    /// <summary>
    /// Запрос
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class QUERY : ITableEditorItem
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Идентификатор локальный
        /// </summary>
        private Int64 id_query = 0;

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        private Guid id_query_global = Guid.NewGuid();

        private string state;

        /// <summary>
        /// Not marked TableField and not written by ToXml, so it holds only what code assigns
        /// directly.
        /// </summary>
        private string state_description;

        /// <summary>
        /// GROUP_NAME is mapped as a table field but is not part of ToXml, so editing it alone does
        /// not change a QueryWrapper fingerprint.
        /// </summary>
        private string _groupName;

        private string name;

        private string note;

        /// <summary>
        /// Holds a zip archive of the command XML as produced by QueryBase.Compress. SIGNED_HASH
        /// must be a signature over exactly these bytes, or QueryWrapper marks the query as
        /// incorrect.
        /// </summary>
        private byte[] command;

        private byte[] signed_hash;

        /// <summary>
        /// Stays DateTime.MinValue until set. It is not written by ToXml.
        /// </summary>
        private DateTime _date_created;

        /// <summary>
        /// Both lists are readonly and exposed directly through their properties. Callers add and
        /// remove items in place, and the list reference never changes.
        /// </summary>
        private readonly List<Role> _permissions = new List<Role>();

        private readonly List<QUERY_LOG> _items = new List<QUERY_LOG>(); 

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_QUERY", ID_QUERY);
            Utils.AddNode(root, "ID_QUERY_GLOBAL", ID_QUERY_GLOBAL);
            Utils.AddNode(root, "STATE", STATE);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "NOTE", NOTE);
            // Writes one PERMISSIONS child per role, in list order. An empty list adds nothing,
            // and reordering roles changes the XML and therefore any fingerprint built from it.
            foreach (var p in _permissions)
            {
                p.ToXml(Utils.AddNode(root, "PERMISSIONS"));
            }
        }

        // ReSharper disable InconsistentNaming
        public List<QUERY_LOG> Items
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _items;
            }
        }

        public List<Role> Permissions
        {
            get
            {
                return _permissions;
            }
        }

        /// <summary>
        /// Идентификатор локальный
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Int64 ID_QUERY
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query;
            }
            set
            {
                id_query = value;
            }
        }

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_QUERY_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_global;
            }
            set
            {
                id_query_global = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public string STATE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string STATE_DESCRIPTION
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return state_description;
            }
            set
            {
                state_description = value;
            }
        }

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

        // ReSharper disable InconsistentNaming
        [TableField]
        public string GROUP_NAME
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _groupName;
            }
            set
            {
                _groupName = value;
            }
        }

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

        // ReSharper disable InconsistentNaming
        [TableField]
        public byte[] COMMAND
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return command;
            }
            set
            {
                command = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public byte[] SIGNED_HASH
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return signed_hash;
            }
            set
            {
                signed_hash = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_CREATED
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _date_created;
            }
            set
            {
                _date_created = value;
            }
        }
    }
}
