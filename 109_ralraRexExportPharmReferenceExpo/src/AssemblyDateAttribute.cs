/*
 * Declares an assembly-level attribute that exposes a fixed build date through a read-only
 * property. The assembly applies it to itself, and AllowMultiple is false, so it can appear only
 * once.
 */
using System.Reflection;

[assembly: AssemblyDateAttribute]

/// <summary>
/// Атрибут AssemblyDate содержит дату сборки сборки.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    /// <summary>
    /// Static, so every instance returns the same value regardless of how the attribute was
    /// constructed.
    /// </summary>
    private static readonly System.DateTime dt = new System.DateTime(2021, 12, 1, 0, 0, 0);

    public AssemblyDateAttribute() { }

    public System.DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }

}
