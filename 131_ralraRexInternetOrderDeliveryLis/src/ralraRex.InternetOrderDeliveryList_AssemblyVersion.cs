/*
 * Assembly-level attribute, allowed once per assembly, whose read-only AssemblyDate property
 * returns a fixed build date stored in a static field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021,12,01);

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
