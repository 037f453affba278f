using System;
using System.IO;
using System.Linq;
using ralraRex.Hosts;
using ralraRex.UpdateServer;
using Xunit;

namespace ralraRex.InvoiceImport.Tests
{
	/// <summary>
	/// Task part 218 as the update server's loader finds it in its Tasks folder.
	/// </summary>
	public class ImportDigitalInvoiceTaskTests
	{
		[Fact]
		public void ImportJobFileLoadsTheDigitalInvoiceTaskSettings()
		{
			var resolver = new TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			const string settingsType = "ralraRex.UpdateServer.Tasks.ImportDigitalInvoice.ImportDigitalInvoiceSettings";
			Assert.Contains(settingsType, resolver.TaskSettingsTypes.Select(e => e.FullName));

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(store, "di.xml"),
				"<xml><Name>Накладные</Name><Schedule>*/5 * * * *</Schedule><IsActive>1</IsActive>" +
				"<Task TaskType=\"" + settingsType + "\"><ContragentId>12</ContragentId><Catalog>ftp://in</Catalog>" +
				"<ImportProvider>SST_UNIVERSAL</ImportProvider></Task></xml>");

			var settings = new JobStore(store).Load("di").Tasks.Single();

			Assert.Equal(settingsType, settings.GetType().FullName);
			Assert.Equal("Импорт электронных накладных", settings.DisplayName);
		}
	}
}
