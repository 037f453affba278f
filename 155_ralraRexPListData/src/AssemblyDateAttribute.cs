/*
 * Defines an assembly-level attribute that exposes a fixed date through a read-only property
 * backed by a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute {

    public DateTime AssemblyDate { get { return dt; } }
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

}
