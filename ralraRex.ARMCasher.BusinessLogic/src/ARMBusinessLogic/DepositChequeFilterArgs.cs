using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Отбор отложенных чеков: текст и вид отбора, период, только бессрочный резерв.
    /// </summary>
    public class DepositChequeFilterArgs : EventArgs
    {

        public DepositChequeFilterArgs(string text, DateTime dateFrom, DateTime dateTo, DepositChequeFilterType filterType, bool showInfiniteReserveOnly)
        {
            Text = text;
            FilterType = filterType;
            DateFrom = dateFrom;
            DateTo = dateTo;
            ShowInfiniteReserveOnly = showInfiniteReserveOnly;
        }

        public string Text { get; private set; }

        public DepositChequeFilterType FilterType { get; private set; }

        public DateTime DateFrom { get; private set; }

        public DateTime DateTo { get; private set; }

        /// <summary>Показывать только чеки с бессрочным резервом.</summary>
        public bool ShowInfiniteReserveOnly { get; private set; }
    }
}
