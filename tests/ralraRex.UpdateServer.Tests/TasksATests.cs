using System;
using System.IO;
using System.Linq;
using System.Text;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// Task parts 209, 217, 221, 222, 225 as the server's loader finds them in its Tasks folder.
	/// </summary>
	public class TasksATests
	{
		[Fact]
		public void InvoiceOutJobFileLoadsAndMovesAnUnsavedFileToTheErrorArchive()
		{
			var resolver = new TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			var names = resolver.TaskSettingsTypes.Select(e => e.FullName).ToArray();
			Assert.Contains("ralraRex.UpdateServer.Tasks.CareDBTask.CareDbTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer.LoadActReturnFromBuyerTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ImportRevaluationIsgRequest.TaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ImportWidgets.TaskSettings", names);

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var data = Directory.CreateDirectory(Path.Combine(store, "in")).FullName;
			File.WriteAllText(Path.Combine(data, "Order_1.Xml"),
				"<XML><INVOICE_OUT><ID_INVOICE_OUT_GLOBAL>42</ID_INVOICE_OUT_GLOBAL></INVOICE_OUT></XML>");
			File.WriteAllText(Path.Combine(store, "inv.xml"),
				"<xml><Name>Расходные</Name><Schedule>*/5 * * * *</Schedule><IsActive>1</IsActive>" +
				"<Task TaskType=\"ralraRex.UpdateServer.Tasks.LoadInvoiceOutTask.LoadInvoiceOutTaskSettings\">" +
				"<PathOfDataFile>" + data + "</PathOfDataFile><DataFileMask>Order_*.Xml</DataFileMask></Task></xml>");

			var settings = new JobStore(store).Load("inv").Tasks.Single();
			using (var task = settings.CreateTask())
				task.Execute();

			// No database is set up: the invoice is counted as an error and the file archived as such
			// (under the task's own Windows path; Mono without MONO_IOMAP keeps it as one name).
			Assert.False(File.Exists(Path.Combine(data, "Order_1.Xml")));
			Assert.True(File.Exists(Path.Combine(data, @"Archive\WithError\", "Order_1.Xml")));
			var log = File.ReadAllText(Path.Combine(data, "InvoiceOut_#Report.LOG"), Encoding.GetEncoding(1251));
			Assert.Contains("Error   Загружен файл", log);
			Assert.Contains("Расходная Накладная: 42 - Ошибка", log);
		}
	}
}
