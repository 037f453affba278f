/*
 * Maps one adprice scale type row: a numeric key with a name and description, plus a GUID that
 * starts fresh for each instance. ToXml writes that GUID together with NAME and DESCRIPTION.
 */
using System;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_ADPRICE_SCALE_TYPE : BusinessObject, IEquatable<PRICING_ADPRICE_SCALE_TYPE>
    {
        protected string name;
        protected Guid idPricingAdpriceScaleTypeGlobal = Guid.NewGuid();
        protected string description;
        protected long idPricingAdpriceScaleType;

        public Guid ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL
        {
            get { return idPricingAdpriceScaleTypeGlobal; }
            set { idPricingAdpriceScaleTypeGlobal = value; }
        }

        /// <summary>
        /// The numeric ID_PRICING_ADPRICE_SCALE_TYPE is not written, so the XML identifies the type
        /// only by its GUID.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL", ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL);
        }

        [DataProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        [DataProperty]
        public long ID_PRICING_ADPRICE_SCALE_TYPE
        {
            get { return idPricingAdpriceScaleType; }
            set { idPricingAdpriceScaleType = value; }
        }

        #region IEquatable<PRICING_ADPRICE_SCALE_TYPE> Members

        /// <summary>
        /// Compares only the numeric key. This class overrides neither Equals(object) nor
        /// GetHashCode, so those come from its base class rather than from this method.
        /// </summary>
        public bool Equals(PRICING_ADPRICE_SCALE_TYPE other)
        {
            return ID_PRICING_ADPRICE_SCALE_TYPE == other.ID_PRICING_ADPRICE_SCALE_TYPE;
        }

        #endregion
    }
}
