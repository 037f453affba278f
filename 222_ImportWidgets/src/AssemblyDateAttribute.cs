/*
 * Assembly-level attribute whose AssemblyDate property always returns one fixed date kept in a
 * static field; the constructor takes no input.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    public System.DateTime AssemblyDate
    {
        get { return dt; }
    }

    public AssemblyDateAttribute()
    {
    }

    private static readonly System.DateTime dt = new System.DateTime(2021, 12, 01);
}
