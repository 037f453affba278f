/*
 * Assembly-level attribute whose AssemblyDate property returns one fixed static build date, the
 * same for every read.
 */
using System;
using System.Runtime.InteropServices;


[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisibleAttribute(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate { get { return dt; } }
}
