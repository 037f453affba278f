/*
 * Assembly-level attribute that exposes one fixed build date through a read-only property, backed
 * by a static field shared by every instance.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// Дата создания сборки
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
	/// <summary>
	/// Дата создания сборки
	/// </summary>
	public DateTime AssemblyDate => dt;

	static readonly DateTime dt = new DateTime(2021, 12, 1);
}
