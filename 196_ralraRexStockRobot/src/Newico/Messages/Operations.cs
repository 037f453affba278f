/*
 * Defines the robot messages, each bound to a Fixuapi root with the version and method set by its
 * constructor, plus the Product and PISCode item types. PMessage, XMessage and ZMessage pass each
 * barcode they receive through CorrectBarcode on assignment. PMessage and ZMessage also keep the
 * raw value in BarcodeOrigin, which PCommand echoes. PISCode and XMessage derive their IsKiz flags
 * from code strings on every read, and EMessage adds a multi-line ToString.
 */
namespace ralraRex.StockRobot.Newico.Messages
{
    using System;
    using System.Xml.Serialization;

    using ralraRex.MetaData.Server;

    /// <summary>
    /// An answer to a product order. Besides the order fields, it carries StatusCode and a
    /// Quantities list of PISCode entries, each holding an ID, an amount and expiry dates.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class AMessage : BaseMessageNewico
    {
        public AMessage()
        {
            this.Version = "1.0";
            this.Method = "ProductOrderResponse";
        }

        [XmlProperty("OutputNumber")]
        public int OutputNumber { get; set; }

        [XmlProperty("Priority")]
        public int Priority { get; set; }

        [XmlProperty("Country")]
        public string Country { get; set; }

        [XmlProperty("Code")]
        public string Code { get; set; }

        [XmlProperty("Barcode")]
        public string Barcode { get; set; }

        [XmlProperty("Quantity")]
        public int Quantity { get; set; }

        [XmlProperty("Quantities")]
        public System.Collections.Generic.List<PISCode> Quantities { get; set; }

        [XmlProperty("StatusCode")]
        public int StatusCode { get; set; }
    }

