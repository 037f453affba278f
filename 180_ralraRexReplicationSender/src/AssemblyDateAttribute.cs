/*
 * Marks an assembly with one fixed date, which AssemblyDate returns for every instance.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// AllowMultiple is false, so an assembly can carry at most one.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute {
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate {
        get { return dt; }
    }
}
