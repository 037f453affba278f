using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.Client.SettingsControls;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Holds only the access-point mnemocode used to send the Irkutsk archive.
    /// </summary>
    public class IrkutskExportSettings : IExportSettings
    {
        private string ap_mnemocode;

        public string AP_MNEMOCODE
        {
            get { return ap_mnemocode; }
            set { ap_mnemocode = value; }
        }

        /// <summary>
        /// Сторит себя в xml для хранения в бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Serialize(XmlNode root)
        {
            root.AddNode("AP_MNEMOCODE", AP_MNEMOCODE);
        }

        /// <summary>
        /// Инициализирует данные из бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Deserialize(XmlNode root)
        {
            // A missing node gives whatever GetString returns for absent values; Send reports an
            // empty value as "<Не задано>".
            AP_MNEMOCODE = root.GetString("AP_MNEMOCODE");
        }

        /// <summary>
        /// Контрол, содержащий настройки выгрузки
        /// </summary>
        public IExportSettingsControl SettingsControl
        {
            get { return new ucIrkutskSettingsControl(); }
        }
    }
}
