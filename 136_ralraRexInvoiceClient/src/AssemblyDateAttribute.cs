using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

[assembly: AssemblyDate]

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyCompany("lanveNix")]
[assembly: AssemblyProduct("Invoice.Client")]
[assembly: AssemblyCopyright("Copyright © 2021")]
[assembly: AssemblyTrademark("")]
#if DEBUG
[assembly: AssemblyConfiguration("Debug")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(true)]

[assembly: SatelliteContractVersion("3.17.5.0")]
[assembly: CLSCompliant(true)]
[assembly: AllowPartiallyTrustedCallers]
#if !NO_SECURITY_PERMISSION_ATTRIBUTE
[assembly: UIPermission(SecurityAction.RequestMinimum, Unrestricted = true)]
#endif

// --------------- DATE -----------------------
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate { get { return dt; } }
    public AssemblyDateAttribute() { }
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
