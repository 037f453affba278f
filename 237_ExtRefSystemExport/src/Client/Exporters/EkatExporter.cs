/*
 * Exports a goods price list for one pharmacy as a windows-1251 XML file and passes it to an
 * AccessPointManager. Export checks the bindings and loads a data set through a stored procedure,
 * using the filter XML and the first binding id. SaveFile then turns the first table into one
 * Документ element holding a ПрайсЛист, with one Запись per row. Send opens an AccessPointManager
 * from the settings mnemocode and hands it each produced file. The filter must be an
 * EkatExportFilter, because SaveFile casts it to read the pharmacy code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Core;
using System.Data;

namespace ExtRefSystemExport.Client.Exporters
{
    public class EkatExporter : IExporter
    {
        private EkatExportSettings settings = null;

        public EkatExporter()
        {
            settings = new EkatExportSettings();
        }

        #region IExporter Members

        public void Send(IExportFilter filter, string[] files)
        {
            // One manager serves all files, and each file is passed along with its name stripped
            // of the folder, so C:\Temp\price_5.xml is paired with price_5.xml.
            AccessPointManager am = new AccessPointManager(settings.AP_MNEMOCODE);
            foreach (string file in files)
            {
                am.Send(file, System.IO.Path.GetFileName(file));
            }
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            // At least one binding is required; only the first is passed to the stored procedure,
            // so any further bindings are not used.
            if (binds.Count == 0)
            {
                throw new Exception("Не заданы сопоставления товаров");
            }
            
            DataSet ds = Load(filter, binds[0]);
            // A null result and a data set without tables are both rejected; a table with zero
            // rows is not, and yields a file with an empty price list.
            if (ds == null || ds.Tables.Count == 0)
            {
                throw new Exception("Ниче не загружено");
            }

            string file = SaveFile(filter, ds, tempFolder);

            return new string[] { file };
        }

        private string SaveFile(IExportFilter filter, DataSet ds, string tempFolder)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "windows-1251", ""));
            
            // The pharmacy code is used both as the КодАптеки attribute and as part of the file
            // name.
            string apKey = ((EkatExportFilter)filter).Code;

            System.Xml.XmlNode _apNode = AddNodeAP(apKey, xmlDoc);
            System.Xml.XmlNode xmlNode = Utils.AddNode(_apNode, "ПрайсЛист");

            foreach (DataRow drItem in ds.Tables[0].Rows)
            {
                AddNodePL(xmlDoc, xmlNode, drItem);
            }

            // With code 123 the name is the EKAT default file name followed by _123.xml; it is
            // saved into tempFolder, replacing any file of that name.
            string fileName = new ExporterCodeDescription(ExporterCode.EKAT).DefaultFileName + "_" + apKey + ".xml";
            string filePath = System.IO.Path.Combine(tempFolder, fileName);
            xmlDoc.Save(filePath);

            return filePath;
        }

        /// <summary>
        /// Creates the document element that carries the pharmacy code attribute; an XmlDocument
        /// accepts only one document element, so this is called once per document.
        /// </summary>
        public System.Xml.XmlNode AddNodeAP(string key, System.Xml.XmlDocument doc)
        {
            if (key == null)
            {
                return null;
            }

            System.Xml.XmlNode nodeAp = doc.CreateNode(System.Xml.XmlNodeType.Element, "Документ", null);
            nodeAp.Attributes.Append(doc.CreateAttribute("КодАптеки"));
            nodeAp.Attributes["КодАптеки"].Value = key;
            doc.AppendChild(nodeAp);
            return nodeAp;
        }

        /// <summary>
        /// Reads each column of the row as a string and copies it onto an attribute of a new Запись
        /// element in a fixed order, then appends the element under the price-list node.
        /// </summary>
        private void AddNodePL(System.Xml.XmlDocument doc, System.Xml.XmlNode root, DataRow row)
        {
            string _CODE = Utils.GetString(row, "CODE");
            string _PRICE = Utils.GetString(row, "PRICE");
            string _NAME = Utils.GetString(row, "NAME");
            string _QUANTITY = Utils.GetString(row, "QUANTITY");
            string _BEST_BEFORE = Utils.GetString(row, "BEST_BEFORE");
            string _EAN13 = Utils.GetString(row, "EAN13");

            System.Xml.XmlNode nodeR = doc.CreateNode(System.Xml.XmlNodeType.Element, "Запись", null);
            nodeR.Attributes.Append(doc.CreateAttribute("КодПреп"));
            nodeR.Attributes["КодПреп"].Value = _CODE;
            nodeR.Attributes.Append(doc.CreateAttribute("Цена"));
            nodeR.Attributes["Цена"].Value = _PRICE;
            nodeR.Attributes.Append(doc.CreateAttribute("ИмяПреп"));
            nodeR.Attributes["ИмяПреп"].Value = _NAME;
            nodeR.Attributes.Append(doc.CreateAttribute("Кол"));
            nodeR.Attributes["Кол"].Value = _QUANTITY;
            nodeR.Attributes.Append(doc.CreateAttribute("СрокГод"));
            nodeR.Attributes["СрокГод"].Value = _BEST_BEFORE;
            nodeR.Attributes.Append(doc.CreateAttribute("EAN13"));
            nodeR.Attributes["EAN13"].Value = _EAN13;
            root.AppendChild(nodeR);
        }

        private DataSet Load(IExportFilter filter, Guid id)
        {
            // The filter is sent as its XML text in an NText parameter, and the binding id as a
            // uniqueidentifier.
            string sql = "EXEC USP_EXT_REF_SYSTEM_GET_DATA_EKAT @FILTER, @ID";
            return ralraRex.MetaData.Server.CustomDataService.ExecText(sql,
                                                                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@FILTER", SqlDbType.NText, filter.ToSqlFilter().InnerXml),
                                                                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id)).AsDataSet();
        }

        public IExportFilter CreateNewFilter()
        {
            return new EkatExportFilter();
        }

        public ExtRefSystemExport.BusinessObjects.ExportBindSetting[] SupportedBinds
        {
            // Only goods bindings are requested from the user.
            get { return new ExtRefSystemExport.BusinessObjects.ExportBindSetting[] { new ExtRefSystemExport.BusinessObjects.ExportBindSetting(ExtRefSystemExport.BusinessObjects.DictType.GOODS) }; }
        }

        public IExportSettings Settings
        {
            get { return this.settings; }
        }

        public string SettingsDescription
        {
            get 
            {
                // Any failure while opening the access point is swallowed, which leaves the
                // manager null when it is passed to GetApDescription.
                AccessPointManager am = null;
                try
                {
                    am = new AccessPointManager(settings.AP_MNEMOCODE);
                }
                catch { }
                return ExtRefSystemExport.BusinessObjects.AccessPointUtils.GetApDescription(am);
            }
        }

        #endregion
    }
}
