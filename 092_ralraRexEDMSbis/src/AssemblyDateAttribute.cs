using System;
using System.Reflection;
using System.Runtime.InteropServices;

// Общие сведения об этой сборке предоставляются следующим при
// управлении набором атрибутов. Измените значения этих атрибутов
// для изменения сведений, связанных со сборкой.
[assembly: System.Reflection.AssemblyTitle("ralraRex.EDM.Sbis.dll is a component of ralraRex.EDM.Sbis solution")]
[assembly: System.Reflection.AssemblyDescription("Взаимодействие с Synerdoc(СБИС)")]
[assembly: System.CLSCompliant(false)]

// Параметр ComVisible со значением FALSE делает типы в сборке невидимыми
// для COM-компонентов.  Если необходимо обратиться к типу в этой сборке через
// COM, для данного типа задайте атрибут ComVisible со значением TRUE.
[assembly: ComVisible(false)]

// Следующий GUID служит для идентификации библиотеки типов, если этот проект будет видимым для COM
[assembly: Guid("8b75f0e5-cdf2-4d08-b56d-bf488d95ee77")]
[assembly: System.Resources.NeutralResourcesLanguage("ru-RU")]
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate { get { return dt; } }
}
