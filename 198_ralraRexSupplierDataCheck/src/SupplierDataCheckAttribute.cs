/*
 * Tags a class or property with a TypeSupplierDataCheck value. Repeated use lets one target carry
 * several checks.
 */
using System;

namespace ralraRex.SupplierDataCheck
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
	public class SupplierDataCheckAttribute : Attribute
	{
		public SupplierDataCheckAttribute(TypeSupplierDataCheck check)
		{
			Check = check;
		}

		public TypeSupplierDataCheck Check { get; private set; }
	}
}
