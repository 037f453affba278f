/*
 * Assembly-level attribute whose AssemblyDate property returns one fixed value from a static
 * readonly field, shared by every instance.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
