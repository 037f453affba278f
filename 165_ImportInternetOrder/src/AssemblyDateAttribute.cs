/*
 * Assembly-only attribute, one per assembly, whose AssemblyDate getter always returns the same
 * fixed static date.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
