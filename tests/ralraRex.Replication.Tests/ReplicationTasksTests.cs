using System;
using System.IO;
using System.Linq;
using System.Xml;
using ralraRex.UpdateServer;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// Update-server tasks 227 (exchange) and 228 (transport) as the server's loader finds them in
	/// its Tasks folder and reads them from job files.
	/// </summary>
	public class ReplicationTasksTests
	{
		[Fact]
		public void JobFilesLoadTheReplicationTasksFromTheTasksFolder()
		{
			var resolver = new TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			// An old job file names the exchange task by its short name.
			File.WriteAllText(Path.Combine(store, "exchange.xml"),
				"<xml><Name>Обмен</Name><Schedule>*/10 * * * *</Schedule><IsActive>1</IsActive>" +
				"<Task TaskType=\"ReplicationExchangeTask\"><IsActionImport>1</IsActionImport><IsModelDoc>1</IsModelDoc>" +
				"<Partner>AP150</Partner><Partner /></Task></xml>");
			File.WriteAllText(Path.Combine(store, "transport.xml"),
				"<xml><Name>Транспорт</Name><Schedule>*/5 * * * *</Schedule><IsActive>1</IsActive>" +
				"<Task TaskType=\"ralraRex.UpdateServer.Tasks.ReplicationTransportTask.ReplicationTransportSettings\">" +
				"<IsExport>1</IsExport></Task></xml>");

			var exchange = new JobStore(store).Load("exchange").Tasks.Single();
			var transport = new JobStore(store).Load("transport").Tasks.Single();

			Assert.Equal("ralraRex.UpdateServer.Tasks.Replication.ReplicationExchangeSettings", exchange.GetType().FullName);
			var doc = new XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("Task"));
			exchange.WriteXml(root);
			Assert.Equal("1", root.SelectSingleNode("IsActionImport").InnerText);
			Assert.Equal(new[] { "AP150" }, root.SelectNodes("Partner").Cast<XmlNode>().Select(n => n.InnerText));

			Assert.Equal("ralraRex.UpdateServer.Tasks.ReplicationTransportTask.ReplicationTransportSettings", transport.GetType().FullName);
			doc = new XmlDocument();
			root = doc.AppendChild(doc.CreateElement("Task"));
			transport.WriteXml(root);
			Assert.Equal(new[] { "0", "1", "0" }, new[] { "IsImport", "IsExport", "IsDelete" }.Select(n => root.SelectSingleNode(n).InnerText));
		}
	}
}
