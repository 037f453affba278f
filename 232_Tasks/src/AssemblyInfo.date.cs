using System;

[assembly: AssemblyDate]

/// <summary> 
/// Атрибут с датой (например для вывода в About).
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
  /// <summary>
  /// Fixed value rather than the build time, so it changes only when edited here.
  /// </summary>
  static readonly DateTime dt = new DateTime(2021, 12, 1);

  /// <summary>
  /// Конструктор
  /// </summary>
  public AssemblyDateAttribute()
  {
  }

  /// <summary>
  /// Дата
  /// </summary>
  public DateTime AssemblyDate
  {
    get { return dt; }
  }

}
