/*
 * A serializable exception that carries a message and the inner cause; the protected constructor
 * rebuilds it when it is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Не удалось сохранить заказ.
	/// </summary>
	[Serializable]
	public class TorviLorSaveException : Exception
	{
		public TorviLorSaveException(string message, Exception innerException) : base(message, innerException) { }

		protected TorviLorSaveException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
