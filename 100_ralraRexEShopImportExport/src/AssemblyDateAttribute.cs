/*
 * Declares an assembly-level attribute whose AssemblyDate returns one fixed value, held once in a
 * static field and shared by every instance.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyCulture("")]

[assembly:
CLSCompliant(true)]
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021,12,1);
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
