/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate returns the same value,
 * held in a static field, for every instance.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute: Attribute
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
