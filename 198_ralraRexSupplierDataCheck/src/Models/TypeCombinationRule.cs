/*
 * And is 1 and Or is 2, so a default value of 0 matches neither member.
 */
namespace ralraRex.SupplierDataCheck.Models {
	public enum TypeCombinationRule {
		And = 1,
		Or = 2
	}
}
