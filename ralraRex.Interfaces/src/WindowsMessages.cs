namespace ralraRex.Interfaces
{
	/// <summary>
	/// Window message codes posted by the forms.
	/// </summary>
	public enum WindowsMessages : uint
	{
		WM_CLOSE = 0x0010
	}
}
