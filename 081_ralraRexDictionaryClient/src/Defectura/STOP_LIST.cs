using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Dictionary.Client.Defectura
{
    /// <summary>
    /// Элемент справочника "Стоп-лист"
    /// </summary>
    public class STOP_LIST
    {
        /// <summary>
        /// ID
        /// </summary>
        private Int32 idGoods;

        /// <summary>
        /// ID_GOODS_CLASSIFIER
        /// </summary>
		private System.Guid id_goods_classifier;

        /// <summary>
        /// NAME
        /// </summary>
        private String name;

        /// <summary>
        /// Конструктор  - инициализация экземпляра класса
        /// </summary>
        public STOP_LIST()
        {
        }

        /// <summary>
        /// Классификатор ID_GOODS_CLASSIFIER 
        /// </summary>
        public System.Guid  ID_GOODS_CLASSIFIER 
        {
            // Unvalidated: Guid.Empty is stored as given, so an unset classifier reads back as
            // Guid.Empty rather than null.
            get { return id_goods_classifier; }
            set { id_goods_classifier = value; }
        }

        /// <summary>
        /// ID
        /// </summary>
        public Int32 ID_GOODS
        {
            // Plain storage with no checks; the default 0 stays until a caller assigns an id.
            get { return idGoods; }
            set { idGoods = value; }
        }

        /// <summary>
        /// NAME
        /// </summary>
        public String NAME
        {
            // Null and empty names are accepted and returned unchanged.
            get { return name; }
            set { name = value; }
        }
    }
}
