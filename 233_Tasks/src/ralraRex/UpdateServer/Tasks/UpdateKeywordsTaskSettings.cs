/*
 * Holds the settings of the task created by CreateTask: a numeric limit and which keyword
 * dictionary to process. ReadXml and WriteXml persist them as "Limit" and "KeywordsType" child
 * nodes of the given root. CreateTask passes this object to a new UpdateKeywordsTask.
 */
using System;
using System.Xml;

using ralraRex.UpdateServer.Tasks.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks
{
    public enum KeywordsDictionary
    {
        GOODS,
        ES_GOODS
    }
	
	[Serializable]
	public class UpdateKeywordsTaskSettings : BaseTaskSettings, ITaskSettings
	{
        private Int32 _limit;
        private KeywordsDictionary _keywordsType;

		#region ITaskSettings Members

		public ITask CreateTask()
		{
			return new UpdateKeywordsTask(this);
		}

		public bool StopOnError
		{
            get { return false; }
		}

		public string DisplayName
		{
            get { return "Индексирование справочников для быстрого поиска"; }
		}

        public Int32 Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

        public KeywordsDictionary KeywordsType
        {
            get { return _keywordsType; }
            set { _keywordsType = value; }
        }

		public ITaskSettingsEditor Editor
		{
            get { return new UpdateKeywordsSettingsControl(); }
		}

		public void ReadXml(XmlNode root)
		{
            _limit = Utils.GetInt(root, "Limit");
            String keywordsTypeStr = Utils.GetString(root, "KeywordsType");
            // GOODS is set before parsing, so a missing or unrecognised KeywordsType string leaves
            // GOODS in place, because the empty catch swallows the parse failure.
            _keywordsType = KeywordsDictionary.GOODS;
            try
            {
                _keywordsType = (KeywordsDictionary)Enum.Parse(typeof(KeywordsDictionary), keywordsTypeStr);
            }
            catch { }
		}

		public void WriteXml(XmlNode root)
		{
            Utils.AddNode(root, "Limit", (long)_limit);
            // The enum name is stored, for example "ES_GOODS", and ReadXml turns that text back
            // into the value with Enum.Parse.
            Utils.AddNode(root, "KeywordsType", _keywordsType.ToString());
		}

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        #endregion

        #region ITaskWithRecalc Members

        public string Description
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
