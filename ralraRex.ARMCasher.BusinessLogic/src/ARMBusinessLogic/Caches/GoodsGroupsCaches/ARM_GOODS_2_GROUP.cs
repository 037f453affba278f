using System;

namespace ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches
{
    /// <summary>
    /// Товар в группе товаров (кэш кассы).
    /// </summary>
    public class ARM_GOODS_2_GROUP
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public long ID_GOODS_GROUP { get; set; }
    }
}
