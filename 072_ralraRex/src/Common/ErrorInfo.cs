using System;

namespace ralraRex.Common
{
	/// <summary>
	/// An error reported for one record of a batch the server saved: its code, description and
	/// message.
	/// </summary>
	[Serializable]
	public class ErrorInfo
	{
		public long Code { get; set; }

		public string Description { get; set; }

		public string Message { get; set; }

		public override string ToString()
		{
			return string.Format("Ошибка {0}: {1}. {2}", Code, Description, Message);
		}
	}
}
