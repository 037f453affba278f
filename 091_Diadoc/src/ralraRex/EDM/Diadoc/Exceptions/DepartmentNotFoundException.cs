namespace ralraRex.EDM.Diadoc.Exceptions
{
	using System;

	/// <summary>
	/// Не найдено подразделение организации в Диадоке.
	/// </summary>
	public class DepartmentNotFoundException : Exception
	{
		public DepartmentNotFoundException(string message) : base(message)
		{
		}
	}
}
