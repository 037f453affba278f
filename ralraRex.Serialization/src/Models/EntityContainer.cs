namespace ralraRex.Serialization.Models
{
	/// <summary>
	/// A serialized entity as it travels in a log record or a message: its content and how that
	/// content is encoded.
	/// </summary>
	public class EntityContainer
	{
		public ContentType ContentType { get; set; }

		/// <summary>
		/// Meaningful for ContentType.Zip only.
		/// </summary>
		public CompressionMode CompressionMode { get; set; }

		/// <summary>
		/// JSON text, or for ContentType.Zip the compressed UTF-8 JSON as Base64.
		/// </summary>
		public string Content { get; set; }
	}
}
