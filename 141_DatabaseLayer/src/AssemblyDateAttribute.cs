/*
 * Defines an assembly-level attribute, allowed once per assembly, whose AssemblyDate property
 * returns one fixed date shared by every instance.
 */
using System;

using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
public sealed class AssemblyDateAttribute : Attribute
{  static readonly DateTime dt =new DateTime(2021, 12, 1);
   public DateTime AssemblyDate { get { return dt; } }

    public AssemblyDateAttribute() : base() { }
    }
