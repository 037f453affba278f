/*
 * Declares the assembly version and tags the assembly with an attribute whose AssemblyDate
 * property returns one fixed date.
 */
using System;
using System.Runtime.InteropServices;

[assembly: System.Reflection.AssemblyVersion("3.8.2.0")]
[assembly: AssemblyDateAttribute()]


[System.AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// The value is static and read-only, so every instance of the attribute reports the same date.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
