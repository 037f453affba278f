namespace ralraRex.Serialization.Models
{
	/// <summary>
	/// The compression of a compressed container: a zip archive with one entry, or a raw deflate
	/// stream.
	/// </summary>
	public enum CompressionMode
	{
		Zip = 0,
		Deflate = 1
	}
}
