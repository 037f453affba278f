/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns a fixed
 * date from a static field rather than from constructor input.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : System.Attribute
{

    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute() { }

    public DateTime AssemblyDate { get { return dt; } }
}
