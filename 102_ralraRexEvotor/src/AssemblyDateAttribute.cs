/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate always returns the same
 * fixed value held in a static field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime( 2021, 12, 1 );
    public DateTime AssemblyDate { get { return dt; } }
    public AssemblyDateAttribute() { }
}
