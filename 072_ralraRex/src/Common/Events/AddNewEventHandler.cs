namespace ralraRex.Common.Events
{
	/// <summary>
	/// Uses ralraRex's own AddNewEventArgs, not the System.ComponentModel type.
	/// </summary>
	public delegate void AddNewEventHandler(object sender, AddNewEventArgs e);
}
