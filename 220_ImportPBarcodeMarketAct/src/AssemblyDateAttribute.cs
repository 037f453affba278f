/*
 * Sets the assembly's title and version and marks it with an attribute whose AssemblyDate property
 * returns a fixed value from a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Tasks.ImportPBarcodeMarketAct")]
[assembly: AssemblyVersion("3.8.2.0")]

[assembly: AssemblyDate]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate => dt;

    static readonly DateTime dt = new DateTime(2021, 12, 01);
}
