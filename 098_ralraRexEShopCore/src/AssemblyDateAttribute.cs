/*
 * Sets the assembly file version and defines an assembly-only attribute, usable once per assembly,
 * whose AssemblyDate returns one fixed static date.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;


[assembly: AssemblyFileVersion("3.8.2.0")]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
