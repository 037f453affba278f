/*
 * Serializable settings for the export task, kept and carried as XML. ReadXml fills the store and
 * document id lists, the day count, the target URL and option flags from the child elements of a
 * root. WriteXml writes ids, day count and URL itself, hands the rest to
 * XmlSettingsUtils.WriteXml, then appends a date range computed from the current clock. Elements
 * ReadXml does not recognize are stored as markup strings and written back later, so settings
 * added elsewhere survive a round trip. CreateTask pairs this object with the inherited Context in
 * a new Export1CTask, which sends WriteXml's output to the stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.Export1c.Client;

namespace ralraRex.UpdateServer.Tasks.Export1C
{
    [Serializable]
    public class Export1CTaskSettings : BaseTaskSettings, ITaskSettings, IExport1cSettings
    {
        /// <summary>
        /// Context comes from BaseTaskSettings and may be null, which makes the task move files
        /// locally instead of sending them.
        /// </summary>
        public ITask CreateTask()
        {
            return new Export1CTask(Context, this);
        }

        public string DisplayName
        {
            get
            {
                return "Экспорт в 1С";
            }
        }

        public ITaskSettingsEditor Editor
        {
            get
            {
                // Each read creates a fresh editor instance.
                return new Export1CTaskSettingsEditor();
            }
        }

        /// <summary>
        /// Holds unrecognized elements as OuterXml strings, detached from the document they were
        /// read from. ReadXml appends to it without clearing it first.
        /// </summary>
        private List<string> otherNodeStringList=new List<string>();

        /// <summary>
        /// Only the two id lists are cleared. Scalar settings absent from the input keep their
        /// current values. Element names are matched exactly and case-sensitively, and "CheckDos"
        /// is the one mixed-case name.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            IdStoreList.Clear();
            IdDocList.Clear();
            foreach (XmlNode node in root.ChildNodes)
            {
                switch (node.Name)
                {
                    case "STORE":
                        // Each STORE must contain an ID_STORE child, because a missing one makes
                        // SelectSingleNode return null and reading InnerText throws. The same
                        // holds for TABLE_DATA and ID_TABLE_DATA.
                        IdStoreList.Add(Utils.GetLong(node.SelectSingleNode("ID_STORE").InnerText));
                        break;
                    case "TABLE_DATA":
                        IdDocList.Add(Utils.GetLong(node.SelectSingleNode("ID_TABLE_DATA").InnerText));
                        break;
                    case "COUNT_DAYS":
                        CountDays = Utils.GetInt(node.InnerText);
                        break;
                    case "URL":
                        Url = Utils.GetString(node.InnerText);
                        break;
                    case "EXPORT_CASH_SESSION_DATE_CLOSE":
                        CheckcashSessionEndDate = Utils.GetBool(node.InnerText);
                        break;
                    case "GROUP_NDS":
                        CheckNds = Utils.GetBool(node.InnerText);
                        break;
                    case "UNLOAD_QUANTITY":
                        CheckQty = Utils.GetBool(node.InnerText);
                        break;
                    case "GROUP_SUPPLIER":
                        CheckSupplier = Utils.GetBool(node.InnerText);
                        break;
                    case "LAYOUT_GROUPS":
                        CheckGroups = Utils.GetBool(node.InnerText);
                        break;
                    case "CASH_SESSION_MOVE":
                        CheckSessionMove = Utils.GetBool(node.InnerText);
                        break;
                    case "PAYMENT_TYPE":
                        CheckPaymentType = Utils.GetBool(node.InnerText);
                        break;
                    case "GTD":
                        CheckGtd = Utils.GetBool(node.InnerText);
                        break;
                    case "CheckDos":
                        CheckDos = Utils.GetBool(node.InnerText);
                        break;
                    case "PAYMENT_TYPE_GROUPS":
                        CheckPaymentTypeGroups = Utils.GetBool(node.InnerText);
                        break;
                    case "OFF_BALANCE_GROUPS":
                        CheckOffBalanceGroups = Utils.GetBool(node.InnerText);
                        break;
                    case "CODE_NAME_UNIT_GROUPS":
                        CheckCodeNameUnitGroups = Utils.GetBool(node.InnerText);
                        break;
                    case "STORE_GROUP":
                        CheckStoreGroup = Utils.GetBool(node.InnerText);
                        break;
                    case "INVOICE_NUMBER_GROUPS":
                        CheckInvoiceNumberGroups = Utils.GetBool(node.InnerText);
                        break;
                    case "CHEQUE_GROUP":
                        CheckChequeGroup = Utils.GetBool(node.InnerText);
                        break;
                    case "SCALE_RESULT":
                        // An empty or whitespace-only SCALE_RESULT leaves the existing ScaleResult
                        // untouched instead of blanking it.
                        var str = Utils.GetString(node.InnerText);
                        if (string.IsNullOrWhiteSpace(str))
                        {
                            break;
                        }
                        ScaleResult = Utils.GetString(node.InnerText);
                        break;
                    default:
                        // Comments, text and whitespace nodes are dropped. Only unknown elements
                        // are preserved.
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            AddOtherNode(node);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Output order is: one STORE per store id, one TABLE_DATA per document id, COUNT_DAYS,
        /// URL, the delegated settings, DATE_FROM and DATE_TO, then the preserved unknown elements.
        /// </summary>
        public void WriteXml(XmlNode root)
        {
            foreach (long t in IdStoreList)
            {
                XmlNode node = Utils.AddNode(root, "STORE");
                Utils.AddNode(node, "ID_STORE", t);
            }

            foreach (long t in IdDocList)
            {
                XmlNode node = Utils.AddNode(root, "TABLE_DATA");
                Utils.AddNode(node, "ID_TABLE_DATA", t);
            }
            // The cast to long picks the numeric overload, the same one used for the ids.
            Utils.AddNode(root, "COUNT_DAYS", (long)countDays);
            Utils.AddNode(root, "URL", Url);
            
            XmlSettingsUtils.WriteXml(root,this);

            // The range ends today and starts CountDays earlier, both as yyyyMMdd with the time
            // dropped. With CountDays = 7 on the 15th of a month, DATE_FROM is the 8th and DATE_TO
            // the 15th. A negative count puts DATE_FROM after DATE_TO.
            Utils.AddNode(root, "DATE_FROM", DateTime.Now.AddDays(-countDays).ToString("yyyyMMdd"));
            Utils.AddNode(root, "DATE_TO", DateTime.Now.Date.ToString("yyyyMMdd"));

            foreach (XmlNode node in GetOtherNodes())
            {
                // A preserved element is skipped when root already has a child named with its
                // upper-cased name, so stored "foo" is not added if "FOO" was written. ImportNode
                // deep-copies it, because the node belongs to a separate document and cannot be
                // appended directly.
                if (root.SelectSingleNode(node.Name.ToUpper())==null)
                {
                    var newnode = root.OwnerDocument.ImportNode(node, true);
                    root.AppendChild(newnode);
                }
            }
        }

        private void AddOtherNode(XmlNode node)
        {
            var str = node.OuterXml;
            otherNodeStringList.Add(str);
        }


        /// <summary>
        /// Lazily parses each stored string into its own new XmlDocument and yields that document's
        /// root element. Re-enumerating parses again and yields new nodes.
        /// </summary>
        private IEnumerable<XmlNode> GetOtherNodes()
        {
            foreach (string ns in otherNodeStringList)
            {
                var doc = new XmlDocument();
                doc.LoadXml(ns);
                var newNode = doc.DocumentElement;
                yield return newNode;
            }
        }

        public bool TaskSettingsNeedSave
        {
            get
            {
                // Always false, so no save is requested through this flag.
                return false;
            }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        private int countDays;
        private string url;

        public int CountDays
        {
            get
            {
                return countDays;
            }
            set
            {
                countDays = value;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        public bool CheckChequeGroup
        {
            get;
            set;
        }

        public bool CheckCodeNameUnitGroups
        {
            get;
            set;
        }

        public bool CheckDos
        {
            get;
            set;
        }

        public bool CheckGroups
        {
            get;
            set;
        }

        public bool CheckGtd
        {
            get;
            set;
        }

        public bool CheckInvoiceNumberGroups
        {
            get;
            set;
        }

        public bool CheckNds
        {
            get;
            set;
        }

        public bool CheckOffBalanceGroups
        {
            get;
            set;
        }

        public bool CheckPaymentType
        {
            get;
            set;
        }

        public bool CheckPaymentTypeGroups
        {
            get;
            set;
        }

        public bool CheckQty
        {
            get;
            set;
        }

        public bool CheckSessionMove
        {
            get;
            set;
        }

        public bool CheckSupplier
        {
            get;
            set;
        }

        public bool CheckcashSessionEndDate
        {
            get;
            set;
        }

        public string ScaleResult
        {
            get;
            set;
        }

        public bool CheckStoreGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Exposed by reference without a setter. Callers edit the contents, and ReadXml clears and
        /// refills the same instance.
        /// </summary>
        private readonly List<long> idStoreList = new List<long>();

        public List<Int64> IdStoreList
        {
            get
            {
                return idStoreList;
            }
        }

        private readonly List<long> idDocList = new List<long>();

        public List<Int64> IdDocList
        {
            get
            {
                return idDocList;
            }
        }
    }
}
