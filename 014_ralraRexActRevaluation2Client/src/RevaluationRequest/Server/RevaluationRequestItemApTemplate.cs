/*
 * Holds one selection template for revaluation request items: a goods code, two sale prices and a
 * lot id. Each is tagged with an XML property name for ObjectXmlSerializer. RevaluationRequestBl
 * sorts templates by whether the lot id is set and calls ToXml to write each one under its own
 * node.
 */
using System;
using ralraRex.MetaData.Server;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Server
{
	/// <summary>
	/// Шаблон позиции для подбора товаров в заявку на переоценку
	/// </summary>
    public class RevaluationRequestItemApTemplate
	{
		private string _apCode;
		
		[XmlPropertyAttribute("CODE")]
		public string ApCode
		{
			get
			{
				return _apCode;
			}
			set
			{
				_apCode = value;
			}
		}
		
		private decimal _priceSal;
		
		[XmlPropertyAttribute("PRICE_SAL")]
		public decimal PriceSal
		{
			get
			{
				return _priceSal;
			}
			set
			{
				_priceSal = value;
			}
		}
		
		private decimal _adpriceSal;
		
		[XmlPropertyAttribute("ADPRICE_SAL")]
		public decimal AdpriceSal
		{
			get
			{
				return _adpriceSal;
			}
			set
			{
				_adpriceSal = value;
			}
		}

        /// <summary>
        /// Идентификатор партии
        /// </summary>
        private System.Guid _idLotGlobal;

        /// <summary>
        /// Идентификатор партии
        /// </summary>
        [XmlPropertyAttribute("ID_LOT_GLOBAL")]
        public System.Guid IdLotGlobal
        {
            get
            {
                return _idLotGlobal;
            }
            set
            {
                _idLotGlobal = value;
            }
        }

        /// <summary>
        /// Writes the four values as child elements named as in the property attributes; an unset
        /// lot id is written as Guid.Empty.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            root.AddNode("CODE", ApCode);
            root.AddNode("PRICE_SAL", PriceSal);
            root.AddNode("ADPRICE_SAL", AdpriceSal);
            root.AddNode("ID_LOT_GLOBAL", IdLotGlobal);
        }
    }
}
