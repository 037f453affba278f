/*
 * Mutable data holder with no logic: two Guid identifiers, an integer Denominator, and string
 * fields for codes, names, package quantity and product details.
 */
using System;

namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeLotTake
    {
        public Guid IdLotGlobal { get; set; }

        public Guid IdGoodsGlobal { get; set; }

        /// <summary>
        /// Defaults to zero when unset; nothing here checks its range.
        /// </summary>
        public int Denominator { get; set; }

        public string Code { get; set; }

        public string GoodsName { get; set; }

        public string GoodsPackageQuantity { get; set; }

        public string RetailRecipeIssueItemGuid { get; set; }

        public string GTIN { get; set; }

        public string SGTIN { get; set; }

        public string KIZ { get; set; }
        
        public string ProductGuid { get; set; }

        public string ProductProvider { get; set; }
    }
}
