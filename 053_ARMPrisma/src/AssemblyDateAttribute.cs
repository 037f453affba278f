/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns one
 * fixed date shared by all instances.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public AssemblyDateAttribute() { }
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
