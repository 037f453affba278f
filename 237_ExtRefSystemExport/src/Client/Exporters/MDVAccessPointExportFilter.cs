using System.Text;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.Client.ExportFilterControls;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Filter selecting a single pharmacy by id; the name is kept only for messages and the
    /// description.
    /// </summary>
    public class MDVAccessPointExportFilter : IExportFilter
    {
        private long id_contractor;
        private string contractorName;

        #region Properties
        public long IdContractor
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        public string ContractorName
        {
            get { return contractorName; }
            set { contractorName = value; }
        }

        #endregion

        #region IExportFilter Members
        /// <summary>
        /// Вовзращает контрол настройки фильтра
        /// </summary>
        public IExportFilterControl SettingsControl
        {
            get { return new MDVAccessPointExportFilterControl(); }
        }
        /// <summary>
        /// Возвращает описание фильтра для выгрузки
        /// </summary>
        public string FilterDescription
        {
            get
            {
                return string.Format("Аптека: {0}", contractorName);
            }
        }

        /// <summary>
        /// Возвращает фильтр для выполнения sql запроса
        /// </summary>
        public XmlDocument ToSqlFilter()
        {
            XmlDocument filter = new XmlDocument();
            XmlNode root = filter.AddNode("XML");
            // The SQL filter nests the id under CONTRACTOR, while Serialize stores it directly
            // under the root; the two shapes are not interchangeable.
            root.AddNode("CONTRACTOR").AddNode("ID_CONTRACTOR", IdContractor);
            return filter;
        }

        /// <summary>
        /// Сериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел</param>
        public void Serialize(XmlNode root)
        {
            root.AddNode("ID_CONTRACTOR", id_contractor);
            root.AddNode("NAME", contractorName);
        }

        /// <summary>
        /// Десериализует фильтр
        /// </summary>
        /// <param name="root">Корневой узел, содержащий данные для установки в фильтр</param>
        public void Deserialize(XmlNode root)
        {
            id_contractor = root.GetLong("ID_CONTRACTOR");
            contractorName = root.GetString("NAME");
        }

        #endregion
    }
}
