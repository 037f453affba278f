/*
 * Holds one certificate's number, issuing organ, issue date and end date as plain get/set
 * properties over private fields.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.prinoTo
{
	/// <summary>
	/// Структура для сертификатов
	/// </summary>
	public class prinoToCert
	{
		private String cert_number;
		private String cert_organ;
		/// <summary>
		/// Both date fields are value types, so an unset certificate reports DateTime.MinValue, not
		/// null.
		/// </summary>
		private DateTime cert_date;
		private DateTime cert_end_date;

		public String CERT_NUMBER
		{
			get
			{
				return cert_number;
			}
			set
			{
				cert_number = value;
			}
		}

		public String CERT_ORGAN
		{
			get
			{
				return cert_organ;
			}
			set
			{
				cert_organ = value;
			}
		}

		public DateTime CERT_DATE
		{
			get
			{
				return cert_date;
			}
			set
			{
				cert_date = value;
			}
		}

		public DateTime CERT_END_DATE
		{
			get
			{
				return cert_end_date;
			}
			set
			{
				cert_end_date = value;
			}
		}
	}
}
