/*
 * Holds a rounding schema's ID, name and description, plus a Guid created for each instance. ToXml
 * writes the name, description and Guid, and Equals compares numeric IDs only.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
	/// <summary>
	/// Схема округления
	/// </summary>
	public class PRICING_ROUND_SCHEMA : BusinessObject, IEquatable<PRICING_ROUND_SCHEMA>
	{
		#region Свойства

		[DataProperty]
		public long ID_PRICING_ROUND_SCHEMA 
        { 
            get { return idPricingRoundSchema; } 
            set { idPricingRoundSchema = value; }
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


		protected long idPricingRoundSchema;
		protected string name;
		protected string description;
        protected Guid idPricingRoundSchemaGlobal = Guid.NewGuid();


        /// <summary>
        /// Unlike the other properties, this one has no DataProperty mark, though ToXml still
        /// writes it.
        /// </summary>
        public Guid ID_PRICING_ROUND_SCHEMA_GLOBAL
        {
            get { return idPricingRoundSchemaGlobal; }
            set { idPricingRoundSchemaGlobal = value; }
        }

#endregion
        /// <summary>
        /// The numeric ID is not written, so the Guid is the only identity in the output.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "ID_PRICING_ROUND_SCHEMA_GLOBAL", ID_PRICING_ROUND_SCHEMA_GLOBAL);
        }

        /// <summary>
        /// Two schemas with equal IDs are equal regardless of name or Guid, so new schemas at ID 0
        /// all match each other.
        /// </summary>
        public bool Equals(PRICING_ROUND_SCHEMA other)
        {
            if (this.ID_PRICING_ROUND_SCHEMA == other.ID_PRICING_ROUND_SCHEMA) return true;
            return false;
            
        }
    }
}
