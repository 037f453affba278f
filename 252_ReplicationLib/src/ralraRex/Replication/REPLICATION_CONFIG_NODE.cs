/*
 * Holds one node entry of a replication config: the owning config id, a node name and a flag for
 * importing the rest. The name is normalized through UtilsEx.Key as it is assigned, so ToString
 * and ToXml always see the normalized form. ToXml writes the three values as child nodes, and
 * Clone gives a shallow copy.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ReplicationLib;

namespace ralraRex.Replication
{
    public class REPLICATION_CONFIG_NODE : ICloneable
    {
        private Guid id_table;
        [TableKeyField]
        public Guid ID_REPLICATION_CONFIG { get { return id_table; } set { id_table = value; } }

        private string node_name;
        /// <summary>
        /// The stored name is the UtilsEx.Key result, so reading NAME back may not equal the
        /// assigned value.
        /// </summary>
        [TableKeyField]
        public string NAME { get { return node_name; } set { node_name = ReplicationLib.UtilsEx.Key(value); } }

        private bool import;
        [TableKeyField]
        public bool IMPORT_REST { get { return import; } set { import = value; } }

        public override string ToString()
        {
            return string.Format("{0}, I={1}", node_name, import);
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_REPLICATION_CONFIG", ID_REPLICATION_CONFIG);
            Utils.AddNode(root, "NAME", NAME);
            // The flag is written as a number, 1 or 0, rather than as a boolean.
            Utils.AddNode(root, "IMPORT_REST", (long)(IMPORT_REST ? 1 : 0));
        }

        #region ICloneable Members

        public object Clone()
        {
            // A memberwise copy is enough here because the fields are a Guid, a string and a bool,
            // none of them mutable objects shared between copies.
            return (REPLICATION_CONFIG_NODE)this.MemberwiseClone();
        }

        #endregion
    }
}
