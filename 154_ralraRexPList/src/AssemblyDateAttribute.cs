/*
 * Assembly-level attribute that exposes a fixed build date through AssemblyDate; the value sits in
 * a static field, so every instance returns the same date.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
public sealed class AssemblyDateAttribute : Attribute
{
	#region Сallable members ...

	public DateTime AssemblyDate { get { return dt; } }

	/// <summary>
	/// Takes no arguments, so the date cannot be set where the attribute is applied.
	/// </summary>
	public AssemblyDateAttribute() : base()
	{
		//Empty block
	}
	#endregion ...Сallable members

	#region Internal state ...
	private static readonly DateTime dt = new DateTime(2021, 12, 1);
	#endregion ...Internal state
}
