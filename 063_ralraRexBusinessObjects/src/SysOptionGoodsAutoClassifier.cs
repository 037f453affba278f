/*
 * Holds settings for automatic goods classification as XmlProperty-tagged values: a percentage,
 * five flags, a name format index, and producer and country ids.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.BusinessObjects
{
	public class SysOptionGoodsAutoClassifier
	{
		/// <summary>
		/// Percent starts at 80 and every flag at false; NameFormatIndex, Producer and Country keep
		/// their zero defaults.
		/// </summary>
		public SysOptionGoodsAutoClassifier()
		{
			Percent = 80;
			СheckDoze = false;
			СheckActiveSubstance = false;
			UseReady = false;
			CheckProducer = false;
			CheckCountry = false;
		}

		[XmlProperty( "PERCENT" )]
		public decimal Percent { get; set; }

		/// <summary>
		/// СheckDoze and СheckActiveSubstance begin with a Cyrillic letter, so code typed with a
		/// Latin C will not find them.
		/// </summary>
		[XmlProperty( "CHECKDOZE" )]
		public Boolean СheckDoze { get; set; }

		[XmlProperty( "CHECKACTIVESUBSTANCE" )]
		public Boolean СheckActiveSubstance { get; set; }

		[XmlProperty( "USEREDY" )]
		public Boolean UseReady { get; set; }

		[XmlProperty( "CHECKPRODUCER" )]
		public bool CheckProducer { get; set; }

		[XmlProperty( "CHECKCOUNTRY" )]
		public bool CheckCountry { get; set; }

		[XmlProperty( "NAMEFORMATINDEX" )]
		public int NameFormatIndex { get; set; }

		[XmlProperty("PRODUCER")]
		public long Producer { get; set; }

		[XmlProperty("COUNTRY")]
		public long Country { get; set; }
	}
}
