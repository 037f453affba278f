using System;

/// <summary>
/// Дата компиляции
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Время компиляции сборки
    /// </summary>
    public DateTime AssemblyDate
    {
        get
        {
            // A fixed value is returned, not the actual build time.
            return dt;
        }
    }

    // время компиляции сборки
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
