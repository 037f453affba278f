/*
 * Assembly attribute, allowed once per assembly and exposed to COM, that returns a fixed date held
 * in a static read-only field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
    static readonly DateTime dt = new DateTime(2021, 12, 01);
}
