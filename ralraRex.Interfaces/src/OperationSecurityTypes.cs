namespace ralraRex.Interfaces
{
	/// <summary>
	/// The standard operations of a business logic. BlObject_BL registers one security operation per
	/// name of this enum for every registered business logic, next to the operations named by
	/// OperationSecurityTypeAttribute on its methods.
	/// </summary>
	public enum OperationSecurityTypes
	{
		Load,
		Select,
		Save,
		Modify,
		Read,
		read,
		Writable,
		Operation,
		View,
		Readable,
		VIEW_INFO_ROW,
		Delete,
		Update,
		WRITE_ROW,
		write,
		DefaultViewAvailable,
		remove,
		Report,
		RW,
		R,
		Edit
	}
}
