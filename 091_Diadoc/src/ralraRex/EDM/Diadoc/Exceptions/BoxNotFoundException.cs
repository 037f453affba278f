namespace ralraRex.EDM.Diadoc.Exceptions
{
	using System;

	/// <summary>
	/// Не найден ящик организации в Диадоке.
	/// </summary>
	public class BoxNotFoundException : Exception
	{
		public BoxNotFoundException(string message) : base(message)
		{
		}
	}
}
