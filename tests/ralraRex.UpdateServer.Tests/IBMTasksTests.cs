using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// Task parts 213 (IBM discount exports, run by the programs 242/245/247), 215 (YML goods unload) 211 (1C bookkeeping exchange)
	/// and 206 (print-form auto export).
	/// </summary>
	public class IBMTasksTests
	{
		[Fact]
		public void JobFileWithYmlBookkeepingAndAutoExportTasksLoadsFromTasksFolder()
		{
			var resolver = new TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			var names = resolver.TaskSettingsTypes.Select(e => e.FullName).ToArray();
			Assert.Contains("ralraRex.UpdateServer.Tasks.ExportDiscountIBM.ExportDiscountIBMDailyReportTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ExportDiscountIBM.ExportDiscountIBMMonthlyReportTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ExportDiscountIBM.ExportDiscountIBMPharmacyDirectoryTaskSettings", names);

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(store, "yml.xml"),
				"<xml><Name>YML</Name><Schedule>0 3 * * *</Schedule><Task TaskType=\"ralraRex.UpdateServer.Tasks.GoodsYmlUnload.GoodsYmlUnloadTaskSettings\">" +
				"<AccessPointId>7</AccessPointId><RemoteFileName>goods.yml</RemoteFileName></Task>" +
				"<Task TaskType=\"ralraRex.UpdateServer.Tasks.Export1СBookkeeping.ExchangeWith1CBookkeepingTaskSettings\"><AccessPointId>9</AccessPointId></Task>" +
				"<Task TaskType=\"ralraRex.UpdateServer.Tasks.AutoExportPrintForms.AutoExportPrintFormsTaskSettings\" /></xml>");
			var tasks = new JobStore(store).Load("yml").Tasks.ToArray();
			Assert.Equal("Обмен с 1С Бухгалтерией", tasks[1].DisplayName);
			Assert.True(tasks[1].TaskSettingsNeedSave);
			Assert.Equal("Автоматический экспорт печатных форм", tasks[2].Description);
			var settings = tasks[0];
			Assert.Equal("Выгрузка номенклатуры YML", settings.DisplayName);
			var xml = new System.Xml.XmlDocument();
			var node = xml.AppendChild(xml.CreateElement("Task"));
			settings.WriteXml(node);
			Assert.Equal("7", node["AccessPointId"].InnerText);
			Assert.Equal("goods.yml", node["RemoteFileName"].InnerText);
		}

		[Fact]
		public void DailyReportResumesAfterLastSentDayAndStopsAtFirstFailedLoad()
		{
			var config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			File.WriteAllText(config, "<XML><Host>localhost</Host><Port>22</Port><LastSuccessfulSendingDate>" +
				DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd") + "</LastSuccessfulSendingDate></XML>");
			var settings = new ExportDiscountIBMDailyReportTaskSettings(config);
			var messages = new List<string>();
			using (var task = (ExportDiscountIBMDailyReportTask)settings.CreateTask())
			{
				task.Progress += e => messages.Add(e.Message);
				task.Execute();
			}
			// No database here: the first day after the last sent one fails to load and the run stops there.
			var message = Assert.Single(messages);
			Assert.StartsWith("Ошибка! При попытке загрузить транзакции за " + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"), message);
			Assert.Equal(DateTime.Today.AddDays(-3), settings.LastSuccessfulSendingDate);
		}
	}
}
