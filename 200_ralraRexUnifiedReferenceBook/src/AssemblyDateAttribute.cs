/*
 * Assembly-level attribute whose read-only AssemblyDate property returns one fixed date held in a
 * static field.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 1);

    public AssemblyDateAttribute() {}

    public DateTime AssemblyDate => dt;
}
