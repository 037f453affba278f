/*
 * Declares an assembly-level attribute, applied to this same assembly, whose AssemblyDate property
 * returns a fixed date held in a static readonly field.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyDate]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	public AssemblyDateAttribute()
	{
    }
    
    public DateTime AssemblyDate 
    {
        get { return dt; }
    }
	
	static readonly DateTime dt = new DateTime(2021, 12, 01);
}
