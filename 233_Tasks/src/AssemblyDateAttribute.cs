using System;
using System.Reflection;

using System.Runtime.InteropServices;


[assembly: AssemblyDateAttribute]

/// <summary>
/// Атрибут сборки с датой сборки
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
[ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Время сборки
    /// </summary>
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    /// <summary>
    /// Вовзращает дату сборки
    /// </summary>
    public DateTime AssemblyDate
    {
        // The value is fixed in source, so it reports the same date for every build until the
        // field is edited by hand.
        get { return AssemblyDateAttribute.dt; }
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    public AssemblyDateAttribute()
    {
    }
}
