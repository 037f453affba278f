using System;
using System.Runtime.InteropServices;

/// <summary>
/// Аттрибут для отслеживания даты сборки приложения
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// A fixed value set in code, the same for every build unless edited.
    /// </summary>
    static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
