using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    /// <summary>
    /// Рабочие периоды (WORK_PERIOD_LIST) и дата следующего закрытия NEXT.
    /// Текущий открытый период - последний по дате начала незакрытый (DATE_CLOSE не задана);
    /// пока периодов нет, открыт весь учёт.
    /// </summary>
    public class WorkPeriodList : IBusinessObject
    {
        private readonly List<WorkPeriod> _items = new List<WorkPeriod>();
        private DateTime? _dateClose;

        public List<WorkPeriod> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Дата следующего закрытия периода
        /// </summary>
        public DateTime NEXT { get; set; }

        /// <summary>
        /// Дата закрытия (по умолчанию - NEXT)
        /// </summary>
        public DateTime DateClose
        {
            get { return _dateClose ?? NEXT; }
            set { _dateClose = value; }
        }

        public WorkPeriod CurrentOpenPeriod
        {
            get
            {
                return _items.Where(p => p.DATE_CLOSE == DateTime.MinValue)
                    .OrderByDescending(p => p.DATE_FROM)
                    .FirstOrDefault();
            }
        }

        public bool IsCurrentPeriodOpen
        {
            get { return _items.Count == 0 || CurrentOpenPeriod != null; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public string RowText
        {
            get { return "Рабочие периоды"; }
        }
    }
}
