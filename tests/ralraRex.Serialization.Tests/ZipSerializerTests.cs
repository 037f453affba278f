using System;
using System.Collections.Generic;
using ralraRex.Serialization;
using ralraRex.Serialization.Models;
using Xunit;

namespace ralraRex.Serialization.Tests
{
	public class ZipSerializerTests
	{
		public class Lot
		{
			public long ID_LOT { get; set; }
			public string NAME { get; set; }
			public DateTime DATE { get; set; }
		}

		[Theory]
		[InlineData(CompressionMode.Zip)]
		[InlineData(CompressionMode.Deflate)]
		public void ACompressedContainerComesBackAsTheSameEntity(CompressionMode mode)
		{
			var serializer = new ZipSerializer(new JsonSerializer(), mode);
			var lots = new List<Lot> { new Lot { ID_LOT = 5, NAME = "Аспирин", DATE = new DateTime(2020, 3, 4, 5, 6, 7, DateTimeKind.Utc) } };

			EntityContainer container = serializer.Serialize(lots);

			Assert.Equal(ContentType.Zip, container.ContentType);
			Assert.Equal(mode, container.CompressionMode);
			Assert.DoesNotContain("Аспирин", container.Content);
			List<Lot> copy = serializer.Deserialize<List<Lot>>(container);
			Assert.Equal(5, copy[0].ID_LOT);
			Assert.Equal("Аспирин", copy[0].NAME);
			Assert.Equal(lots[0].DATE, copy[0].DATE);
		}

		[Fact]
		public void TheReaderTakesTheModeFromTheContainerNotFromItself()
		{
			EntityContainer deflated = new ZipSerializer(new JsonSerializer(), CompressionMode.Deflate).SerializeJson("{\"ID_LOT\":9}");
			var reader = new ZipSerializer(new JsonSerializer(), CompressionMode.Zip);
			Assert.Equal("{\"ID_LOT\":9}", reader.DeserializeContainer(deflated).Content);
			Assert.Equal(9, reader.Deserialize<Lot>(deflated).ID_LOT);
		}

		[Fact]
		public void PlainContainersPassThroughTheZipSerializer()
		{
			EntityContainer plain = new JsonSerializer().Serialize(new Lot { ID_LOT = 3 });
			Assert.Equal(ContentType.Plane, plain.ContentType);
			Assert.Same(plain, new ZipSerializer(new JsonSerializer()).DeserializeContainer(plain));
			Assert.Equal(3, new ZipSerializer(new JsonSerializer()).Deserialize<Lot>(plain).ID_LOT);
		}
	}
}
