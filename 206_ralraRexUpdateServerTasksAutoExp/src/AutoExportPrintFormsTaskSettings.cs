/*
 * Registers the automatic print-form export with the update server: CreateTask returns a new
 * AutoExportPrintFormsTask each time, and these settings offer no editor.
 */
using System.Xml;
using ralraRex.UpdateServer.Tasks.AutoExportPrintForms;
using System;

namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
    [Serializable]
    public class AutoExportPrintFormsTaskSettings : BaseTaskSettings, ITaskSettings
    {
        #region Impelementation of ITaskSettings

        public ITask CreateTask()
        {
            return new AutoExportPrintFormsTask();
        }

        public string Description
        {
            get { return "Автоматический экспорт печатных форм"; }
        }

        public string DisplayName
        {
            get { return "Автоматический экспорт печатных форм"; }
        }

        public ITaskSettingsEditor Editor
        {
            get { return null; }
        }

        /// <summary>
        /// The task has no stored configuration, so the XML is neither read nor written and
        /// TaskSettingsNeedSave stays false.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
        }

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        public void WriteXml(XmlNode root)
        {
        }

        #endregion
    }
}
