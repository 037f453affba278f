/*
 * Assembly-level attribute that exposes one fixed date, held in a static field and returned
 * unchanged by its read-only property.
 */
using System;

[global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : global::System.Attribute
{
    private static readonly global::System.DateTime dt = new global::System.DateTime(2021, 12, 1);
    public global::System.DateTime AssemblyDate
    {
        get { return dt; }
    }
}
