/*
 * Sets the assembly's identity, version and COM visibility attributes, and defines
 * AssemblyDateAttribute, which is applied once to the assembly and exposes a fixed build date
 * through a read-only property.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ralraRex.DragStoreOrder.Server")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("ralraRex")]
[assembly: AssemblyProduct("ralraRex SaaS")]
[assembly: AssemblyCopyright("© ralraRex 2014")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("3.8.2.0")]
[assembly: ComVisible(true)]
[assembly: AssemblyDate]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Static and readonly, so every instance reports the same date.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
