// Stand-in for ProAptekaEntity's MarketingAssortmentPlanEx (a data class of the ProApteka partner API): an
// assortment plan with its departments, goods and distributors.
using System;
using System.Collections.Generic;

namespace ProAptekaEntity
{
    public class MarketingAssortmentPlanEx
    {
        public int IdAssortment { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public DateTime DateApproving { get; set; }

        public List<MarketingAssortmentPlanDepartment> Departments { get; set; }

        public List<MarketingAssortmentPlanGoods> Goods { get; set; }

        public List<MarketingAssortmentPlanDistributor> Distributors { get; set; }
    }
}
