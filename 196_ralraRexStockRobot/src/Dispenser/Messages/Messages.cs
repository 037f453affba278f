/*
 * Defines the dispenser protocol messages as BaseMessage subclasses. Each constructor except the
 * one in BMessageDispenser sets a one-character MessageId: 'a', 'i', 'p', 'r' or 's'. Only the
 * picking message AMessageDispenser and its records carry XmlSerializer attributes, and they shape
 * the XML that SavePickedOrders sends. IMessageDispenser keeps its expiry date as a ddMMyyyy
 * string that can be read either as a DateTime or as raw text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Dispenser.Messages
{
    /// <summary>
    /// Serialized as an AMsg element, with each record as a repeated Record child element.
    /// </summary>
    [Serializable]
    [XmlType("AMsg")]
    public class AMessageDispenser : BaseMessage
    {
        [XmlAttribute("OrderNumber")]
        public Int32 OrderNumber { get; set; }
        [XmlAttribute("OutputNumber")]
        public Int32 OutputNumber { get; set; }
        [XmlAttribute("OrderState")]
        public AMessageState OrderState { get; set; }
        [XmlElement("Record")]
        public List<AMessageRecordDispenser> Records { get; set; }

        /// <summary>
        /// Records starts empty rather than null, so serialization and appending records work right
        /// after construction.
        /// </summary>
        public AMessageDispenser()
            :base()
        {
            base.MessageId = 'a';
            Records = new List<AMessageRecordDispenser>();
        }
    }

    [Serializable]
    public class AMessageRecordDispenser
    {
        [XmlAttribute("Barcode7")]
        public String Barcode7 { get; set; }
        [XmlAttribute("Barcode")]
        public String Barcode { get; set; }
        [XmlAttribute("Quantity")]
        public Int32 Quantity { get; set; }
        [XmlAttribute("Indicator")]
        public Int32 Indicator { get; set; }

        /// <summary>
        /// Empty strings instead of nulls make XmlSerializer write the barcode attributes rather
        /// than leave them out.
        /// </summary>
        public AMessageRecordDispenser()
        {
            Barcode7 = String.Empty;
            Barcode = String.Empty;
            Quantity = 0;
            Indicator = 0;
        }
    }

	/// <summary>
	/// Sets no MessageId and keeps whatever BaseMessage assigns.
	/// </summary>
	public class BMessageDispenser : BaseMessage
    {
        public String Barcode { get; set; }
	}

    public class IMessageDispenser : BaseMessage
    {
        /// <summary>
        /// A ddMMyyyy pattern used both to format and to parse the expiry date.
        /// </summary>
        readonly DateTimeFormatInfo dfi = new DateTimeFormatInfo()
        {
            ShortDatePattern = "ddMMyyyy"
        };

        private String _expiryDate;
        public Int32 OrderNumber { get; set; }
        public String PackingListNumber { get; set; }
        public String BarCode { get; set; }
        public String BatchNumber { get; set; }
        public Decimal Quantity { get; set; }

        public DateTime ExpiryDate
        {
            // Returns DateTime.MinValue when no date is set. A stored string that isn't exactly
            // eight ddMMyyyy digits makes ParseExact throw.
            get { return _expiryDate == null ? DateTime.MinValue : DateTime.ParseExact(_expiryDate, dfi.ShortDatePattern, dfi); }
            // Only the date part is kept, so any time of day is lost.
            set { _expiryDate = value.ToString(dfi.ShortDatePattern); }
        }

        /// <summary>
        /// Writes the raw string with no format check, so a bad value only fails on the next
        /// ExpiryDate read.
        /// </summary>
        public string Date
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        public IMessageState State { get; set; }
        public String Text { get; set; }

        public IMessageDispenser()
            : base()
        {
            base.MessageId = 'i';
            Text = String.Empty;
        }
    }

    public class PMessageDispenser : BaseMessage
    {
        public String Barcode { get; set; }
        public String Barcode7 { get; set; }
        /// <summary>
        /// Indicator is a string here, while AMessageRecordDispenser holds it as an Int32.
        /// </summary>
        public String Indicator { get; set; }

        public PMessageDispenser()
            : base()
        {
            base.MessageId = 'p';
        }
    }

	public class RMessageDispenser : BaseMessage
    {
        public RMessageDispenser()
            : base()
        {
            base.MessageId = 'r';
        }

        public string ProtocolVersion { get; set; }
        public string SupportedDialogs { get; set; }
	}

    public class SMessageDispenser : BaseMessage
    {
        public SMessageState State { get; set; }
        public String Text { get; set; }

        public SMessageDispenser()
            : base()
        {
            base.MessageId = 's';
        }
    }
}
