using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Заказ уже существует (ошибка 50002 базы данных).
	/// </summary>
	[Serializable]
	public class TorviLorAlreadyExistsException : Exception
	{
		public TorviLorAlreadyExistsException() : base("Заказ уже существует") { }

		protected TorviLorAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
