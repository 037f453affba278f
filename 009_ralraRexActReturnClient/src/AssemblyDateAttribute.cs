/*
 * Assembly-level attribute that exposes a fixed build date through AssemblyDate; every instance
 * returns the same static value.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);

    public DateTime AssemblyDate { get { return dt; } }
    public AssemblyDateAttribute()
    {

    }
}
