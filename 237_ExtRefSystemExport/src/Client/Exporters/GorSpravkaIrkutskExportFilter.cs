/*
 * Holds the settings of one Irkutsk export run: a code, a password and optional lists of
 * contractors and stores held as DataRowItem entries. The same values travel three ways.
 * FilterDescription renders them as text for display. Serialize and Deserialize write and read
 * them as child nodes of a stored XML node. ToSqlFilter wraps the Serialize output under an XML
 * root that GorSpravkaIrkutskExporter passes to its stored procedure. The code and password also
 * go directly into the exported files and file names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.Client.ExportFilterControls;

namespace ExtRefSystemExport.Client.Exporters
{
    public class GorSpravkaIrkutskExportFilter : IExportFilter
    {
        private string code;
        private string password;
        /// <summary>
        /// Both lists are created with the object and never replaced, and the read-only properties
        /// hand out these same instances, so callers fill them in place. An empty list is described
        /// as covering all pharmacies or all stores.
        /// </summary>
        private List<DataRowItem> contractors = new List<DataRowItem>();
        private List<DataRowItem> stores = new List<DataRowItem>();

        /// <summary>
        /// Вовзращает контрол настройки фильтра
        /// </summary>
        public IExportFilterControl SettingsControl
        {
            get { return new ucIrkutskFilterSettings(); }
        }
/// <summary>
        /// Возвращает описание фильтра для выгрузки
        /// </summary>
        public string FilterDescription
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("Код: {0}\r\n", Code);
                builder.AppendFormat("Пароль : {0}\r\n", Password);
                if (contractors.Count == 0)
                    builder.AppendFormat("По всем аптекам:\n");
                else
                {
                    builder.AppendFormat("По аптекам:\r\n");
                    foreach (DataRowItem dri in contractors)
                        builder.AppendFormat("    {0}\r\n", dri.Text);
                }
                if (stores.Count == 0)
                    builder.AppendFormat("По всем складам");
                else
                {
                    builder.AppendFormat("По складам:\r\n");
                    foreach (DataRowItem dri in stores)
                        builder.AppendFormat("    {0}\r\n", dri.Text);
                }
                return builder.ToString();
            }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public List<DataRowItem> Contractors
        {
            get { return contractors; }
        }
        public List<DataRowItem> Stores
        {
            get { return stores; }
        }
        /// <summary>
        /// Возвращает фильтр для выполнения sql запроса
        /// </summary>
        public XmlDocument ToSqlFilter()
        {
            // Produces an XML root holding CODE and PASSWORD, then one CONTRACTOR node per
            // contractor and one STORE node per store, each with its id and name. For example, two
            // contractors and no stores give two CONTRACTOR nodes and no STORE node.
            XmlDocument filter = new XmlDocument();
            XmlNode root = filter.AddNode("XML");
            Serialize(root);
            return filter;
        }

        /// <summary>
        /// Сериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел</param>
        public void Serialize(XmlNode root)
        {
            root.AddNode("CODE", Code);
            root.AddNode("PASSWORD", Password);
            foreach (DataRowItem dri in contractors)
            {
                XmlNode contractor = root.AddNode("CONTRACTOR");
                contractor.AddNode("ID_CONTRACTOR", dri.Id);
                contractor.AddNode("NAME", dri.Text);
            }
            foreach (DataRowItem dri in stores)
            {
                XmlNode store = root.AddNode("STORE");
                store.AddNode("ID_STORE", dri.Id);
                store.AddNode("NAME", dri.Text);
            }
        }

        /// <summary>
        /// Десериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел, содержащий данные для установки в фильтр</param>
        public void Deserialize(XmlNode root)
        {
            // Reads back the layout written by Serialize. Restored items carry only an id and a
            // name, with an empty Guid and an empty string in the other two constructor slots.
            // They are appended to whatever the lists already hold.
            code = root.GetString("CODE");
            password = root.GetString("PASSWORD");
            XmlNodeList cl = root.SelectNodes("CONTRACTOR");
            XmlNodeList sl = root.SelectNodes("STORE");
            foreach (XmlNode cn in cl)
            {
                DataRowItem dri = new DataRowItem(cn.GetLong("ID_CONTRACTOR"), Guid.Empty, string.Empty, cn.GetString("NAME"));
                contractors.Add(dri);
            }
            foreach (XmlNode sn in sl)
            {
                DataRowItem dri = new DataRowItem(sn.GetLong("ID_STORE"), Guid.Empty, string.Empty, sn.GetString("NAME"));
                stores.Add(dri);
            }
        }
    }
}
