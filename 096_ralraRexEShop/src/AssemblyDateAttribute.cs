/*
 * An assembly-level attribute that exposes a fixed build date through AssemblyDate. It can be
 * applied only once per assembly and is visible to COM.
 */
using System;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);

    public AssemblyDateAttribute()
    {
    }

    // Assemply date
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
