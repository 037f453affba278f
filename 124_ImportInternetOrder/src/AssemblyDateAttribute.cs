/*
 * Declares an assembly-level attribute whose AssemblyDate property returns one fixed date held in
 * a static field.
 */
using System;
using System.Runtime.InteropServices;

//Атрибут для определения даты компиляции сборки
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);
    public DateTime AssemblyDate { get { return dt; } }
}
