/*
 * Assembly-level attribute, at most one per assembly, whose property always returns the same
 * static date set when the type is initialized.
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

    static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {

    }
}
