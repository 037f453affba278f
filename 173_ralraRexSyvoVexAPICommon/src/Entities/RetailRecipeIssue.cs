/*
 * Holds one prescribed item of a retail recipe, implementing IERecipeItem, for exchange as JSON
 * through Newtonsoft. Members with a JsonProperty attribute use the camel-case key it names, and
 * the others are serialized under their C# name. Two read-only properties pass their pieces to
 * SyvoVexInterfacesUtils. QuantityAtomView is built from QuantityAtom and Unit, and
 * CureFormAndDosage from CureFormName and Dosage. BenefitSum is computed here from PackageSize and
 * BenefitPrice.
 */
namespace ralraRex.SyvoVexAPI.Common.Entities
{
    using Newtonsoft.Json;

    using ralraRex.SyvoVex.Interfaces.Interfaces;
    using ralraRex.SyvoVex.Interfaces;

    public class RetailRecipeIssue : IERecipeItem
    {
        [JsonProperty("itemGuid")]
        public string ItemGuid { get; set; }

        [JsonProperty("dosage")]
        public string Dosage { get; set; }

        [JsonProperty("quantityAtom")]
        public int? QuantityAtom { get; set; }

        public string Unit { get; set; }

        public string QuantityAtomView {
            get {
                return SyvoVexInterfacesUtils.GetQuantityAtomView(QuantityAtom, Unit);
            }
        }

        public string MnnName { get; set; }

        public string TrnName { get; set; }

        public string CureFormName { get; set; }

        public string CureFormAndDosage
        {
            get
            {
                return SyvoVexInterfacesUtils.GetCureFormAndDosage(CureFormName, Dosage);
            }
        }

        public string ProductName { get; set; }

        public int QuantityTake { get; set; }

        public bool Released { get; set; }

        public string LotName { get; set; }

        public string SalesBefore { get; set; }

        public string SearchQuery { get; set; }

        public string RecipeGuid { get; set; }

        public string SigText { get; set; }

        public string PrefixSearchQuery { get; set; }

        public decimal? BenefitPrice { get; set; }

        public decimal? BenefitSum
        {
            get
            {
                // The product is computed only when both values are present. For example,
                // PackageSize 10 and BenefitPrice 2.5 give 25, and either being null gives null.
                if (PackageSize != null && BenefitPrice != null)
                    return PackageSize * BenefitPrice;
                else
                    return null;
            }
        }

        public decimal TotalSum { get; set; }

        public decimal? PackageSize { get; set; }

        [JsonProperty("productId")]
        public long? ProductId { get; set; }

        [JsonProperty("mnnId")]
        public long? MnnId { get; set; }
        /// <summary>
        /// This flag is a separate JSON field, and nothing in this class sets it from MnnId. The
        /// same holds for TrnIdSpecified and CureformIdSpecified.
        /// </summary>
        [JsonProperty("mnnIdSpecified")]
        public bool MnnIdSpecified { get; set; }
        [JsonProperty("trnId")]
        public long? TrnId { get; set; }
        [JsonProperty("trnIdSpecified")]
        public bool TrnIdSpecified { get; set; }
         [JsonProperty("cureformId")]
        public long? CureformId { get; set; }
        [JsonProperty("cureformIdSpecified")]
        public bool CureformIdSpecified { get; set; }
    }
}
