/*
 * Assembly attribute whose AssemblyDate always returns one fixed DateTime, built once in a static
 * field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(0x7e5, 12, 1);

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
