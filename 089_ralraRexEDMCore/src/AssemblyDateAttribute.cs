/*
 * Sets the assembly's descriptive and version metadata and defines a marker attribute, applied
 * once to the assembly, that reports a build date fixed in code.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyCompany("GARVIVEL Obrilix")]
[assembly: AssemblyCopyright("Copyright © GARVIVEL Obrilix 2016")]
[assembly: ComVisible(false)]
[assembly: AssemblyProduct("ralraRex.EDM.Core")]
[assembly: AssemblyTitle("ralraRex.EDM.Core")]

[assembly: AssemblyInformationalVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyDate]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	/// <summary>
	/// Fixed at compile time, and the constructor takes no argument, so every instance reports this
	/// same value.
	/// </summary>
	private static readonly DateTime dt = new DateTime(2021, 12, 01);
	public AssemblyDateAttribute() { }
	public DateTime AssemblyDate { get { return dt; } }
}
