/*
 * Exercises ReplicationLib on small inputs. A session folder is packed, read back by entry name,
 * unpacked and moved into a dated archive folder, and an export DataSet is walked as header and
 * data table pairs. Response waiting, file-name parsing and session lookup are checked against
 * in-memory config rows. Generated SQL scripts are searched for the joins and map tables they
 * should hold. UseReplicationConfigs overwrites static state in ReplicationConfigManager, so every
 * test that calls it resets it with null in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using ReplicationLib;
using ralraRex.Replication;
using ReplicationLib.Client;
using ReplicationLib.ReplConfig;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 252 ReplicationLib: packing of session files and the export rules the exchange rests on.
	/// </summary>
	public class ReplicationLibTests
	{
		[Fact]
		public void SessionFolderIsPackedReadBackUnpackedAndArchived()
		{
			// A fresh folder for each run keeps runs apart. The finally block deletes the whole
			// tree, including the Archive folder that MoveToArchive creates under it.
			string root = Path.Combine(Path.GetTempPath(), "repl-" + Guid.NewGuid().ToString("N"));
			string work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
			try
			{
				File.WriteAllText(Path.Combine(work, "manifest.xml"), "<XML><HEADER /></XML>");
				// The archive is written beside the work folder rather than inside it, so the
				// Archive folder built from its location also lands under root.
				string pack = Path.Combine(root, "repl_A_B_7.rar");

				ReplicationUtils.PackFolder(work, pack);

				// The entry is found although it is asked for in another case. A name not in the
				// archive gives null rather than an exception.
				Assert.Equal("<XML><HEADER /></XML>", ReplicationUtils.GetFileBodyFromArchive(pack, "MANIFEST.XML"));
				Assert.Null(ReplicationUtils.GetFileBodyFromArchive(pack, "other.xml"));
				// UnPackFolder returns the path of the folder it made. The test deletes that
				// folder itself before archiving.
				string unpacked = ReplicationUtils.UnPackFolder(pack);
				Assert.True(File.Exists(Path.Combine(unpacked, "manifest.xml")));
				ReplicationUtils.DeleteDirectory(unpacked);

				ReplicationUtils.MoveToArchive(pack);
				Assert.False(File.Exists(pack));
				Assert.True(File.Exists(Path.Combine(root, "Archive", DateTime.Today.ToString("yyyyMMdd"), "repl_A_B_7.rar")));
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void ExportPackageIsWalkedAsHeaderAndDataTablePairs()
		{
			// The export pairs the tables in order: each header table is followed by its data
			// table.
			DataSet ds = new DataSet();
			foreach (string name in new[] { "H1", "D1", "H2", "D2" })
				ds.Tables.Add(name);
			var export = new ReplicationSessionDataSetExportSimple(ds);

			// GetNextDs has to be called before the pairs can be walked. Its second call returns
			// false because the export wraps a single DataSet.
			Assert.True(export.GetNextDs());
			Assert.True(export.GetNextTablePaire());
			Assert.Equal("H1", export.GetTableInfo().TableName);
			Assert.Equal("D1", export.GetTableData().TableName);
			Assert.True(export.GetNextTablePaire());
			Assert.Equal("H2", export.GetTableInfo().TableName);
			Assert.Equal("D2", export.GetTableData().TableName);
			Assert.False(export.GetNextTablePaire());
			Assert.False(export.GetNextDs());
		}

		[Fact]
		public void ResponsesAreAwaitedOnlyFromPartnersTheModelIsExportedTo()
		{
			// The rows differ only in role. The last one is a periphery that belongs to a network.
			var center = new REPLICATION_CONFIG { IS_CENTER = true, EXPORT_MODEL = "CENTER" };
			var periferia = new REPLICATION_CONFIG { EXPORT_MODEL = "PERIFERIA" };
			var auditor = new REPLICATION_CONFIG { EXPORT_MODEL = "AUDITOR" };
			var networkNode = new REPLICATION_CONFIG { EXPORT_MODEL = "PERIFERIA", ID_REPLICATION_NETWORK = Guid.NewGuid() };

			// DOC is awaited between peripheries, and DCT_FOR_ALL only from center to periphery.
			// DCT is awaited from a periphery to the center or an auditor, and from the center
			// only to a node in a network. REST is never awaited.
			Assert.True(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DOC, periferia, periferia, null));
			Assert.True(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT_FOR_ALL, center, periferia, null));
			Assert.False(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT_FOR_ALL, periferia, center, null));
			Assert.True(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT, periferia, center, null));
			Assert.True(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT, periferia, auditor, null));
			Assert.False(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT, periferia, periferia, null));
			Assert.False(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT, center, periferia, null));
			Assert.True(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.DCT, center, networkNode, null));
			Assert.False(ModelExportInfo.IsNeedLoadResponce(EReplicationModel.REST, periferia, center, null));
		}

		[Fact]
		public void SessionFileNameGivesModelPartnersNetworkAndNumber()
		{
			// The dct prefix with ALL as the receiver gives DCT_FOR_ALL, and the trailing number
			// is the session number.
			var dctForAll = new ReplicationFileInfo("dct_A_ALL_12.rar");
			Assert.Equal(EReplicationModel.DCT_FOR_ALL, dctForAll.ReplModel);
			Assert.Equal(12, dctForAll.SessionNum);

			// A code in parentheses after the sender is read as the sender's network.
			var doc = new ReplicationFileInfo("repl_A(N1)_B_7.rar");
			Assert.Equal(EReplicationModel.DOC, doc.ReplModel);
			Assert.Equal("A", doc.ContractorFrom);
			Assert.Equal("N1", doc.ContractorNetwork);
			Assert.Equal("B", doc.ContractorTo);
		}

		/// <summary>
		/// Clearing the local store looks each file's session up in REPLICATION_SESSION by the model name and
		/// direction DbSession gives: another name (a synonym such as "D1") or direction finds no row, and the
		/// file is archived as finished.
		/// </summary>
		[Fact]
		public void StoredFileIsMatchedToItsSessionByModelNameAndDirection()
		{
			// A is this node, B is a periphery and C is the center; DbSession takes direction and
			// model from these rows.
			UseReplicationConfigs(
				new ReplicationConfig { GLOBAL_CODE = "A", IS_SELF = true, IS_ACTIVE = true },
				new ReplicationConfig { GLOBAL_CODE = "B", IS_ACTIVE = true, EXPORT_MODEL = "PERIFERIA" },
				new ReplicationConfig { GLOBAL_CODE = "C", IS_ACTIVE = true, EXPORT_MODEL = "CENTER" });
			try
			{
				// A file sent by this node is EXP and one addressed to it is IMP. A dct file from
				// the center is named DCT_FOR_ALL, and a rests file carrying a timestamp is REST
				// IMP.
				Assert.Equal("DOC EXP", SessionKey("repl_A_B_7.rar"));
				Assert.Equal("DOC IMP", SessionKey("repl_B_A_3.rar"));
				Assert.Equal("DCT EXP", SessionKey("dct_A_B_4.rar"));
				Assert.Equal("DCT_FOR_ALL IMP", SessionKey("dct_C_A_9.rar"));
				Assert.Equal("REST IMP", SessionKey("rests_B_20240101_1200.rar"));
			}
			finally
			{
				UseReplicationConfigs(null);
			}
		}

		private static string SessionKey(string fileName)
		{
			DbSession session = DbSession.Create(new FileSession(fileName));
			// IsOK must hold, or the model and direction pair would not identify a session row.
			Assert.True(session.IsOK);
			return session.REPLICATION_MODEL + " " + session.DIRECTION;
		}

		[Fact]
		public void NestedObjectsUnderOneParentAreJoinedOnlyThroughTheirOwnAncestors()
		{
			var conf = new RepConfiguration();
			foreach (string name in new[] { "DOC", "DOC_ITEM", "ITEM_A", "ITEM_B" })
				conf.RepTableList.Add(new RepTable(conf) { TableName = name, PrimaryKeyGlobal = "ID_" + name + "_GLOBAL", IsRootObjectTable = name.StartsWith("ITEM") });
			conf.RefreshCache();
			var doc = new RepDocument(new RepConfig(conf)) { TableName = "DOC", TableNumber = 5, PrimaryKeyGlobal = "ID_DOC_GLOBAL" };
			var top = new RepTableExportStructure(conf) { TableNameParent = "DOC", TableNameLocal = "DOC_ITEM", KeyFieldParent = "ID_DOC", KeyFieldLocal = "ID_DOC", InheritTableTree = false };
			doc.ExportTables.Add(top);
			// Both items hang off the DOC_ITEM link through ParentId, so they are siblings under
			// one parent.
			foreach (string name in new[] { "ITEM_A", "ITEM_B" })
				doc.ExportTables.Add(new RepTableExportStructure(conf) { ParentId = top.Id, TableNameParent = "DOC_ITEM", TableNameLocal = name, KeyFieldParent = "ID_DOC_ITEM", KeyFieldLocal = "ID_DOC_ITEM", InheritTableTree = false });

			string script = doc.ChildObject();

			// The section after the ITEM_B marker must not mention its sibling. If the marker is
			// missing, IndexOf gives -1 and Substring throws, which also fails the test.
			Assert.DoesNotContain("ITEM_A", script.Substring(script.IndexOf("-- DOC_ITEM -- ITEM_B")));
		}

		[Fact]
		public void BatchImportRemapsAReferenceWhoseKeyIsWrittenInAnotherCase()
		{
			var conf = new RepConfiguration();
			var table = new RepTable(conf) { TableName = "LOT", PrimaryKeyLocal = "ID_LOT", ImportRowsByBatch = true, TableImportType = ETableImportType.UpdateInsert };
			foreach (string name in new[] { "ID_LOT", "ID_GOODS" })
				table.TableFields.Add(new RepTableField { Name = name, Type = "bigint", Import = true });
			// The reference key is written in lower case while the field it names is in upper
			// case.
			table.TableRefs.Add(new RepTableRef(table) { KeyFieldLocal = "id_goods", TableNameRemote = "GOODS", KeyFieldRemote = "ID_GOODS" });
			conf.RepTableList.Add(table);
			conf.RefreshCache();

			string script = new ReplicationLib.SqlScript.REPL_TABLE_IMPORT(new RepConfig(conf)).ImportProcedure(table, false);

			// The remap join has to appear even though the two names differ in case.
			Assert.Contains("FROM DBO.[REPL_GOODS$MAP]", script);
		}

		[Fact]
		public void TableListIsReadFromTheDatabaseTheFormIsGiven()
		{
			// Port 0 lets the system pick a free port. The listener never accepts, yet a
			// connection attempt still shows up as pending.
			var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			server.Start();
			using (var form = new SelectTableForm())
				Record.Exception(() => form.InitForm("Data Source=127.0.0.1," + ((System.Net.IPEndPoint)server.LocalEndpoint).Port + ";Pooling=false;Connect Timeout=2"));
			Assert.True(server.Pending());
			server.Stop();
		}

		/// <summary>
		/// Stands for the REPLICATION_CONFIG rows that ReplicationConfigManager reads once from the database;
		/// null drops them.
		/// </summary>
		internal static void UseReplicationConfigs(params ReplicationConfig[] configs)
		{
			// Invalidate runs first. m_RcList then gets the given rows and the by-network list an
			// empty one; null clears both lists.
			ReplicationConfigManager.Invalidate();
			foreach (string field in new[] { "m_RcList", "m_RcListByClientMeInNetwork" })
				typeof(ReplicationConfigManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static)
					.SetValue(null, configs == null ? null : new System.Collections.Generic.List<ReplicationConfig>(field == "m_RcList" ? configs : new ReplicationConfig[0]));
		}
	}
}
