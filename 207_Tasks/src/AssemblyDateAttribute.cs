/*
 * Sets the assembly's descriptive metadata, hides its types from COM, fixes its typelib GUID and
 * version, and declares an attribute that reports a build date held in a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("ralraRex.UpdateServer.Tasks.BackupTask")]
[assembly: AssemblyDescription("ralraRex")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Lanvaria Communications LTD")]
[assembly: AssemblyProduct("ralraRex.UpdateServer")]
[assembly: AssemblyCopyright("Copyright © 2010 Lanvaria Communications LTD")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("f6b08dfc-62f0-4d6c-9387-07eaf82ea95d")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]



/// <summary>
/// Only one instance may be applied to an assembly, and this type is exposed to COM even though the
/// assembly-wide setting hides the others.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// All instances share this single value, and the constructor takes no argument, so the date
    /// cannot be set per use.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    /// <summary>
    /// Read-only; every instance returns the same shared static date.
    /// </summary>
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
