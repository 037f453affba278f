/*
 * Wraps another serializer and compresses what it produces. Serialize and SerializeJson let the
 * inner serializer build a plain container; Compress then encodes its text as UTF-8, packs it
 * either as a deflate stream or as a single zip entry, and stores the bytes as Base64 with
 * ContentType Zip and the mode used. Reading runs the other way. DeserializeContainer turns a Zip
 * container back into plain JSON text using the mode recorded in that container, not this
 * instance's mode, and passes any other container through unchanged. The inner serializer then
 * converts the text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ralraRex.Serialization.Interfaces;
using ralraRex.Serialization.Models;

namespace ralraRex.Serialization
{
	/// <summary>
	/// Serializes through another serializer and compresses its JSON: the container then holds the
	/// compressed UTF-8 text as Base64. Reads compressed and plain containers alike.
	/// </summary>
	public class ZipSerializer : IEntitySerializer
	{
		/// <summary>
		/// Name of the single entry written in zip mode; reading opens the first entry whatever its
		/// name.
		/// </summary>
		private const string EntryName = "content.json";

		private readonly IEntitySerializer serializer;
		private readonly Models.CompressionMode compressionMode;

		public ZipSerializer(IEntitySerializer serializer)
			: this(serializer, Models.CompressionMode.Zip)
		{
		}

		public ZipSerializer(IEntitySerializer serializer, Models.CompressionMode compressionMode)
		{
			if (serializer == null)
				throw new ArgumentNullException("serializer");
			this.serializer = serializer;
			this.compressionMode = compressionMode;
		}

		public ContentType ContentType
		{
			get { return ContentType.Zip; }
		}

		public EntityContainer Serialize(object entity)
		{
			return Compress(serializer.Serialize(entity));
		}

		public EntityContainer SerializeJson(string json)
		{
			return Compress(serializer.SerializeJson(json));
		}

		public T Deserialize<T>(EntityContainer container)
		{
			return serializer.Deserialize<T>(DeserializeContainer(container));
		}

		public object Deserialize(EntityContainer container, Type type)
		{
			return serializer.Deserialize(DeserializeContainer(container), type);
		}

		public EntityContainer DeserializeContainer(EntityContainer container)
		{
			if (container == null)
				throw new ArgumentNullException("container");
			if (container.ContentType != ContentType.Zip)
				return container;
			byte[] data = Convert.FromBase64String(container.Content ?? string.Empty);
			string json = Encoding.UTF8.GetString(Decompress(data, container.CompressionMode));
			return new EntityContainer { ContentType = ContentType.Plane, Content = json };
		}

		private EntityContainer Compress(EntityContainer plain)
		{
			// Null JSON text is compressed as an empty string, so reading it back gives empty text
			// rather than null.
			byte[] data = Encoding.UTF8.GetBytes(plain.Content ?? string.Empty);
			return new EntityContainer
			{
				ContentType = ContentType.Zip,
				CompressionMode = compressionMode,
				Content = Convert.ToBase64String(Compress(data, compressionMode))
			};
		}

		private static byte[] Compress(byte[] data, Models.CompressionMode mode)
		{
			using (MemoryStream output = new MemoryStream())
			{
				if (mode == Models.CompressionMode.Deflate)
				{
					// With leaveOpen set to true, output stays usable after the deflate stream or
					// archive is disposed. Disposing it writes the final block or the zip
					// directory, so ToArray must run after the using block.
					using (DeflateStream deflate = new DeflateStream(output, System.IO.Compression.CompressionMode.Compress, true))
						deflate.Write(data, 0, data.Length);
				}
				else
				{
					using (ZipArchive archive = new ZipArchive(output, ZipArchiveMode.Create, true))
					using (Stream entry = archive.CreateEntry(EntryName).Open())
						entry.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}

		private static byte[] Decompress(byte[] data, Models.CompressionMode mode)
		{
			using (MemoryStream input = new MemoryStream(data))
			using (MemoryStream output = new MemoryStream())
			{
				if (mode == Models.CompressionMode.Deflate)
				{
					using (DeflateStream deflate = new DeflateStream(input, System.IO.Compression.CompressionMode.Decompress))
						deflate.CopyTo(output);
				}
				else
				{
					using (ZipArchive archive = new ZipArchive(input, ZipArchiveMode.Read))
					{
						// An archive with no entries is rejected here rather than read as empty
						// text.
						if (archive.Entries.Count == 0)
							throw new InvalidDataException("Архив не содержит данных");
						using (Stream entry = archive.Entries[0].Open())
							entry.CopyTo(output);
					}
				}
				return output.ToArray();
			}
		}
	}
}
