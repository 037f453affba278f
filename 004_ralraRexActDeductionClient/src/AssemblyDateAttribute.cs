/*
 * Assembly-level attribute, allowed once per assembly, whose AssemblyDate property returns one
 * fixed date held in a static readonly field.
 */
using System;
using System.Runtime.InteropServices;
/// <summary>
/// 声明在插件或特殊业务dll中
/// </summary>
[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : System.Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public System.DateTime AssemblyDate
    {
        get
        {
            return dt;
        }
    }
}
