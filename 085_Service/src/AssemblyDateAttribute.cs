using System;
using System.Linq;
using System.Runtime.InteropServices;

// General Information
[assembly: AssemblyDate]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute {
    private static readonly DateTime dt = new DateTime(2021,12,1);
    public DateTime AssemblyDate { get { return dt; } }
}
