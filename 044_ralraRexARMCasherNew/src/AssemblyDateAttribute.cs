using System;
using ralraRex.ARMCasher;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Об общих сведениях по сборке управляет следующий
// набор атрибутов. Эти атрибуты сведений участвуют в изменении
// сведений по сборке.
[assembly: AssemblyTitle("ralraRex.ARMCasherNew")]
[assembly: AssemblyDescription("Общая реализация для касс Аптека.Отдел 8.11.+")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("ralraRex.ARMCasherNew")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Параметр ComVisible со значением FALSE делает типы в сборке невидимыми
// для COM-компонентов.  Если требуется обратиться к типу в этой сборке через
// COM, задайте атрибуту ComVisible значение TRUE для этого типа.
[assembly: ComVisible(false)]

// Следующий GUID служит для идентификации библиотеки типов, если этот проект будет видимым для COM
[assembly: Guid("88789eaa-9506-44ef-8719-7917f48ca99f")]

// Сведения о версии сборки состоят из следующих четырех значений:
//
//      Основной номер версии
//      Дополнительный номер версии
//      Номер построения
//      Редакция
//
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate
    {
        get { return dt; }
    }

    public AssemblyDateAttribute()
    {
    }

    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
