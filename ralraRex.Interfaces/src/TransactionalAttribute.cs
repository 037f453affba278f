using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Marks a business logic method that runs inside one transaction (TransactionWrapper).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class TransactionalAttribute : Attribute
	{
	}
}
