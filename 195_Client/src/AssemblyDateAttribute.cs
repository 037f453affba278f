/*
 * Sets assembly-level metadata: a description, COM visibility, a fixed GUID and
 * AssemblyDateAttribute, whose AssemblyDate property returns one constant date from a static
 * field.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

[assembly: System.Reflection.AssemblyDescription("Модуль проверки показывающей карточку задания сканера предикат-этикеток")]
[assembly:System.Runtime.InteropServices.ComVisible(true)]
[assembly:AssemblyDate]
[assembly:System.Runtime.InteropServices.Guid("1b30354f-fd8c-4d1d-95d4-5eab88e931b0")]

[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    /// <summary>
    /// Shared by every instance; the parameterless constructor cannot change it.
    /// </summary>
    private static readonly DateTime date = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute()
    {
    }

    public DateTime AssemblyDate
    {
        get
        {
            return date;
        }
    }
}
