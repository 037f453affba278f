/*
 * Assembly-level attribute whose AssemblyDate returns one fixed date kept in a static field, the
 * same for every instance.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }

    public AssemblyDateAttribute()
    {
    }
}
