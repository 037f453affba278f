namespace ralraRex.ChangeLog.Models
{
	/// <summary>
	/// What happened to the logged entity.
	/// </summary>
	public enum ChangeType
	{
		/// <summary>Saved for the first time.</summary>
		Save = 0,

		/// <summary>Changed.</summary>
		Modify = 1,

		/// <summary>Deleted.</summary>
		Delete = 2
	}
}
