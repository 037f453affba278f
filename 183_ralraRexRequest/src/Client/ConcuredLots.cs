/*
 * Immutable pair of a global lot Guid and a decimal quantity, set once in the constructor and
 * exposed through read-only properties tagged with the XmlProperty names ID_LOT_GLOBAL and
 * QUANTITY.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Request.Client
{
    public class ConcuredLots
    {
        /// <summary>
        /// No check is made here, so any Guid and any quantity, including zero or negative values,
        /// is stored as given.
        /// </summary>
        public ConcuredLots(Guid idLotGlobal, decimal qty)
        {
            _idLotGlobal = idLotGlobal;
            _qty = qty;
        }

        private readonly Guid _idLotGlobal;
        [XmlProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal
        {
            get
            {
                return _idLotGlobal;
            }
        }

        private readonly decimal _qty;
        [XmlProperty("QUANTITY")]
        public decimal Qty
        {
            get
            {
                return _qty;
            }
        }
    }
}
