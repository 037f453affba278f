/*
 * A disposable editing control for a parameter. Object2Control takes the parameter, while
 * Control2Object takes no argument and works from the state the control already holds.
 */
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
	public interface ISupplierDataCheckParameterEditingControl : IDisposable
	{
		bool ReadOnly { get; set; }
		bool IsHeaderVisible { get; set; }
		string Caption { get; }
		void Object2Control(ISupplierDataCheckParameter parameter);

		void Control2Object();
	}
}
