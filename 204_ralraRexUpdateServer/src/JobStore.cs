/*
 * Keeps jobs as one XML file per job id in a local directory, and turns task type names into task
 * settings objects. Load reads a job's Name, Schedule, IsActive and each Task element; a task's
 * TaskType attribute is passed through GetActualAssemblyName and matched against TaskTypeCache to
 * create the settings, which then read their own XML. Save writes the same layout back, storing
 * each task's runtime full type name so a later Load finds the type directly. ListJobIds, Delete
 * and Clear work on the same directory, and New only creates an unsaved job with a fresh id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;

namespace ralraRex.UpdateServer
{
    // после Run в дочернем домене, обратно в главный домен передается все, что помечено [serializable]
    // экземпляр класса помечается [MarshalByRefObject] для возможности навсегда закрыть соединение к домену
    public class JobStore : MarshalByRefObject, IJobStore
    {
        /// <summary>
        /// Thrown by Load when one task cannot be created or read; the message names the task type
        /// and the original failure is the inner exception.
        /// </summary>
        public class TaskLoadException : Exception
        {
            public TaskLoadException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }

        /// <summary>
        /// Returning null gives the remoting lease no expiry.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Directory holding the "&lt;id&gt;.xml" files; the constructor does not create or check
        /// it.
        /// </summary>
        private readonly string _localStore;

        public JobStore(string localStore)
        {
            _localStore = localStore;
        }

        public static ITaskSettings CreateTask(string fullName)
        {
            // Null or empty names are rejected before any lookup; an unknown name fails later in
            // CreateTaskSettings.
            if (string.IsNullOrEmpty(fullName))
                throw new ArgumentException("assemblyQualifiedName");

            fullName = GetActualAssemblyName(fullName);

            return CreateTaskSettings(fullName);
        }

        /// <summary>
        /// Maps a fixed set of short names, plus one full name, onto full type names; anything else
        /// is returned unchanged, so "MailTask" becomes the MailTaskSettings full name while any
        /// other full name passes through as is.
        /// </summary>
        private static string GetActualAssemblyName(string name)
        {
            string result = name;

            switch (name)
            {
                case "BackupTask":
                    result = "ralraRex.UpdateServer.Tasks.BackupTaskSettings";
                    break;
                case "QueryUpdateTask":
                    result = "ralraRex.UpdateServer.QueryUpdateTaskSettings";
                    break;
                case "ReportUpdateTask":
                // Both this name and the short one map to the same settings type.
                case "ralraRex.UpdateServer.ReportUpdateTaskSettings":
                    result = "ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask.ReportUpdateTaskSettings";
                    break;
                case "MailTask":
                    result = "ralraRex.UpdateServer.Tasks.Gardelia.MailTask.MailTaskSettings";
                    break;
                case "ReplicationExchangeTask":
                    result = "ralraRex.UpdateServer.Tasks.Replication.ReplicationExchangeSettings";
                    break;
                case "UpdateKeywordsTask":
                    result = "ralraRex.UpdateServer.Tasks.UpdateKeywordsTaskSettings";
                    break;

            }

            return result;
        }

        public static ITaskSettings CreateTaskSettings(Type type)
        {
            // Needs a public parameterless constructor, and the cast throws InvalidCastException
            // if the type does not implement ITaskSettings.
            return (ITaskSettings)Activator.CreateInstance(type);
        }

        public static ITaskSettings CreateTaskSettings(string fullName)
        {
            // A linear search by exact, case-sensitive full name; the first matching type wins,
            // and no match ends in ArgumentException.
            foreach (var type in TaskTypeCache.TaskSettingsTypes)
            {
                if (type.FullName == fullName)
                {
                    return CreateTaskSettings(type);
                }
            }

            throw new ArgumentException("fullName");
        }

        public static Job New()
        {
            // The id is a new GUID in its default hyphenated form; nothing is written until Save.
            return new Job(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Get all existing job identifiers from store.
        /// </summary>
        public string[] ListJobIds()
        {
            var result = new List<string>();
            // Only the top level is searched, and each id is a file name without ".xml"; an empty
            // directory gives an empty array.
            var files = Directory.GetFiles(_localStore, "*.xml", SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
                return result.ToArray();

            foreach (var fileName in files)
            {
                var id = Path.GetFileNameWithoutExtension(fileName);
                result.Add(id);
            }

            return result.ToArray();
        }

        public Job Load(string id)
        {
            var doc = new XmlDocument();
            var fileName = Path.Combine(_localStore, string.Format("{0}.xml", id));
            // Fails if "<id>.xml" does not exist; the file's root element is expected to be named
            // "xml".
            doc.Load(fileName);

            var config = doc.SelectSingleNode("xml");

            var job = new Job(id);
            job.Name = Utils.GetString(config, "Name");
            job.Schedule = Utils.GetString(config, "Schedule");
            job.IsActive = Utils.GetBool(config, "IsActive", true);

            var taskNodes = config.SelectNodes("Task");
            if (taskNodes != null)
            {
                // Tasks are added in document order, and any single failing task aborts the whole
                // load with TaskLoadException, so no partial job is returned.
                foreach (XmlNode taskNode in taskNodes)
                {
                    var attr = taskNode.Attributes["TaskType"];
                    var fullName = attr.Value;
                    // Empty, "NoTask" and "HiddenTask" entries never become tasks, so a later Save
                    // drops them from the file.
                    if (string.IsNullOrEmpty(fullName) || fullName == "NoTask" || fullName == "HiddenTask")
                        continue;

                    try
                    {
                        var settings = CreateTask(fullName);
                        settings.ReadXml(taskNode);

                        job.AddTask(settings);
                    }
                    catch (Exception ex)
                    {
                        throw new TaskLoadException(string.Format("Ошибка при загрузке задачи [{0}]", fullName), ex);
                    }
                }
            }

            return job;
        }

        public void Save(Job job)
        {
            // A null job is ignored; otherwise the job's file is rewritten from scratch.
            if (job == null)
                return;

            var fileName = Path.Combine(_localStore, string.Format("{0}.xml", job.Id));

            var doc = new XmlDocument();
            var config = Utils.AddNode(doc, "xml");
            Utils.AddNode(config, "Name", job.Name);
            Utils.AddNode(config, "Schedule", job.Schedule);
            // IsActive is stored as 1 or 0 rather than as true or false.
            Utils.AddNode(config, "IsActive", job.IsActive ? 1 : 0);

            foreach (var task in job.Tasks)
            {
                var node = Utils.AddNode(config, "Task");
                var attr = config.OwnerDocument.CreateAttribute("TaskType");
                // The runtime full name is written, which GetActualAssemblyName returns unchanged
                // for all but one full name, so Load looks it up in TaskTypeCache directly.
                attr.Value = task.GetType().FullName;
                node.Attributes.SetNamedItem(attr);
                task.WriteXml(node);
            }

            // The writer creates or overwrites the file as indented UTF-8, and the using block
            // closes it even if saving fails.
            using (var xmlWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
            {
                xmlWriter.Formatting = Formatting.Indented;
                doc.Save(xmlWriter);
            }
        }

        public bool Delete(string id)
        {
            // Returns true only when a file for the id existed and was deleted; a null id or a
            // missing file gives false.
            if (id == null)
                return false;

            var fileName = Path.Combine(_localStore, string.Format("{0}.xml", id));
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
                return true;
            }

            return false;
        }

        public void Clear()
        {
            DirUtils.ClearDir(_localStore);
        }
    }
}
