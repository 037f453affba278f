/*
 * Settings for one kind of task: they build the task, round-trip through XML, supply an editor,
 * description and queue cap, and receive the job context.
 */
using System.Xml;

namespace ralraRex.UpdateServer
{
    public interface ITaskSettings
    {
        ITask CreateTask();

        string DisplayName { get; }

        ITaskSettingsEditor Editor { get; }

        void ReadXml(XmlNode root);
        
        void WriteXml(XmlNode root);

        bool TaskSettingsNeedSave { get; }

        string Description { get; }

        int MaxQueueLength { get; }

        void InitContext(IJobContext context);
    }
}
