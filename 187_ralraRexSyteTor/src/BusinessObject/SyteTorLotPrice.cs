using System;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.BusinessObject
{
    /// <summary>
    /// Рассчитанная цена партии по акционному прайс-листу (то, что сохраняет SaveCalculated).
    /// </summary>
    public class SyteTorLotPrice
    {
        [DataProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal { get; set; }

        [DataProperty("PRICE")]
        public decimal Price { get; set; }
    }
}
