/*
 * Signals an update package that is incomplete or damaged; the protected constructor restores the
 * exception when it is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Пакет обновления неполон или повреждён.
	/// </summary>
	[Serializable]
	public class UpdatePackageException : Exception
	{
		public UpdatePackageException(string message) : base(message) { }

		protected UpdatePackageException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
