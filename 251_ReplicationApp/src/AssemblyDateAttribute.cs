/*
 * Assembly-level attribute, usable once per assembly, whose AssemblyDate property always returns
 * one fixed date held in a static field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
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
