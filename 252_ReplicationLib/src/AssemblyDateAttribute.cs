using System;
using System.Reflection;

[assembly: AssemblyDate] //дата сборки для сравнения с передаваемой в обменивалку, для рефлексии версии

[assembly: AssemblyVersion("3.8.2")]
[assembly: AssemblyCompany("Copyright © SolbeNo © 2008-2021")]

/// <summary>
/// The date is fixed in code and does not follow the real build time.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false), System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
    private static readonly DateTime dt = new DateTime(2021, 12, 1);

    public DateTime AssemblyDate
    {
        get { return dt; }
    }
}
