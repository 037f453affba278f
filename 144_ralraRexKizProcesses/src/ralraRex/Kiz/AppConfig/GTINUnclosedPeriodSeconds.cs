/*
 * Integer setting constructed with 300; GTINUnclosedLifeTimeManager multiplies its value by 1000
 * to get its period.
 */
namespace ralraRex.Kiz.AppConfig
{
    public class GTINUnclosedPeriodSeconds : ConfigSetting<int>
    {
        public GTINUnclosedPeriodSeconds() : base(300)
        {
        }
    }
}
