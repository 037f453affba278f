/*
 * Assembly-level attribute that exposes one fixed date through a read-only property and may appear
 * only once per assembly.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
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
