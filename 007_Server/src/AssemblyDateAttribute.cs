/*
 * Sets the server assembly's descriptive metadata and version, and applies AssemblyDateAttribute,
 * a sealed attribute whose AssemblyDate property returns a fixed date kept in a static read-only
 * field.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ralraRex.ActDisassembling.Server")]
[assembly: AssemblyDescription("Сервер для Акта Расформирования")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Soft")]
[assembly: AssemblyProduct("IPOS")]
[assembly: AssemblyCopyright("Copyright © Example Soft 2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(true)]

[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyDate]

#region AssemblyDateAttribute

/// <summary>
/// AllowMultiple = false allows one instance per assembly, and with no constructor arguments the
/// date is set only where the field is declared.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	#region Поле

	/// <summary>
	/// Static, so every instance of the attribute reports this same value.
	/// </summary>
	private static readonly DateTime dt = new DateTime(2021/*Year*/, 12/*Month*/, 1/*Day*/);

	#endregion Поле

	#region Свойство

	public DateTime AssemblyDate
	{
		get { return dt; }
	}

	#endregion Свойство
}

#endregion AssemblyDateAttribute
