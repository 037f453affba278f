/*
 * Command 'I' that carries one item input with order, packing list, barcode, batch, quantity,
 * expiry, state and text. It can be built empty or copied from an IMessageDispenser.
 */
using System;
using System.Globalization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Dispenser.Messages;

namespace ralraRex.StockRobot.Dispenser.Commands
{
	public class ICommandDispenser : BaseCommand
	{
		public int OrderNumber { get; set; }

		public string PackingListNumber { get; set; }

		public string BarCode { get; set; }

		public string BatchNumber { get; set; }

		public decimal Quantity { get; set; }

		private string _expiryDate;

        /// <summary>
        /// ExpiryDate and Date share one backing string. This class writes it with the pattern
        /// "ddMMyyyy", while IMessageConsis and PCommandDispenser use "ddMMyy".
        /// </summary>
        public DateTime ExpiryDate
		{
			get
			{
				DateTimeFormatInfo dfi = new DateTimeFormatInfo()
				{ ShortDatePattern = "ddMMyyyy" };
				// Returns DateTime.MinValue when no date is set. Any other string must be exactly
				// eight digits in ddMMyyyy form, or ParseExact throws.
				return _expiryDate == null ? DateTime.MinValue : DateTime.ParseExact(_expiryDate, dfi.ShortDatePattern, dfi);
			}
			set
			{
                _expiryDate = value.ToString("ddMMyyyy");
			}
		}

        public String Date
        {
            get
            {
                return _expiryDate;
            }
            set
            {
                _expiryDate = value;
            }
        }

		public ICommandState State { get; set; }

		public string Text { get; set; }

		public ICommandDispenser()
			: base()
		{
			MessageId = 'I';
		}

		/// <summary>
		/// Copies the message field by field. The expiry is passed as a DateTime and stored again
		/// in this class's eight-digit form. A null Text becomes an empty string.
		/// </summary>
		public ICommandDispenser(IMessageDispenser message)
			: this()
		{
			RequesterNumber = message.RequesterNumber;
			OrderNumber = message.OrderNumber;
			BarCode = message.BarCode;
			Quantity = message.Quantity;
			BatchNumber = message.BatchNumber;
			ExpiryDate = message.ExpiryDate;
			PackingListNumber = message.PackingListNumber;
			Text = string.IsNullOrEmpty(message.Text) ? string.Empty : message.Text;
		}
	}
}
