using System;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Kiz.Extensions.Parsers;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// КИЗ - код маркировки единицы товара (SGTIN = GTIN + серийный номер) или короба (SSCC),
    /// с его привязкой к документу и состоянием обмена с ГИС "Маркировка".
    /// Отсканированный код (<see cref="KIZ"/>, <see cref="KIZ_BYTES"/>) разбирается на части при присвоении.
    /// </summary>
    [Serializable]
    // By property, as 140 writes it: Web API's JSON reader would take a [Serializable] class by its fields.
    [Newtonsoft.Json.JsonObject]
    public class KizItem : IACCEPT_DOCUMENT, ICANCEL_DOCUMENT, IPACKING_INFO, IDataErrorInfo
    {
        string _kiz;
        byte[] _kizBytes;
        string _gtin;
        string _sgtin;
        string _gtinSgtin;

        [NonSerialized]
        KizItemValidationOrder _validations;

        public KizItem()
        {
            QUANTITY = 1;
        }

        /// <summary>
        /// КИЗ из отсканированного кода.
        /// </summary>
        public KizItem(string barcode) : this()
        {
            BARCODE = barcode;
            KIZ = barcode;
        }

        /// <summary>
        /// Копия КИЗ (без проверок).
        /// </summary>
        public KizItem(KizItem source) : this()
        {
            if (source == null)
                return;

            GTIN_SGTIN = source.GTIN_SGTIN;
            _kiz = source._kiz;
            _kizBytes = source._kizBytes == null ? null : (byte[])source._kizBytes.Clone();
            _gtin = source._gtin;
            _sgtin = source._sgtin;
            SSCC = source.SSCC;
            BARCODE = source.BARCODE;
            BATCH = source.BATCH;
            SERIES_NUMBER = source.SERIES_NUMBER;
            EXPIRATION_DATE = source.EXPIRATION_DATE;
            KIZ_PACK = source.KIZ_PACK;
            KIZ_PACK_SGTIN = source.KIZ_PACK_SGTIN;
            ID_KIZ_GLOBAL = source.ID_KIZ_GLOBAL;
            ID_KIZ_ITEM_GLOBAL = source.ID_KIZ_ITEM_GLOBAL;
            ID_DOCUMENT = source.ID_DOCUMENT;
            ID_DOCUMENT_ITEM = source.ID_DOCUMENT_ITEM;
            ID_DOCUMENT_ITEM_ADD = source.ID_DOCUMENT_ITEM_ADD;
            ID_LOT_GLOBAL = source.ID_LOT_GLOBAL;
            ID_PARENT = source.ID_PARENT;
            ID_KIZ_PALLET = source.ID_KIZ_PALLET;
            DOCUMENT_OUT_ID = source.DOCUMENT_OUT_ID;
            REQUEST_ID = source.REQUEST_ID;
            REQUEST_OUT_ID = source.REQUEST_OUT_ID;
            QUANTITY = source.QUANTITY;
            NUMERATOR = source.NUMERATOR;
            DENOMINATOR = source.DENOMINATOR;
            REMAIN = source.REMAIN;
            IS_READY = source.IS_READY;
            COST = source.COST;
            VAT_VALUE = source.VAT_VALUE;
            DISCOUNT = source.DISCOUNT;
            DOC_DATE = source.DOC_DATE;
            RECIPE_DATE = source.RECIPE_DATE;
            RECIPE_NUMBER = source.RECIPE_NUMBER;
            RECIPE_SERIA = source.RECIPE_SERIA;
            STATE = source.STATE;
            STATE_OUTER = source.STATE_OUTER;
            OPERATION_TYPE_NAME = source.OPERATION_TYPE_NAME;
            ERROR_OUTER = source.ERROR_OUTER;
            ERROR_OUTER_NOTE = source.ERROR_OUTER_NOTE;
            Tag = source.Tag;
        }

        #region Код маркировки

        /// <summary>
        /// Отсканированный код маркировки. При присвоении разбирается на GTIN, серийный номер, SSCC.
        /// </summary>
        public string KIZ
        {
            get { return _kiz; }
            set
            {
                _kiz = value;
                _kizBytes = null;
                Parse(value);
            }
        }

        /// <summary>
        /// Отсканированный код маркировки в байтах, как его передал сканер (с разделителями GS).
        /// </summary>
        public byte[] KIZ_BYTES
        {
            get { return _kizBytes; }
            set
            {
                _kizBytes = value;
                _kiz = value == null ? null : Encoding.ASCII.GetString(value);
                Parse(_kiz);
            }
        }

        /// <summary>
        /// Штрихкод, по которому найден КИЗ.
        /// </summary>
        public string BARCODE { get; set; }

        /// <summary>
        /// GTIN, 14 цифр; если не задан отдельно - первые 14 символов SGTIN.
        /// </summary>
        public string GTIN
        {
            get
            {
                if (!string.IsNullOrEmpty(_gtin))
                    return _gtin;
                return _gtinSgtin != null && _gtinSgtin.Length > 14 ? _gtinSgtin.Substring(0, 14) : _gtin;
            }
            set { _gtin = value; }
        }

        /// <summary>
        /// Серийный номер; если не задан отдельно - часть SGTIN после GTIN.
        /// </summary>
        public string SGTIN
        {
            get
            {
                if (!string.IsNullOrEmpty(_sgtin))
                    return _sgtin;
                return _gtinSgtin != null && _gtinSgtin.Length > 14 ? _gtinSgtin.Substring(14) : _sgtin;
            }
            set { _sgtin = value; }
        }

        /// <summary>
        /// SGTIN - GTIN и серийный номер подряд.
        /// </summary>
        public string GTIN_SGTIN
        {
            get { return _gtinSgtin; }
            set { _gtinSgtin = value; }
        }

        /// <summary>
        /// Код короба, 18 цифр.
        /// </summary>
        public string SSCC { get; set; }

        /// <summary>
        /// SGTIN, а для короба - SSCC.
        /// </summary>
        [Grid(Caption = "КИЗ")]
        public string GTIN_SGTIN_SSCC
        {
            get { return string.IsNullOrWhiteSpace(GTIN_SGTIN) ? SSCC : GTIN_SGTIN; }
        }

        /// <summary>
        /// КИЗ - код короба.
        /// </summary>
        public bool IS_SSCC
        {
            get { return IsSscc(); }
        }

        /// <summary>
        /// Серия товара.
        /// </summary>
        [Grid(Caption = "Серия")]
        public string BATCH { get; set; }

        /// <summary>
        /// Серия по сведениям ГИС "Маркировка".
        /// </summary>
        public string SERIES_NUMBER { get; set; }

        /// <summary>
        /// Срок годности (из кода - ГГММДД, из ГИС - как передан).
        /// </summary>
        [Grid(Caption = "Срок годности")]
        public string EXPIRATION_DATE { get; set; }

        /// <summary>
        /// Короб, в который вложен КИЗ.
        /// </summary>
        public string KIZ_PACK { get; set; }

        /// <summary>
        /// SGTIN в составе короба.
        /// </summary>
        public string KIZ_PACK_SGTIN { get; set; }

        #endregion

        #region Привязка к документу

        public Guid ID_KIZ_GLOBAL { get; set; }

        public Guid ID_KIZ_ITEM_GLOBAL { get; set; }

        public Guid ID_DOCUMENT { get; set; }

        public Guid ID_DOCUMENT_ITEM { get; set; }

        public Guid ID_DOCUMENT_ITEM_ADD { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public Guid? ID_PARENT { get; set; }

        public Guid? ID_KIZ_PALLET { get; set; }

        /// <summary>
        /// Документ, отправленный в ГИС "Маркировка".
        /// </summary>
        public Guid DOCUMENT_OUT_ID { get; set; }

        public Guid REQUEST_ID { get; set; }

        public Guid? REQUEST_OUT_ID { get; set; }

        #endregion

        #region Количество и суммы

        [Grid(Caption = "Количество", ReadOnly = false)]
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// Числитель доли упаковки.
        /// </summary>
        public int NUMERATOR { get; set; }

        /// <summary>
        /// Знаменатель доли упаковки.
        /// </summary>
        public int DENOMINATOR { get; set; }

        public decimal REMAIN { get; set; }

        public bool IS_READY { get; set; }

        public decimal COST { get; set; }

        public decimal VAT_VALUE { get; set; }

        public decimal DISCOUNT { get; set; }

        #endregion

        #region Документ продажи

        public string DOC_DATE { get; set; }

        public string RECIPE_DATE { get; set; }

        public string RECIPE_NUMBER { get; set; }

        public string RECIPE_SERIA { get; set; }

        #endregion

        #region Состояние обмена

        /// <summary>
        /// Состояние КИЗ в учетной системе.
        /// </summary>
        public string STATE { get; set; }

        /// <summary>
        /// Внешнее состояние (значение <see cref="EKizStateOuter"/>).
        /// </summary>
        public int STATE_OUTER { get; set; }

        /// <summary>
        /// Внешнее состояние КИЗ в обмене с ГИС "Маркировка".
        /// </summary>
        [XmlIgnore]
        public EKizStateOuter StateOuter
        {
            get { return (EKizStateOuter)STATE_OUTER; }
            set { STATE_OUTER = (int)value; }
        }

        public string OPERATION_TYPE_NAME { get; set; }

        /// <summary>
        /// Код ошибки обмена.
        /// </summary>
        public int ERROR_OUTER { get; set; }

        /// <summary>
        /// Текст ошибки обмена.
        /// </summary>
        public string ERROR_OUTER_NOTE { get; set; }

        /// <summary>
        /// Дополнительные данные вызывающей формы.
        /// </summary>
        [XmlIgnore]
        public object Tag { get; set; }

        #endregion

        /// <summary>
        /// КИЗ - код короба: задан SSCC, а SGTIN не задан или совпадает с ним.
        /// </summary>
        public bool IsSscc()
        {
            return !string.IsNullOrWhiteSpace(SSCC)
                   && (string.IsNullOrWhiteSpace(GTIN_SGTIN) || GTIN_SGTIN == SSCC);
        }

        /// <summary>
        /// Код для сопоставления с входящими документами: SGTIN, а для короба - SSCC.
        /// </summary>
        public string GetIdentifier()
        {
            return GTIN_SGTIN_SSCC;
        }

        /// <summary>
        /// Отсканированный код в Base64 (байты сканера либо ASCII текста).
        /// </summary>
        public string GetKizBase64()
        {
            var bytes = _kizBytes ?? (_kiz == null ? null : Encoding.ASCII.GetBytes(_kiz));
            return bytes == null ? null : Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Выбываемая доля упаковки "числитель/знаменатель"; null - выбывает вся упаковка.
        /// </summary>
        public string GetSoldPart()
        {
            if (DENOMINATOR > 1 && NUMERATOR > 0 && NUMERATOR < DENOMINATOR)
                return string.Format("{0}/{1}", NUMERATOR, DENOMINATOR);
            return null;
        }

        /// <summary>
        /// Записать ошибку обмена; КИЗ возвращается в состояние, на котором возникла ошибка.
        /// </summary>
        public void WriteError(int code, string note, EKizStateOuter state)
        {
            ERROR_OUTER = code;
            ERROR_OUTER_NOTE = note;
            StateOuter = state;
        }

        /// <summary>
        /// Снять ошибку обмена.
        /// </summary>
        public void EraseError()
        {
            ERROR_OUTER = 0;
            ERROR_OUTER_NOTE = null;
        }

        /// <summary>
        /// Подключить проверки КИЗ (используются в <see cref="IDataErrorInfo"/>).
        /// </summary>
        public void AddValidations(KizItemValidationOrder validations)
        {
            _validations = validations;
        }

        public void RemoveValidations()
        {
            _validations = null;
        }

        /// <summary>
        /// Записать КИЗ в узел XML (для передачи в хранимые процедуры).
        /// </summary>
        public void ToXml(XmlNode node)
        {
            AddNode(node, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            AddNode(node, "ID_KIZ_ITEM_GLOBAL", ID_KIZ_ITEM_GLOBAL);
            AddNode(node, "ID_DOCUMENT", ID_DOCUMENT);
            AddNode(node, "ID_DOCUMENT_ITEM", ID_DOCUMENT_ITEM);
            AddNode(node, "ID_DOCUMENT_ITEM_ADD", ID_DOCUMENT_ITEM_ADD);
            AddNode(node, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            AddNode(node, "ID_PARENT", ID_PARENT);
            AddNode(node, "ID_KIZ_PALLET", ID_KIZ_PALLET);
            AddNode(node, "KIZ", GetKizBase64());
            AddNode(node, "BARCODE", BARCODE);
            AddNode(node, "GTIN", GTIN);
            AddNode(node, "SGTIN", SGTIN);
            AddNode(node, "GTIN_SGTIN", GTIN_SGTIN);
            AddNode(node, "SSCC", SSCC);
            AddNode(node, "IS_SSCC", IS_SSCC);
            AddNode(node, "BATCH", BATCH);
            AddNode(node, "EXPIRATION_DATE", EXPIRATION_DATE);
            AddNode(node, "QUANTITY", QUANTITY);
            AddNode(node, "NUMERATOR", NUMERATOR);
            AddNode(node, "DENOMINATOR", DENOMINATOR);
            AddNode(node, "STATE_OUTER", STATE_OUTER);
            AddNode(node, "ERROR_OUTER", ERROR_OUTER);
            AddNode(node, "ERROR_OUTER_NOTE", ERROR_OUTER_NOTE);
        }

        static void AddNode(XmlNode node, string name, object value)
        {
            if (value == null)
                return;
            if (value is Guid && (Guid)value == Guid.Empty)
                return;
            if (value is string && string.IsNullOrEmpty((string)value))
                return;
            Kz.Xml.AddNode(node, name, value);
        }

        /// <summary>
        /// Разбор отсканированного кода: единица товара - GTIN, серийный номер, срок годности, серия;
        /// короб - SSCC. Код другого вида сохраняется как SGTIN без разбора.
        /// </summary>
        void Parse(string code)
        {
            _gtin = null;
            _sgtin = null;
            _gtinSgtin = null;

            if (string.IsNullOrWhiteSpace(code))
                return;

            var parsed = KizParser.Parse(code);
            if (parsed == null)
            {
                _gtinSgtin = code.Trim();
                return;
            }

            if (parsed.GtinSgtin != null)
            {
                _gtin = parsed.Gtin;
                _sgtin = parsed.Serial;
                _gtinSgtin = parsed.GtinSgtin;
                if (parsed.ExpirationDate != null)
                    EXPIRATION_DATE = parsed.ExpirationDate;
                if (parsed.Batch != null)
                    BATCH = parsed.Batch;
            }
            else if (parsed.Sscc != null)
            {
                SSCC = parsed.Sscc;
            }
            else
            {
                _gtin = parsed.Gtin;
            }
        }

        #region IDataErrorInfo

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var validations = _validations;
                if (validations == null)
                    return string.Empty;
                return validations.Validate(this, columnName).Message;
            }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                var validations = _validations;
                if (validations == null)
                    return string.Empty;
                return validations.Validate(this).Message;
            }
        }

        #endregion

        public override string ToString()
        {
            return GTIN_SGTIN_SSCC ?? string.Empty;
        }
    }
}
