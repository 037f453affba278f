/*
 * Assembly-level attribute, allowed once per assembly, that exposes a fixed build date through a
 * read-only property backed by a static field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate { get { return dt; } }

    private static readonly DateTime dt = new DateTime(2021, 12, 1);
} // класс AssemblyDateAttribute
