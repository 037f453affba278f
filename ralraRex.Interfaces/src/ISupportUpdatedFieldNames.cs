using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// An object that tells which of its fields changed, so that an update writes only those.
	/// An empty answer means: write every field.
	/// </summary>
	public interface ISupportUpdatedFieldNames
	{
		ICollection GetUpdatedFields();
	}
}
