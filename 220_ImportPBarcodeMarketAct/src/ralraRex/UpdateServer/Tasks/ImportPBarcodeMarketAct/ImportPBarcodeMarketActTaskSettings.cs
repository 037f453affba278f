/*
 * Holds the task's one setting, the source URL, and reads and writes it as a URL node of the
 * task's XML. It also creates the task, passing the inherited Context and itself.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportPBarcodeMarketAct
{
    [Serializable]
    class ImportPBarcodeMarketActTaskSettings : BaseTaskSettings, ITaskSettings
    {
        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public ITask CreateTask()
        {
            return new ImportPBarcodeMarketActTask(Context, this);
        }

        public string DisplayName => "Импорт маркетинговых акций";

        public ITaskSettingsEditor Editor => new ImportPBarcodeMarketActTaskSettingsEditor();

        public void ReadXml(XmlNode root)
        {
            _url = root.GetString("URL");
        }

        public void WriteXml(XmlNode root)
        {
            root.AddNode("URL", _url);
        }

        public bool TaskSettingsNeedSave => false;

        /// <summary>
        /// An empty or null URL yields only the display name; a URL such as X gives the display
        /// name followed by "из X".
        /// </summary>
        public string Description
        {
            get
            {
                if (!string.IsNullOrEmpty(_url))
                {
                    return string.Format("{0} из {1}", DisplayName, _url);
                }
                return DisplayName;
            }
        }
    }
}
