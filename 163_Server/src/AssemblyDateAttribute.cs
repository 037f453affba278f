/*
 * Assembly-level attribute, one per assembly, whose AssemblyDate returns a fixed value held in a
 * static field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate
    {
        get { return dt; }
    }

    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
