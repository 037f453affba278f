/*
 * Product record with a gtin, a productName and an int productGroupId matching
 * mt_product_group_enum values.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о товаре
    /// </summary>
    [Serializable]
    public class mt_gtin_info
    {
        public string gtin { get; set; }

        public string productName { get; set; }

        public int productGroupId { get; set; }
    }
}
