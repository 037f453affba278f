/*
 * Assembly-level attribute whose AssemblyDate property returns one fixed static value, identical
 * for every instance.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public DateTime AssemblyDate { get { return dt; } }
    //Дата компиляции
    static readonly DateTime dt = new DateTime(2021, 12, 1);
}
