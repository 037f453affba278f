/*
 * Assembly-level attribute, allowed once, exposing one fixed date through a read-only property.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{

    public AssemblyDateAttribute() : base()
    {

    }

    public DateTime AssemblyDate { get { return dt; } }

    /// <summary>
    /// Static and readonly, so every instance returns this same value.
    /// </summary>
    static readonly DateTime dt = new DateTime(2021, 12, 01);
}
