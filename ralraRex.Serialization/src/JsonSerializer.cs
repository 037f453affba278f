/*
 * Turns objects into plain JSON containers and back with Newtonsoft.Json, always using the one
 * settings object fixed at construction. Serialize hands the JSON text to SerializeJson, which
 * wraps it in a container marked Plane. Both Deserialize overloads first pass the container
 * through DeserializeContainer, which lets only Plane containers by, and then convert its text to
 * the requested type.
 */
using System;
using Newtonsoft.Json;
using ralraRex.Serialization.Interfaces;
using ralraRex.Serialization.Models;

namespace ralraRex.Serialization
{
	/// <summary>
	/// Serializes entities as plain JSON (nulls left out, dates in ISO form).
	/// </summary>
	public class JsonSerializer : IEntitySerializer
	{
		private readonly JsonSerializerSettings settings;

		public JsonSerializer()
			: this(new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			})
		{
		}

		public JsonSerializer(JsonSerializerSettings settings)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");
			this.settings = settings;
		}

		public ContentType ContentType
		{
			get { return ContentType.Plane; }
		}

		public EntityContainer Serialize(object entity)
		{
			return SerializeJson(JsonConvert.SerializeObject(entity, settings));
		}

		public EntityContainer SerializeJson(string json)
		{
			return new EntityContainer { ContentType = ContentType.Plane, Content = json };
		}

		public T Deserialize<T>(EntityContainer container)
		{
			return (T)Deserialize(container, typeof(T));
		}

		public object Deserialize(EntityContainer container, Type type)
		{
			EntityContainer plain = DeserializeContainer(container);
			// A container whose Content is null gives null without calling Newtonsoft, so empty
			// content is never parsed.
			return plain.Content == null ? null : JsonConvert.DeserializeObject(plain.Content, type, settings);
		}

		/// <summary>
		/// Virtual, so a subclass can change which containers get through before parsing.
		/// </summary>
		public virtual EntityContainer DeserializeContainer(EntityContainer container)
		{
			if (container == null)
				throw new ArgumentNullException("container");
			if (container.ContentType != ContentType.Plane)
				throw new NotSupportedException("Сжатое содержимое читает ZipSerializer");
			return container;
		}
	}
}
