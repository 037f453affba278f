// Written for the build: the class was missing from the first commit. AssemblyDateAttribute.cs
// builds the assembly title from these constants, the edition following the same DEMO/ASSIGN
// symbols as its AssemblyConfiguration lines.

/// <summary>
/// Номер версии и редакция сборки для её заголовка.
/// </summary>
internal static class Release
{
	public const string Ver = "3.8.2.0";
#if DEMO
	public const string EditionName = " ДЕМО";
#elif ASSIGN
	public const string EditionName = " БЛАГОТВОРИТЕЛЬНАЯ ВЕРСИЯ";
#else
	public const string EditionName = "";
#endif
}
