/*
 * Declares the assembly metadata attributes, most of them left empty, fixes the assembly version,
 * and defines an assembly-level attribute that reports one constant build date.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("3.8.2.0")]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Static and read-only, so every instance of the attribute returns this same value.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
