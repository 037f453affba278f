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
	/// Матрица распределения товара по аптекам.
	/// </summary>
	[Serializable]
	public class DISTRIBUTION_MATRIX : BusinessObject
	{
		#region Private fields
		private long id_distribution_matrix;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_DISTRIBUTION_MATRIX
		/// </summary>
		[TableKeyField()]
		public long ID_DISTRIBUTION_MATRIX
		{
			get { return id_distribution_matrix; }
			set { id_distribution_matrix = value; }
		}

		#endregion

		/// <summary>
		/// The element DISTRIBUTION_MATRIX with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("DISTRIBUTION_MATRIX",
				new XElement("ID_DISTRIBUTION_MATRIX", ID_DISTRIBUTION_MATRIX));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the DISTRIBUTION_MATRIX element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
