namespace ralraRex.Interfaces
{
	/// <summary>
	/// Raised on a business object just before it localizes its references.
	/// </summary>
	public delegate void RefsLocalizingEventHandler(BusinessObject obj);
}
