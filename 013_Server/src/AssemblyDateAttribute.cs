/*
 * Sets the assembly's title, product, version, neutral resource culture, delay-load settings and
 * metadata kinds, and defines an attribute that exposes a fixed build date.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;
using ralraRex.Interfaces;

/* Не изменяйте следующий раздел без особой необходимости */
/* ------------------------------------------------------ */
/* ------- Начало раздела генерируемого ralraRex Studio ---- */

[assembly: AssemblyTitle("Акт возврата от покупателя")]
[assembly: AssemblyProduct("ralraRex.Act Return Buyer")]

/* ------- Конец раздела генерируемого ralraRex Studio ----- */
/* ------------------------------------------------------ */

[assembly: AssemblyVersion("3.8.2.0")]
[assembly: NeutralResourcesLanguage("ru-RU", UltimateResourceFallbackLocation.MainAssembly)]

// Default delay load 5 sec (5000 ms)
[assembly: AssemblyDelayLoadAttribute(false, 5000)]

[assembly: AssemblyMeta(EMetaType.Bo | EMetaType.Ui |EMetaType.ManagerPrints | EMetaType.WebBo | EMetaType.WebUi)]

// в поле dt этого атрибута нужно указать последнюю дату изменения сборки dll для того чтобы клиент подтягивал изменения
[assembly: AssemblyDate]

/// <summary>
/// Allowed once per assembly and applied without arguments; AssemblyDate always returns the static
/// field, so a new date must be written into that field itself.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 01);
    public DateTime AssemblyDate => dt; 
}
