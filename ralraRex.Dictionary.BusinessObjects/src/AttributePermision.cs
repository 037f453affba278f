using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Право на дополнительное свойство (строка второго набора USP_ATTRIBUTE_LOAD).
	/// </summary>
	[Serializable]
	public class AttributePermision
	{
		public Guid ID_ATTRIBUTE { get; set; }
	}
}
