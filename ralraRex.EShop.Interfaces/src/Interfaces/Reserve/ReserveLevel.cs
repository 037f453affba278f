using System;
using System.Collections.Generic;

namespace ralraRex.EShop.Interfaces.Interfaces.Reserve
{
    /// <summary>
    /// Уровень резервирования: номер уровня, контрагент, который резервирует, и его склады.
    /// </summary>
    public class ReserveLevel
    {
        public ReserveLevel(int level, Guid idContractor, List<Guid> stores)
        {
            Level = level;
            IdContractor = idContractor;
            Stores = stores;
        }

        public int Level { get; private set; }
        public Guid IdContractor { get; private set; }
        public List<Guid> Stores { get; private set; }
    }
}
