using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Names the security operation that guards a business logic method; the name is the one
	/// registered for the business logic and checked in its permissions.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class OperationSecurityTypeAttribute : Attribute
	{
		private readonly string name;

		public OperationSecurityTypeAttribute(string name)
		{
			this.name = name;
		}

		public OperationSecurityTypeAttribute(OperationSecurityTypes type)
			: this(type.ToString())
		{
		}

		public string Name
		{
			get { return name; }
		}
	}
}
