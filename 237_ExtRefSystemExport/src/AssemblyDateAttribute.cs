/*
 * Defines an assembly-level attribute, applied once to this assembly, whose AssemblyDate property
 * returns a single fixed static value.
 */
using System;

[assembly: AssemblyDate]

[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute: Attribute
{
	private static readonly DateTime dt = new DateTime(2021,12,1);

	public DateTime AssemblyDate
	{
		get
		{
			return dt;
		}
	}
}
