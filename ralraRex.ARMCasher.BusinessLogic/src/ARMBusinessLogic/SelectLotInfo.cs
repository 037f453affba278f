using System;
using System.Collections.Generic;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Условия подбора партии в окне выбора товара: что искать (Mask), какой срок годности нужен,
    /// показать ли текст поиска и выбрать ли найденную партию сразу.
    /// </summary>
    public class SelectLotInfo
    {
        public SelectLotInfo()
        {
            ReservedLots = new List<Guid>();
        }

        /// <param name="mask">Текст поиска (наименование товара).</param>
        /// <param name="bestBefore">Нужный срок годности (null — любой).</param>
        /// <param name="reservedLots">Партии, уже зарезервированные под документ.</param>
        public SelectLotInfo(string mask, DateTime? bestBefore, IEnumerable<Guid> reservedLots)
        {
            Mask = mask;
            BestBefore = bestBefore;
            ReservedLots = reservedLots != null ? new List<Guid>(reservedLots) : new List<Guid>();
            SelectFilterText = true;
        }

        /// <param name="reservedItems">Резерв документа (строки резерва его партий).</param>
        public SelectLotInfo(string mask, DateTime? bestBefore, IEnumerable<ralraRex.CommonEx.DocumentReserve.DocReserveItem> reservedItems)
            : this(mask, bestBefore, reservedItems == null ? null : System.Linq.Enumerable.Select(reservedItems, x => x.IdLotGlobal))
        {
        }

        public string Mask { get; set; }

        public DateTime? BestBefore { get; set; }

        public List<Guid> ReservedLots { get; private set; }

        /// <summary>Выделить текст поиска в окне.</summary>
        public bool SelectFilterText { get; set; }

        /// <summary>Выбрать найденную партию без подтверждения кассиром.</summary>
        public bool PressEnterOnLot { get; set; }
    }
}
