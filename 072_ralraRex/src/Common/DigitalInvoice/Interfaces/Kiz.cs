using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Interfaces;

namespace ralraRex.Common.DigitalInvoice.Interfaces
{
	/// <summary>
	/// Формат поля GTIN 14 (14 цифр) RUS. 01 Глобальный номер товарной продукции
	/// </summary>
	public class Kiz
	{
		public string Gtin { get; set; }

		public ISGTIN SGtin { get; set; }

		public string Barcode { get; set; }        
	}

	/// <summary>
	/// The ToString result is the identifier only; the CRC identifier is not included.
	/// </summary>
	public class SimpleSGTIN : ISGTIN
	{
		public string SGTIN_IDENTIFIER { get; set; }
		public string SGTIN_CRC_IDENTIFIER { get; set; }

		public override string ToString()
		{
			return SGTIN_IDENTIFIER;
		}
	}
}
