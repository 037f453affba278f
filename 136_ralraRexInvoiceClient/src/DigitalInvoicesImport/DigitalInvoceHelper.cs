namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Security.Cryptography;
	using System.Text;
	using System.Windows.Forms;
	using Microsoft.VisualBasic;
	using ralraRex.Dictionary.BusinessObjects;
	using ralraRex.Dictionary.Server;
	using ralraRex.Invoice.BusinessObjects;

	/// <summary>
	/// Checksums of digital documents: a checksum text is hashed the way the invoice's
	/// own GetChecksum hashes it (MD5 of the UTF-8 bytes, 32 uppercase hex digits).
	/// </summary>
	public static class DigitalInvoceHelper
	{
		public static string CalculateMD5Hash(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hashBytes)
				{
					sb.Append(b.ToString("X2"));
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// КС проверяется у накладных поставщиков с признаком CHECK_CRC.
		/// </summary>
		public static bool CheckNecessityOfCRCVerification(long idContractorSupplier)
		{
			var supplier = new CONTRACTOR_BL().Load(idContractorSupplier) as CONTRACTOR;
			return supplier != null && supplier.CHECK_CRC;
		}

		/// <summary>
		/// Строка для расчёта КС приходной накладной - в том же виде, в каком отправитель считает её по
		/// своей расходной накладной: номер;дата;номер;дата и строки код;количество;цена без НДС;НДС,
		/// отсортированные по порядку символов.
		/// </summary>
		public static string GetChecksumData(INVOICE invoice)
		{
			var header = string.Join(";", new string[]
			{
				invoice.INCOMING_NUMBER,
				invoice.INCOMING_DATE.ToString("yyyy-MM-dd"),
				invoice.INCOMING_NUMBER,
				invoice.INCOMING_DATE.ToString("yyyy-MM-dd")
			});

			var goods = new List<string>();
			foreach (INVOICE_ITEM item in invoice.Items)
			{
				goods.Add(string.Join(";", new string[]
				{
					item.GOODS_CODE,
					item.QUANTITY.ToString("#0"),
					item.SUPPLIER_PRICE.ToString("#0.00", CultureInfo.InvariantCulture),
					item.SUPPLIER_VAT.ToString("#0")
				}));
			}
			goods.Sort(string.CompareOrdinal);

			return string.Join(";", new string[] { header, string.Join(";", goods) });
		}

		/// <summary>
		/// КС из документа (последние два знака хэша, "КС:7F" в названии документа) совпадает с КС накладной.
		/// </summary>
		public static bool IsChecksumValid(INVOICE invoice, string documentChecksum)
		{
			var hash = CalculateMD5Hash(GetChecksumData(invoice));
			return string.Equals(hash.Substring(hash.Length - 2), (documentChecksum ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Запрашивает КС из электронного документа и сверяет с накладной. Несовпадение можно провести
		/// только после подтверждения; пустой ввод отменяет проведение.
		/// </summary>
		public static CRCValidationResult ValidateDDigitalInvoceChecksum(INVOICE invoice)
		{
			var documentChecksum = Interaction.InputBox(
				"Введите контрольную сумму (КС) из названия электронного документа " + invoice.INCOMING_NUMBER + ":",
				"Проверка целостности электронной накладной", string.Empty);
			if (string.IsNullOrWhiteSpace(documentChecksum))
				return CRCValidationResult.CancelProcessing;

			if (IsChecksumValid(invoice, documentChecksum))
				return CRCValidationResult.ProceedWithValid;

			return MessageBox.Show("Контрольная сумма не совпадает с данными накладной. Провести накладную?",
					   "Проверка целостности электронной накладной", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes
				? CRCValidationResult.ProceedWithInvalid
				: CRCValidationResult.CancelProcessing;
		}
	}
}
