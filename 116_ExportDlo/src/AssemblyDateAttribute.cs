using System;
using System.Reflection;
using System.Runtime.InteropServices;

// ------------------------------------------------------------------
//	Поля, которые могут быть установлены вручную:
//  AssemblyTitle		- Имя приложения
//  AssemblyConfiguration - Конфигурация проекта (Debug, Release)
//  AssemblyDescription	- Описание проекта 
//  AssemblyCopyright	- Авторское право
//  AssemblyVersion		- Версия приложения
//  AssemblyFileVersion	- Версия exe-файла
// ------------------------------------------------------------------

// Общие сведения об этой сборке предоставляются следующим 
// набором атрибутов. Измените значения этих атрибутов, чтобы изменить данные,
// относящиеся к сборке.

[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("ralraRex.DLO.Export")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Значения по умолчанию для полей информации о сборке
[assembly: AssemblyVersion("3.8.2.0")]
[assembly: AssemblyFileVersion("3.8.2.0")]

#region AssemblyDate
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
#endregion
