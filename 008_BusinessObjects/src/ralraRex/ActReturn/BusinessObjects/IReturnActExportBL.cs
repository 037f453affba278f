using ralraRex.Interfaces;

namespace ralraRex.ActReturn.BusinessObjects
{
	/// <summary>
	/// Server plug-in contract of the return-act export logic (ReturnActExportBL); no caller asks it
	/// for more than the plug-in base gives.
	/// </summary>
	public interface IReturnActExportBL : IServerPluginBase
	{
	}
}
