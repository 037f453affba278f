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
	/// Поправка ассортиментного плана поставщика: процент (и процент по ЖНВЛС),
	/// на который план аптеки меняется для товаров этого поставщика.
	/// </summary>
	[Serializable]
	public class ASSORT_PLAN_SUP_CORR : BusinessObject
	{
		#region Private fields
		private long id_assort_plan_sup_corr;
		private Guid id_assortment_plan_supplier_correction;
		private long id_contractor;
		private Guid id_contractor_global;
		private long id_supplier;
		private Guid id_supplier_global;
		private decimal percent;
		private decimal important_percent;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_ASSORT_PLAN_SUP_CORR
		/// </summary>
		[TableKeyField()]
		public long ID_ASSORT_PLAN_SUP_CORR
		{
			get { return id_assort_plan_sup_corr; }
			set { id_assort_plan_sup_corr = value; }
		}

		/// <summary>
		/// ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION
		/// </summary>
		[TableField()]
		public Guid ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION
		{
			get { return id_assortment_plan_supplier_correction; }
			set { id_assortment_plan_supplier_correction = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CONTRACTOR_GLOBAL
		{
			get { return id_contractor_global; }
			set { id_contractor_global = value; }
		}

		/// <summary>
		/// ID_SUPPLIER
		/// </summary>
		[TableField()]
		public long ID_SUPPLIER
		{
			get { return id_supplier; }
			set { id_supplier = value; }
		}

		/// <summary>
		/// ID_SUPPLIER_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_SUPPLIER_GLOBAL
		{
			get { return id_supplier_global; }
			set { id_supplier_global = value; }
		}

		/// <summary>
		/// PERCENT
		/// </summary>
		[TableField()]
		public decimal PERCENT
		{
			get { return percent; }
			set { percent = value; }
		}

		/// <summary>
		/// IMPORTANT_PERCENT
		/// </summary>
		[TableField()]
		public decimal IMPORTANT_PERCENT
		{
			get { return important_percent; }
			set { important_percent = value; }
		}

		#endregion

		/// <summary>
		/// The element ASSORT_PLAN_SUP_CORR with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("ASSORT_PLAN_SUP_CORR",
				new XElement("ID_ASSORT_PLAN_SUP_CORR", ID_ASSORT_PLAN_SUP_CORR),
				new XElement("ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION", ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION),
				new XElement("ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL),
				new XElement("ID_SUPPLIER_GLOBAL", ID_SUPPLIER_GLOBAL),
				new XElement("PERCENT", PERCENT),
				new XElement("IMPORTANT_PERCENT", IMPORTANT_PERCENT));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the ASSORT_PLAN_SUP_CORR element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
