/*
 * Stores how many days of data to analyze, written as DAYS_PERIOD and read back with a default.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Количество дней для анализа данных
    /// </summary>
    public class DaysPeriodParam : IRequestParam
    {
        private int days_period;

        public int Days_period
        {
            get { return days_period; }
            set { days_period = value; }
        } 

        #region IRequestParam Members

        public void ToXml(System.Xml.XmlNode root)
        {
            // The current value is written even when it is 0, as on a new object. The next FromXml
            // turns that 0 into 31.
            Utils.AddNode(root, "DAYS_PERIOD", days_period);
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            int day = Utils.GetInt(root, "DAYS_PERIOD");
            // A stored value of 0 is replaced with 31, so a period saved as zero loads as 31 days.
            // Any other value, even a negative one, is kept as is.
            days_period = day == 0 ? 31 : day;
        }

        public string Name
        {
            get { return "Количество дней для анализа данных"; }
        }

        public string ClassName
        {
            get { return "DaysPeriodParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}: {1}", Name, days_period);
        }
    }
}
