using System.Linq;
using DevExpress.XtraReports.UI;

namespace ralraRex.SmartBarCodeScan.Client
{
	/// <summary>
	/// Проверка штрих-кода товара: строится отчёт со штрих-кодом Barcode; верен штрих-код EAN-8 или EAN-13
	/// (цифры и верная контрольная цифра) либо EAN-128 (GS1: идентификаторы применения в скобках).
	/// </summary>
	public class XtraReportBarcodeValidate : XtraReport
	{
		private readonly XRBarCode barCode = new XRBarCode();

		public XtraReportBarcodeValidate()
		{
			DetailBand detail = new DetailBand();
			barCode.Name = "barCode";
			detail.Controls.Add(barCode);
			Bands.Add(detail);
		}

		public string Barcode
		{
			get { return barCode.Text; }
			set { barCode.Text = value ?? string.Empty; }
		}

		public bool IsValidBarcode()
		{
			string code = Barcode;
			if ((code.Length == 8 || code.Length == 13) && code.All(char.IsDigit))
				return CheckDigit(code) == code[code.Length - 1] - '0';
			return System.Text.RegularExpressions.Regex.IsMatch(code, @"^(\(\d{2,4}\)[\x21-\x7E-[()]]+)+$");
		}

		/// <summary>Контрольная цифра EAN: веса 3 и 1 справа налево, без последней цифры.</summary>
		private static int CheckDigit(string code)
		{
			int sum = 0;
			for (int i = code.Length - 2, weight = 3; i >= 0; i--, weight = 4 - weight)
				sum += (code[i] - '0') * weight;
			return (10 - sum % 10) % 10;
		}
	}
}
