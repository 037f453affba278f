/*
 * Assembly-level attribute that reports one fixed date through a read-only property.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate { get { return dt; } }

    public AssemblyDateAttribute()
    {
    }

    /// <summary>
    /// Static, so every instance of the attribute reports this same single value.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
