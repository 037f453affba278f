/*
 * Command 'P' that describes an item: barcodes, name, type, unit and EAN type, plus an expiry kept
 * as a "ddMMyy" string. Both constructors set the EAN type to EAN13.
 */
using System;
using System.Globalization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Dispenser.Messages;

namespace ralraRex.StockRobot.Dispenser.Commands
{
	public class PCommandDispenser : BaseCommand
	{
		readonly DateTimeFormatInfo dfi = new DateTimeFormatInfo()
		{ ShortDatePattern = "ddMMyy" };
		private string _expiryDate;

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
				// Returns DateTime.MinValue until ExpiryDate is set. The two-digit year is
				// resolved by the calendar of the format info.
				return _expiryDate == null ? DateTime.MinValue : DateTime.ParseExact(_expiryDate, dfi.ShortDatePattern, dfi);
			}
			set
			{
				_expiryDate = value.ToString(dfi.ShortDatePattern);
			}
		}

		public PCommandDispenser()
			: base()
		{
			MessageId = 'P';
			EAN = EANType.EAN13;
		}

		/// <summary>
		/// Copies only the two barcodes. The name, type, unit and expiry fields stay null, so
		/// ExpiryDate reads DateTime.MinValue.
		/// </summary>
		public PCommandDispenser(PMessageDispenser message) : base()
		{
			MessageId = 'P';
			Barcode = message.Barcode;
			Barcode7 = message.Barcode7;
			EAN = EANType.EAN13;
		}
	}
}
