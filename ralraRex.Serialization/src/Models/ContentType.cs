namespace ralraRex.Serialization.Models
{
	/// <summary>
	/// How a container holds its entity: as JSON text, or compressed (Base64 text).
	/// </summary>
	public enum ContentType
	{
		Plane = 0,
		Json = Plane,
		Zip = 1
	}
}
