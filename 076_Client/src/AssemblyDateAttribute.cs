/*
 * Assembly-level attribute that reports a build date, held in one static field that every instance
 * returns.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>Атрибут содержащий дату сборки assembly</summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	/// <summary>
	/// All instances share this single value, and it changes only when this initializer is edited.
	/// </summary>
	private static readonly DateTime dt = new DateTime(2021, 12, 01);

	/// <summary>Возвращает дату сборки</summary>
	public DateTime AssemblyDate
	{
		get { return dt; }
	}
}
