using System;

/// <summary>
/// Атрибут <see cref="AssemblyDateAttribute"/> определяет дату создания сборки.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), System.Runtime.InteropServices.ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// The date is fixed in code and is not taken from the build, so it changes only when this
    /// value is edited.
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    /// <summary>
    /// Возвращает дату создания сборки.
    /// </summary>
    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }

    public AssemblyDateAttribute()
    { }
}
