/*
 * A filter condition backed by a UCPeriod control. It fills two grid parameters, the start and end
 * of the chosen period, and clearing it resets the control through SetPeriodNow.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.PluginFilter
{
    /// <summary>
    /// Условие "период": параметры начала и конца периода (конец - до конца дня).
    /// </summary>
    public class FilterItemPeriod : IFilterItem
    {
        private readonly UCPeriod period = new UCPeriod();
        private readonly string parameterFrom;
        private readonly string parameterTo;

        public FilterItemPeriod(string text, string parameterFrom, string parameterTo)
        {
            Text = text;
            this.parameterFrom = parameterFrom;
            this.parameterTo = parameterTo;
        }

        public string Text { get; private set; }

        public Control Control
        {
            get { return period; }
        }

        public void Apply(IGridController grid)
        {
            // DateTime.MinValue counts as an unset bound and is sent as null; otherwise the time
            // of day is dropped.
            grid.SetParameterValue(parameterFrom, period.DateFrom == DateTime.MinValue ? (object)null : period.DateFrom.Date);
            // The end bound covers its whole last day. For example, day D at 14:30 becomes D+1 at
            // 00:00 minus one second, which is D at 23:59:59.
            grid.SetParameterValue(parameterTo, period.DateTo == DateTime.MinValue ? (object)null : period.DateTo.Date.AddDays(1).AddSeconds(-1));
        }

        public void Clear()
        {
            period.SetPeriodNow();
        }
    }
}
