/*
 * Checks that LgotaRecipeServiceSettings survives a BinaryFormatter round trip with its Stores
 * list usable rather than null.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.Hosts.Tests
{
	public class LgotaRecipeServiceSettingsTests
	{
		[Fact]
		public void StoresAreReadyAfterBinaryDeserialization()
		{
			var settings = new LgotaRecipeServiceSettings { ClientId = "42", Url = "http://llo.example/service" };
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, settings);
			stream.Position = 0;

			var copy = (LgotaRecipeServiceSettings)new BinaryFormatter().Deserialize(stream);

			Assert.Equal("42", copy.ClientId);
			// Stores is empty, not null, after deserialization, and setting StoresXml to an empty
			// XML element still leaves it empty.
			Assert.Empty(copy.Stores);
			copy.StoresXml = "<XML />";
			Assert.Empty(copy.Stores);
		}
	}
}
