using System;
using System.Reflection;
using System.Runtime.InteropServices;

// Для ComVisibleAttribute было выставлено значение false, чтобы типы этой сборки были невидимы для компонентов COM. Если необходимо получить доступ к типу в этой сборке через COM, установите атрибут ComVisible в значение true для этого типа.
[assembly: ComVisible(false)]

[assembly: System.Reflection.AssemblyKeyFileAttribute("RalrarexInvoice.snk")]
[assembly: System.Reflection.AssemblyDelaySignAttribute(false)]

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate
    {
        get { return dt; }
    }

    private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
