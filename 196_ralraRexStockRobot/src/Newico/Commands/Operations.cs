/*
 * Builds the command objects of the robot exchange, each serialized under a Fixuapi root with the
 * version and method that its parameterless constructor sets. Answering commands copy the header
 * (credentials, requester number, transaction, robot and storage IDs) from the message they
 * answer, then fill their payload from business documents or lots. DCommand is serialized first;
 * GetXmlWithAttributes then re-parses that XML and lets each ProductRow find its own element by a
 * temporary Id, attach QuantityUnitCode attributes and delete the Id. PCommand and ZCommand turn
 * lookup results into status codes.
 */
namespace ralraRex.StockRobot.Newico.Commands
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;

    using ralraRex.MetaData.Server;

    /// <summary>
    /// A product order request. There is only a parameterless constructor, so the header and order
    /// fields stay at their defaults until they are assigned.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class ACommand : BaseCommandNewico
    {
        public ACommand()
        {
            this.Version = "1.0";
            this.Method = "ProductOrderRequest";
        }

        [XmlProperty("BranchID")]
        public int BranchID { get; set; }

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

        [XmlProperty("Flag")]
        public int Flag { get; set; }

        [XmlProperty("AckMe")]
        public int AckMe { get; set; }
    }

    /// <summary>
    /// The message-based constructor reaches the parameterless one through this(), so the version
    /// and method are set before the header fields are copied.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class DCommand : BaseCommandNewico
    {
        public DCommand()
        {
            this.Version = "1.0";
            this.Method = "PackinglistMethodResponse";
        }

        #region Constructor
        /// <summary>
        /// Answers a packing-list request. The header comes from the message and replaces the
        /// TransactionID made by the base constructor. OrderIdentifier and OwnerIdentifier are the
        /// document's Id and idDocumentBase as strings, and each lot in document.Orders becomes one
        /// ProductRow in enumeration order. An empty Orders gives an empty Products list, not null.
        /// </summary>
        public DCommand(Messages.DMessage message, Common.Data.Business.Document document)
            : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifier = document.Id.ToString(); // Текст считанного штрих-кода
            this.OwnerIdentifier = document.idDocumentBase.ToString();
            this.Products = new System.Collections.Generic.List<ProductRow>();
            ProductRow productRow;
            foreach (Common.Interfaces.ILot lot in document.Orders)
            {
                productRow = new ProductRow(lot);
                this.Products.Add(productRow);
            }
        }

        #endregion


        /// <summary>
        /// Новый механизм формирования сообщения с учетом возможного наличия в блоке ProductRow
        /// обязательного элемента OwnerArticleIdentifier
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public string GetXmlWithAttributes(string xml)
        {
            // xml is expected to be this command already serialized; LoadXml throws on malformed
            // input. Every row edits the same XmlDocument, and the returned InnerXml holds the
            // added attributes with the Id element gone for each row that matched.
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(xml);
            foreach (ProductRow row in this.Products)
            {
                // Each call touches only the element that carries its own Id, so the order of
                // Products does not change the result.
                row.GetXmlWithAttributes(xmlDoc);
            }
            return xmlDoc.InnerXml;
        }
        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        [XmlProperty("OwnerIdentifier")]
        public string OwnerIdentifier { get; set; }

        [XmlProperty("Products")]
        public System.Collections.Generic.List<ProductRow> Products { get; set; }
    }


    [Serializable]
    public class ProductRow
    {
        /// <summary>
        /// Each row gets a new random Id, so rows with equal data can still be told apart after
        /// serialization.
        /// </summary>
        public ProductRow()
        {
            this.Id = Guid.NewGuid();
        }

        #region ProductRow(Common.Interfaces.ILot lot)
        /// <summary>
        /// Maps a lot to a row. A null barcode, name or series becomes an empty string, and both
        /// delivered and ordered quantity are the lot quantity cast to int, so a fractional 2.7
        /// becomes 2. Both unit codes are the lot's ItemUnit.
        /// </summary>
        public ProductRow(Common.Interfaces.ILot lot) : this ()
        {
            this.BarCode = lot.BarCode != null ? lot.BarCode : string.Empty;
            this.GoodsName = lot.GoodsName != null ? lot.GoodsName : string.Empty;
            this.GoodsCode = lot.GoodsCode;
            this.DeliveredQuantity = (int)lot.Quantity;
            this.OrderedQuantity = (int)lot.Quantity;
            // The expiry is written as an eight-digit yyyyMMdd string. Without one, the default is
            // today's date plus two years in the same format.
            this.EndDate = lot.ExpireDate.HasValue
                ? lot.ExpireDate.Value.ToString(NewicoFormat.Date)
                : NewicoFormat.GetBestBeforeDefault();
            this.SeriesName = lot.SeriesName != null ? lot.SeriesName : string.Empty;
            this.DeliveredQuantityUnitCode = lot.ItemUnit;
            this.OrderedQuantityUnitCode = lot.ItemUnit;
        }
        #endregion

        /// <summary>
        /// The element names are the ones the message format uses: the barcode goes out as
        /// ArticleIdentifier, the goods code as BuyerArticleIdentifier and the series as
        /// RowManufacturerIdentifier.
        /// </summary>
        [XmlElement("ArticleIdentifier")]
        public string BarCode { get; set; }

        [XmlElement("ArticleName")]
        public string GoodsName { get; set; }

        [XmlElement("BuyerArticleIdentifier")]
        public string GoodsCode { get; set; }

        [XmlElement("DeliveredQuantity")]
        public int DeliveredQuantity { get; set; }

        [XmlElement("OrderedQuantity")]
        public int OrderedQuantity { get; set; }

        [XmlElement("EndDate")]
        public string EndDate { get; set; }

        [XmlElement("RowManufacturerIdentifier")]
        public string SeriesName { get; set; }

        /// <summary>
        /// Код измерения. В сообщении передается в качестве атрибута DeliveredQuantity
        /// </summary>
        [XmlIgnore]
        public string DeliveredQuantityUnitCode { get; set; }

        /// <summary>
        /// Код измерения. В сообщении передается в качестве атрибута OrderedQuantity
        /// </summary>
        [XmlIgnore]
        public string OrderedQuantityUnitCode { get; set; }

        /// <summary>
        /// Written as an Id element only so GetXmlWithAttributes can find this row's element; that
        /// method deletes it again.
        /// </summary>
        [XmlElement("Id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Новый механизм формирования сообщения с учетом возможного наличия в блоке ProductRow
        /// обязательного элемента OwnerArticleIdentifier
        /// 
        /// </summary>
        /// <param name="doc"></param>
        public void GetXmlWithAttributes(System.Xml.XmlDocument doc)
        {
            // Scans the ProductRow elements in document order for one whose Id child's text equals
            // this.Id.ToString(), the lowercase hyphenated Guid form.
            System.Xml.XmlNodeList parentNodeList = doc.GetElementsByTagName("ProductRow");
            // parentNode ends as the matched ProductRow element and idNode as its Id child. If
            // nothing matches, both stay null and the document is left unchanged.
            System.Xml.XmlNode parentNode = null,
                idNode = null;

            foreach (object node in parentNodeList)
            {
                System.Xml.XmlNode childNode = node as System.Xml.XmlNode;

                // The inner break stops at the first matching Id child, and the outer check then
                // ends the scan, so later ProductRow elements are not visited.
                foreach (object innerNode in childNode.ChildNodes)
                {
                    System.Xml.XmlNode innerChildNode = innerNode as System.Xml.XmlNode;
                    if (innerChildNode.Name == "Id")
                    {
                        if (innerChildNode.InnerXml == this.Id.ToString())
                        {
                            idNode = innerChildNode;
                            break;
                        }
                    }
                }
                if (idNode != null)
                {
                    parentNode = childNode;
                    break;
                }
            }

            if (parentNode != null)
            {
                // Adds a QuantityUnitCode attribute to the DeliveredQuantity and OrderedQuantity
                // children of the matched row; other children are left alone.
                foreach (object innerNode in parentNode.ChildNodes)
                {
                    System.Xml.XmlNode childNode = innerNode as System.Xml.XmlNode;
                    if (childNode.Name == "DeliveredQuantity")
                    {
                        System.Xml.XmlAttribute attr = doc.CreateAttribute("QuantityUnitCode");
                        attr.Value = this.DeliveredQuantityUnitCode;
                        childNode.Attributes.Append(attr);
                    }
                    else if (childNode.Name == "OrderedQuantity")
                    {
                        System.Xml.XmlAttribute attr = doc.CreateAttribute("QuantityUnitCode");
                        attr.Value = this.DeliveredQuantityUnitCode;
                        childNode.Attributes.Append(attr);
                    }
                }
            }

            // Удалить лишний узел Id
            if (idNode != null)
            {
                // Removing the Id only after the attributes are added means a second call for the
                // same row finds no Id and changes nothing, so attributes are not added twice.
                idNode.ParentNode.RemoveChild(idNode);
            }
        }
    }

    /// <summary>
    /// Недопустимый запрос
    /// </summary>
    public class ICommand : BaseCommandNewico
    {

    }

    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class LCommand : BaseCommandNewico
    {
        public LCommand()
        {
            this.Version = "1.0";
            this.Method = "OrderIdentifierListResponse";
        }

        #region Constructor
        /// <summary>
        /// Copies the header and ArrivalDate from the request, so the answer echoes the requested
        /// date unchanged. OrderIdentifiers starts as an empty list rather than null.
        /// </summary>
        public LCommand(Messages.LMessage message)
            : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.ArrivalDate = message.ArrivalDate;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifiers = new System.Collections.Generic.List<OrderIdentifierRow>();
        }

        #endregion

        #region SetOrderIdentifiers
        public void SetOrderIdentifiers(System.Collections.Generic.List<Common.Data.Business.Document> documents)
        {
            // Replaces the list only when documents is non-null and non-empty; on null or empty
            // input the existing list stays as it is.
            if ((documents != null) && (documents.Any()))
            {
                this.OrderIdentifiers = new System.Collections.Generic.List<OrderIdentifierRow>();
                // Each document becomes one row: its Id as a string, its Mnemocode as Details and
                // its Date formatted as yyyyMMdd.
                documents.ForEach(d => OrderIdentifiers.Add(new OrderIdentifierRow
                {
                    OrderIdentifier = d.Id.ToString(),
                    Details = d.Mnemocode,
                    ArrivalDate = d.Date.ToString(NewicoFormat.Date)
                }));
            }
        }

        #endregion

        /// <summary>
        /// обязательно, должен соответствовать запрашиваемой дате
        /// </summary>
        public string ArrivalDate { get; set; }

        public System.Collections.Generic.List<OrderIdentifierRow> OrderIdentifiers { get; set; }
    }


    /// <summary>
    /// One entry of the order list. All three values are preformatted strings, filled here only by
    /// SetOrderIdentifiers.
    /// </summary>
    public class OrderIdentifierRow
    {
        public string OrderIdentifier { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// должен соответствовать запрашиваемой дате
        /// </summary>
        public string ArrivalDate { get; set; }
    }

    /// <summary>
    /// Информация о товаре 
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class PCommand : BaseCommandNewico
    {
        public PCommand()
        {
            this.Version = "1.0";
            this.Method = "ProductInformationResponse";
        }

        #region Constructor
        /// <summary>
        /// Builds a blank product-information answer: header and order identifier from the request,
        /// the default barcode type code, and the Barcode value as returned by PMessage (passed
        /// through CorrectBarcode). ProductCode is null, the other item fields are empty strings,
        /// and StatusCode stays 0.
        /// </summary>
        public PCommand(Messages.PMessage message)
           : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifier = message.OrderIdentifier;
            this.Country = message.Country;
            this.Code = NewicoFormat.CodeBarCodeTypeDefault;
            this.Barcode = message.Barcode;
            this.ProductCode = null;
            this.ItemName = string.Empty;
            this.ItemType = string.Empty;
            this.ItemUnit = string.Empty;
            this.RowManufacturerIdentifier = string.Empty;
            this.EndDate = string.Empty;
            this.DatamatrixRequired = 0;
        }

        /// <summary>
        /// Заполняем данными, которые передадим роботу
        /// </summary>
        /// <param name="message"></param>
        /// <param name="lot"></param>
        public PCommand(Messages.PMessage message, Common.Interfaces.ILot lot)
            : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifier = message.OrderIdentifier;
            // A found lot yields StatusCode 200 with its country, names, type, unit, its series as
            // RowManufacturerIdentifier and its expiry. A null lot yields 400 with the request's
            // country and empty fields. Both branches echo BarcodeOrigin, the barcode exactly as
            // received, unlike the one-argument constructor.
            if (lot != null)
            {
                // Товар найден
                this.Country = lot.Country;
                this.Code = NewicoFormat.CodeBarCodeTypeDefault;
                this.Barcode = message.BarcodeOrigin;
                this.ProductCode = null;
                this.ItemName = lot.ItemName;
                this.ItemType = lot.ItemType;
                this.ItemUnit = lot.ItemUnit;
                this.RowManufacturerIdentifier = lot.SeriesName;
                this.EndDate = lot.ExpireDate.HasValue
                    ? lot.ExpireDate.Value.ToString(NewicoFormat.Date)
                    : NewicoFormat.GetBestBeforeDefault();
                this.DatamatrixRequired = lot.IsKiz ? 1 : 0; // Если КИЗ, то потребуется таблица коробов
                this.StatusCode = 200;
            }
            else
            {
                this.Country = message.Country;
                this.Code = NewicoFormat.CodeBarCodeTypeDefault;
                this.Barcode = message.BarcodeOrigin;
                this.ProductCode = null;
                this.ItemName = string.Empty;
                this.ItemType = string.Empty;
                this.ItemUnit = string.Empty;
                this.RowManufacturerIdentifier = string.Empty;
                this.EndDate = string.Empty;
                this.DatamatrixRequired = 0;
                this.StatusCode = 400;
            }
        }

        #endregion

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        [XmlProperty("Country")]
        public string Country { get; set; }

        [XmlProperty("Code")]
        public string Code { get; set; }

        [XmlProperty("Barcode")]
        public string Barcode { get; set; }

        [XmlProperty("ProductCode")]
        public string ProductCode { get; set; }

        [XmlProperty("ItemName")]
        public string ItemName { get; set; }

        [XmlProperty("ItemType")]
        public string ItemType { get; set; }

        [XmlProperty("ItemUnit")]
        public string ItemUnit { get; set; }

        [XmlProperty("RowManufacturerIdentifier")]
        public string RowManufacturerIdentifier { get; set; }

        [XmlProperty("EndDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 200 when a lot was found and 400 when it was not; the one-argument constructor leaves it
        /// at 0.
        /// </summary>
        [XmlProperty("StatusCode")]
        public int StatusCode { get; set; }

        [XmlProperty("DatamatrixRequired")]
        public int DatamatrixRequired { get; set; }
    }

    /// <summary>
    /// Запрос с целью фиксации подключения с роботом
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class SCommand : BaseCommandNewico
    {
        /// <summary>
        /// A connection check with fixed protocol 2, dialog string and robot 1. The TransactionID
        /// from the base constructor is replaced by another freshly generated Guid.
        /// </summary>
        public SCommand()
        {
            this.Version = "1.0";
            this.Method = "CheckConnectionRequest";
            this.Protocol = 2;
            this.Dialogs = "APBRILZ";
            this.RobotID = 1;
            this.TransactionID = Guid.NewGuid();
        }

        public int Protocol { get; set; }

        public string Dialogs { get; set; }
    }

    #region AACommand
    /// <summary>
    /// Операция AA позволяет выполнить к необходимым позициям выдачи набор позиций. 
    /// Исходный поток формируется только на продукты, которые имеют баркод в SSS.BASE.
    /// <versionName>AAVersion</versionName>
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class AACommand : BaseCommandNewico
    {
        /// <summary>
        /// A multi-product order. Unlike ACommand, each product carries its own code, barcode and
        /// quantity in the Products list, while output, priority, country, Flag and AckMe apply to
        /// the whole order.
        /// </summary>
        public AACommand()
        {
            this.Version = "1.0";
            this.Method = "MultiProductOrderRequest";
        }

        [XmlProperty("BranchID")]
        public int BranchID { get; set; }

        [XmlProperty("OutputNumber")]
        public int OutputNumber { get; set; }

        [XmlProperty("Priority")]
        public int Priority { get; set; }

        [XmlProperty("Country")]
        public string Country { get; set; }

        [XmlProperty("Products")]
        public System.Collections.Generic.List<Product> Products { get; set; }

        [XmlProperty("Flag")]
        public int Flag { get; set; }

        [XmlProperty("AckMe")]
        public int AckMe { get; set; }
    }

    /// <summary>
    /// The command-side Product. The Messages namespace declares its own Product with the same
    /// three fields plus Quantities and ProductStatusCode, and the two are distinct types.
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
    }
    #endregion AACommand

    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class ThrowDataCommand : BaseCommandNewico
    {
        /// <summary>
        /// Stores the array reference, not a copy, so later changes to the caller's buffer show
        /// through Data. Version and Method are not set here and stay null.
        /// </summary>
        public ThrowDataCommand(byte[] buffer)
        {
            this.Data = buffer;
        }

        public byte[] Data { get; set; }
    }

    /// <summary>
    /// ‘SSS.STORAGE_DB’.’GENERAL’.STORAGE_SAVE_STATUS
    /// Не обязательно использовать эту функцию для сброса буфера, просто записывайте её в существующий буфер
    /// Данная процедура вставляет (обновляет при обнаружении записи с одинаковым MC) запись в STORAGE_SAVE_STATUS.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Fixuapi")]
    public class ZCommand : BaseCommandNewico
    {
        public ZCommand()
        {
            this.Version = "1.0";
            this.Method = "StoragePermissionResponse";
        }

        #region Constructor
        /// <summary>
        /// Echoes only the header, OrderIdentifier and MessageID. PISCode stays null, OrderType and
        /// DatamatrixValid stay 0, and StatusCode stays 0.
        /// </summary>
        public ZCommand(Messages.ZMessage message)
            : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifier = message.OrderIdentifier;
            this.MessageID = message.MessageID;
        }

        /// <summary>
        /// Builds the storage-permission answer from four inputs: the lot lookup, the resolved code
        /// string kiz, the count already saved successfully and whether the session is closed.
        /// </summary>
        public ZCommand(Messages.ZMessage message, Common.Interfaces.ILot lot, string kiz, int quantitySavedSuccessed, bool sessionClosed)
            : this()
        {
            this.Username = message.Username;
            this.Password = message.Password;
            this.RequesterNumber = message.RequesterNumber;
            this.TransactionID = message.TransactionID;
            this.RobotID = message.RobotID;
            this.StorageID = message.StorageID;
            this.OrderIdentifier = message.OrderIdentifier;
            this.MessageID = message.MessageID;
            this.OrderType = message.OrderType;

            // When the request has a Datamatrix, PISCode is kiz even if kiz is null or empty.
            // Otherwise it is the lot's InternalBarcode, and with neither it stays null.
            if (!string.IsNullOrEmpty(message.Datamatrix))
            {
                this.PISCode = kiz;
            }
            else if (lot != null)
            {
                this.PISCode = lot.InternalBarcode;
            }

            // The checks run in this order. 801 comes first when there is no lot, or when a
            // Datamatrix was sent but kiz is empty; testing lot == null first means lot.Quantity
            // is never read on null. Next is 802 when lot.Quantity is below quantitySavedSuccessed
            // (5 against 6) or the session is closed; 5 against 5 passes. Otherwise the result is
            // 800.
            if ((lot == null) || (!string.IsNullOrEmpty(message.Datamatrix) && string.IsNullOrEmpty(kiz)))
            {
                StatusCode = 801;
            }
            else if ((lot.Quantity < quantitySavedSuccessed) || sessionClosed)
            {
                StatusCode = 802;
            }
            else
            {
                // DatamatrixValid is computed only on the 800 path; in the 801 and 802 cases it
                // stays 0.
                this.DatamatrixValid = Utils.CommonUtils.ExistsKiz(message, kiz) ? 1 : 0;
                StatusCode = 800;
            }
        }

        #endregion

        /// <summary>
        /// идентификатор сообщения, его можно считать с найденной этикетки  
        /// </summary>
        [XmlProperty("MessageID")]
        public Guid MessageID { get; set; }

        [XmlProperty("OrderIdentifier")]
        public string OrderIdentifier { get; set; }

        /// <summary>
        /// необходимо передать именно ту строку, которую мы не смогли обработать в этом случа,  
        /// у нас одиночные сканы.  
        /// </summary>
        [XmlProperty("PISCode")]
        public string PISCode { get; set; }

        /// <summary>
        /// вернуть входящий орден на склад.  
        /// </summary>
        [XmlProperty("OrderType")]
        public int OrderType { get; set; }

        /// <summary>
        /// The full constructor sets 800, 801 or 802; the message-only constructor leaves 0.
        /// </summary>
        [XmlProperty("StatusCode")]
        public int StatusCode { get; set; }

        [XmlProperty("DatamatrixValid")]
        public int DatamatrixValid { get; set; }

    }
}
