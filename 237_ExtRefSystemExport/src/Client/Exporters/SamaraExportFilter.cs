/*
 * Holds the Samara export choice: one pharmacy, by id and name, plus the output file name.
 * ToSqlFilter sends only the contractor id. Serialize and Deserialize keep all three values under
 * fixed node names, and FilterDescription shows the pharmacy name.
 */
using System.Text;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.Client.ExportFilterControls;

namespace ExtRefSystemExport.Client.Exporters
{
    public class SamaraExportFilter : IExportFilter
    {
        #region Fields
            private long _idContractor;
            private string _contractorName;
            /// <summary>
            /// SamaraExporter uses this as the base name of the DBF file and replaces any extension
            /// with .dbf.
            /// </summary>
            private string _fileName;
        #endregion

        #region Properties
            public long IdContractor
            {
                get { return _idContractor; }
                set { _idContractor = value; }
            }

            public string ContractorName
            {
                get { return _contractorName; }
                set { _contractorName = value; }
            }

            public string FileName
            {
                get { return _fileName; }
                set { _fileName = value; }
            }

        #endregion

        #region IExportFilter Members
        /// <summary>
        /// Вовзращает контрол настройки фильтра
        /// </summary>
        public IExportFilterControl SettingsControl
        {
            get { return new ucSamaraFilterSettings(); }
        }
        /// <summary>
        /// Возвращает описание фильтра для выгрузки
        /// </summary>
        public string FilterDescription
        {
            get
            {
                // Only the pharmacy name is shown; the file name is left out of the description.
                return string.Format("Аптека: {0}", _contractorName);
            }
        }

        /// <summary>
        /// Возвращает фильтр для выполнения sql запроса
        /// </summary>
        public XmlDocument ToSqlFilter()
        {
            XmlDocument filter = new XmlDocument();
            XmlNode root = filter.AddNode("XML");
            // The contractor id is nested in a CONTRACTOR node. SamaraExporter passes IdContractor
            // straight to its procedure instead of using this XML.
            root.AddNode("CONTRACTOR").AddNode("ID_CONTRACTOR", _idContractor);
            return filter;
        }

        /// <summary>
        /// Сериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел</param>
        public void Serialize(XmlNode root)
        {
            // These nodes are flat, unlike the nested CONTRACTOR node of ToSqlFilter; Deserialize
            // reads the same three names back.
            root.AddNode("ID_CONTRACTOR", _idContractor);
            root.AddNode("NAME", _contractorName);
            root.AddNode("FILENAME", _fileName);
        }

        /// <summary>
        /// Десериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел, содержащий данные для установки в фильтр</param>
        public void Deserialize(XmlNode root)
        {
            _idContractor = root.GetLong("ID_CONTRACTOR");
            _contractorName = root.GetString("NAME");
            _fileName = root.GetString("FILENAME");
        }

        #endregion
    }
}
