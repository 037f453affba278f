/*
 * Assembly-level attribute that exposes one fixed date, held in a static field shared by every
 * instance.
 */
using System;
using System.Runtime.InteropServices;

[ AttributeUsage( AttributeTargets.Assembly, AllowMultiple = false )]
[ ComVisible( true ) ]
public sealed class AssemblyDateAttribute : Attribute
{
    static readonly DateTime dt = new DateTime( 2021, 12, 1 );
    public DateTime AssemblyDate { get { return dt; } }
}
