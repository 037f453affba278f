/// <summary>
/// Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns one
/// fixed date kept in a static field.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly System.DateTime dt = new System.DateTime(2021, 12, 1);
    public System.DateTime AssemblyDate { get { return dt; } }
    public AssemblyDateAttribute() { }
}
