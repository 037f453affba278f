/*
 * Marks an assembly, at most once, with a fixed date that AssemblyDate returns from a static
 * field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);

    public DateTime AssemblyDate => dt;
}
