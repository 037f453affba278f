/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns one
 * fixed date from a static field, the same for every instance.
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
        get
        {
            return dt;
        }
    }
}
