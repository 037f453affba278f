/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property always returns
 * one fixed date held in a static field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
