/*
 * Assembly-level attribute that carries one fixed date: AssemblyDate returns the same static value
 * from every instance, and the constructor takes no arguments.
 */
using System;

[global::System.Runtime.InteropServices.ComVisible( true )]
[global::System.AttributeUsage( global::System.AttributeTargets.Assembly, AllowMultiple = false )]
public sealed class AssemblyDateAttribute : Attribute {
	private static readonly DateTime dt = new DateTime( 2021, 12, 1 );
	public DateTime AssemblyDate {
		get {
			return dt;
		}
	}

	public AssemblyDateAttribute() {
	}
}
