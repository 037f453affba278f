using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Вид объекта (справочник или документ), к которому задаются дополнительные свойства.
	/// </summary>
	[Serializable]
	public class AttributeObjectType
	{
		public Guid Id { get; set; }

		public string Name { get; set; }
	}
}
