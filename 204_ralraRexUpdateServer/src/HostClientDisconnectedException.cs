/*
 * Exception that wraps a lower-level failure to report a disconnected client; its serialization
 * constructor lets it be rebuilt from serialized data.
 */
using System;

namespace ralraRex.UpdateServer {
	[Serializable]
	public class HostClientDisconnectedException : Exception {
		public HostClientDisconnectedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
		/// <summary>
		/// Fixed Russian message; the original cause stays in InnerException.
		/// </summary>
		public HostClientDisconnectedException(Exception innerException) : base("Клиент отключился", innerException) { }
	}
}
