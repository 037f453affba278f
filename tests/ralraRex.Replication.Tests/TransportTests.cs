using System.Linq;
using System.Text;
using ReplicationLib;
using ReplicationTransportLib;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 254 ReplicationTransportLib: a session travels through Rabbit as a zip with one Content.json entry.
	/// </summary>
	public class TransportTests
	{
		[Fact]
		public void PacketContentIsZippedAsOneEntryAndReadBack()
		{
			var serializer = new ReplSessionFileToReplTransportPacket();
			string json = "{\"Body\":\"сессия\"}";

			byte[] zipped = serializer.Zip(json);

			Assert.Equal(json, serializer.Unzip(zipped));
			using (var zip = Ionic.Zip.ZipFile.Read(new System.IO.MemoryStream(zipped)))
				Assert.Equal(new[] { ReplSessionFileToReplTransportPacket.mEntryName }, System.Linq.Enumerable.Select(zip.Entries, e => e.FileName));
			Assert.NotEqual(Encoding.UTF8.GetBytes(json), zipped);
		}

		/// <summary>
		/// The file's model picks the route: dictionaries leave through this node's classic access point,
		/// documents through the partner's, and stock balances from the queue are kept only from partners
		/// whose balances are imported.
		/// </summary>
		[Fact]
		public void FileModelPicksTheExportPointAndTheRestsTaken()
		{
			ReplicationLibTests.UseReplicationConfigs(
				new ReplicationConfig { GLOBAL_CODE = "A", IS_SELF = true, IS_ACTIVE = true, AP_EXPORT = "A_EXP" },
				new ReplicationConfig { GLOBAL_CODE = "B", IS_ACTIVE = true, AP_EXPORT = "B_EXP", TRANSPORT_TYPE = (int)ETransportType.Classic },
				new ReplicationConfig { GLOBAL_CODE = "R", IS_ACTIVE = true, IMPORT_REST = true, TRANSPORT_TYPE = (int)ETransportType.Rabbit });
			try
			{
				var data = new ReplTransportProviderData();
				Assert.Equal(new[] { "B:A_EXP", "A:A_EXP" }, data.GetGlobalCode8ApExportMnemoCodeByClassic(ralraRex.Replication.EReplicationModel.D2).Select(p => p.GLOBAL_CODE + ":" + p.AP_EXPORT));
				Assert.Equal(new[] { "B:B_EXP", "A:A_EXP" }, data.GetGlobalCode8ApExportMnemoCodeByClassic(ralraRex.Replication.EReplicationModel.D1).Select(p => p.GLOBAL_CODE + ":" + p.AP_EXPORT));

				Assert.False(TransportByRabbit.IsEnableSaveToLocalStore(new FileSession("rests_B_20240101_1200.rar")));
				Assert.True(TransportByRabbit.IsEnableSaveToLocalStore(new FileSession("rests_R_20240101_1200.rar")));
				Assert.True(TransportByRabbit.IsEnableSaveToLocalStore(new FileSession("repl_B_A_3.rar")));
			}
			finally
			{
				ReplicationLibTests.UseReplicationConfigs(null);
			}
		}

		[System.Serializable]
		public class SessionNote { public string Name; public System.Collections.Generic.List<string> Files; }

		[System.Serializable]
		public class OtherNote { public string Text; }

		/// <summary>
		/// The binary serializer reads back a message of the asked type and refuses bytes of another type
		/// before building them.
		/// </summary>
		[Fact]
		public void BinarySerializerReadsOnlyTheAskedMessageType()
		{
			var note = ReplTransportBinarySerializer.Deserialize<SessionNote>(ReplTransportBinarySerializer.Serialize(
				new SessionNote { Name = "repl_B_A_3.rar", Files = new System.Collections.Generic.List<string> { "a", "b" } }));
			Assert.Equal("repl_B_A_3.rar", note.Name);
			Assert.Equal(new[] { "a", "b" }, note.Files);

			byte[] other = ReplTransportBinarySerializer.Serialize(new OtherNote { Text = "x" });
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => ReplTransportBinarySerializer.Deserialize<SessionNote>(other));
		}
	}
}
