/*
 * Supplies an assembly-level attribute whose AssemblyDate property returns a date fixed in a
 * static field, the same value for every instance.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 重新定义 AssemblyDate 特性，以便在客户端中获得集合体的生成日期。
/// </summary>
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Initialised once per type, so the date never changes at run time.
    /// </summary>
    static readonly DateTime dt = new DateTime(2021, 12, 1);

    /// <summary>
    /// 集合体生成日期。
    /// </summary>
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
