/*
 * Marks the assembly with a custom attribute whose AssemblyDate property returns one fixed
 * DateTime, so code reading it through reflection sees the same value.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]
[assembly: CLSCompliant(false)]
[assembly: Guid("37df7fcb-1a79-41fb-ba7f-91d586f7da27")]
[assembly: AssemblyDate]

/// <summary>
/// Дата сборки
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    public DateTime AssemblyDate
    {
        // Every instance returns the same static field value, whatever the instance.
        get { return dt; }
    }
}
