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
		private Guid id_goods_global;
		private string goods_name;
		private Guid id_store_global;
		private string store_name;
		private decimal min;
		private decimal max;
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

		/// <summary>
		/// ID_GOODS_GLOBAL - товар строки матрицы
		/// </summary>
		[TableField()]
		public Guid ID_GOODS_GLOBAL
		{
			get { return id_goods_global; }
			set { id_goods_global = value; }
		}

		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		/// <summary>
		/// ID_STORE_GLOBAL - склад (аптека), для которого задан запас
		/// </summary>
		[TableField()]
		public Guid ID_STORE_GLOBAL
		{
			get { return id_store_global; }
			set { id_store_global = value; }
		}

		public string STORE_NAME
		{
			get { return store_name; }
			set { store_name = value; }
		}

		/// <summary>
		/// MIN - неснижаемый запас (как в загрузке матрицы из файла)
		/// </summary>
		[TableField()]
		public decimal MIN
		{
			get { return min; }
			set { min = value; }
		}

		/// <summary>
		/// MAX - наибольший запас
		/// </summary>
		[TableField()]
		public decimal MAX
		{
			get { return max; }
			set { max = value; }
		}

		#endregion

		/// <summary>
		/// The element DISTRIBUTION_MATRIX with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("DISTRIBUTION_MATRIX",
				new XElement("ID_DISTRIBUTION_MATRIX", ID_DISTRIBUTION_MATRIX),
				new XElement("ID_GOODS_GLOBAL", ID_GOODS_GLOBAL),
				new XElement("ID_STORE_GLOBAL", ID_STORE_GLOBAL),
				new XElement("MIN", MIN),
				new XElement("MAX", MAX));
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
