using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyTitle("ralraRex.UpdateServer.Tasks.EsExchangeTask")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("www.vendor.example")]
[assembly: AssemblyProduct("ralraRex.UpdateServer.Tasks.EsExchangeTask")]
[assembly: AssemblyCopyright("Copyright ©www.vendor.example 2020")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.

[assembly: ComVisible(false)]

[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyDate]
