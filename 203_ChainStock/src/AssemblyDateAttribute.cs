/*
 * Declares an assembly-only attribute whose one property returns a fixed date held in a shared
 * static field.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate
    {
        get { return dt; }
    }

    /// <summary>
    /// Set once at type initialization and never changed, so every instance reports the same value.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
