/*
 * Assembly-level attribute exposing one fixed, hard-coded date through its read-only AssemblyDate
 * property.
 */
using System;
using System.Reflection;


[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate => dt;
}
