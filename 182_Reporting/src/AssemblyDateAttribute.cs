using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("ralraRex.Reporting")]
[assembly: AssemblyDescription("中康通用产品报表")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("上海中康通医药科技有限公司")]
[assembly: AssemblyProduct("中康通用产品(CMIS)")]
[assembly: AssemblyCopyright("Copyright © 中康通医药科技 2011")]
[assembly: AssemblyTrademark("中康通医药科技")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(true)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("814d9151-29ac-474a-9de0-8ee05ca7bb3e")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
