using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Причина переоценки.
	/// </summary>
	[Serializable]
	public class REVALUATION_REASON : BusinessObject
	{
		#region Private fields
		private long id_revaluation_reason;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_REVALUATION_REASON
		/// </summary>
		[TableKeyField()]
		public long ID_REVALUATION_REASON
		{
			get { return id_revaluation_reason; }
			set { id_revaluation_reason = value; }
		}

		#endregion

		/// <summary>
		/// The element REVALUATION_REASON with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("REVALUATION_REASON",
				new XElement("ID_REVALUATION_REASON", ID_REVALUATION_REASON));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the REVALUATION_REASON element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
