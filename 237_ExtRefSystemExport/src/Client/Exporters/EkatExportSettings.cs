/*
 * Stores the access point mnemocode that EkatExporter uses to open its AccessPointManager, both
 * for sending and for the settings description, and persists it as a single AP_MNEMOCODE element.
 */
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class EkatExportSettings : IExportSettings
    {
        private string ap_mnemocode;
        public string AP_MNEMOCODE
        {
            get { return ap_mnemocode; }
            set { ap_mnemocode = value; }
        }

        #region IExportSettings Members

        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "AP_MNEMOCODE", AP_MNEMOCODE);
        }

        public void Deserialize(XmlNode root)
        {
            AP_MNEMOCODE = Utils.GetString(root, "AP_MNEMOCODE");
        }

        public IExportSettingsControl SettingsControl
        {
            // Returns a fresh editor control on every read.
            get { return new ExtRefSystemExport.Client.SettingsControls.ucEkatSettingsControl(); }
        }

        #endregion
    }
}
