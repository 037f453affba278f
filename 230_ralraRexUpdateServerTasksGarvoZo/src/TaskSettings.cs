/*
 * Stores the task's settings, the exchange URL and the date of the last imported goods file, and
 * turns them into a runnable Task. ReadXml and WriteXml persist both values under the node names
 * Url and LastImportedGoodsFileDate, so those names must match.
 */
using System;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.UpdateServer.Common.Tasks;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    [Serializable]
    class TaskSettings : BaseTaskSettings, ITaskSettings
    {
        public string Url { get; set; }

        #region ITaskSettings Members

        public ITask CreateTask()
        {
            return new Task(Context, this);
        }

        public string DisplayName
        {
            get { return "Обмен с ВекторМед"; }
        }

        public ITaskSettingsEditor Editor
        {
            get { return new SettingsEditor(); }
        }

        /// <summary>
        /// Reads back exactly what WriteXml writes; renaming a node on one side only loses that
        /// value on the next load.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            Url = Utils.GetString(root, "Url");
            LastImportedGoodsFileDate = Utils.GetDate(root, "LastImportedGoodsFileDate");
        }

        public void WriteXml(XmlNode root)
        {
            Utils.AddNode(root, "Url", Url);
            Utils.AddNode(root, "LastImportedGoodsFileDate", LastImportedGoodsFileDate);
        }

        /// <summary>
        /// Always true, so the settings are saved after every run.
        /// </summary>
        public bool TaskSettingsNeedSave
        {
            get { return true; }
        }

        public string Description
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        ///  Дата последней обработанной выгрузки ассортимента
        /// </summary>
        public DateTime LastImportedGoodsFileDate { get; set; }

    }
}
