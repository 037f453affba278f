/*
 * Sets assembly-level metadata and declares an attribute that can be applied once per assembly.
 * Its AssemblyDate returns a date held in a static field, so every instance reports the same
 * value, which no constructor argument can change.
 */
using System;

[assembly: System.Reflection.AssemblyCompany("Contoso (r)")]

[assembly: System.Reflection.AssemblyProduct("Contoso (r) .NET Library and Object Genome")]
[assembly: System.Reflection.AssemblyCopyright("Contoso (c) 2003-2021")]
[assembly: System.Reflection.AssemblyTrademark("")]
[assembly: System.Reflection.AssemblyCulture("")]
[assembly: System.Runtime.InteropServices.ComVisible(true)]


[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    public DateTime AssemblyDate => dt;
}
