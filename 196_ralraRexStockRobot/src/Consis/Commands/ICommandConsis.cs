/*
 * Command with message id 'I' that carries an order, a packing list, an item code, a batch, a
 * quantity, an expiry date, a state and text. ExpiryDate and Date are two views of one stored
 * string. One constructor copies all fields except the state from an incoming message.
 */
using System;
using System.Globalization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Consis.Messages;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class ICommandConsis : BaseCommand
    {
        public int OrderNumber { get; set; }
		public string PackingListNumber { get; set; }
        public string Code { get; set; }
        public string BatchNumber { get; set; }
        public decimal Quantity { get; set; }

        /// <summary>
        /// The date lives only as text. Setting ExpiryDate writes the text, and reading it parses
        /// the text back, so a Date value that is not in the expected format makes this getter
        /// throw.
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                // Parsing uses the exact format ddMMyy, so 31 December 2025 is stored as "311225".
                return DateTime.ParseExact(_expiryDate, "ddMMyy", CultureInfo.InvariantCulture);
            }
            set { _expiryDate = value.ToString("ddMMyy"); }
        }

        /// <summary>
        /// Gets or sets the raw text directly with no check. This is the way to hold a value that
        /// ExpiryDate could not parse.
        /// </summary>
        public string Date
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        private string _expiryDate;

        public ICommandState State { get; set; }

        public string Text { get; set; }

        public ICommandConsis()
        {
            MessageId = 'I';
        }

        /// <summary>
        /// The expiry date goes through the ExpiryDate setter, so Date ends up as six digits. A
        /// null or empty message text becomes an empty string. State is not copied from the
        /// message.
        /// </summary>
        public ICommandConsis(IMessageConsis message)
        {
            MessageId = 'I';
            RequesterNumber = message.RequesterNumber;
            OrderNumber = message.OrderNumber;
            Code = message.Code;
            Quantity = message.Quantity;
            BatchNumber = message.BatchNumber;
            ExpiryDate = message.ExpiryDate;
            PackingListNumber = message.PackingListNumber;
            Text = string.IsNullOrEmpty(message.Text) ? string.Empty : message.Text;
        }
    }
}
