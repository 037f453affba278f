using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.PriceList.PriceListType.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using System.Linq.Expressions;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Класс прайс-листа
    /// </summary>
    public class PRICE_LIST : IBusinessObject, IPricingEnvironment
    {
        /// <summary>
        /// Lowest and highest price per goods id across all suppliers passed to
        /// RefreshSupplierPrices.
        /// </summary>
        private readonly Dictionary<long, double> _supplierGoodsMax = new Dictionary<long, double>();
        private readonly Dictionary<long, double> _supplierGoodsMin = new Dictionary<long, double>();
        /// <summary>
        /// Keyed by contractor id. Item1 is the contractor name, and Item2 maps goods id to that
        /// supplier's price.
        /// </summary>
        private readonly Dictionary<long, Tuple<string, Dictionary<long, double>>> _supplierPrices = new Dictionary<long, Tuple<string, Dictionary<long, double>>>();
        /// <summary>
        /// The list instance never changes, so callers fill and clear it through Items.
        /// </summary>
        private readonly List<PRICE_LIST_ITEM> items = new List<PRICE_LIST_ITEM>();

        #region CODE

        /// <summary>
        /// Коллекция строк прайс-листа (Для класса Прайс-листов)
        /// </summary>
        public List<PRICE_LIST_ITEM> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Код (GUID) прайса
        /// </summary>
        public Guid ID_PRICE_LIST { get; set; }

        /// <summary>
        /// Код (GUID) типа прайс-листа
        /// </summary>
        public Guid ID_PRICE_LIST_TYPE { get; set; }
        

        /// <summary>
        /// Код склада
        /// </summary>
        public long ID_STORE { get; set; }

        /// <summary>
        /// Дата-время удаления записи (В корзину)
        /// </summary>
        public DateTime DATE_DELETED { get; set; }

        /// <summary>
        /// Код схемы расчета
        /// </summary>
        public long ID_PRICING_PRICING_MODEL { get; set; }

        /// <summary>
        /// Код организации
        /// </summary>
        public long ID_CONTRACTOR { get; set; }

        #endregion
        #region TEXT

        /// <summary>
        /// Текстовое поле для отображения типа прайса
        /// </summary>
        public string PRICE_LIST_TYPE { get; set; }

        /// <summary>
        /// Текстовое поле для отображения склада
        /// </summary>
        public string STORE { get; set; }

        #endregion
        #region DATA_FIELDS

        /// <summary>
        /// Время добавления записи
        /// </summary>
        public Int64 TIMESTAMP { get; set; }

        #endregion

        public long IdContractor {
            get { return ID_CONTRACTOR; }
        }

        public long IdStore {
            get { return ID_STORE; }
        }

        /// <summary>
        /// Проверяет, содержит ли прайс цены поставщиков.
        /// </summary>
        public bool ContainsSupplierPrices {
            // True once RefreshSupplierPrices has received at least one price. Nothing here ever
            // removes entries.
            get { return _supplierPrices.Count > 0; }
        }

        /// <summary>
        /// Возвращает поставщиков, присутствующих в прайсе.
        /// Item1 - код организации, Item2 - название организации.
        /// </summary>
        public IEnumerable<Tuple<long, string>> Suppliers {
            // Names come from the first price seen for each contractor, so a later different
            // CONTRACTOR text for the same id is not picked up. Order follows the dictionary, not
            // any sort.
            get { return _supplierPrices.Select(supplierPrice => new Tuple<long, string>(supplierPrice.Key, supplierPrice.Value.Item1)); }
        }

        public string FORMULA { get; set; }
        public Guid RowGuid {
            get { return ID_PRICE_LIST; }
        }


        /// <summary>
        /// Always 0, because the price list is identified by RowGuid instead.
        /// </summary>
        public long RowId {
            get { return 0; }
        }

        public string RowText {
            // For PRICE_LIST_TYPE "Retail" and STORE "Main" this gives "Retail для склада Main".
            get { return string.Format("{0} для склада {1}", PRICE_LIST_TYPE, STORE); }
        }

        public PricingSourceType PricingSource {
            get { return PricingSourceType.priceList; }
        }

        /// <summary>
        /// Выгрузка в XML-данных класса
        /// </summary>
        /// <param name="root">Элемент в XML-документе, в который добавляются поля</param>
        public void ToXml(XmlNode root)
        {
            // Empty Guids, a zero store and a blank formula produce no node, so they arrive as
            // absent rather than as zero values. TIMESTAMP is always written, even when 0.
            // Contractor, pricing model, deletion date, display names and Items are not serialized
            // here.
            if (ID_PRICE_LIST != Guid.Empty)
                Utils.AddNode(root, "ID_PRICE_LIST", ID_PRICE_LIST);

            if (ID_PRICE_LIST_TYPE != Guid.Empty)
                Utils.AddNode(root, "ID_PRICE_LIST_TYPE", ID_PRICE_LIST_TYPE);

            if (ID_STORE != 0)
                Utils.AddNode(root, "ID_STORE", ID_STORE);

            if (!String.IsNullOrWhiteSpace(FORMULA))
                Utils.AddNode(root, "FORMULA", FORMULA);

            Utils.AddNode(root, "TIMESTAMP", TIMESTAMP);
        }


        /// <summary>
        /// Adds to what earlier calls stored and never clears, so repeated calls merge. For one
        /// goods priced 10, 12 and 8 by three suppliers, min becomes 8 and max 12.
        /// </summary>
        public void RefreshSupplierPrices(List<PriceListItemSupplierPrice> supplierPrices) {
            foreach (PriceListItemSupplierPrice price in supplierPrices) {
                if (!_supplierPrices.ContainsKey(price.ID_CONTRACTOR)) {
                    // The contractor name is recorded only when the contractor first appears.
                    _supplierPrices.Add(price.ID_CONTRACTOR, new Tuple<string, Dictionary<long, double>>(price.CONTRACTOR, new Dictionary<long, double>()));
                }

                // A repeated contractor and goods pair overwrites the earlier price here. Min and
                // max still reflect every price ever passed, including the overwritten one.
                // Converting decimal to double can lose precision.
                _supplierPrices[price.ID_CONTRACTOR].Item2[price.ID_GOODS] = (double) price.PRICE;

                // skip price if minimal price is already registered and current price is greater
                if (!_supplierGoodsMin.ContainsKey(price.ID_GOODS) ||
                    _supplierGoodsMin[price.ID_GOODS] > (double) price.PRICE) {
                    _supplierGoodsMin[price.ID_GOODS] = (double) price.PRICE;
                }

                // skip price if maximum price is already registered and current price is smaller
                if (!_supplierGoodsMax.ContainsKey(price.ID_GOODS) ||
                    _supplierGoodsMax[price.ID_GOODS] < (double) price.PRICE) {
                    _supplierGoodsMax[price.ID_GOODS] = (double) price.PRICE;
                }
            }
        }

        /// <summary>
        /// Возвращает минимальную цену товара из прайса поставщика.
        /// Если null - цены товара в наборе нет.
        /// </summary>
        /// <param name="idGoods"></param>
        /// <returns></returns>
        public double? GetMinSupplierPrice(long idGoods) {
            // Null means no supplier has a price for this goods.
            return _supplierGoodsMin.ContainsKey(idGoods) ? (double?) _supplierGoodsMin[idGoods] : null;
        }

        /// <summary>
        /// Возвращает максимальную цену товара из прайса поставщика.
        /// Если null - цены товара в наборе нет.
        /// </summary>
        /// <param name="idGoods"></param>
        /// <returns></returns>
        public double? GetMaxSupplierPrice(long idGoods) {
            return _supplierGoodsMax.ContainsKey(idGoods) ? (double?) _supplierGoodsMax[idGoods] : null;
        }

        /// <summary>
        /// Возвращает значение true, если товар <paramref name="idGoods"/>
        /// присутствует в прайсе у поставщика <paramref name="idSupplier"/>.
        /// </summary>
        public bool TryGetSupplierPrice(long idSupplier, long idGoods, out double price) {
            // price is 0 whenever the method returns false, so callers should test the result, not
            // the value.
            price = 0;
            if (!_supplierPrices.ContainsKey(idSupplier))
                return false;

            if (!_supplierPrices[idSupplier].Item2.ContainsKey(idGoods))
                return false;

            price = _supplierPrices[idSupplier].Item2[idGoods];

            return true;
        }
    }
    /// <summary>
    /// Row of a price list. Price date, retail markup sum, its VAT and the retail price with VAT
    /// live in CurrentPrice. The alias properties further down read the main fields, and those with
    /// an empty setter ignore writes: assigning SUPPLIER_SUM leaves it PRICE_SUP0 * QTY.
    /// </summary>
    public class PRICE_LIST_ITEM : ITableEditorItem, ICloneable, IPricingItem, IBalanceOffBalance
    {
        #region hide

        private int denominator;
        private int numerator;
        /// <summary>
        /// PRICE_DATE, ADPRICE_SAL, VAT_SAL and PRICE_SAL read and write this object, so it must
        /// never be null.
        /// </summary>
        private PRICE_LIST_ITEM_PRICE currentPrice = new PRICE_LIST_ITEM_PRICE();
        public PRICE_LIST_ITEM()
        {
            OFF_BALANCE = false;
        }
        public bool SELECTED {get; set;}
        public PRICE_LIST_ITEM_PRICE CurrentPrice {
          get {
            return currentPrice;
          }
          // Replacing the object swaps all four of those values at once. The assigned instance is
          // shared, not copied.
          set {
            currentPrice = value;
          }
        }

        #endregion
        #region CODE

        /// <summary>
        /// Код (GUID) записи прайса
        /// </summary>
        [DataReaderProperty]
        public Guid ID_PRICE_LIST_ITEM { get; set; }   

        /// <summary>
        /// Код (GUID) прайса
        /// </summary>
        [DataReaderProperty]
        public Guid ID_PRICE_LIST { get; set; }


        [DataReaderProperty]
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        /// Дата удаления в корзину
        /// </summary>
        [DataReaderProperty]
        public DateTime DATE_DELETED { get; set; }

        /// <summary>
        /// Код товарного отделения
        /// </summary>
        public long ID_STORE { get; set; }
        
        /// <summary>
        /// Код товара
        /// </summary>
        public long ID_GOODS { get; set; }
        
        /// <summary>
        /// Код поставщика
        /// </summary>
        public long ID_SUPPLIER { get; set; }

        #endregion
        #region TEXT

        /// <summary>
        /// Название товара
        /// </summary>
        public string GOODS { get; set; }

        /// <summary>
        /// Название производителя
        /// </summary>
        public string PRODUCER { get; set; }

        /// <summary>
        /// Название страны
        /// </summary>
        public string COUNTRY { get; set; }

        /// <summary>
        /// Название поставщика
        /// </summary>
        public string SUPPLIER { get; set; }


        #endregion
        #region INPUT_FIELD

        /// <summary>
        /// Количество товара в лоте
        /// </summary>
        public decimal QTY { get; set; }
        
        /// <summary>
        /// Срок годности товара
        /// </summary>
        public DateTime BEST_BEFORE { get; set; }

        /// <summary>
        /// Обозначение, является ли товар важным
        /// </summary>
        public bool IMPORTANT { get; set; }

        /// <summary>
        /// Дата ценообразования
        /// </summary>
        public DateTime PRICE_DATE { get {return currentPrice.PRICE_DATE;} set{currentPrice.PRICE_DATE = value;} }

        /// <summary>
        /// Цена от производителя товара без НДС
        /// </summary>
        public decimal PRICE_PROD { get; set; }

        /// <summary>
        /// Сумма наценки за весь объем товара (без НДС, без акцизы)
        /// </summary>
        public decimal ADPRICE_SUP { get; set; }

        /// <summary>
        /// Отпускная цена на заданную дату за единицу измерения без НДС с корректировкой на акцизы
        /// </summary>
        public decimal PRICE_SUP0 { get; set; }

        /// <summary>
        /// Размер НДС, отнесенный к сумме цены без НДС от поставщика
        /// </summary>
        public decimal VAT_SUP { get; set; }

        /// <summary>
        /// НДС на единицу товара от поставщика
        /// </summary>
        public decimal PVAT_SUP { get; set; }

        /// <summary>
        /// Отпускная цена с НДС и корректировкой на акцизы
        /// </summary>
        public decimal PRICE_SUP { get; set; }

        /// <summary>
        /// Сумма наценки за весь объем товара по фактической цене (с НДС)
        /// </summary>
        [DataReaderProperty]
        public decimal ADPRICE_SAL { get { return currentPrice.ADPRICE_SAL; } set { currentPrice.ADPRICE_SAL = value; } }

        /// <summary>
        /// Сумма НДС торговой наценки за весь объем товара
        /// </summary>
        [DataReaderProperty]
        public decimal VAT_SAL { get { return currentPrice.VAT_SAL; } set { currentPrice.VAT_SAL = value; } }

        /// <summary>
        /// Отпускная цена без НДС
        /// </summary>
        public decimal PRICE_SAL0 { get; set; }

        /// <summary>
        /// НДС на единицу товара
        /// </summary>
        [DataReaderProperty]
        public decimal PVAT_SAL { get { return PRICE_SAL - PRICE_SAL0; } }

        /// <summary>
        /// Отпускная цена с НДС и корректировкой на акцизы
        /// </summary>
        [DataReaderProperty]
        public decimal PRICE_SAL { get { return currentPrice.PRICE_SAL; } set { currentPrice.PRICE_SAL = value; } }
        
        /// <summary>
        /// Код товара госконтракта
        /// </summary>
        public Guid ID_GOS_CONTRACT_GOODS
        {
            set;
            get;
        }

        #endregion

        #region DataContainer

        /// <summary>
        /// Сумма по строке по цене лота.
        /// </summary>
        public decimal PriceListItemLotSum {
            // Line sum at the lot price: LOT_PRICE_SAL 50 and QTY 3 give 150.
            get { return LOT_PRICE_SAL * QTY; }
        }

        public decimal PriceListItemSum {
            // Line sum at the retail price with VAT, taken from CurrentPrice.
            get { return PRICE_SAL * QTY; }
        }

        #endregion

        #region ICloneable Members
        
        /// <summary>
        /// Создает копию объекта
        /// </summary>
        public object Clone()
        {
            // The copy is made through CopyTo, so any field added to the class has to be added
            // there too.
            PRICE_LIST_ITEM obj = new PRICE_LIST_ITEM();
            CopyTo(obj);
            return obj;
        }

        #endregion

        /// <summary>
        /// Заменяет HEAL_VAT
        /// </summary>
        public decimal VAT { get; set; }

        /// <summary>
        /// Заменяет HEAL_QUANTITY
        /// </summary>
        public decimal QUANTITY { get { return QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_REGISTER_PRICE
        /// </summary>
        public decimal REGISTER_PRICE { get; set; }

        /// <summary>
        /// Заменяет HEAL_MAX_PRICE_SAL
        /// </summary>
        public decimal MAX_PRICE_SAL{ get; set; }

        /// <summary>
        /// Заменяет HEAL_PRODUCER_PRICE
        /// </summary>
        public decimal PRODUCER_PRICE{ get{ return PRICE_PROD;} set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_ADPRICE
        /// </summary>
        public decimal SUPPLIER_ADPRICE { get { return ADPRICE_SUP; } set { ADPRICE_SUP = value; } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_PRICE
        /// </summary>
        public decimal SUPPLIER_PRICE{ get { return PRICE_SUP0; } set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_VAT
        /// </summary>
        public decimal SUPPLIER_VAT { get { return VAT_SUP; } set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_VAT_PER_UNIT
        /// </summary>
        public decimal SUPPLIER_VAT_PER_UNIT { get { return PVAT_SUP; } set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_PRICE_VAT
        /// </summary>
        public decimal SUPPLIER_PRICE_VAT { get { return PRICE_SUP; } set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_SUM
        /// </summary>
        public decimal SUPPLIER_SUM { get { return PRICE_SUP0 * QTY; } set { } }


        /// <summary>
        /// Заменяет HEAL_SUPPLIER_VAT_SUM
        /// </summary>
        public decimal SUPPLIER_VAT_SUM { get { return (PRICE_SUP - PRICE_SUP0) * QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_SUPPLIER_SUM_VAT
        /// </summary>
        public decimal SUPPLIER_SUM_VAT { get { return PRICE_SUP * QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_ADPRICE_PER_UNIT
        /// </summary>
        public decimal RETAIL_ADPRICE_PER_UNIT{ get; set; }

        /// <summary>
        /// Заменяет HEAL_RETAIL_ADPRICE
        /// </summary>
        public decimal RETAIL_ADPRICE{ get{ return ADPRICE_SAL;} set{ADPRICE_SAL = value;} }

        /// <summary>
        /// Заменяет HEAL_RETAIL_PRICE
        /// </summary>
        public decimal RETAIL_PRICE { get { return PRICE_SAL0; } set { PRICE_SAL0 = value; } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_VAT
        /// </summary>
        public decimal RETAIL_VAT { get { return VAT_SAL; } set { VAT_SAL = value; } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_PRICE_VAT
        /// </summary>
        public decimal RETAIL_PRICE_VAT { get { return PRICE_SAL; } set { PRICE_SAL = value; } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_SUM
        /// </summary>
        public decimal RETAIL_SUM { get { return PRICE_SAL0 * QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_VAT_SUM
        /// </summary>
        public decimal RETAIL_VAT_SUM { get { return (PRICE_SAL - PRICE_SAL0) * QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_RETAIL_SUM_VAT
        /// </summary>
        public decimal RETAIL_SUM_VAT { get { return PRICE_SAL * QTY; } set { } }

        /// <summary>
        /// Заменяет HEAL_FACT_ADPRICE
        /// </summary>
        public decimal FACT_ADPRICE { get; set; }

        /// <summary>
        /// Числитель
        /// </summary>
        public int NUMERATOR
        {
          // Values below 1, including the unset 0, read back as 1, so readers never get zero or a
          // negative. A stored -3 reads as 1.
          get{ if (numerator >= 1) return numerator; else return 1; }
          set{ numerator = value; }
        }

        /// <summary>
        /// Знаменатель
        /// </summary>
        public int DENOMINATOR
        {
          // Same rule as NUMERATOR: anything below 1 reads as 1.
          get{ if (denominator >= 1) return denominator; else return 1; }
          set{ denominator = value; }
        }

        #region TEMP_FIELDS

        /// <summary>
        /// Копирует все поля этого объекта в другой объект
        /// </summary>
        /// <param name="obj"></param>
        public void CopyTo(PRICE_LIST_ITEM obj)
        {
            obj.SELECTED = SELECTED;
            
            obj.ID_PRICE_LIST_ITEM = ID_PRICE_LIST_ITEM;
            obj.ID_PRICE_LIST = ID_PRICE_LIST;
            obj.ID_LOT_GLOBAL = ID_LOT_GLOBAL;
            obj.DATE_DELETED = DATE_DELETED;
            
            obj.ID_STORE = ID_STORE;
            obj.ID_GOODS = ID_GOODS;
            // Strings are immutable, so the references are shared and null values are copied as
            // null.
            obj.GOODS = GOODS;
            obj.PRODUCER = PRODUCER;
            obj.COUNTRY = COUNTRY;
            obj.ID_SUPPLIER = ID_SUPPLIER;
            obj.SUPPLIER = SUPPLIER;
            
            obj.QTY = QTY;
            obj.BEST_BEFORE = BEST_BEFORE;
            obj.IMPORTANT = IMPORTANT;
            obj.REGISTER_PRICE = REGISTER_PRICE;
            obj.MAX_PRICE_SAL = MAX_PRICE_SAL;
            
            obj.PRICE_PROD = PRICE_PROD;
            obj.ADPRICE_SUP = ADPRICE_SUP;
            obj.PRICE_SUP0 = PRICE_SUP0;
            obj.VAT_SUP = VAT_SUP;
            obj.PVAT_SUP = PVAT_SUP;
            obj.PRICE_SUP = PRICE_SUP;
            obj.PRICE_SAL0 = PRICE_SAL0;

            obj.VAT = VAT;
            obj.RETAIL_ADPRICE_PER_UNIT = RETAIL_ADPRICE_PER_UNIT;
            obj.FACT_ADPRICE = FACT_ADPRICE;
            // Raw fields are copied so a stored 0 stays 0 in the copy instead of turning into the
            // 1 the properties report.
            obj.numerator = numerator;
            obj.denominator = denominator;

            obj.ID_GOS_CONTRACT_GOODS = ID_GOS_CONTRACT_GOODS;
            obj.OFF_BALANCE = OFF_BALANCE;
            obj.LOT_PRICE_SAL = LOT_PRICE_SAL;
            // The four values held in CurrentPrice are carried only by this clone, so the copy can
            // change its retail price without touching the original. Computed and alias properties
            // need no copying.
            obj.currentPrice = (PRICE_LIST_ITEM_PRICE)currentPrice.Clone();
        }

        #endregion

        /// <summary>
        /// Признак забалансового товара
        /// </summary>
        public bool OFF_BALANCE { get; set; }

        /// <summary>
        /// Цена в лоте
        /// </summary>
        public decimal LOT_PRICE_SAL { get; set; }

        /// <summary>
        /// Разница между новой строковой ценой и ценой в лоте.
        /// </summary>
        public decimal PriceSalDifference {
            // Positive when the new price is above the lot price: 120 against 100 gives 20, and 90
            // against 100 gives -10.
            get { return PRICE_SAL - LOT_PRICE_SAL; }
        }

        /// <summary>
        /// Причина изменения цены с наценкой.
        /// </summary>
        public string RetailPriceChangeReason { get; set; }
    }

    /// <summary>
    /// Flat row read column by column from a data reader.
    /// </summary>
    public class PRICE_LIST_ITEM_UNLOAD
    {
        /// <summary>
        /// Цена производителя
        /// </summary>
        public decimal REGISTER_PRICE { get; set; }
        /// <summary>
        /// Был ли товар важным
        /// </summary>
        public Boolean IMPORTANT { get; set; }
        /// <summary>
        /// Код (GUID) прайса
        /// </summary>
        public Guid ID_PRICE_LIST { get; set; }
        /// <summary>
        /// Код записи прайса
        /// </summary>
        public Guid ID_PRICE_LIST_ITEM { get; set; }
        /// <summary>
        /// Срок годности
        /// </summary>
        public DateTime BEST_BEFORE { get; set; }
        /// <summary>
        /// Розничная цена
        /// </summary>
        public decimal PRICE_SAL { get; set; }
        /// <summary>
        /// Количество
        /// </summary>
        public decimal QTY { get; set; }
        /// <summary>
        /// Единица измерения
        /// </summary>
        public String UNIT { get; set; }
        /// <summary>
        /// Код лота
        /// </summary>
        public Guid ID_LOT_GLOBAL { get; set; }
        /// <summary>
        /// Название товара
        /// </summary>
        public String GOODS_NAME { get; set; }
        /// <summary>
        /// Производитель
        /// </summary>
        public String PRODUCER { get; set; }

        /// <summary>
        /// Every listed column must be in the reader's current row, because SqlDataReader throws
        /// IndexOutOfRangeException for a missing name.
        /// </summary>
        public void FromDataReader(System.Data.SqlClient.SqlDataReader reader)
        {
            ID_PRICE_LIST = Utils.GetGuid(reader["ID_PRICE_LIST"]); 
            ID_PRICE_LIST_ITEM = Utils.GetGuid(reader["ID_PRICE_LIST_ITEM"]);
            ID_LOT_GLOBAL = Utils.GetGuid(reader["ID_LOT_GLOBAL"]);
            GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
            PRODUCER = Utils.GetString(reader["PRODUCER"]);
            UNIT = Utils.GetString(reader["UNIT"]);
            QTY = Utils.GetDecimal(reader["QTY"]);
            PRICE_SAL = Utils.GetDecimal(reader["PRICE_SAL"]);
            BEST_BEFORE = Utils.GetDate(reader["BEST_BEFORE"]); 
            REGISTER_PRICE = Utils.GetDecimal(reader["REGISTER_PRICE"]);
            IMPORTANT = Utils.GetBool(reader["IMPORTANT"]);
        }

        
    }

}
