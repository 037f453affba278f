/*
 * Keeps the destination folder into which FarmSpravkaKrasnodarExporter.Send moves the finished DBF
 * files, persisted as a single FOLDER element.
 */
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ExtRefSystemExport.Client.Exporters
{
    public class KrasnodarExportSettings : IExportSettings
    {
        #region IExportSettings Members
        private string folder;
        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// Serialize and Deserialize use the same element name, so a round trip restores the folder
        /// unchanged.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "FOLDER", folder);
        }

        public void Deserialize(XmlNode root)
        {
            folder = Utils.GetString(root, "FOLDER");
        }

        public IExportSettingsControl SettingsControl
        {
            // Each read builds a new editor control.
            get { return new ExtRefSystemExport.Client.SettingsControls.ucKrasnodarSettingsControl(); }
        }
        #endregion
    }
}
