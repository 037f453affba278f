using System;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about a solution is provided by the following set of attributes.
// Change these attribute values to modify the information associated with a solution.

[assembly: AssemblyTitle("ReplicationTransportApp")]
[assembly: AssemblyProduct("ReplicationTransportApp")]
[assembly: AssemblyDescription("Транспорт для импорта и экспорта XML файлов между локальным и сетевым хранилищем")]
[assembly: AssemblyDefaultAlias("ReplicationTransportApp.exe")]

[assembly: AssemblyCopyright("Copyright © Example Vendor 2017")]
[assembly: AssemblyVersion("3.8.2")]
[assembly: AssemblyFileVersion("3.8.2")]
[assembly: AssemblyInformationalVersion("7843434")]

[assembly: System.CLSCompliant(true)]
[assembly: ComVisible(false)]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
