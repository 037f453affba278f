/*
 * Holds three flags that choose which replication transport steps a task run performs, saves and
 * loads them as XML child nodes, and builds the task that acts on them. CreateTask hands this same
 * settings instance, together with the inherited Context, to the task, which reads the flags only
 * when it executes. ReadXml and WriteXml use the same three node names, so flags written out read
 * back unchanged.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ReplicationTransportTask
{
    [Serializable]
    public class ReplicationTransportSettings : BaseTaskSettings, ITaskSettings
    {
        /// <summary>
        /// Выполнять ли импорт
        /// </summary>
        public bool IsImport { get; set; }

        /// <summary>
        /// Выполнять ли экспорт
        /// </summary>
        public bool IsExport { get; set; }

        /// <summary>
        /// Выполнять ли удаление устаревших TOG
        /// </summary>
        public bool IsDelete { get; set; }

        public string DisplayName
        {
            get { return "Обмен данными (Транспорт)"; }
        }

        public ITaskSettingsEditor Editor
        {
            // A new editor instance is built on every get.
            get { return new ReplicationTransportTaskEditor(); }
        }

        public bool TaskSettingsNeedSave
        {
            get { return true; }
        }

        public string Description
        {
            get { return "Description (ReplicationTransportSettings)"; }
        }

        public ITask CreateTask()
        {
            // Context is not declared in this class, so it comes from the base settings type.
            return new ReplicationTransportTask(Context, this);
        }

        public void ReadXml(XmlNode root)
        {
            IsImport = Utils.GetBool(root, "IsImport");
            IsExport = Utils.GetBool(root, "IsExport");
            IsDelete = Utils.GetBool(root, "IsDelete");
        }

        public void WriteXml(XmlNode root)
        {
            Utils.AddNode(root, "IsImport", IsImport);
            Utils.AddNode(root, "IsExport", IsExport);
            Utils.AddNode(root, "IsDelete", IsDelete);
        }
    }
}
