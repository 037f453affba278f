namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Who holds the lock of a controller's object: nobody, this controller, or somebody else
	/// (found when this controller tried to lock it).
	/// </summary>
	public enum LockState
	{
		Unlocked,
		Locked,
		LockedBefore
	}
}
