/*
 * Declares the assembly version and a single-use assembly attribute whose AssemblyDate property
 * returns one fixed static DateTime for every instance.
 */
using System; 
using System.Reflection; 
using System.Runtime.InteropServices; 

[assembly: System.Reflection.AssemblyVersion("3.8.2.0")] 

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), 
ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1); 
    public AssemblyDateAttribute(){ }
    public DateTime AssemblyDate {
        get {
            return dt;
        }
    }
}
