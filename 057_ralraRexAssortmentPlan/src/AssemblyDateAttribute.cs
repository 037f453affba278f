using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents the assembly date attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// The assembly date.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1); 

    /// <summary>
    /// Gets the assembly date.
    /// </summary>
    public DateTime AssemblyDate
    {
        // Every instance returns the same fixed value. The attribute takes no constructor
        // arguments.
        get
        {
            return dt;
        }
    }
}
