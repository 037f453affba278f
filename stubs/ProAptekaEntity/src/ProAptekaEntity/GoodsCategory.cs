// Stand-in for ProAptekaEntity's GoodsCategory (a data class of the ProApteka partner API): a node of the
// goods classifier with the goods in it.
using System.Collections.Generic;

namespace ProAptekaEntity
{
    public class GoodsCategory
    {
        public int Id { get; set; }

        public int? IdParent { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool? IsDeleted { get; set; }

        public List<GoodsInCategory> GoodsInCategory { get; set; }
    }
}
