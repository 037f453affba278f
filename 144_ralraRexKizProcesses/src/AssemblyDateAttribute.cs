/*
 * Assembly-level attribute, allowed once per assembly. Every instance returns the same fixed date
 * held in a static field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
    #region Static Fields

    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    #endregion

    #region Public Properties

    public DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }

    #endregion
}
