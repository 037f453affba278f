/*
 * Assembly-level attribute that exposes one fixed date through a read-only property; every
 * instance returns the same static value.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly)]
[ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
