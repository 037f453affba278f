using System.Text;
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
	}
}
