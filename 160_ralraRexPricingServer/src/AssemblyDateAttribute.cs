/*
 * Exposes one fixed date through a sealed, assembly-level attribute; every instance returns the
 * same static value from AssemblyDate.
 */
using System;

// the base date for AssemblyInfo version
[global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = false), global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public AssemblyDateAttribute()
    {
    }

    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
