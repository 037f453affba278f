/*
 * Distinguishes running as a console process from running as a service.
 */
namespace ralraRex.EShop.Service.Parameters
{
	public enum RunningType
	{
		Console,
		Service
	}
}
