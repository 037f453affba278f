/*
 * Declares an assembly-level attribute, applied to this assembly, whose AssemblyDate property
 * always returns one fixed date held in a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyDate]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	private static readonly DateTime dt = new DateTime(2021, 12, 1);
	public DateTime AssemblyDate { get { return dt; } }
}
