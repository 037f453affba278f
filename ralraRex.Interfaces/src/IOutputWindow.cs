namespace ralraRex.Interfaces
{
	/// <summary>
	/// Where a long operation writes its progress lines.
	/// </summary>
	public interface IOutputWindow
	{
		void AppentLine(string format, params object[] args);
	}
}
