using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier {
    /*********************************************************
    * Условия хранения
    **********************************************************/
    public class StorageCondition {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [XmlElement( "Ид" )]
        public Guid Id { get; set; }

        /// <summary>
        /// Пометка Удаления
        /// </summary>
        [XmlElement( "ПометкаУдаления" )]
        public Boolean DeletionFlag { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [XmlElement( "Наименование" )]
        public String Name { get; set; }
    }

    /// <summary>
    /// Goods group tree; child groups nest recursively through GoodsGroupList.
    /// </summary>
    public class GoodsGroup {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [XmlElement( "Ид" )]
        public long Id { get; set; }

        /// <summary>
        /// Номер версии
        /// </summary>
        [XmlElement( "НомерВерсии" )]
        public string VersionNumber { get; set; }

        /// <summary>
        /// XmlIgnore: the parent link is never written to the XML, because nesting already carries
        /// the hierarchy.
        /// </summary>
        [XmlIgnore]
        public long ParentId { get; set; }

        /// <summary>
        /// Пометка Удаления
        /// </summary>
        [XmlElement( "ПометкаУдаления" )]
        public Boolean DeletionFlag { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [XmlElement( "Наименование" )]
        public string Name { get; set; }

        /// <summary>
        /// Дочерние элементы
        /// </summary>
        [XmlArray( "Группы" ), XmlArrayItem( "Группа" )]
        public List<GoodsGroup> GoodsGroupList { get; set; }

    }

    /// <summary>
    /// Классификатор
    /// </summary>
    public class Сlassifier {
        /// <summary>
        /// Marks the classifier as carrying changes only, written as an attribute of the classifier
        /// element.
        /// </summary>
        [XmlAttribute( "СодержитТолькоИзменения" )]
        public bool IsOnlyChanges { get; set; }

        /// <summary>
        /// Идентификатор классификатора
        /// </summary>
        [XmlElement( "Ид" )]
        public string ClassifierId { get; set; }

        /// <summary>
        /// Наименование классификатора
        /// </summary>
        [XmlElement( "Наименование" )]
        public string Name { get; set; }

        /// <summary>
        /// Группа
        /// </summary>
        [XmlArray( "Группы" ), XmlArrayItem( "Группа" )]
        public List<GoodsGroup> GoodsGroupList { get; set; }

        /// <summary>
        /// Свойства
        /// </summary>
        [XmlArray( "Свойства" ), XmlArrayItem( "Свойство" )]
        public List<ClassifierProperty> PropertyList { get; set; }

        /// <summary>
        /// Типы цен
        /// </summary>
        [XmlArray( "ТипыЦен" ), XmlArrayItem( "ТипЦены" )]
        public List<PriceType> PriceTypeList { get; set; }

        /// <summary>
        /// Склады
        /// </summary>
        [XmlArray( "Склады" ), XmlArrayItem( "Склад" )]
        public List<Stock> StockList { get; set; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        [XmlArray( "ЕдиницыИзмерения" ), XmlArrayItem( "ЕдиницаИзмерения" )]
        public List<Unit> UnitList { get; set; }
    }
}
