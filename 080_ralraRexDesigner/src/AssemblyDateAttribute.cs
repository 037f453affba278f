/*
 * Declares assembly metadata and a single-use, COM-visible assembly attribute whose AssemblyDate
 * property always returns the same fixed value from a static readonly field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
[assembly: AssemblyTitle("Дизайнер")]
[assembly: AssemblyDescription("Дизайнер")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: Guid("D336F040-19B6-4cb2-8C4F-DB29ED9EFD56")]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate { get { return dt; } }	
}
