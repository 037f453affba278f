/*
 * Assembly attribute, allowed once per assembly, whose property returns one fixed date from a
 * static field.
 */
using System.Runtime.InteropServices;
using System;

[ComVisible(true), AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute {

    private static readonly DateTime dt = new DateTime(2021, 12, 01);

    public DateTime AssemblyDate { get { return dt; } }
}
