/*
 * Serializable goods record derived from DomainObject. Protected backing fields hold catalogue
 * attributes such as codes, inclusion and exclusion dates, producer, substance, folder, registered
 * price, tax and unit keys, and public properties expose each of them one-to-one with no checks.
 * ToXml writes every scalar property into its own node under root through DalcUtils.AddNode, in
 * field order; the LOTS list is not written. NAME is the only property carrying a display-name
 * attribute and a cheque column attribute.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Cheque.BusinessObjects
{
	/// <summary>
    /// Класс Бизнес объекта ТОВАРА. GOODS.cs
	/// </summary>
	[Serializable]
    public class GOODS : DomainObject
	{
        /// <summary>
        /// Untyped list behind LOTS. It is never created in this class, so it stays null until LOTS
        /// is assigned, and nothing limits what element types it holds.
        /// </summary>
        protected System.Collections.IList _lots;

        #region Fields
        /// <summary>
        /// One backing field per property below. They are protected, so derived classes can set
        /// them directly, bypassing the setters.
        /// </summary>
        protected long id_goods;
        protected string mnemocode;
        protected string name;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue when never set, and nothing in this class
        /// tells an unset date from a real one.
        /// </summary>
        protected DateTime date_included;
        protected DateTime date_excluded;
        protected long id_producer;
        protected long id_substance;
        /// <summary>
        /// REQUIRIED, IMPORTANT and IN_DRUG are flags stored as short, not bool, so any short
        /// value, not only 0 or 1, passes through the setters and into ToXml unchanged.
        /// </summary>
        protected short requiried;
        protected short important;
        protected short in_drug;
        protected long id_goods_kind;
        protected string cod_code;
        protected long id_folder;
        /// <summary>
        /// FEDERAL_CODE is numeric, unlike the string MNEMOCODE and COD_CODE, so leading zeros in
        /// such a code would not survive.
        /// </summary>
        protected long federal_code;
        protected decimal register_price;
        protected DateTime registration_date;
        protected decimal lgota;
        protected long id_unit_default;
        protected long id_tax_type;
        protected int drug_list_number;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its default: zero keys and amounts, null strings, MinValue dates
        /// and a null lot list.
        /// </summary>
        public GOODS()
        {
        }

        #endregion

		#region OtherMembers
        /// <summary>
        /// Uses the DalcUtils overload that takes doc as well as root. It writes 20 nodes named
        /// after the columns, one per scalar property, reading values through the properties. LOTS
        /// is left out.
        /// </summary>
        public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
		{
            DalcUtils.AddNode(doc, root, "ID_GOODS", this.ID_GOODS);
            DalcUtils.AddNode(doc, root, "MNEMOCODE", this.MNEMOCODE);
            DalcUtils.AddNode(doc, root, "NAME", this.NAME);
            DalcUtils.AddNode(doc, root, "DATE_INCLUDED", this.DATE_INCLUDED);
            DalcUtils.AddNode(doc, root, "DATE_EXCLUDED", this.DATE_EXCLUDED);
            DalcUtils.AddNode(doc, root, "ID_PRODUCER", this.ID_PRODUCER);
            DalcUtils.AddNode(doc, root, "ID_SUBSTANCE", this.ID_SUBSTANCE);
            DalcUtils.AddNode(doc, root, "REQUIRIED", this.REQUIRIED);
            DalcUtils.AddNode(doc, root, "IMPORTANT", this.IMPORTANT);
            DalcUtils.AddNode(doc, root, "IN_DRUG", this.IN_DRUG);
            DalcUtils.AddNode(doc, root, "ID_GOODS_KIND", this.ID_GOODS_KIND);
            DalcUtils.AddNode(doc, root, "COD_CODE", this.COD_CODE);
            DalcUtils.AddNode(doc, root, "ID_FOLDER", this.ID_FOLDER);
            DalcUtils.AddNode(doc, root, "FEDERAL_CODE", this.FEDERAL_CODE);
            DalcUtils.AddNode(doc, root, "REGISTER_PRICE", this.REGISTER_PRICE);
            DalcUtils.AddNode(doc, root, "REGISTRATION_DATE", this.REGISTRATION_DATE);
            DalcUtils.AddNode(doc, root, "LGOTA", this.LGOTA);
            DalcUtils.AddNode(doc, root, "ID_UNIT_DEFAULT", this.ID_UNIT_DEFAULT);
            DalcUtils.AddNode(doc, root, "ID_TAX_TYPE", this.ID_TAX_TYPE);
            DalcUtils.AddNode(doc, root, "DRUG_LIST_NUMBER", this.DRUG_LIST_NUMBER);
		}
        #endregion
        #region Public Properties
        
        /// <summary>
        /// The setter accepts any value, and this class gives 0 no special meaning as an unsaved
        /// key.
        /// </summary>
        public long ID_GOODS
        {
            get { return id_goods;}
            set { id_goods = value;}
        }
        
        /// <summary>
        /// Мнемокод
        /// </summary>
        public string MNEMOCODE
        {
            get { return mnemocode;}
            set { mnemocode = value;}
        }
        
        /// <summary>
        /// Название
        /// </summary>
        [DisplayNameEx("Название")]
        [ralraRex.Cheque.BusinessObjects.Attributes.ChequeColumnPropertie(true, 300)]
        public string NAME
        {
            get { return name;}
            set { name = value;}
        }
        
        /// <summary>
        /// Дата включения в прейскурант
        /// </summary>
        public DateTime DATE_INCLUDED
        {
            get { return date_included;}
            set { date_included = value;}
        }
        
        /// <summary>
        /// Дата исключения из прейскуранта
        /// </summary>
        public DateTime DATE_EXCLUDED
        {
            get { return date_excluded;}
            set { date_excluded = value;}
        }
        
        /// <summary>
        /// Ключ производителя. Car_Producers
        /// </summary>
        public long ID_PRODUCER
        {
            get { return id_producer;}
            set { id_producer = value;}
        }
        
        /// <summary>
        /// Ключ ДВ
        /// </summary>
        public long ID_SUBSTANCE
        {
            get { return id_substance;}
            set { id_substance = value;}
        }
        
        /// <summary>
        /// Необходим к специальному приему
        /// </summary>
        public short REQUIRIED
        {
            get { return requiried;}
            set { requiried = value;}
        }
        
        /// <summary>
        /// Важнейшие и жизненно необходимые препараты
        /// </summary>
        public short IMPORTANT
        {
            get { return important;}
            set { important = value;}
        }
        
        /// <summary>
        /// Лекарствоное средство или нет
        /// </summary>
        public short IN_DRUG
        {
            get { return in_drug;}
            set { in_drug = value;}
        }
        
        /// <summary>
        /// Ключ вида
        /// </summary>
        public long ID_GOODS_KIND
        {
            get { return id_goods_kind;}
            set { id_goods_kind = value;}
        }
        
        /// <summary>
        /// Код схемотехники
        /// </summary>
        public string COD_CODE
        {
            get { return cod_code;}
            set { cod_code = value;}
        }
        
        /// <summary>
        /// Ключ на группу
        /// </summary>
        public long ID_FOLDER
        {
            get { return id_folder;}
            set { id_folder = value;}
        }
        
        /// <summary>
        /// Федеральный код
        /// </summary>
        public long FEDERAL_CODE
        {
            get { return federal_code;}
            set { federal_code = value;}
        }
        
        /// <summary>
        /// Цена регистровая
        /// </summary>
        public decimal REGISTER_PRICE
        {
            get { return register_price;}
            set { register_price = value;}
        }
        
        /// <summary>
        /// REGISTRATION_DATE through DRUG_LIST_NUMBER have no doc comments; like the rest, they are
        /// plain field wrappers with no validation, and ToXml writes them last.
        /// </summary>
        public DateTime REGISTRATION_DATE
        {
            get { return registration_date;}
            set { registration_date = value;}
        }
        
        public decimal LGOTA
        {
            get { return lgota;}
            set { lgota = value;}
        }
        
        public long ID_UNIT_DEFAULT
        {
            get { return id_unit_default;}
            set { id_unit_default = value;}
        }
        
        public long ID_TAX_TYPE
        {
            get { return id_tax_type;}
            set { id_tax_type = value;}
        }
        
        public int DRUG_LIST_NUMBER
        {
            get { return drug_list_number;}
            set { drug_list_number = value;}
        }

        /// <summary>
        /// Лоты 
        /// </summary>
        public System.Collections.IList LOTS { get { return this._lots; } set { this._lots = value; } }
        #endregion

	}
}
