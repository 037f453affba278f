/*
 * Filters the Krasnodar export by a list of chosen pharmacies (contractors). Serialize writes one
 * CONTRACTOR element with ID_CONTRACTOR and NAME for each entry, and Deserialize reads those same
 * elements back. ToSqlFilter places this output under an XML root, and the exporter sends its
 * inner XML to a stored procedure as @FILTER. With no contractors the XML holds only the empty
 * root, and the description reads as all pharmacies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class FarmSpravkaKrasnodarExportFilter : IExportFilter
    {
        /// <summary>
        /// Returns the live list, which Deserialize fills in place.
        /// </summary>
        public List<DataRowItem> Contractors
        {
            get { return contractors; }
        }
        private List<DataRowItem> contractors = new List<DataRowItem>();

        public IExportFilterControl SettingsControl
        {
            get { return new ExportFilterControls.ucKrasnodarFilterSettings(); }
        }

        public string FilterDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (contractors.Count == 0)
                {
                    sb.AppendFormat("По всем аптекам");
                }
                else
                {
                    sb.AppendFormat("По аптекам:\r\n");
                    foreach (DataRowItem item in contractors)
                    {
                        sb.AppendFormat("    {0}\r\n", item.Text);
                    }
                }
                return sb.ToString();
            }
        }

        public XmlDocument ToSqlFilter()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Serialize(root);
            return doc;
        }

        public void Serialize(System.Xml.XmlNode root)
        {
            foreach (DataRowItem item in contractors)
            {
                XmlNode node = Utils.AddNode(root, "CONTRACTOR");
                Utils.AddNode(node, "ID_CONTRACTOR", item.Id);
                Utils.AddNode(node, "NAME", item.Text);
            }
        }

        public void Deserialize(XmlNode root)
        {
            XmlNodeList nodes = root.SelectNodes("CONTRACTOR");
            foreach (XmlNode node in nodes)
            {
                // Only the id and the name are stored, so the remaining constructor arguments get
                // Guid.Empty and an empty string.
                DataRowItem item = new DataRowItem(Utils.GetLong(node, "ID_CONTRACTOR"), Guid.Empty, string.Empty, Utils.GetString(node, "NAME"));
                contractors.Add(item);
            }
        }
    }
}
