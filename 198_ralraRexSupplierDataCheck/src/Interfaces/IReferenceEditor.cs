/*
 * Holds a reference both as a numeric Id and as a global Guid, both settable, plus read-only
 * DisplayText.
 */
using System;

namespace ralraRex.SupplierDataCheck.Interfaces {
	public interface IReferenceEditor {
		long Id { get; set; }
		Guid IdGlobal { get; set; }
		string DisplayText { get; }
	}
}
