/*
 * Describes an MDV export: the target folder and file name, the pharmacies (contractors) to
 * include, and two options for how goods are unloaded by code and by price. Serialize writes
 * FOLDER, one CONTRACTOR element per pharmacy, then CODE_DESC and PRICE_DESC as text. Deserialize
 * reads the same names back and turns the text into values through the two description classes.
 * ToSqlFilter wraps the output in an XML root for the exporter's stored procedure. FileName is not
 * part of this XML, so only the code that creates the filter sets it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ExtRefSystemExport.Client.Exporters;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client.Exporters
{
    public class MDVExportFilter : IExportFilter
    {
        #region IExportFilter Members
        private string folder;
        private string fileName;
        private UnloadedByCode codeDesc;
        private UnloadedByPrices priceDesc;

        public IExportFilterControl SettingsControl
        {
            get { return new ExtRefSystemExport.Client.ExportFilterControls.ucMDVFilterSettings(); }
        }

        /// <summary>
        /// Starts with the pharmacy list, or with the all-pharmacies text when the list is empty,
        /// then appends the code and price options as text taken from their description classes.
        /// </summary>
        public string FilterDescription
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                if (contractors.Count == 0)
                {
                    sb.Append("\r\nПо всем аптекам");
                }
                else
                {
                    sb.Append("\r\nПо аптекам: ");
                    foreach (DataRowItem item in contractors)
                    {
                        sb.AppendFormat("\r\n    {0}", item.Text);
                    }
                }
                UnloadedByCodeDescription byCode = new UnloadedByCodeDescription(codeDesc);
                sb.AppendFormat("\r\n    {0}", byCode.Description);

                UnloadedByPricesDescription byPrice = new UnloadedByPricesDescription(priceDesc);
                sb.AppendFormat("\r\n    {0}", byPrice.Description);

                return sb.ToString(); 
            }
        }

        /// <summary>
        /// Makes the filter show its description wherever it is converted to a string.
        /// </summary>
        public override string ToString()
        {
            return FilterDescription;
        }

        public XmlDocument ToSqlFilter()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Serialize(root);
            return doc;
        }

        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// MDVExporter uses this as the output file name, replacing its extension with .dbf.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public List<DataRowItem> Contractors
        {
            get { return contractors; }
        }
        private List<DataRowItem> contractors = new List<DataRowItem>();

        public UnloadedByCode CodeDesc
        {
            get { return codeDesc; }
            set { codeDesc = value; }
        }

        public UnloadedByPrices PriceDesc
        {
            get { return priceDesc; }
            set { priceDesc = value; }
        }
        #endregion

        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "FOLDER", Folder);
            foreach (DataRowItem item in contractors)
            {
                XmlNode node = Utils.AddNode(root, "CONTRACTOR");
                Utils.AddNode(node, "ID_CONTRACTOR", item.Id);
                Utils.AddNode(node, "NAME", item.Text);
            }
            // Both options are written through ToString and read back from that text in
            // Deserialize, so the two must produce and accept matching text.
            Utils.AddNode(root, "CODE_DESC", codeDesc.ToString());
            Utils.AddNode(root, "PRICE_DESC", priceDesc.ToString());
        }

        public void Deserialize(System.Xml.XmlNode root)
        {
            folder = Utils.GetString(root, "FOLDER");
            XmlNodeList nodes = root.SelectNodes("CONTRACTOR");
            foreach (XmlNode node in nodes)
            {
                DataRowItem item = new DataRowItem(Utils.GetLong(node, "ID_CONTRACTOR"), Guid.Empty, string.Empty, Utils.GetString(node, "NAME"));
                contractors.Add(item);
            }
            string _codeDesc = Utils.GetString(root, "CODE_DESC");
            // GetCodeType turns the text into a value, which goes through a description object
            // whose CodeType becomes the stored value; the price option follows the same path
            // below.
            CodeDesc = new UnloadedByCodeDescription(UnloadedByCodeDescription.GetCodeType(_codeDesc)).CodeType;
            _codeDesc = Utils.GetString(root, "PRICE_DESC");
            PriceDesc = new UnloadedByPricesDescription(UnloadedByPricesDescription.GetPriceType(_codeDesc)).PriceType;
        }
    }
}
