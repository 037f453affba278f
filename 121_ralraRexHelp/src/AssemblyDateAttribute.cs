using System;
using System.Runtime.InteropServices;
[assembly: AssemblyDate]

// Общие сведения об этой сборке предоставляются с помощью следующего набора
// атрибутов. Измените значения этих атрибутов, чтобы изменить общие сведения,
// связанные со сборкой.
[assembly:System.Reflection.AssemblyDescription("Help Desk")]
#if DEMO
[assembly:System.Reflection.AssemblyConfiguration("ДЕМО")]
#endif
#if ASSIGN
[assembly:System.Reflection.AssemblyConfiguration("БЛАГОТВОРИТЕЛЬНАЯ ВЕРСИЯ")]
#endif

[assembly:System.Reflection.AssemblyCompany("ralraRex: Автоматизация бизнес процессов")]
[assembly:System.Reflection.AssemblyTrademark("ralraRex")]
[assembly:System.Reflection.AssemblyCulture("")]		

// Установка ComVisible в значение false, скрывает типы в этой сборке от
// компонентов COM. Если вам необходимо обратиться к типу в этой сборке с помощью
// COM, задайте для атрибута ComVisible значение true для этого типа.
[assembly:ComVisible(true)]

// Следующий GUID служит для идентификации библиотеки типов, если этот проект будет показан для COM
[assembly:Guid("552ab92c-1514-40f0-8478-f3e5e378b7e8")]

// Информация о версии сборки состоит из следующих четырех значений:
//
//	 Основной номер версии
//	 Дополнительный номер версии
//	 Сборка с номером версии
//	 Редакция версии
//
// Указав номер версии в формате "*", вы можете можете использовать средства сборки автоматически 
// присваивать номера сборок и редакций.


[assembly:System.Reflection.AssemblyProduct("Help Desk")]

[assembly:System.Reflection.AssemblyVersion("3.8.2.0")]
[assembly:System.Reflection.AssemblyFileVersion("3.8.2.0")]

[assembly:System.Reflection.AssemblyTitle("ralraRex.Help " + Release.Ver + Release.EditionName)]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute:Attribute
{
	static readonly DateTime dt=new DateTime(2021,12,1);
	
	public AssemblyDateAttribute()
	{		
	}
	
	public DateTime AssemblyDate
	{
		get{return dt;}
	}	
}
