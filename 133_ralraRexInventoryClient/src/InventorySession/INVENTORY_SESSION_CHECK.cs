/*
 * Holds one inventory-session check as a table-editor item, with TableField-marked properties
 * backed by private fields and a ToXml method that writes the stored fields as child nodes under a
 * given root. InventoryMode, CheckMode and CheckState are typed views over the string codes in
 * inventory_mode, doc_mode and doc_state, so reading or writing either view changes the same
 * storage. Setting Result also sets CheckState, which rewrites doc_state.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Inventory.Client.InventorySession
{
    [Serializable()]
    public class INVENTORY_SESSION_CHECK : ITableEditorItem
    {
        /// <summary>
        /// Writes only the stored fields, in a fixed order; Result and the three enum views are not
        /// written, and the enums appear only as their string codes.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_INVENTORY_SESSION_CHECK", ID_INVENTORY_SESSION_CHECK);
            Utils.AddNode(root, "ID_INVENTORY_SESSION_CHECK_GLOBAL", ID_INVENTORY_SESSION_CHECK_GLOBAL);
            Utils.AddNode(root, "CODE", CODE);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "NOTE", NOTE);
            Utils.AddNode(root, "QUERY", QUERY);
            Utils.AddNode(root, "ORDINAL", (long)ORDINAL);
            Utils.AddNode(root, "DOC_STATE", DOC_STATE);
            Utils.AddNode(root, "DOC_MODE", DOC_MODE);
            Utils.AddNode(root, "INVENTORY_MODE", INVENTORY_MODE);
            Utils.AddNode(root, "IS_ACTIVE", IS_ACTIVE);
        }


        #region properties

        [TableField()]
        public long ID_INVENTORY_SESSION_CHECK
        {
            get { return id_inventory_session_check; }
            set { id_inventory_session_check = value; }
        }
        private long id_inventory_session_check;

        /// <summary>
        /// Each new instance starts with a fresh random Guid, which stays until something assigns
        /// ID_INVENTORY_SESSION_CHECK_GLOBAL.
        /// </summary>
        private Guid id_inventory_session_check_global = Guid.NewGuid();

        [TableField()]
        public Guid ID_INVENTORY_SESSION_CHECK_GLOBAL
        {
            get { return id_inventory_session_check_global; }
            set { id_inventory_session_check_global = value; }
        }

        [TableField()]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        private string code;

        [TableField()]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        private string name;

        [TableField()]
        public string NOTE
        {
            get { return note; }
            set { note = value; }
        }
        private string note;

        [TableField()]
        public string QUERY
        {
            get { return query; }
            set { query = value; }
        }
        private string query;

        [TableField()]
        public int ORDINAL
        {
            get { return ordinal; }
            set { ordinal = value; }
        }
        private int ordinal;

        [TableField()]
        public string DOC_STATE
        {
            get { return doc_state; }
            set { doc_state = value; }
        }
        private string doc_state;

        [TableField()]
        public string DOC_MODE
        {
            get { return doc_mode; }
            set { doc_mode = value; }
        }
        private string doc_mode;

        [TableField()]
        public string INVENTORY_MODE
        {
            get { return inventory_mode; }
            set { inventory_mode = value; }
        }
        private string inventory_mode;

        [TableField()]
        public bool IS_ACTIVE
        {
            get { return is_active; }
            set { is_active = value; }
        }
        private bool is_active;

        /// <summary>
        /// Unlike the stored fields, Result carries no TableField attribute and is not written by
        /// ToXml; it is kept only in memory.
        /// </summary>
        public string Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                // Whitespace-only text counts as empty, so null, "" or "   " give Success, which
                // writes "VALID" to doc_state. Any other text, such as "Missing quantity", gives
                // Error, which writes "ERROR". This replaces whatever DOC_STATE held before.
                CheckState = string.IsNullOrEmpty(_result == null ? null : _result.Trim())
                    ? InventorySessionCheckState.Success
                    : InventorySessionCheckState.Error;
            }
        }

        private string _result;

        #endregion

        #region enums

        public InventoryMode InventoryMode
        {
            get
            {
                // The code is compared after upper-casing and trimming, so " part " maps to Part.
                // Any other text, including "FULL", maps to Full.
                var mode = inventory_mode.ToUpper().Trim();
                switch (mode)
                {
                    case "PART":
                        return InventoryMode.Part;
                    default:
                        return InventoryMode.Full;
                }
            }
            set
            {
                var mode = value;
                // Part stores "PART" and every other value stores "FULL". So reading a stored code
                // that is not recognised and writing it back turns it into "FULL".
                switch (mode)
                {
                    case InventoryMode.Part:
                        inventory_mode = "PART";
                        break;
                    default:
                        inventory_mode = "FULL";
                        break;
                }
            }
        }

        public InventorySessionCheckMode CheckMode
        {
            get
            {
                // After upper-casing and trimming, only "ERR" maps to Error. "WARN" and any other
                // text map to Warning.
                var mode = doc_mode.ToUpper().Trim();
                switch (mode)
                {
                    case "ERR":
                        return InventorySessionCheckMode.Error;
                    default:
                        return InventorySessionCheckMode.Warning;
                }
            }
            set
            {
                var mode = value;
                switch (mode)
                {
                    // Error stores "ERR" and any other value stores "WARN", which the getter reads
                    // back as Warning.
                    case InventorySessionCheckMode.Error:
                        doc_mode = "ERR";
                        break;
                    default:
                        doc_mode = "WARN";
                        break;
                }
            }
        }

        public InventorySessionCheckState CheckState
        {
            get
            {
                // "error" or " VALID " match after upper-casing and trimming. An empty or
                // unrecognised code reads as Undefined instead of falling back to Success or
                // Error.
                var state = doc_state.ToUpper().Trim();
                switch (state)
                {
                    case "ERROR":
                        return InventorySessionCheckState.Error;
                    case "VALID":
                        return InventorySessionCheckState.Success;
                    default:
                        return InventorySessionCheckState.Undefined;
                }
            }
            set
            {
                var state = value;
                switch (state)
                {
                    case InventorySessionCheckState.Error:
                        doc_state = "ERROR";
                        break;
                    case InventorySessionCheckState.Success:
                        doc_state = "VALID";
                        break;
                    // Undefined, and any value not listed, stores an empty string. The getter
                    // reads it back as Undefined, so this round trip keeps its value.
                    default:
                        doc_state = "";
                        break;
                }
            }
        }

        #endregion

    }
}
