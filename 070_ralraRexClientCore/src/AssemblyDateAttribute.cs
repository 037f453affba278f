/*
 * Assembly-level attribute whose AssemblyDate property returns one fixed static DateTime, the same
 * for every instance.
 */
using System;
using System.Runtime.InteropServices; 

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
 private static readonly DateTime dt = new DateTime(2021, 12, 1, 0, 0, 0);

 public DateTime AssemblyDate
 {
  get
  {
   return dt;
  }
 }
}
