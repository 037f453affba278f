using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace ralraRex.BidsBonuses.Tests
{
	/// <summary>
	/// Task part 208 (bonus recalculation by marketing events), found by the update server in its Tasks folder.
	/// </summary>
	public class BonusesCalculateTaskTests
	{
		private const string SettingsType = "ralraRex.UpdateServer.Tasks.BonusesCalculate.BonusesCalculateTaskSettings";

		[Fact]
		public void JobFileTaskLoadsFromTasksFolderWithItsRestoreSettings()
		{
			var resolver = new ralraRex.UpdateServer.TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			ralraRex.UpdateServer.TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			Assert.Contains(SettingsType, resolver.TaskSettingsTypes.Select(t => t.FullName));

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(store, "bonus.xml"),
				"<xml><Name>Бонусы</Name><Schedule>0 2 * * *</Schedule><Task TaskType=\"" + SettingsType + "\">" +
				"<RESTORE_TYPE>0</RESTORE_TYPE><RESTORE_DESTINATION>0</RESTORE_DESTINATION><AUTO_CALCULATE_DATE>true</AUTO_CALCULATE_DATE>" +
				"<PERIOD_DAYS>30</PERIOD_DAYS><MARKET_CODE_LIST><CODE>MM1</CODE><CODE>MM2</CODE></MARKET_CODE_LIST></Task></xml>");
			var settings = new ralraRex.UpdateServer.JobStore(store).Load("bonus").Tasks.Single();

			Assert.Equal("Пересчет бонусов по ММ", settings.DisplayName);
			Assert.Equal("BonusesCalculateTask", settings.CreateTask().GetType().Name);

			var xml = new XmlDocument();
			XmlNode node = xml.AppendChild(xml.CreateElement("Task"));
			settings.WriteXml(node);
			Assert.Equal("30", node["PERIOD_DAYS"].InnerText);
			Assert.Equal(new[] { "MM1", "MM2" }, node.SelectNodes("MARKET_CODE_LIST/CODE").Cast<XmlNode>().Select(n => n.InnerText));
		}
	}
}
