using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Тип значения дополнительного свойства: код (имя типа SQL или ENUM) и название для
	/// пользователя.
	/// </summary>
	[Serializable]
	public class AttributeValueType
	{
		public AttributeValueType(string code, string name)
		{
			Code = code;
			Name = name;
		}

		public string Code { get; private set; }

		public string Name { get; private set; }
	}
}
