/*
 * Assembly attribute exposing one fixed date from a static read-only field, the same for every
 * instance.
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
        get { return dt; }
    }
}
