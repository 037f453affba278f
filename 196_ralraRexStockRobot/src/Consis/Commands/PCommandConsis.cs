/*
 * Command with message id 'P' that describes an item: its barcodes, name, type, unit, EAN type and
 * an expiry date. The expiry date is stored as ddMMyy text. Both constructors default the EAN type
 * to EAN13.
 */
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Consis.Messages;
using System;
using System.Globalization;
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class PCommandConsis : BaseCommand
    {
        public string Barcode { get; set; }

        public string Barcode7 { get; set; }

        public string ItemName { get; set; }

        public string ItemType { get; set; }

        public string ItemUnit { get; set; }

        public EANType EAN { get; set; }

        public DateTime ExpiryDate
        {
            get
            {
                // An unset date reads as DateTime.MinValue instead of throwing. A date that was
                // set, for example 31 December 2025, is stored as "311225" and parsed back with
                // the same pattern.
                return _expiryDate == null ? DateTime.MinValue : DateTime.ParseExact(_expiryDate, dfi.ShortDatePattern, dfi);
            }
            set
            {
                _expiryDate = value.ToString(dfi.ShortDatePattern);
            }
        }

        /// <summary>
        /// The getter and setter share this format object. It is initialized before any constructor
        /// body runs, even though it is declared after the property.
        /// </summary>
        private readonly DateTimeFormatInfo dfi = new DateTimeFormatInfo { ShortDatePattern = "ddMMyy" };

        private string _expiryDate;

        public PCommandConsis()
        {
            MessageId = 'P';
            EAN = EANType.EAN13;
        }

        /// <summary>
        /// Only the two barcodes are copied from the message. Name, type and unit stay null, and
        /// ExpiryDate reads as MinValue.
        /// </summary>
        public PCommandConsis(PMessageConsis message)   
        {
            MessageId = 'P';
            Barcode = message.Barcode;
            Barcode7 = message.Barcode7;
            EAN = EANType.EAN13;
        }
    }
}
