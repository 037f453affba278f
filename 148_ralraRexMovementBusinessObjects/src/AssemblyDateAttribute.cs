/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate always returns one fixed
 * static date.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate => dt;
}
