using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Ошибка льготного сервиса; причина во внутреннем исключении.
	/// </summary>
	[Serializable]
	public class LgotaServiceException : Exception
	{
		public LgotaServiceException(string message, Exception innerException) : base(message, innerException) { }

		protected LgotaServiceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
