/*
 * Assembly-level attribute that exposes one fixed date, held in a static field, through its
 * AssemblyDate property.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    public AssemblyDateAttribute()
    {
    }
    
    private static readonly DateTime dt = new DateTime(2021, 12, 01);
    
    public DateTime AssemblyDate
    {
      get
      {
        return dt;
      }
    }
}
