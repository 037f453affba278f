/*
 * Defines two schema-type records, EXTREME and MIN, with the same shape: a numeric ID, a name, a
 * description and a GUID. Each new instance gets a fresh random GUID when it is built. ToXml
 * writes that GUID instead of the numeric ID, while Equals looks only at the numeric ID. The two
 * classes share no state and do not call each other.
 */
using System;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;
using ralraRex.Interfaces;
using System.Xml;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_EXTREME_ADPRICE_SCHEMA_TYPE : BusinessObject, IEquatable<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE>
    {
        /// <summary>
        /// Set to a new random GUID when the object is built, so two fresh instances differ here
        /// until the setter overwrites the value; unlike the other properties it has no
        /// DataProperty attribute.
        /// </summary>
        protected System.Guid idPricingExtremeAdpriceSchemaTypeGlobal = System.Guid.NewGuid();
        public System.Guid ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL
        {
            get { return idPricingExtremeAdpriceSchemaTypeGlobal; }
            set { idPricingExtremeAdpriceSchemaTypeGlobal = value; }
        }

        public PRICING_EXTREME_ADPRICE_SCHEMA_TYPE()
            : base()
        {

        }

        /// <summary>
        /// Passes NAME, DESCRIPTION and the global GUID to Utils.AddNode in that order; the numeric
        /// ID is not written, so the GUID is the only identity in the output.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL", ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL);
        }

        protected long idPricingExtremeAdpriceSchemaType;
        [DataProperty]
        public long ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
        {
            get { return idPricingExtremeAdpriceSchemaType; }
            set { idPricingExtremeAdpriceSchemaType = value; }
        }

        protected string name;
        [DataProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        protected string description;
        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Equality rests on the numeric ID alone: two instances with ID 5 but different names or
        /// GUIDs are equal, and two new instances both still at the default 0 are equal too.
        /// </summary>
        public bool Equals(PRICING_EXTREME_ADPRICE_SCHEMA_TYPE other)
        {
            if (this.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE == other.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE)
            {
                return true;
            }

            return false;
        }
    }


    public class PRICING_MIN_ADPRICE_SCHEMA_TYPE : BusinessObject, IEquatable<PRICING_MIN_ADPRICE_SCHEMA_TYPE>
    {
        protected long idPricingMinAdpriceSchemaType;
        [DataProperty]
        public long ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
        {
            get { return idPricingMinAdpriceSchemaType; }
            set { idPricingMinAdpriceSchemaType = value; }
        }

        protected string name;
        [DataProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        protected string description;
        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// As in the EXTREME type, each instance gets a new random GUID, and this property has no
        /// DataProperty attribute.
        /// </summary>
        protected System.Guid idPricingMinAdpriceSchemaTypeGlobal = System.Guid.NewGuid();
        public System.Guid ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL
        {
            get { return idPricingMinAdpriceSchemaTypeGlobal; }
            set { idPricingMinAdpriceSchemaTypeGlobal = value; }
        }

        public PRICING_MIN_ADPRICE_SCHEMA_TYPE()
            : base()
        {

        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);

            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);

            Utils.AddNode(root, "ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL", ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL);

        }

        /// <summary>
        /// Compares only ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE, so NAME, DESCRIPTION and the GUID play
        /// no part.
        /// </summary>
        public bool Equals(PRICING_MIN_ADPRICE_SCHEMA_TYPE other)
        {
            if (this.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE == other.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE)
            {
                return true;
            }

            return false;
        }
    }
}
