using System;
using ralraRex.Serialization.Models;

namespace ralraRex.Serialization.Interfaces
{
	/// <summary>
	/// Turns entities into containers and back.
	/// </summary>
	public interface IEntitySerializer
	{
		/// <summary>
		/// The kind of container this serializer makes.
		/// </summary>
		ContentType ContentType { get; }

		EntityContainer Serialize(object entity);

		/// <summary>
		/// A container for entity JSON that is already made.
		/// </summary>
		EntityContainer SerializeJson(string json);

		T Deserialize<T>(EntityContainer container);

		object Deserialize(EntityContainer container, Type type);

		/// <summary>
		/// The container with its content as plain JSON text.
		/// </summary>
		EntityContainer DeserializeContainer(EntityContainer container);
	}
}
