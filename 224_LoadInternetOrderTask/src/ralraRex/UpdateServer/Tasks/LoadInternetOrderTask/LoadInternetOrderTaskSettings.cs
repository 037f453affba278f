/*
 * Holds the load task's configuration: the data folder, the file mask and two reserve flags, with
 * defaults set in the constructor. ReadXml and WriteXml store these as child elements of a given
 * node, using the same names both ways. CreateTask hands the task this very instance, so the task
 * reads whatever values the settings hold when it runs.
 */
using System;
using System.ComponentModel;
using System.Xml;


namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    [Serializable]
    public class LoadInternetOrderTaskSettings : BaseTaskSettings, ITaskSettings {

        /// <summary>
        /// The defaults read files such as InternetOrder_123.Xml from c:\InternetOrderXml\ and
        /// leave both reserve steps off.
        /// </summary>
        public LoadInternetOrderTaskSettings() {
            //Каталог, в котором ищются файлы с данными 
            PathOfDataFile = @"c:\InternetOrderXml\";

            //Маска для входных файлов 
            DataFileMask = @"InternetOrder_*.Xml";
            
            AutoReserve = false;
            // Passed to the loader, which sends it with each order as @IS_GET_LOCK_TO_REQUEST.
            AutoPreliminaryReserve = false;
        }

        public ITask CreateTask() {
            return new LoadInternetOrderTask(this);
        }

        public string DisplayName {
            get { return "Загрузка Интернет заказов"; }
        }
        public ITaskSettingsEditor Editor {
            get { return new LoadInternetOrderSettingsEditor(); }
        }

        /// <summary>
        /// Reads each of the four values from the child element of the same name that WriteXml
        /// writes.
        /// </summary>
        public void ReadXml(XmlNode root) {
            PathOfDataFile = MetaData.Core.Utils.GetString(root, "PathOfDataFile");
            DataFileMask = MetaData.Core.Utils.GetString(root, "DataFileMask");
            AutoReserve = MetaData.Core.Utils.GetBool(root, "AutoReserve");
            AutoPreliminaryReserve = MetaData.Core.Utils.GetBool(root, "AutoPreliminaryReserve");
        }
        /// <summary>
        /// A null root writes nothing and raises no error.
        /// </summary>
        public void WriteXml(XmlNode root) {
            if(root != null) {
                MetaData.Core.Utils.AddNode(root, "PathOfDataFile", PathOfDataFile);
                MetaData.Core.Utils.AddNode(root, "DataFileMask", DataFileMask);
                MetaData.Core.Utils.AddNode(root, "AutoReserve", AutoReserve);
                MetaData.Core.Utils.AddNode(root, "AutoPreliminaryReserve", AutoPreliminaryReserve);
            }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool TaskSettingsNeedSave {
            get { return false; }
        }

        public string Description {
            get { return String.Empty; }
        }

        /// <summary>
        /// Каталог, в котором ищются файлы с данными 
        /// </summary>
        public string PathOfDataFile { get; set; }

        /// <summary>
        /// Маска для входных файлов
        /// </summary>
        public string DataFileMask { get; set; }

        /// <summary>
        /// Автоматически резервировать после загрузки
        /// </summary>
        public bool AutoReserve { get; set; }

        /// <summary>
        /// Требовать резервирование заказа перед его загрузкой
        /// </summary>
        public bool AutoPreliminaryReserve { get; set; }
    }
}
