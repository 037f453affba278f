/*
 * Declares an assembly-level attribute with no constructor arguments that exposes one fixed date,
 * held in a static field, through a read-only property.
 */
using System;
using System.Runtime.InteropServices;
[global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple=false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : global::System.Attribute
{
 private static readonly global::System.DateTime dt = new global::System.DateTime(2021, 12, 1);
 public AssemblyDateAttribute() {}
 public global::System.DateTime AssemblyDate { get { return dt; } }
}
