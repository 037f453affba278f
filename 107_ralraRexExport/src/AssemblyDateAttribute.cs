/*
 * Assembly-level attribute exposing one fixed date; every instance returns the same static value.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);

    public DateTime AssemblyDate
    {
        get { return dt;}
    }
}
