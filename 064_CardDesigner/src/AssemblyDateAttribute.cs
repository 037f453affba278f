/*
 * Sets the assembly's descriptive metadata and declares an assembly-only, single-use attribute
 * whose read-only AssemblyDate property returns one fixed date.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ralraRex.CardDesigner")]
[assembly: AssemblyDescription("Конструктор макета карты (полей карты)")]
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyCompany("ralraRex")]
[assembly: AssemblyProduct("ralraRex")]
[assembly: AssemblyCopyright("Copyright (c) ЗАО 'ralraRex', 2003-2021")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: CLSCompliant(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false) ]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	/// <summary>
	/// Static and readonly, so every instance of the attribute reports the same value and no
	/// constructor argument can change it.
	/// </summary>
	private static readonly DateTime dt = new DateTime(2021, 12, 1);
	public DateTime AssemblyDate { get { return dt; } }
}
