/*
 * Holds the Ekat export filter: a pharmacy code, a flag shown as export with an empty code, and a
 * list of selected stores. Serialize writes these as CODE, CH and repeated STORE elements, and
 * Deserialize reads the same names back, so the two must stay in step. ToSqlFilter wraps that
 * output under an XML root, and the exporter passes its inner XML to a stored procedure as
 * @FILTER. FilterDescription renders the same state as text for display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class EkatExportFilter : IExportFilter
    {
        private string code;
        private bool ch;

        #region IExportFilter Members

        public IExportFilterControl SettingsControl
        {
            // A new control instance is created on every read of this property.
            get { return new ExportFilterControls.ucEkatFilterSettings(); }
        }

        public string FilterDescription
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Код аптеки: {0}\r\n", Code);
                sb.AppendFormat("Выгрузка с пустым кодом: {0}\r\n", Ch ? "Да" : "Нет");
                // An empty store list yields the all-warehouses text; otherwise each store's Text
                // is listed on its own indented line.
                if (store.Count == 0)
                {
                    sb.AppendFormat("По всем складам");
                }
                else
                {
                    sb.AppendFormat("По аптекам:\r\n");
                    foreach (DataRowItem item in store)
                    {
                        sb.AppendFormat("    {0}\r\n", item.Text);
                    }
                }
                return sb.ToString(); 
            }
        }

        public string Code
        {
            get { return code; }
            set { this.code = value; }
        }

        public bool Ch
        {
            get { return ch; }
            set { this.ch = value; }
        }

        /// <summary>
        /// Exposes the live list, so callers add or remove stores directly rather than through a
        /// setter.
        /// </summary>
        public List<DataRowItem> Store
        { 
            get { return store; }
        }

        List<DataRowItem> store = new List<DataRowItem>();

        public XmlDocument ToSqlFilter()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Serialize(root);
            return doc;
        }

        public void Serialize(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "CODE", Code);
            Utils.AddNode(root, "CH", Ch);
            foreach (DataRowItem item in store)
            {
                XmlNode nodeStore = Utils.AddNode(root, "STORE");
                Utils.AddNode(nodeStore, "ID_STORE", item.Id);
                Utils.AddNode(nodeStore, "NAME", item.Text);
            }
        }

        public void Deserialize(XmlNode root)
        {
            code = Utils.GetString(root, "CODE");
            ch = Utils.GetBool(root, "CH");
            XmlNodeList nodes = root.SelectNodes("STORE");
            foreach (XmlNode node in nodes)
            {
                // The XML carries only the id and the name, so the other two constructor arguments
                // are filled with Guid.Empty and an empty string.
                DataRowItem item = new DataRowItem(Utils.GetLong(node, "ID_STORE"), Guid.Empty, string.Empty, Utils.GetString(node, "NAME"));
                store.Add(item);
            }
        }

        #endregion
    }
}
