/*
 * The 'i' message carries one incoming item: order, packing list, code, batch, quantity, expiry
 * and state. Code returns ArticleNumber first and falls back to the private BarCode, which only
 * SetBarCode writes. The BatchNumber setter rewrites some first letters to Latin capitals.
 * ExpiryDate and Date share one "ddMMyy" string.
 */
using System;
using System.Globalization;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Consis.Messages
{
	public class IMessageConsis : BaseMessage
	{
		readonly DateTimeFormatInfo dfi = new DateTimeFormatInfo()
		{ ShortDatePattern = "ddMMyy" };

		public int OrderNumber { get; set; }

		public string PackingListNumber { get; set; }

		private string BarCode { get; set; }

		public string ArticleNumber { get; set; }

		/// <summary>
		/// Example: with ArticleNumber "" and BarCode "123", Code is "123". When both are null or
		/// empty, Code is "".
		/// </summary>
		public string Code
		{
			get
			{
				if (!string.IsNullOrEmpty(ArticleNumber))
				{
					return ArticleNumber;
				}
				if (!string.IsNullOrEmpty(BarCode))
				{
					return BarCode;
				}
				return string.Empty;
			}
		}

		public void SetBarCode(string barCode)
		{
			this.BarCode = barCode;
		}

		private string _batchNumber;

		public string BatchNumber
		{
			get
			{
				return _batchNumber;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					// r, к and К share the R key in the Russian keyboard layout; ы/S and в/D
					// follow the same rule below. Only the first character is replaced, the change
					// is logged, and an uppercase Latin R, S or D is kept as is.
					if (value[0] == 'r' || value[0] == 'к' || value[0] == 'К')
					{
						var charMass = value.ToCharArray();
						Logger.LogMessage(String.Format("IMessageConsis: Произошла автозамена символа {0} на 'R'", charMass[0]));
						charMass[0] = 'R';
						_batchNumber = new string(charMass);
					}
					else if (value[0] == 's' || value[0] == 'ы' || value[0] == 'Ы')
					{
						var charMass = value.ToCharArray();
						Logger.LogMessage(String.Format("IMessageConsis: Произошла автозамена символа {0} на 'S'", charMass[0]));
						charMass[0] = 'S';
						_batchNumber = new string(charMass);
					}
					else if (value[0] == 'd' || value[0] == 'в' || value[0] == 'В')
					{
						var charMass = value.ToCharArray();
						Logger.LogMessage(String.Format("IMessageConsis: Произошла автозамена символа {0} на 'D'", charMass[0]));
						charMass[0] = 'D';
						_batchNumber = new string(charMass);
					}
					else
					{
						_batchNumber = value;
					}
				}
				else
				{
						// Null and empty values are stored unchanged.
						_batchNumber = value;
				}
			}
		}

		public decimal Quantity { get; set; }

		public DateTime ExpiryDate
		{
			get
			{
				// Returns DateTime.MinValue when no date is set. A string written through Date
				// that is not six digits in ddMMyy form makes ParseExact throw a FormatException.
				return _expiryDate == null ? DateTime.MinValue : DateTime.ParseExact(_expiryDate, this.dfi.ShortDatePattern, this.dfi);
			}
			set
			{
				_expiryDate = value.ToString(this.dfi.ShortDatePattern);
			}
		}

    private string _expiryDate;
    /// <summary>
    /// Gives raw access to the expiry string, so setting it directly changes what ExpiryDate
    /// parses.
    /// </summary>
    public string Date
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

		public IMessageState State { get; set; }

		public string Text { get; set; }

		public IMessageConsis()
			: base()
		{
			MessageId = 'i';
			Text = string.Empty;
		}
	}
}
