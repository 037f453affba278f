/*
 * Assembly-level attribute that exposes a fixed date, set in code, through a read-only property.
 * Only one can be applied per assembly.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true), AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate { get { return dt; } }
}
