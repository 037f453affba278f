/*
 * Models a replication network: its identifiers, name, comment and dates, its member items that
 * reference contractors, and an attached replication config. A network is built empty or from a
 * DataRow and written to XML with its item rows and config nested inside. It can be duplicated in
 * three ways. Clone makes a deep copy with the same IDs. Set overwrites this instance from another
 * one. Copy makes a clone with fresh IDs and relinks the items and config to the new network.
 * Every constructor path loads a default network config through REPLICATION_CONFIG_BL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Data;
using ralraRex.CommonEx;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ReplicationLib.ReplConfig;
using ralraRex.Replication;

namespace ReplicationLib.ReplicationNetwork
{
    public class REPLICATION_NETWORK : ICloneable
    {
        [TableField()]
        public Guid ID_REPLICATION_NETWORK { get; set; }
        
        [TableField()]
        public Guid ID_REPLICATION_CONFIG { get; set; }
        
        [TableField()]
        public Guid ID_PARENT { get; set; }
        [TableField()]
        public string NAME { get; set; }
        [TableField()]
        public string COMMENT { get; set; }
        [TableField()]
        public DateTime DATE_INSERTED { get; set; }
        [TableField()]
        public DateTime DATE_MODIFIED { get; set; }
        [TableField()]
        public DateTime DATE_DELETED { get; set; }


        /// <summary>
        /// After construction this list is never null, which ToXml, Clone, Set and Copy all rely
        /// on.
        /// </summary>
        public List<REPLICATION_NETWORK_ITEM> ReplicationNetworkItems { get; set; }

        public REPLICATION_CONFIG ReplicationConfig { get; set; }

        /// <summary>
        /// Gives the network a fresh ID and an empty item list. It then loads the default network
        /// config and takes ID_REPLICATION_CONFIG from it, so the two IDs start out matching.
        /// </summary>
        public REPLICATION_NETWORK()
        {
            ID_REPLICATION_NETWORK = Guid.NewGuid();
            ReplicationNetworkItems = new List<REPLICATION_NETWORK_ITEM>();

            var rbl = new ralraRex.Replication.REPLICATION_CONFIG_BL();
            ReplicationConfig = rbl.LoadDefaultForNetwork();

            ID_REPLICATION_CONFIG = ReplicationConfig.ID_REPLICATION_CONFIG;
        }

        /// <summary>
        /// Chaining to this() creates the item list and the default config first. Only the scalar
        /// fields are then overwritten from the row, so ReplicationConfig is still the default one
        /// loaded by the base constructor.
        /// </summary>
        public REPLICATION_NETWORK(DataRow row) : this()
        {
            ID_REPLICATION_NETWORK = Utils.GetGuid(row, "ID_REPLICATION_NETWORK");
            ID_REPLICATION_CONFIG = Utils.GetGuid(row, "ID_REPLICATION_CONFIG");
            ID_PARENT = Utils.GetGuid(row, "ID_PARENT");
            NAME = Utils.GetString(row, "NAME");
            COMMENT = Utils.GetString(row, "COMMENT");
            DATE_INSERTED = Utils.GetDate(row, "DATE_INSERTED");
            DATE_MODIFIED = Utils.GetDate(row, "DATE_MODIFIED");
            DATE_DELETED = Utils.GetDate(row, "DATE_DELETED");
        }

        /// <summary>
        /// Writes the fields as child nodes. Items go under one REPLICATION_NETWORK_ITEM node with
        /// a ROW node per item, and that wrapper is left out when there are no items. The config is
        /// always written under REPLICATION_CONFIG.
        /// </summary>
        public void ToXml(XmlNode aNode)
        {
            Utils.AddNode(aNode, "ID_REPLICATION_NETWORK", ID_REPLICATION_NETWORK);
            Utils.AddNode(aNode, "ID_PARENT", ID_PARENT);
            Utils.AddNode(aNode, "ID_REPLICATION_CONFIG", ID_REPLICATION_CONFIG);
            Utils.AddNode(aNode, "NAME", NAME);
            Utils.AddNode(aNode, "COMMENT", COMMENT);
            Utils.AddNode(aNode, "DATE_INSERTED", DATE_INSERTED);
            Utils.AddNode(aNode, "DATE_MODIFIED", DATE_MODIFIED);
            Utils.AddNode(aNode, "DATE_DELETED", DATE_DELETED);

            if (ReplicationNetworkItems.Count > 0)
            {
                // The cast selects the string overload of AddNode for a null value; the node is
                // used as a container.
                var root = Utils.AddNode(aNode, "REPLICATION_NETWORK_ITEM", (string)null); 
                foreach (var nItem in ReplicationNetworkItems)
                {
                    var rootItem = Utils.AddNode(root, "ROW", (string)null);
                    nItem.ToXml(rootItem);
                }
            }

            //!! Заполняем РЕПЛИКАЦИОННЫЙ КОНФИГ !!
            {
                var root = Utils.AddNode(aNode, "REPLICATION_CONFIG", (string)null);
                ReplicationConfig.ToXml(root);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", NAME, ID_REPLICATION_NETWORK);
        }

        /// <summary>
        /// MemberwiseClone copies the IDs, strings and dates. The item list and config are then
        /// replaced with their own clones, so changes to the copy's list or config do not reach the
        /// original.
        /// </summary>
        public object Clone()
        {
            var ret = (REPLICATION_NETWORK)MemberwiseClone();

            //!! Вычитываем Items
            ret.ReplicationNetworkItems = new List<REPLICATION_NETWORK_ITEM>();
            foreach (REPLICATION_NETWORK_ITEM item in ReplicationNetworkItems)
            {
                ret.ReplicationNetworkItems.Add((REPLICATION_NETWORK_ITEM)item.Clone());
            }

            ret.ReplicationConfig = (REPLICATION_CONFIG)this.ReplicationConfig.Clone();

            return ret;
        }

        /// <summary>
        /// Copies every field of from into this instance and returns this. The existing list and
        /// config objects are kept and their contents replaced. String.Copy throws on null, so
        /// from.NAME and from.COMMENT must not be null.
        /// </summary>
        public REPLICATION_NETWORK Set(REPLICATION_NETWORK from)
        {
            ID_REPLICATION_NETWORK = from.ID_REPLICATION_NETWORK;
            ID_PARENT = from.ID_PARENT;
            ID_REPLICATION_CONFIG = from.ID_REPLICATION_CONFIG;
            NAME = String.Copy(from.NAME);
            COMMENT = String.Copy(from.COMMENT);
            DATE_INSERTED = from.DATE_INSERTED;
            DATE_MODIFIED = from.DATE_MODIFIED;
            DATE_DELETED = from.DATE_DELETED;

            //!! Вычитываем Items
            ReplicationNetworkItems.Clear();
            foreach (REPLICATION_NETWORK_ITEM item in from.ReplicationNetworkItems)
            {
                ReplicationNetworkItems.Add((REPLICATION_NETWORK_ITEM)item.Clone());
            }

            //!! ReplConfig
            ReplicationConfig.Set(from.ReplicationConfig);

            return this;
        }

        /// <summary>
        /// Makes a new, independent network from this one, so saving it does not collide with the
        /// original's IDs. For example, a network named North becomes North (Копия) and gets new
        /// network and config Guids. Each of its items gets a new item ID and points at the new
        /// network ID. DATE_DELETED is carried over unchanged.
        /// </summary>
        public object Copy()
        {
            // One timestamp is taken so the network's dates and every item's DATA_MODIFIED end up
            // equal.
            DateTime moment = DateTime.Now;

            //!! Формируем новую сетку на основе клона
            var ret = (REPLICATION_NETWORK)this.Clone();
            ret.NAME = this.NAME + " (Копия)";
            ret.COMMENT = this.COMMENT + " (Копия)";
            ret.ID_REPLICATION_NETWORK = Guid.NewGuid();
            ret.ID_REPLICATION_CONFIG = Guid.NewGuid();
            ret.DATE_INSERTED = moment;
            ret.DATE_MODIFIED = moment;

            //!! Заменяем ID_REPLICATION_NETWORK на новый у всех элементов в сетке
            foreach (var item in ret.ReplicationNetworkItems)
            {
                item.ID_REPLICATION_NETWORK = ret.ID_REPLICATION_NETWORK;
                item.ID_REPLICATION_NETWORK_ITEM = Guid.NewGuid();
                item.DATA_MODIFIED = moment;
            }

            //!! Привязываем РЕПЛИКАЦИОННЫЙ КОНФИГ к новой сетке !!
            ret.ReplicationConfig.ID_REPLICATION_NETWORK = ret.ID_REPLICATION_NETWORK;
            ret.ReplicationConfig.ID_REPLICATION_CONFIG = ret.ID_REPLICATION_CONFIG;
            // GLOBAL_CODE on the copy's config is emptied rather than carried over from the
            // original.
            ret.ReplicationConfig.GLOBAL_CODE = "";


            // Keeps the config's network name in step with the suffixed copy name.
            ret.ReplicationConfig.REPLICATION_NETWORK_NAME = ret.NAME;

            return ret;
        }
    }
    /// <summary>
    /// One member of a network, linking a contractor to a network by Guid. The contractor details
    /// below travel with the object but are not written by ToXml.
    /// </summary>
    public class REPLICATION_NETWORK_ITEM : ICloneable
    {
        [TableField()]
        public Guid ID_REPLICATION_NETWORK_ITEM { get; set; }
        [TableField()]
        public Guid ID_REPLICATION_NETWORK { get; set; }
        [TableField()]
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        [TableField()]
        public DateTime DATA_MODIFIED { get; set; }


        public REPLICATION_NETWORK_ITEM()
        {
            ID_REPLICATION_NETWORK_ITEM = Guid.NewGuid();
        }

        /// <summary>
        /// The item ID is always a new Guid, not read from the row. ID_REPLICATION_NETWORK and
        /// DATA_MODIFIED are left at their defaults for the caller to fill in.
        /// </summary>
        public REPLICATION_NETWORK_ITEM(DataRow r)
        {
            ID_REPLICATION_NETWORK_ITEM = Guid.NewGuid();

            ID_CONTRACTOR_GLOBAL = Utils.GetGuid(r, "ID_CONTRACTOR_GLOBAL");
            A_COD = Utils.GetString(r, "A_COD");
            NAME = Utils.GetString(r, "NAME");
            INN = Utils.GetString(r, "INN");
            KPP = Utils.GetString(r, "KPP");
            ADDRESS = Utils.GetString(r, "ADDRESS");
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", ID_REPLICATION_NETWORK, ID_CONTRACTOR_GLOBAL);
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_REPLICATION_NETWORK_ITEM", ID_REPLICATION_NETWORK_ITEM);
            Utils.AddNode(root, "ID_REPLICATION_NETWORK", ID_REPLICATION_NETWORK);
            Utils.AddNode(root, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL);
            Utils.AddNode(root, "DATA_MODIFIED", DATA_MODIFIED);
        }

        public string A_COD { get; set; }

        public string NAME { get; set; }

        public string INN { get; set; }

        public string KPP { get; set; }

        public string ADDRESS { get; set; }






        /// <summary>
        /// A memberwise copy is enough here because the fields are Guids, DateTimes and strings.
        /// </summary>
        public object Clone()
        {
            var ret = (REPLICATION_NETWORK_ITEM)MemberwiseClone();

            return ret;
        }

        /// <summary>
        /// Takes no argument and, like Clone, returns a memberwise copy, leaving this instance
        /// unchanged.
        /// </summary>
        public REPLICATION_NETWORK_ITEM Set()
        {
            var ret = (REPLICATION_NETWORK_ITEM)MemberwiseClone();

            return ret;
        }
    }
}
