using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Rowa.Base;

namespace ralraRex.StockRobot.Rowa.Messages
{
    /// <summary>
    /// Message 'a': the state of a pick order and, once it is completed, the packs given out.
    /// </summary>
    [Serializable]
    [XmlType("AMsg")]
    public class AMessage : BaseMessage
    {
        [XmlAttribute("OrderNumber")]
        public int OrderNumber { get; set; }

        [XmlAttribute("OutputNumber")]
        public int OutputNumber { get; set; }

        [XmlAttribute("OrderState")]
        public AMessageState OrderState { get; set; }

        [XmlElement("Record")]
        public List<AMessageRecord> Records { get; set; }

        public AMessage()
        {
            MessageId = 'a';
            Records = new List<AMessageRecord>();
        }
    }

    [Serializable]
    public class AMessageRecord
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Message 'b': the stock of an article, by expiry date.
    /// </summary>
    [Serializable]
    [XmlType("BMsg")]
    public class BMessage : BaseMessage
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }

        [XmlElement("Record")]
        public List<BMessageRecord> Records { get; set; }

        public BMessage()
        {
            MessageId = 'b';
            Records = new List<BMessageRecord>();
        }
    }

    [Serializable]
    public class BMessageRecord
    {
        [XmlAttribute("Date", DataType = "date")]
        public DateTime Date { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Message 'v': the packs of one batch in stock, one record a pack.
    /// </summary>
    [Serializable]
    [XmlType("VMsg")]
    public class VMessage : BaseMessage
    {
        [XmlAttribute("OrderNumber")]
        public int OrderNumber { get; set; }

        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlElement("Record")]
        public List<VMessageRecord> Records { get; set; }

        public VMessage()
        {
            MessageId = 'v';
            Records = new List<VMessageRecord>();
        }
    }

    [Serializable]
    public class VMessageRecord
    {
        [XmlAttribute("Date", DataType = "date")]
        public DateTime Date { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }
    }

    /// <summary>
    /// Message 'i': a request of the robot's input station (start or end of a delivery, a pack to
    /// be put in, a pack that was put in).
    /// </summary>
    [Serializable]
    [XmlType("IMsg")]
    public class IMessage : BaseMessage
    {
        [XmlAttribute("DeliveryNumber")]
        public string DeliveryNumber { get; set; }

        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// The expiry date as the robot sends it (yyyy-MM-dd), empty when the pack carries none.
        /// </summary>
        [XmlAttribute("Date")]
        public string Date { get; set; }

        /// <summary>
        /// Date read as a date; RowaSettings.ZeroDate when Date is empty or not a date. Setting it
        /// rewrites Date.
        /// </summary>
        [XmlIgnore]
        public DateTime ExpiryDate
        {
            get
            {
                DateTime date;
                if (string.IsNullOrEmpty(Date))
                {
                    return RowaSettings.ZeroDate;
                }

                if (DateTime.TryParseExact(Date, RowaSettings.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    || DateTime.TryParse(Date, out date))
                {
                    return date;
                }

                return RowaSettings.ZeroDate;
            }
            set { Date = value.ToString(RowaSettings.DateFormat, CultureInfo.InvariantCulture); }
        }

        [XmlAttribute("State")]
        public IMessageState State { get; set; }

        public IMessage()
        {
            MessageId = 'i';
        }
    }

    /// <summary>
    /// Message 'p': the robot asks for the article data of a barcode.
    /// </summary>
    [Serializable]
    [XmlType("PMsg")]
    public class PMessage : BaseMessage
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        public PMessage()
        {
            MessageId = 'p';
        }
    }

    /// <summary>
    /// Message 's': the state of the robot.
    /// </summary>
    [Serializable]
    [XmlType("SMsg")]
    public class SMessage : BaseMessage
    {
        [XmlAttribute("State")]
        public SMessageState State { get; set; }

        public SMessage()
        {
            MessageId = 's';
        }
    }
}
