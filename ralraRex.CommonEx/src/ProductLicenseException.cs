using System;
using System.Runtime.Serialization;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The product's licence does not allow the operation (e.g. its support period is over).
	/// </summary>
	[Serializable]
	public class ProductLicenseException : Exception
	{
		public ProductLicenseException(string message)
			: base(message)
		{
		}

		public ProductLicenseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ProductLicenseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
