/*
 * Sets the assembly version and defines an assembly attribute whose AssemblyDate property returns
 * one fixed date from a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("3.8.2.0")]

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
	public DateTime AssemblyDate
	{
		get
		{
			return dt;
		}
	}

	public AssemblyDateAttribute()
	{
	}

	private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
