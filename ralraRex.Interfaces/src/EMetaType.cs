using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// What an assembly of the suite contains: business objects, user interface, manager prints,
	/// and their web variants.
	/// </summary>
	[Flags]
	public enum EMetaType
	{
		None = 0,
		Bo = 1,
		Ui = 2,
		ManagerPrints = 4,
		WebBo = 8,
		WebUi = 16
	}
}
