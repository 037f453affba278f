/*
 * Marks the assembly with a single date attribute; the date sits in one static readonly field, and
 * every instance's AssemblyDate returns that same value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

[assembly: AssemblyDateAttribute()]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
sealed public class AssemblyDateAttribute : Attribute
{
    readonly static DateTime dt = new DateTime(2021, 12, 1); 
    public DateTime AssemblyDate {get { return dt; }}
    public AssemblyDateAttribute() { }
}
