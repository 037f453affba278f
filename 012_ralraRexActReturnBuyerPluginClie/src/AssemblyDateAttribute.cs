/*
 * Assembly-level attribute whose AssemblyDate comes from a fixed static field, not from
 * constructor arguments.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
  public DateTime AssemblyDate { get { return dt; } }

  private static readonly DateTime dt = new DateTime(2021, 12, 1);
}
