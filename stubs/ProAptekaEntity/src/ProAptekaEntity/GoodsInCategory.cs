// Stand-in for ProAptekaEntity's GoodsInCategory (a data class of the ProApteka partner API): a product
// placed in a goods category, with its rating.
using System;

namespace ProAptekaEntity
{
    public class GoodsInCategory
    {
        public Guid Guid_Es { get; set; }

        public int Rating { get; set; }
    }
}
