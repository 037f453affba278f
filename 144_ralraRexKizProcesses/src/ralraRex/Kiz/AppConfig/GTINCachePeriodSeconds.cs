/*
 * Integer setting for the cache refresh period in seconds, constructed with 600.
 */
namespace ralraRex.Kiz.AppConfig
{
	public class GTINCachePeriodSeconds : ConfigSetting<int>
	{
		public GTINCachePeriodSeconds()
			:
			base(600)
		{
		}
	}
}
