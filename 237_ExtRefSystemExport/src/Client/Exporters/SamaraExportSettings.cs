using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.Client.SettingsControls;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Target folder for the Samara export, stored under FOLDER.
    /// </summary>
    public class SamaraExportSettings : IExportSettings
    {
        #region Fields
        
        private string _folder;
        /// <summary>
        /// One control instance is created with the settings and returned on every request, unlike
        /// the other settings classes.
        /// </summary>
        private ucSamaraExportSettingsControl _settingsControl = new ucSamaraExportSettingsControl();

        #endregion

        #region Propeties
        
        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        #endregion

        /// <summary>
        /// Сторит себя в xml для хранения в бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Serialize(XmlNode root)
        {
            root.AddNode("FOLDER", _folder);
        }

        /// <summary>
        /// Инициализирует данные из бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Deserialize(XmlNode root)
        {
            _folder = root.GetString("FOLDER");
        }
        /// <summary>
        /// Контрол, содержащий настройки выгрузки
        /// </summary>
        public IExportSettingsControl SettingsControl
        {
            get { return _settingsControl; }
        }

    }
}
