/*
 * A catalog good that is written to XML and also filled from database rows, as the multi-mapped
 * read in CatalogsDataManager does. Properties with XML element names are written to the document.
 * Those marked XmlIgnore travel with the object but are never serialized: country, storage
 * condition, tax type and rate, drug form, substance, dosage, code, local IdGoods, prescription
 * flag and the Custom block.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog
{
	public class Good
	{
		/// <summary>
		/// Custom is set here, so every Good built through this constructor has a non-null Custom
		/// block.
		/// </summary>
		public Good()
		{
			Custom = new PrinotoCustom();
		}
		[XmlElement("Ид")]
		public Guid Id { get; set; }

		[XmlElement("НомерВерсии")]
		public string VersionNumber { get; set; }

		[XmlElement("ПометкаУдаления")]
		public bool DeletionFlag { get; set; }

		[XmlElement("Артикул")]
		public string VendorCode { get; set; }

		[XmlElement("Наименование")]
		public string Name { get; set; }

		[XmlElement("Описание")]
		public string Description { get; set; }

		[XmlElement("Картинка")]
		public string Image { get; set; }

		[XmlElement("БазоваяЕдиница")]
		// Id единицы измерения
		public long BaseUnit { get; set; }

		/// <summary>
		/// Group ids are written as a Группы element holding one Ид child per id.
		/// </summary>
		[XmlArray("Группы")]
		[XmlArrayItem("Ид")]
		// ID — группы товаров
		public List<long> GoodsGroupIdList { get; set; }

        [XmlElement("Изготовитель")]
		public Producer ProducerBlock { get; set; }

		/// <summary>
		/// Filled by the multi-mapped read but left out of the XML, unlike ProducerBlock.
		/// </summary>
		[XmlIgnore]
		public Country CountryBlock { get; set; }

		[XmlArray("ЗначенияСвойств")]
		[XmlArrayItem("ЗначенияСвойства")]
		public List<CatalogProperty> PropertyList { get; set; }

		[XmlArray("СтавкиНалогов")]
		[XmlArrayItem("СтавкаНалога")]
		public List<TaxRate> TaxRateList { get; set; }

		[XmlArray("ЗначенияРеквизитов")]
		[XmlArrayItem("ЗначениеРеквизита")]
		public List<NameValuePair> AttributeList { get; set; }

		[XmlElement("Вес")]
		public decimal Weight { get; set; }

		[XmlElement("Штрихкод")]
		public string Barcode { get; set; }

		[XmlIgnore]
		public Guid StoreConditionId { get; set; }

		/// <summary>
		/// ТипНалогов
		/// </summary>
		[XmlIgnore]
		public string TaxTypeName { get; set; }

		/// <summary>
		/// Ставка налога
		/// </summary>
		[XmlIgnore]
		public decimal TaxTypeRate { get; set; }

        /// <summary>
        /// Наименование лекарственной формы
        /// </summary>
        [XmlIgnore]
        public string CureForm { get; set; }

        /// <summary>
        /// Действующее вещество. Наименование
        /// </summary>
        [XmlIgnore]
        public string SubstanceName { get; set; }

        /// <summary>
        /// Действующее вещество. Наименование на латинском
        /// </summary>
        [XmlIgnore]
        public string SubstanceNameLat { get; set; }

        /// <summary>
        /// Дозировка
        /// </summary>
        [XmlIgnore]
        public string Dosage { get; set; }

        /// <summary>
        /// Код
        /// </summary>
        [XmlIgnore]
        public string Code { get; set; }

		/// <summary>
		/// Numeric local id of the good, separate from the Guid Id written to XML.
		/// </summary>
		[XmlIgnore]
		public long IdGoods { get; set; }

        [XmlIgnore] 
		public PrinotoCustom Custom { get; set; }

        [XmlIgnore]
        public bool IsPrescription { get; set; }
	}
}
