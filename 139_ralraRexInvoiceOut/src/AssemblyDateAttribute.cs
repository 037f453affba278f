/*
 * Marks the assembly with an attribute whose AssemblyDate property returns one fixed DateTime held
 * in a static field.
 */
using System;

[assembly: AssemblyDateAttribute]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
	static readonly DateTime dt = new DateTime(2021, 12, 1);

	public DateTime AssemblyDate
	{
		get {return dt;}
	}
}
