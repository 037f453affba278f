/*
 * Assembly-level attribute exposing one fixed date through AssemblyDate; the value is a static
 * shared by all instances.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute {
	public AssemblyDateAttribute() { }
	static readonly DateTime dt = new DateTime(2021, 12, 1);
	public DateTime AssemblyDate {
		get {
			return dt;
		}
	}
}
