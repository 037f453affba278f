/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns a fixed
 * date held in a static field.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false )]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
