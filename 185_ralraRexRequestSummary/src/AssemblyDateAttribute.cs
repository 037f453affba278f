/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate always returns one fixed
 * date from a static field.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
	private static readonly DateTime dt = new DateTime(2021, 12, 1);

	public DateTime AssemblyDate
	{
		get { return dt; }
	}
}
