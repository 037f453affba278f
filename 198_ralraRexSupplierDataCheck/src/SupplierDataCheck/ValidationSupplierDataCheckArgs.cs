/*
 * Validation arguments that also carry a list of supplier data check actions, which both
 * constructors create empty.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	public class ValidationSupplierDataCheckArgs : ValidationArgs
	{
		/// <summary>
		/// The public setter allows the list to be replaced, null included.
		/// </summary>
		public IList<SupplierDataCheckAction> Actions { get; set; }

		public ValidationSupplierDataCheckArgs(object item)
			: base(item)
		{
			Actions = new List<SupplierDataCheckAction>();
		}

		public ValidationSupplierDataCheckArgs(object item, string fieldName)
			: base(item, fieldName)
		{
			Actions = new List<SupplierDataCheckAction>();
		}
	}
}
