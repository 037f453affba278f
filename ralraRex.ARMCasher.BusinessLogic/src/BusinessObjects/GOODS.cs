using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Товар кассы (из справочника товаров локальной БД).
    /// </summary>
    public class GOODS
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string CODE { get; set; }

        public string GOODS_NAME { get; set; }

        public string DESCRIPTION { get; set; }
    }
}
