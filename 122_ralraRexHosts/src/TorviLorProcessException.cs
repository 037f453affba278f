using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Заказ сохранён, но не обработан (ошибка 50001 базы данных).
	/// </summary>
	[Serializable]
	public class TorviLorProcessException : Exception
	{
		public TorviLorProcessException() : base("Не удалось обработать заказ") { }

		protected TorviLorProcessException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
