using System;

/// <summary>
/// Marks the assembly with a build date; only one instance is allowed, and the date comes from the
/// static field, not the constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    // Параметор AssemblyDate для записи даты в dll
    public DateTime AssemblyDate { get { return dt; } }
    // констуктор вызывается при наложении AssemblyDateAttribute
    public AssemblyDateAttribute() { }
    // здесь мы указываем год, месяц, и день!
    static readonly DateTime dt = new DateTime(2021, 12, 01);
}