    /// <summary>
    /// A packing-list request carrying only the order identifier. DCommand answers it by copying
    /// its header fields.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class DMessage : BaseMessageNewico
    {
        public DMessage()
        {
            this.Version = "1.0";
            this.Method = "PackinglistMethodRequest";
        }

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }
    }

    /// <summary>
    /// ‘SSS.STORAGE_DB’.’GENERAL’.STORAGE_ERROR
    /// Функция принимает информацию об ошибке и записывает в базу данных для тех же самых целей.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class EMessage : BaseMessageNewico
    {
        public EMessage()
        {
            this.Version = "1.0";
            this.Method = "ErrorResponse";
        }

        /// <summary>
        /// идентификатор сообщения, его можно считать с найденной этикетки  
        /// </summary>
        [XmlProperty("MessageID")]
        public Guid MessageID { get; set; }

        [XmlProperty("OriginalMethod")]
        public string OriginalMethod { get; set; }

        [XmlProperty("ErrorCode")]
        public int ErrorCode { get; set; }

        [XmlProperty("ErrorDescription")]
        public string ErrorDescription { get; set; }


        /// <summary>
        /// Produces four lines, one per field in the form "Name = value", each ending with a
        /// newline. A null OriginalMethod or ErrorDescription prints as nothing after the equals
        /// sign.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder log = new System.Text.StringBuilder();
            log.AppendLine(string.Format("MessageID = {0}", this.MessageID));
            log.AppendLine(string.Format("OriginalMethod = {0}", this.OriginalMethod));
            log.AppendLine(string.Format("ErrorCode = {0}", this.ErrorCode));
            log.AppendLine(string.Format("ErrorDescription = {0}", this.ErrorDescription));

            return log.ToString();
        }
    }

    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class LMessage : BaseMessageNewico
    {
        /// <summary>
        /// LCommand copies ArrivalDate from this request into its answer without reformatting it.
        /// </summary>
        public LMessage()
        {
            this.Version = "1.0";
            this.Method = "OrderIdentifierListRequest";
        }

        /// <summary>
        /// <example>2012.03.16</example>
        /// </summary>
        public string ArrivalDate { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class PMessage : BaseMessageNewico
    {
        public PMessage()
        {
            this.Version = "1.0";
            this.Method = "ProductInformationRequest";
        }

        /// <summary>
        /// Holds the barcode after CorrectBarcode, while barcodeOrigin keeps the raw input.
        /// </summary>
        private string barcode;

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        [XmlProperty("Country")]
        public string Country { get; set; }

        [XmlProperty("Code")]
        public string Code { get; set; }

        [XmlProperty("Barcode")]
        public string Barcode
        {
            // Assigning stores the raw text in barcodeOrigin and the CorrectBarcode result in
            // barcode. Reading applies CorrectBarcode once more to the stored value, so callers
            // get a value that has passed through it twice.
            set
            {
                this.barcodeOrigin = value;
                this.barcode = Utils.CommonUtils.CorrectBarcode(value);
            }
            get { return Utils.CommonUtils.CorrectBarcode(this.barcode); }
        }

        private string barcodeOrigin;
        /// <summary>
        /// Setting BarcodeOrigin directly changes only the raw copy; barcode is not recomputed.
        /// </summary>
        public string BarcodeOrigin
        {
            get { return this.barcodeOrigin; }
            set { this.barcodeOrigin = value; }
        }

        [XmlProperty("Datamatrix")]
        public string Datamatrix { get; set; }
    }

    /// <summary>
    /// Запрос с целью фиксации подключения с роботом
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class SMessage : BaseMessageNewico
    {
        /// <summary>
        /// The connection check answer, carrying the same Protocol and Dialogs fields that SCommand
        /// sends.
        /// </summary>
        public SMessage()
        {
            this.Version = "1.0";
            this.Method = "CheckConnectionResponse";
        }

        public int Protocol { get; set; }

        public string Dialogs { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class XMessage : BaseMessageNewico
    {
        public XMessage()
        {
            this.Version = "1.0";
            this.Method = "StorageSaveStatusMessage";
        }

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        [XmlProperty("PISCode")]
        public string PISCode { get; set; }

        [XmlProperty("OrderType")]
        public int OrderType { get; set; }

        [XmlProperty("Code")]
        public string Code { get; set; }

        private string barcode;

        /// <summary>
        /// Unlike PMessage and ZMessage, only the corrected barcode is kept here. The raw input is
        /// not stored, and the getter returns the value as stored.
        /// </summary>
        [XmlProperty("Barcode")]
        public string Barcode
        {
            set
            {
                this.barcode = Utils.CommonUtils.CorrectBarcode(value);
            }
            get { return this.barcode; }
        }

        [XmlProperty("StatusCode")]
        public int StatusCode { get; set; }

        /// <summary>
        /// Recomputed from PISCode through PISCodeIsKiz on every read, so it follows later changes
        /// to PISCode and has no state of its own.
        /// </summary>
        public bool IsKiz { get { return Utils.CommonUtils.PISCodeIsKiz(this.PISCode); } }
    }


    /// <summary>
    /// Операция AA позволяет выполнить к необходимым позициям выдачи набор позиций. 
    /// Исходный поток формируется только на продукты, которые имеют баркод в SSS.BASE.
    /// <versionName>AAVersion</versionName>
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class AAMessage : BaseMessageNewico
    {
        public AAMessage()
        {
            this.Version = "1.0";
            this.Method = "MultiProductOrderResponse";
        }

        [XmlProperty("OutputNumber")]
        public int OutputNumber { get; set; }

        [XmlProperty("Priority")]
        public int Priority { get; set; }

        [XmlProperty("Country")]
        public string Country { get; set; }

        [XmlProperty("Products")]
        public System.Collections.Generic.List<Product> Products { get; set; }

        [XmlProperty("StatusCode")]
        public int StatusCode { get; set; }

        [XmlProperty("AckMe")]
        public int AckMe { get; set; }
    }

    /// <summary>
    /// A per-product entry of a multi-product answer: the requested code, barcode and quantity,
    /// plus Quantities and a status code for this product.
    /// </summary>
    [Serializable]
    public class Product
    {
        [XmlProperty("Code")]
        public string Code { get; set; }

        [XmlProperty("Barcode")]
        public string Barcode { get; set; }

        [XmlProperty("Quantity")]
        public int Quantity { get; set; }

        [XmlProperty("Quantities")]
        public System.Collections.Generic.List<PISCode> Quantities { get; set; }

        [XmlProperty("ProductStatusCode")]
        public int ProductStatusCode { get; set; }
    }

    public class PISCode
    {
        private int _is_kis;

        [XmlProperty("ID")]
        public string ID { get; set; }

        [XmlProperty("Amount")]
        public int Amount { get; set; }

        /// <summary>
        /// Each expiry date is written as an item element named ExpiryDate.
        /// </summary>
        [XmlArrayItemAttribute("ExpiryDate")]
        public System.Collections.Generic.List<string> ExpiryDates { get; set; }

        [XmlProperty("IsKiz")]
        public int IsKiz
        {
            set { _is_kis = value; }
            // Reading derives 1 or 0 from ID through PISCodeIsKiz, so a value assigned to IsKiz
            // does not change what is read back.
            get { return Utils.CommonUtils.PISCodeIsKiz(this.ID) ? 1 : 0 ; }
        }
    }

    /// <summary>
    /// ‘SSS.STORAGE_DB’.’GENERAL’.STORAGE_SAVE_STATUS
    /// Не обязательно использовать эту функцию для сброса буфера, просто записывайте её в существующий буфер
    /// Данная процедура вставляет (обновляет при обнаружении записи с одинаковым MC) запись в STORAGE_SAVE_STATUS.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class ZMessage : BaseMessageNewico
    {
        /// <summary>
        /// A storage permission request. ZCommand answers it, copying MessageID, OrderIdentifier
        /// and OrderType, and uses Datamatrix to choose PISCode and the status.
        /// </summary>
        public ZMessage()
        {
            this.Version = "1.0";
            this.Method = "StoragePermissionRequest";
        }

        private string barcode;

        /// <summary>
        /// идентификатор сообщения, его можно считать с найденной этикетки  
        /// </summary>
        [XmlProperty("MessageID")]
        public Guid MessageID { get; set; }

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        /// <summary>
        /// 1-входной, 2-выходной (баркод видимо) 
        /// </summary>
        [XmlProperty("OrderType")]
        public int OrderType { get; set; }

        [XmlProperty("Code")]
        public string Code { get; set; }

        [XmlProperty("Barcode")]
        public string Barcode
        {
            // Same split as PMessage: the raw text goes to barcodeOrigin and the corrected value
            // to barcode. Here, though, the getter returns the stored value without correcting it
            // again.
            set
            {
                this.barcodeOrigin = value;
                this.barcode = Utils.CommonUtils.CorrectBarcode(value);
            }
            get { return this.barcode; }
        }

        private string barcodeOrigin;
        public string BarcodeOrigin
        {
            get { return this.barcodeOrigin; }
            set { this.barcodeOrigin = value; }
        }

        /// <summary>
        /// Фактически отсканировано (дължно быть меньше или равно Quntity)
        /// </summary>
        [XmlProperty("QuantityInRobot")]
        public int QuantityInRobot { get; set; }

        /// <summary>
        /// Если считан Datamatrix, то гарантированно, что он в GS1 128
        /// </summary>
        [XmlProperty("Datamatrix")]
        public string Datamatrix { get; set; }
    }
}
