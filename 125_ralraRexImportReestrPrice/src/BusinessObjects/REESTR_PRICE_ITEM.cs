/*
 * Holds the values of one price-register line, which a loader fills field by field, and writes
 * them out as XML child nodes.
 */
using System;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.ImportReestrPrice.BusinessObjects
{
	public class REESTR_PRICE_ITEM
  {
    private long goods_code;
		private string goods_name;
		private string producer_name;
		/// <summary>
		/// This stays DateTime.MinValue until it is set. The CSV loader sets it to the import time,
		/// not to a value from the file.
		/// </summary>
		private DateTime reestr_registration_date;
		private decimal reestr_price;
    private string categories;
    
    public long GOODS_CODE
    {
      get { return goods_code; }
      set { goods_code = value; }
    }

		public string GOODS_NAME
		{
			get 
			{ 
				return goods_name; 
			}
			set
			{
				goods_name = value;
			}
		}

		public string PRODUCER_NAME
		{
			get 
			{ 
				return producer_name; 
			}
			set
			{
				producer_name = value;
			}
		}

		public DateTime REESTR_REGISTRATION_DATE
		{
			get 
			{ 
				return reestr_registration_date; 
			}
			set
			{
				reestr_registration_date = value;
			}
		}

		public decimal REESTR_PRICE
		{
			get 
			{ 
				return reestr_price; 
			}
			set
			{
				reestr_price = value;
			}
		}

    public string CATEGORIES
    {
      get { return categories; }
      set { categories = value; }
    }


		/// <summary>
		/// Appends one child node per field under root, from GOODS_CODE to CATEGORIES in a fixed
		/// order. Each node name matches its property name.
		/// </summary>
		public void ToXml( XmlNode root )
		{
			Utils.AddNode( root, "GOODS_CODE", goods_code );
			Utils.AddNode( root, "GOODS_NAME", goods_name );
			Utils.AddNode( root, "PRODUCER_NAME", producer_name );
			Utils.AddNode( root, "REESTR_REGISTRATION_DATE", reestr_registration_date );
			Utils.AddNode( root, "REESTR_PRICE", reestr_price );
      Utils.AddNode( root, "CATEGORIES", categories );
		}

  }
}
