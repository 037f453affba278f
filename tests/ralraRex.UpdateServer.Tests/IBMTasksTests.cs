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
