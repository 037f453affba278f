using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Общая информация об этой сборке предоставляется следующим набором
// набора атрибутов. Измените значения этих атрибутов, чтобы изменить сведения,
// связанные со сборкой.
[assembly: AssemblyProduct("ralraRex TTWorkStation")]
[assembly: AssemblyCompany("Example Software")]
[assembly: AssemblyCopyright("Copyright © ralraRex")]
[assembly: AssemblyTrademark("ralraRex")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
//
// Сведения о версии сборки состоят из следующих четырех значений:
//
//      Основной номер версии
//      Дополнительный номер версии 
//      Номер сборки
//      Редакция
//
