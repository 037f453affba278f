using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.Client.SettingsControls;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Stores a target folder and file name as XML under FOLDER and FILENAME.
    /// </summary>
    public class MDVExportSettings : IExportSettings
    {
        #region Fields
        
        private string folder;
        private string fileName;


        #endregion

        #region Propeties
        
        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        #endregion

        /// <summary>
        /// Сторит себя в xml для хранения в бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Serialize(XmlNode root)
        {
            // Node names must match Deserialize, since settings are read back by these names.
            root.AddNode("FILENAME", fileName); 
            root.AddNode("FOLDER", folder); 
        }

        /// <summary>
        /// Инициализирует данные из бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Deserialize(XmlNode root)
        {
            fileName = root.GetString("FILENAME");
            folder = root.GetString("FOLDER");
        }
        /// <summary>
        /// Контрол, содержащий настройки выгрузки
        /// </summary>
        public IExportSettingsControl SettingsControl
        {
            get { return new ucMDVExportSettingsControl(); }
        }

    }
}
