/*
 * Makes the assembly visible to COM and attaches one assembly-level attribute whose AssemblyDate
 * property returns a fixed, hard-coded value.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: ComVisible(true)]

[assembly: AssemblyDateAttribute]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
