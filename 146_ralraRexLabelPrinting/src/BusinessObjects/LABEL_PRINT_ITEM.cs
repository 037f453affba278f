using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.ComponentModel;
using ralraRex.LabelPrinting.Client.PriceDesigner;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;


namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// One row of the label print job: goods, lot, price, tax and document fields, with
    /// LabelElement marking what a label designer can place.
    /// </summary>
    public class LABEL_PRINT_ITEM : IBarcodeItem, ITableEditorItem, IValidatableItem, IDataErrorInfo
    {
        /// <summary>
        /// Внешний (другие элементы) или внутренний штрих-код.
        /// </summary>
        private BarcodeType barcodeType;
        private Guid id_lot_global;
        private string gtin;
        private long id_goods;
        private string goods_name;

        /// <summary>
        /// Наименование товара на английском языке
        /// </summary>
        private string _goodsNameEnglish;

        private decimal price;
        private decimal old_price;
        private decimal label_quantity;
        private int price_quantity;
        private string internal_barcode;
        private string external_barcode;
        private long id_producer;
        private string producer_name;
        /// <summary>
        /// Наименование производителя на английском языке
        /// </summary>
        private string _producerNameEnglish;
        private long id_country;
        private string country_name;
        /// <summary>
        /// Наименование страны производителя на английском языке
        /// </summary>
        private string _countryNameEnglish;
        private string scaling_ratio;
        private int denominator;
        private string unit_name;
        private long id_contractor;
        private string drugstore_name;
        private string phone;
        private long id_supplier;
        private string supplier_name;
        private string series_number;
        private DateTime best_bfore;
        private int vat_sup;

        private bool is_printed;
        private Guid id_document;
        private Guid id_document_item; 
        private string box;

        /// <summary>
        /// Наименование склада
        /// </summary>
        private string storeFromName;
        /// <summary>
        /// Наименование склада-получателя
        /// </summary>
        private string storeToName;
        /// <summary>
        /// Наименование покупателя
        /// </summary>
        private string buyerName;

        #region Поля для новой печати

        /// <summary>
        /// Идентификатор единицы измерения
        /// </summary>
        private long id_scaling_ratio;

        private long _idSyteTor;

        #endregion

        #region Новые и переименованные поля

        /// <summary>
        /// Коэффициент знаменатель
        /// </summary>
        private int scaling_conversionfactor;
        /// <summary>
        /// К-во мест
        /// </summary>
        private int scaling_count;
        /// <summary>
        /// Наименование партии
        /// </summary>
        private string lot_name;

        /// <summary>
        /// Номер накладной поставщика
        /// </summary>
        private string incoming_number;
        /// <summary>
        /// Дата накладной поставщика
        /// </summary>
        private DateTime incoming_date;
        /// <summary>
        /// Номер счета-фактуры
        /// </summary>
        private string incoming_bill_number;
        /// <summary>
        /// Дата счета-фактуры
        /// </summary>
        private DateTime incoming_bill_date;
        /// <summary>
        /// Номер документа прихода
        /// </summary>
        private string invoice_num;
        /// <summary>
        /// Дата документа прихода
        /// </summary>
        private DateTime invoice_date;


        /// <summary>
        /// Закупочная цена с НДС
        /// </summary>
        private decimal price_prod;
        /// <summary>
        /// Оптовая цена с НДС
        /// </summary>
        private decimal price_sup;
        /// <summary>
        /// Оптовая цена с ндс
        /// </summary>
        private decimal pvat_sup;
        /// <summary>
        /// Оптовая цена c НДС в числителе
        /// </summary>
        private decimal adprice_sup;
        /// <summary>
        /// Признак использовать НДС поставщика
        /// </summary>
        private bool supplier_use_vat;
        /// <summary>
        /// Ставка НДС товара
        /// </summary>
        private decimal goods_vat;
        /// <summary>
        /// Коэффициент числитель
        /// </summary>
        private int numerator;
        /// <summary>
        /// Розничная цена С НДС в числителе
        /// </summary>
        private decimal adprice_sal;
        /// <summary>
        /// Номер документа
        /// </summary>
        private string doc_num;
        /// <summary>
        /// Дата документа
        /// </summary>
        private DateTime doc_date;

        /// <summary>
        /// Реестровый оптовая цена с НДС
        /// </summary>
        private decimal register_price;

        /// <summary>
        /// Наценка на товар (%)(Максимальная розничная цена)
        /// </summary>
        private decimal max_price_sal;

        private string goods_kind;

        /// <summary>
        /// Стелаж ячейка полка
        /// </summary>
        private decimal stel_quantity;
        private bool in_drug;
        /// <summary>
        /// Признак препаратов ОА
        /// </summary>
        private bool requiried;

        #endregion

        private Guid id_reg_cert_global;
        private string reg_cert_name;
        private DateTime reg_cert_date;
        private string reg_cert_organ;
        private string cert;
        /// <summary>
        /// Названия сертификотов товара
        /// </summary>
        private string lot_certs;
        private int vat_sal;
        private decimal price_without_vat;
        private decimal price_sup_without_vat;
        private bool important;
        private decimal quantity;

        private string task_program_name;
        private string invoice_comment;

        /// <summary>
        /// Специальная цена для печати цены по реестру
        /// для ПТС в РЕГИСТРЕ или РЕГИСТРЕ2016 
        /// </summary>
        private decimal _specPrice;

        /// <summary>
        /// Текст ошибки ЖНВЛП
        /// </summary>
        private string _specPriceErrorText;

        private ValidationHandler validationHandler;
        private ItemValidator itemValidator;

        #region Режим Ввода КИЗ

        /// <summary>
        /// Если товар имеет признак КИЗ, то установится в True
        /// </summary>
        [LabelElement( "Ввод КИЗ", "Признак маркированного товара" )]
        public bool IS_KIZ { get; set; }

        /// <summary>
        /// DataMatrix код маркированного товара
        /// </summary>
        [LabelElement( "КИЗ DataMatrix", "DataMatrix GS1 код маркированного товара" )]
        public string KIZ_BARCODE { get; set; }

        #endregion

        /// <summary>
        /// Наименование ЦП
        /// </summary>
        [LabelElement( "Наименование ЦП", "Наименование ЦП" )]
        public string TASK_PROGRAM_NAME
        {
            get { return this.task_program_name; }
            set { this.task_program_name = value; }
        }

        /// <summary>
        /// Комментарий по ПН в Е2
        /// </summary>
        [LabelElement( "Комментарий ПН еФ2", "Комментарий ПН еФ2" )]
        public string INVOICE_COMMENT
        {
            get { return this.invoice_comment; }
            set { this.invoice_comment = value; }
        }

        #region Properties
        /// <summary>
        /// Внешний (другие элементы) или внутренний штрих-код.
        /// </summary>
        public BarcodeType BarcodeType
        {
            get
            {
                return barcodeType;
            }
            set
            {
                barcodeType = value;
            }
        }

        public long ID_PRODUCER
        {
            get { return id_producer; }
            set { id_producer = value; }
        }

        /// <summary>
        /// Производитель товара
        /// </summary>
        [LabelElement( "Производитель", "Производитель" )]
        public string PRODUCER_NAME
        {
            get { return producer_name; }
            set { producer_name = value; }
        }

        /// <summary>
        /// Наименование производителя товара на английском языкее
        /// </summary>
        [LabelElement( "Производитель(Английский)", "Производитель(Английский)" )]
        public string PRODUCER_NAME_ENGLISH
        {
            get { return _producerNameEnglish; }
            set { _producerNameEnglish = value; }
        }


        #region ID_COUNTRY

        public long ID_COUNTRY
        {
            get { return id_country; }
            set { id_country = value; }
        }

        /// <summary>
        /// Страна производства 
        /// </summary>
        [LabelElement( "Страна производства", "Страна производства" )]
        public string COUNTRY_NAME
        {
            get { return country_name; }
            set { country_name = value; }
        }

        /// <summary>
        /// Наименование страны производителя товара на английском языке
        /// </summary>
        [LabelElement( "Страна производства(Английский)", "Страна производства(Английский)" )]
        public string COUNTRY_NAME_ENGLISH
        {
            get { return _countryNameEnglish; }
            set { _countryNameEnglish = value; }
        }
        #endregion

        public string COUNTRY
        {
            get { return country_name; }
        }

        #region SCALING_RATIO
        public long ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }
        /// <summary>
        /// Единица измерения
        /// </summary>
        [LabelElement( "Единица измерения", "Единица измерения" )]
        public string SCALING_RATIO
        {
            get { return scaling_ratio; }
            set { scaling_ratio = value; }
        }
        #endregion

        public int DENOMINATOR
        {
            get { return denominator; }
            set { denominator = value; }
        }

        public string UNIT_NAME
        {
            get { return unit_name; }
            set { unit_name = value; }
        }

        #region ID_CONTRACTOR
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }
        /// <summary>
        /// Аптека
        /// </summary>
        [LabelElement( "Аптека", "Аптека" )]
        public string DRUGSTORE_NAME
        {
            get { return drugstore_name; }
            set { drugstore_name = value; }
        }

        /// <summary>
        /// Телефон контрагента которому принадлежит склад на котором находится партия
        /// </summary>
        [LabelElement( "Телефон", "Телефон контрагента которому принадлежит склад на котором находится партия" )]
        public string PHONE
        {
            get { return phone; }
            set { phone = value; }
        }

        #endregion

        public long ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }

        /// <summary>
        /// Поставщик
        /// </summary>
        [LabelElement( "Поставщик", "Поставщик" )]
        public string SUPPLIER_NAME
        {
            get { return supplier_name; }
            set { supplier_name = value; }
        }

        /// <summary>
        /// Серия партии
        /// </summary>
        [LabelElement( "Серия", "Серия" )]
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        /// <summary>
        /// Срок годности
        /// </summary>
        [LabelElement( "Срок годности партии", "Срок годности партии" )]
        public DateTime BEST_BEFORE
        {
            get { return best_bfore; }
            set { best_bfore = value; }
        }

        /// <summary>
        /// Ставка НДС оптовая
        /// </summary>
        [LabelElement( "Ставка НДС оптовая", "Ставка НДС оптовая" )]
        public int VAT_SUP
        {
            get { return vat_sup; }
            set { vat_sup = value; }
        }

        public bool IS_PRINTED
        {
            get { return is_printed; }
            set { is_printed = value; }
        }

        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public Guid ID_DOCUMENT
        {
            get { return id_document; }
            set { id_document = value; }
        }
        /// <summary>
        /// Идентификатор строки документа
        /// </summary>
        public Guid ID_DOCUMENT_ITEM
        {
            get { return id_document_item; }
            set { id_document_item = value; }
        }

        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }

        public string GTIN
        {
            get { return gtin; }
            set { gtin = value; }
        }

        #region ID_GOODS
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        /// <summary>
        /// Наименование товара
        /// </summary>
        [LabelElement( "Наименование товара", "Наименование товара" )]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [LabelElement( "Код товара", "Код товара" )]
        public string GOODS_CODE { get; set; }

        /// <summary>
        /// Наименование товара на английском языкее
        /// </summary>
        [LabelElement( "Наименование товара(Английский)", "Наименование товара(Английский)" )]
        public string GOODS_NAME_ENGLISH
        {
            get { return _goodsNameEnglish; }
            set { _goodsNameEnglish = value; }
        }
        #endregion

        /// <summary>
        /// Цена
        /// </summary>
        [LabelElement( "Розничная цена", "Розничная цена" )]
        public decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }

        [LabelElement( "Рубли (строчка)", "Рубли (строчка)" )]
        public string RUBS
        {
            // Renders the whole roubles of PRICE with no padding, e.g. 123.45 gives "123".
            get { return RUB.ToString( "#0" ); }
        }

        [LabelElement( "Копейки (строчка)", "Копейки (строчка)" )]
        public string KOPS
        {
            // Always two digits, e.g. 5.07 gives "07".
            get { return KOP.ToString( "#00" ); }
        }

        public int RUB
        {
            // Floor, not truncation, so a negative price moves down: -1.25 gives -2.
            get { return (int) Math.Floor( price ); }
        }

        public int KOP
        {
            // The fraction is cut, not rounded: 12.345 gives 34. For -1.25 the fraction is 0.75,
            // giving 75.
            get { return (int) ( ( price - Math.Floor( price ) ) * 100 ); }
        }

        /// <summary>
        /// Цена до переоценки
        /// </summary>
        [LabelElement( "Розничная цена до переоценки", "Поле заполнено только в случае если партия создана документом переоценка" )]
        public decimal OLD_PRICE
        {
            get { return old_price; }
            set { old_price = value; }
        }

        /// <summary>
        /// An item with a summary validation error always reads as not selected, even if selected
        /// was set to true; the stored flag is kept and returns once the error clears.
        /// </summary>
        public bool SELECTED
        {
            get
            {
                var vError = ValidationUtils.ExistsValidationError( typeof( SummaryValidationError ), this );
                return ( !vError && selected );
            }
            set
            {
                selected = value;
            }
        }

        public Int64 IdSyteTor
        {
            get { return _idSyteTor; }
            set { _idSyteTor = value; }
        }

        /// <summary>
        /// Коэффициент знаменатель (кол-во в 1 ед. фасовки)
        /// </summary>
        public int SCALING_CONVERSIONFACTOR
        {
            get
            {
                // Zero or negative factors read as 1, so the value can be used as a divisor
                // without a zero check.
                if(scaling_conversionfactor <= 0)
                {
                    return 1;
                }
                else
                {
                    return scaling_conversionfactor;
                }
            }
            set
            {
                scaling_conversionfactor = value;
            }
        }

        public decimal LABEL_QUANTITY
        {
            get { return label_quantity; }
            set { label_quantity = value; }
        }

        public int PRICE_QUANTITY
        {
            get { return price_quantity; }
            set { price_quantity = value; }
        }

        public string INTERNAL_BARCODE
        {
            get { return internal_barcode; }
            set { internal_barcode = value; }
        }

        public string EXTERNAL_BARCODE
        {
            get { return external_barcode; }
            set { external_barcode = value; }
        }

        
        [LabelElement( "Штрих-код", "Штрих-код" )]
        public string BARCODE
        {
            // Which stored code prints depends on BarcodeType; Code prints the goods code, and any
            // other value prints an empty string.
            get
            {
                switch ( barcodeType )
                {
                    case BarcodeType.External:
                        return EXTERNAL_BARCODE;
                    case BarcodeType.Internal:
                        return INTERNAL_BARCODE;
                    case BarcodeType.Code:
                        return GOODS_CODE;
                    default:
                        return string.Empty;
                }
            }
        }

        public int SCALING_COUNT
        {
            get { return scaling_count; }
            set { scaling_count = value; }
        }

        /// <summary>
        /// Текущая дата
        /// </summary>
        [LabelElement( "Текущая дата", "Дата печати ценника или этикетки" )]
        public DateTime CURRENT_DATE
        {
            // Read at each access, so a label shows the moment it is rendered, not when the item
            // was loaded.
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Наименование партии
        /// </summary>
        [LabelElement( "Имя партии", "Имя партии" )]
        public string LOT_NAME
        {
            get { return lot_name; }
            set { lot_name = value; }
        }

        /// <summary>
        /// Номер накладной поставщика
        /// </summary>
        [LabelElement( "Номер накладной поставщика", "Номер накладной поставщика" )]
        public string INCOMING_NUMBER
        {
            get { return incoming_number; }
            set { incoming_number = value; }
        }

        /// <summary>
        /// Дата накладной поставщика
        /// </summary>
        [LabelElement( "Дата накладной поставщика", "Дата накладной поставщика" )]
        public DateTime INCOMING_DATE
        {
            get { return incoming_date; }
            set { incoming_date = value; }
        }

        /// <summary>
        /// Номер счета-фактуры
        /// </summary>
        [LabelElement( "Номер счета-фактуры", "Номер счета-фактуры" )]
        public string INCOMING_BILL_NUMBER
        {
            get { return incoming_bill_number; }
            set { incoming_bill_number = value; }
        }

        /// <summary>
        /// Дата счета-фактуры
        /// </summary>
        [LabelElement( "Дата счета-фактуры", "Дата счета-фактуры" )]
        public DateTime INCOMING_BILL_DATE
        {
            get { return incoming_bill_date; }
            set { incoming_bill_date = value; }
        }

        /// <summary>
        /// Номер документа прихода
        /// </summary>
        [LabelElement( "Номер первоначального документа прихода", "Номер первоначального документа прихода" )]
        public string INVOICE_NUM
        {
            get { return invoice_num; }
            set { invoice_num = value; }
        }

        /// <summary>
        /// Дата документа прихода
        /// </summary>
        [LabelElement( "Дата первоначального документа прихода", "Дата первоначального документа прихода" )]
        public DateTime INVOICE_DATE
        {
            get { return invoice_date; }
            set { invoice_date = value; }
        }

        /// <summary>
        /// Закупочная цена с НДС
        /// </summary>
        public decimal PRICE_PROD
        {
            get { return price_prod; }
            set { price_prod = value; }
        }

        /// <summary>
        /// Оптовая цена с НДС
        /// </summary>
        [LabelElement( "Оптовая цена с НДС", "Оптовая цена с НДС" )]
        public decimal PRICE_SUP
        {
            get { return price_sup; }
            set { price_sup = value; }
        }

        /// <summary>
        /// Оптовая цена с ндс
        /// </summary>
        public decimal PVAT_SUP
        {
            get { return pvat_sup; }
            set { pvat_sup = value; }
        }

        /// <summary>
        /// Оптовая цена c НДС в числителе
        /// </summary>
        public decimal ADPRICE_SUP
        {
            get { return adprice_sup; }
            set { adprice_sup = value; }
        }

        /// <summary>
        /// Признак использовать НДС поставщика
        /// </summary>
        public bool SUPPLIER_USE_VAT
        {
            get { return supplier_use_vat; }
            set { supplier_use_vat = value; }
        }

        /// <summary>
        /// Ставка НДС товара
        /// </summary>
        [LabelElement( "Ставка НДС товара", "Ставка НДС товара" )]
        public decimal GOODS_VAT
        {
            get { return goods_vat; }
            set { goods_vat = value; }
        }

        /// <summary>
        /// Коэффициент числитель
        /// </summary>
        public int NUMERATOR
        {
            get { return numerator; }
            set { numerator = value; }
        }

        /// <summary>
        /// Розничная цена С НДС в числителе
        /// </summary>
        public decimal ADPRICE_SAL
        {
            get { return adprice_sal; }
            set { adprice_sal = value; }
        }

        /// <summary>
        /// Номер документа
        /// </summary>
        [LabelElement( "Номер текущего документа", "Номер документа из которого печатаются ценники и этикетки" )]
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        /// <summary>
        /// Дата документа
        /// </summary>
        [LabelElement( "Дата текущего документа", "Дата документа из которого печатаются ценники и этикетки" )]
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        /// <summary>
        /// Реестровый оптовая цена с НДС
        /// </summary>
        public decimal REGISTER_PRICE
        {
            get { return register_price; }
            set { register_price = value; }
        }

        /// <summary>
        /// Наценка на товар (%)(Максимальная розничная цена)
        /// </summary>
        public decimal MAX_PRICE_SAL
        {
            get { return max_price_sal; }
            set { max_price_sal = value; }
        }

        /// <summary>
        /// Розничная цена с НДС товара
        /// </summary>
        public decimal RETAIL_PRICE_VAT
        {
            // Alias of PRICE; it has no storage of its own.
            get { return PRICE; }
        }

        public string GOODS_KIND
        {
            get { return goods_kind; }
            set { goods_kind = value; }
        }

        public string BOX
        {
            get { return box; }
            set { box = value; }
        }

        /// <summary>
        /// Стелаж ячейка полка
        /// </summary>
        public decimal STEL_QUANTITY
        {
            get { return stel_quantity; }
            set { stel_quantity = value; }
        }
        /// <summary>
        /// Признак ПКУ
        /// </summary>
        [LabelElement( "Признак ПКУ", "Признак ПКУ" )]
        public bool IN_DRUG
        {
            get { return in_drug; }
            set { in_drug = value; }
        }
        /// <summary>
        /// Признак ОА
        /// </summary>
        [LabelElement( "Признак ОА", "Признак ОА" )]
        public bool REQUIRIED
        {
            get { return requiried; }
            set { requiried = value; }
        }

        public Guid ID_REG_CERT_GLOBAL
        {
            get { return id_reg_cert_global; }
            set { id_reg_cert_global = value; }
        }
        /// <summary>
        /// Название регионального сертификата
        /// </summary>
        [LabelElement( "Название регионального сертификата", "Название регионального сертификата" )]
        public string REG_CERT_NAME
        {
            get { return reg_cert_name; }
            set { reg_cert_name = value; }
        }
        /// <summary>
        /// Дата регионального сертификата
        /// </summary>
        [LabelElement( "Дата регионального сертификата", "Дата регионального сертификата" )]
        public DateTime REG_CERT_DATE
        {
            get { return reg_cert_date; }
            set { reg_cert_date = value; }
        }
        /// <summary>
        /// Орган выдачи регионального сертификата
        /// </summary>
        [LabelElement( "Орган выдачи регионального сертификата", "Орган выдачи регионального сертификата" )]
        public string REG_CERT_ORGAN
        {
            get { return reg_cert_organ; }
            set { reg_cert_organ = value; }
        }
        [LabelElement( "Название, орган выдачи, дата выдачи сертификата", "Название, орган выдачи, дата выдачи сертификата" )]
        public string CERT
        {
            get { return cert; }
            set { cert = value; }
        }
        /// <summary>
        /// Названия сертификатов товара
        /// </summary>
        [LabelElement( "Названия сертификатов товара", "Названия сертификатов товара" )]
        public string LOT_CERTS
        {
            get { return lot_certs; }
            set { lot_certs = value; }
        }

        /// <summary>
        /// Ставка НДС розничная
        /// </summary>
        [LabelElement( "Ставка НДС розничная", "Ставка НДС розничная" )]
        public int VAT_SAL
        {
            get { return vat_sal; }
            set { vat_sal = value; }
        }

        /// <summary>
        /// Розничная цена без НДС
        /// </summary>
        [LabelElement( "Розничная цена без НДС", "Розничная цена без НДС" )]
        public decimal PRICE_WITHOUT_VAT
        {
            get { return price_without_vat; }
            set { price_without_vat = value; }
        }

        /// <summary>
        /// Оптовая цена без НДС
        /// </summary>
        [LabelElement( "Оптовая цена без НДС", "Оптовая цена без НДС" )]
        public decimal PRICE_SUP_WITHOUT_VAT
        {
            get { return price_sup_without_vat; }
            set { price_sup_without_vat = value; }
        }

        /// <summary>
        /// Признак ЖНВЛП
        /// </summary>
        [LabelElement( "Признак ЖНВЛП", "Признак ЖНВЛП" )]
        public bool IMPORTANT
        {
            get { return important; }
            set { important = value; }
        }
        /// <summary>
        /// Разница между ценой введенной вручную и ценой из обоснования (ерп должна подбирать из обоснования всегда)
        /// </summary>
        public decimal PRICE_DIFF { get; set; }
        /// <summary>
        /// Количество по документу
        /// </summary>
        [LabelElement( "Количество по документу", "Количество по документу" )]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Полное наименование программы льгот (ПзПО)
        /// </summary>
        [LabelElement( "Программа льгот", "Наименование программы льгот" )]
        public string TASK_PROGRAM_LGOTA_NAME { get; set; }

        /// <summary>
        /// Склад
        /// </summary>
        [LabelElement( "Склад", "Склад" )]
        public string STORE_FROM_NAME
        {
            get { return storeFromName; }
            set { storeFromName = value; }
        }

        /// <summary>
        /// Наименование склада получателя (подзагрузка пт)
        /// </summary>
        [LabelElement( "Склад-получатель(Для документа ПТ)", "Склад-получатель" )]
        public string STORE_TO_NAME
        {
            get { return storeToName; }
            set { storeToName = value; }
        }

        /// <summary>
        /// Наименование покупателя, если есть несколько в одном РН
        /// </summary>
        [LabelElement( "Покупатель(Для документа РН)", "Покупатель" )]
        public string BUYER_NAME
        {
            get { return buyerName; }
            set { buyerName = value; }
        }

        /// <summary>
        /// Специальная цена для печати цены по реестру
        /// для ПТС в РЕГИСТРЕ или РЕГИСТРЕ2016 
        /// </summary>
        [LabelElement( "Специальная цена", "Специальная цена" )]
        public decimal SPEC_PRICE
        {
            get { return _specPrice; }
            set { _specPrice = value; }
        }

        /// <summary>
        /// Текст ошибки ЖНВЛП
        /// </summary>
        public string SPEC_PRICE_ERROR_TEXT
        {
            get { return _specPriceErrorText; }
            set { _specPriceErrorText = value; }
        }

        /// <summary>
        /// Розничная цена + % наценки
        /// </summary>
        [LabelElement( "Розничная цена + % наценки", "Розничная цена + % наценки" )]
        public decimal SPEC_PRICE_MARK_UP { get; set; }

        [LabelElement( "Место хранения", "Место хранения" )]
        public string STORE_PLACES { get; set; }

        [LabelElement( "Рецептурный", "Рецептурный" )]
        public string IS_PRESCRIPTION_TEXT { get; set; } // Признак препарата PRESCRIPTION

        [LabelElement( "БАД", "Признак БАД" )]
        public string IS_DIETARY_SUPPLEMENT_TEXT { get; set; } // Признак препарата DIETARY_SUPPLEMENT

        #endregion

        /// <summary>
        /// New items start selected; see SELECTED for how validation errors override this.
        /// </summary>
        private bool selected = true;

        public LABEL_PRINT_ITEM()
        {
            // The validator is built with this instance and backs both IValidatableItem and
            // IDataErrorInfo.
            itemValidator = new ItemValidator( this );
        }

        #region IValidatableItem Members

        ValidationHandler IValidatableItem.ValidationHandler
        {
            get
            {
                return validationHandler;
            }
            set
            {
                validationHandler = value;
            }
        }

        string IValidatableItem.ItemText
        {
            get
            {
                return this.GOODS_NAME;
            }
        }

        #endregion

        #region IDataErrorInfo Members

        ItemValidator IValidatableItem.Validator
        {
            get { return this.itemValidator; }
        }
        string System.ComponentModel.IDataErrorInfo.this[ string columnName ]
        {
            get { return itemValidator[ columnName ]; }
        }
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get { return itemValidator.Error; }
        }

        #endregion
    }
}
