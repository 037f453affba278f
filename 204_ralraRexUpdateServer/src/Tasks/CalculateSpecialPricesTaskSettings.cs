/*
 * Settings for the price-recalculation task, which keep no state of their own. XML reading and
 * writing do nothing, nothing needs saving after a run, and CreateTask builds the task around this
 * object.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.Client;
using ralraRex.SyteTor.Server;

namespace ralraRex.UpdateServer.Tasks
{
	[Serializable]
	public class CalculateSpecialPricesTaskSettings : BaseTaskSettings, ITaskSettings
	{
		
		public ITask CreateTask()
		{
			return new CalculateSpecialPricesTask(this);
		}

		public string DisplayName
		{
			get { return "Пересчет цен АПЛ"; }
		}

		public ITaskSettingsEditor Editor
		{
			get { throw new Exception("Не доступно"); }
		}

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		public void ReadXml(XmlNode root)
		{
			
		}

		public void WriteXml(XmlNode root)
		{
			
		}
	}
}
