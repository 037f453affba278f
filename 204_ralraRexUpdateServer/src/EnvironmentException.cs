/*
 * Signals a wrongly configured update server environment; the protected constructor restores the
 * exception when it is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Окружение сервера обновлений настроено неверно.
	/// </summary>
	[Serializable]
	public class EnvironmentException : Exception
	{
		public EnvironmentException(string message) : base(message) { }

		protected EnvironmentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
