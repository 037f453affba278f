/*
 * Serializable settings for the exchange task: server address, user name and password, persisted
 * to and from XML. CreateTask passes these settings and the base class's Context to a new Task.
 */
using System;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.EsExchangeTask
{
    [Serializable]
    public class TaskSettings : BaseTaskSettings, ITaskSettings
    {
        private string _url;
        private string _userName;
        private string _password;
        public string Url { get { return _url; } set { _url = value; } }
        public string UserName { get { return _userName; } set { _userName = value; } }
        public string Password { get { return _password; } set { _password = value; } }

        /// <summary>
        /// Sets a default server address, which ReadXml replaces with the stored URL value.
        /// </summary>
        public TaskSettings()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.ExchangeES);

            _url = @"https://ws.replication.example/ef2wr5/RepService.asmx";
        }

        public ITask CreateTask()
        {
            return new Task(Context, this);
        }

        public string DisplayName { get { return "Обмен с ЕС"; } }

        public ITaskSettingsEditor Editor { get { return new TaskSettingsEditor(); } }

        /// <summary>
        /// Reads the same node names that WriteXml writes, so the three values round-trip through
        /// XML.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            _url = Utils.GetString(root, "URL");
            _userName = Utils.GetString(root, "USER");
            _password = Utils.GetString(root, "PASS");
        }

        public void WriteXml(XmlNode root)
        {
            Utils.AddNode(root, "URL", _url);
            Utils.AddNode(root, "USER", _userName);
            Utils.AddNode(root, "PASS", _password);
        }

		/// <summary>
		/// Constant false, reported regardless of the current values.
		/// </summary>
		public bool TaskSettingsNeedSave
		{
			get
			{
				return false;
			}
		}

		public string Description
		{
			get
			{
				return null;
			}
		}
	}
}
