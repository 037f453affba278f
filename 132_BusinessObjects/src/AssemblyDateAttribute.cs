using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;


[assembly: AssemblyDateAttribute()]

/// <summary>
/// Дата последней модификации сборки на основе этой версии. Для возможности передачи пользователям    
/// </summary>
[AttributeUsage ( AttributeTargets.Assembly, AllowMultiple=false )]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Дата последней модификации исходного кода
    /// </summary>
    static private readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }

    public AssemblyDateAttribute(){}
}
