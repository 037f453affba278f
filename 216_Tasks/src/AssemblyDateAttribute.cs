/*
 * Sets the assembly's company, product, description and version metadata, and defines an
 * assembly-level attribute whose instances all report one build date held in a static field.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

#region Assembly Attributes

[assembly: AssemblyCompany( "ООО \"Пример\"" )]
[assembly: AssemblyProduct( "Платформа Удаленного Обновления" )]
[assembly: AssemblyCopyright( "Copyright © ООО \"Пример\" 2007 - 2010" )]
[assembly: AssemblyDescriptionAttribute( "Задача обращения в группу технической поддержки" )]
[assembly: AssemblyTrademark( "" )]
[assembly: AssemblyCulture( "" )]

[assembly: AssemblyVersion( "3.8.2" )]

#endregion


#region Специальные атрибуты сборки, не изменяемые вручную

[AttributeUsage( AttributeTargets.Assembly, AllowMultiple = false )]
[ComVisible( true )]
public sealed class AssemblyDateAttribute : Attribute
	{
	/// <summary>
	/// Shared by every instance, so AssemblyDate returns the same value however the attribute is
	/// applied.
	/// </summary>
	private static readonly DateTime dt = new DateTime( 2021, 12, 1 );

	public AssemblyDateAttribute()
		{
		}

	public DateTime AssemblyDate
		{
		get { return dt; }
		}
	}

#endregion
