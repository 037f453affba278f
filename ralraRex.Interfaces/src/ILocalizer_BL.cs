namespace ralraRex.Interfaces
{
	/// <summary>
	/// A business logic that fits an object coming from another branch into this database (for
	/// instance puts it into that branch's import folder).
	/// </summary>
	public interface ILocalizer_BL
	{
		void LocalizeObject(object obj, string sourceEnterpriseBranchCode);
	}
}
