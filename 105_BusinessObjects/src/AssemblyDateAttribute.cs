/*
 * Assembly-level attribute, allowed once per assembly and visible to COM, whose AssemblyDate
 * property returns a fixed date held in a static field.
 */
using System;

/// <summary>
/// Represents assembly Date
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
[global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : global::System.Attribute
{
    public DateTime AssemblyDate { get { return dt; } }

    private static readonly DateTime dt=new DateTime(2021, 12, 1);
}
