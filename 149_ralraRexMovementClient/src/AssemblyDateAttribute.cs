/*
 * Assembly-level attribute whose AssemblyDate property always returns one fixed build date.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Дата сборки.
/// </summary>
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
	private static readonly DateTime dt = new DateTime(2021, 12, 1);

	public DateTime AssemblyDate
	{
		get
		{
			return dt;
		}
	}
}
