/*
 * Assembly-level attribute that exposes a fixed build date.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Дата сборки
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Static, so every instance reports the same date.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
