/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property always returns
 * one fixed date held in a static field.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=false)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	static readonly DateTime dt = new DateTime(2021, 12, 1);
	public DateTime AssemblyDate {
		get {
			return dt;
		}
	}
}
