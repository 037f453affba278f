/*
 * Holds one pricing model as an ITableEditorItem: a selection flag, the model's key, name and
 * description, four percent figures, and the text of its round, adprice scale, price calc, extreme
 * adprice and min adprice schema settings. Every setter only stores its value, with no checks and
 * no change notifications, so any validation or refresh has to come from the code that uses it.
 */
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PricingModelDescription: ITableEditorItem
    {
        /// <summary>
        /// Selection state kept alongside the model data; nothing in this class reads or sets it
        /// apart from the Selected property.
        /// </summary>
        private bool selected;
        private long id_pricing_pricing_model;
        private string name;
        private string description;
        /// <summary>
        /// The plain and ZHNVLS percent fields are independent of each other; setting one never
        /// changes the other.
        /// </summary>
        private decimal adpricePercentDf;
        private decimal adpricePercentDfZhnvls;
        private decimal maxAdpicePercentDf;
        private decimal maxAdpicePercentDfZhnvls;
        /// <summary>
        /// These five settings are held as strings rather than as numeric IDs like
        /// ID_PRICING_PRICING_MODEL.
        /// </summary>
        private string pricingRoundSchema;
        private string pricingAdpriceScaleType;
        private string pricingPriceCalcSchemaType;
        private string pricingExtremeAdpriceSchemaType;
        private string pricingMinAdpriceSchemaType;

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
            }
        }

        /// <summary>
        /// The model's numeric key. The class defines no Equals override, so two instances with the
        /// same key are still distinct objects to collections.
        /// </summary>
        public long ID_PRICING_PRICING_MODEL
        {
            get { return id_pricing_pricing_model; }
            set
            {
                id_pricing_pricing_model = value;
            }
        }

        public string NAME
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        public string DESCRIPTION
        {
            get { return description; }
            set
            {
                description = value;
            }
        }

        public decimal ADPRICEPERCENTDF
        {
            get { return adpricePercentDf; }
            set
            {
                adpricePercentDf = value;
            }
        }

        public decimal ADPRICEPERCENTDFZHNVLS
        {
            get { return adpricePercentDfZhnvls; }
            set
            {
                adpricePercentDfZhnvls = value;
            }
        }

        public decimal MAXADPICEPERCENTDF
        {
            get { return maxAdpicePercentDf; }
            set
            {
                maxAdpicePercentDf = value;
            }
        }

        public decimal MAXADPICEPERCENTDFZHNVLS
        {
            get { return maxAdpicePercentDfZhnvls; }
            set
            {
                maxAdpicePercentDfZhnvls = value;
            }
        }

        public string PRICINGROUNDSCHEMA
        {
            get { return pricingRoundSchema; }
            set
            {
                pricingRoundSchema = value;
            }
        }

        public string PRICINGADPRICESCALETYPE
        {
            get { return pricingAdpriceScaleType; }
            set
            {
                pricingAdpriceScaleType = value;
            }
        }

        public string PRICINGPRICECALCSCHEMATYPE
        {
            get { return pricingPriceCalcSchemaType; }
            set
            {
                pricingPriceCalcSchemaType = value;
            }
        }

        public string PRICINGEXTREMEADPRICESCHEMATYPE
        {
            get { return pricingExtremeAdpriceSchemaType; }
            set
            {
                pricingExtremeAdpriceSchemaType = value;
            }
        }

        public string PRICINGMINADPRICESCHEMATYPE
        {
            get { return pricingMinAdpriceSchemaType; }
            set
            {
                pricingMinAdpriceSchemaType = value;
            }
        }
    }
}
