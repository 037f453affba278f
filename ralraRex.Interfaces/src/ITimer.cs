namespace ralraRex.Interfaces
{
	/// <summary>
	/// A periodic job of the client (e.g. a check that greys out a menu item); Code names it by
	/// type and assembly so the client can load and run it.
	/// </summary>
	public interface ITimer
	{
		void Run();

		string Code { get; }
	}
}
