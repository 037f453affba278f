/*
 * Declares an assembly-level attribute, allowed once per assembly, whose AssemblyDate property
 * returns one fixed date held in a static field.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 编译日期类定义.
/// </summary>
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    /// <summary>
    /// Get AssemblyDate.
    /// </summary>
    public DateTime AssemblyDate
    {
        get
        {
            // Every instance returns the same static value, whatever the attribute's usage.
            return dt;
        }
    }
}
