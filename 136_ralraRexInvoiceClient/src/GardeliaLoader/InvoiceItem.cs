/*
 * Holds one invoice line: goods identity, batch data, certificates, quantity, and producer and
 * supplier prices and amounts. Fill reads it from a key-to-text map, parsing certificates and
 * dates. It then derives whichever of price, amount and VAT rate the map left out, and passes each
 * price/VAT/amount triple through SstLoader.CheckPrice; Serialize writes the result as child
 * nodes. The derivation tests fields for zero, so values left by an earlier Fill on the same
 * instance take part in it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.GardeliaLoader
{
	public class InvoiceItem
	{
		private string goods_code, goods_name;
		/// <summary>
		/// A null here means the map gave no usable IMPORTANT value, and Serialize then omits the
		/// element; the same holds for registerPrice.
		/// </summary>
		private bool? important = null;
        private decimal? registerPrice = null;
		private string producer, country, barcode, cd_number, series_number;
		/// <summary>
		/// MinValue stands for a missing or unparsable best-before date.
		/// </summary>
		private DateTime best_before = DateTime.MinValue;

		private decimal quantity;

		/// <summary>
		/// supplier_vat is a percent such as 20, not a fraction: Fill links the two kinds of price
		/// as supplier_price = supplier_price0 × (1 + supplier_vat / 100).
		/// </summary>
		private decimal producer_price0, producer_price, supplier_vat, supplier_price0, supplier_price, supplier_sum0, supplier_svat, supplier_sum;

		private string reg_cert_name;
		private DateTime reg_cert_date;
		private string reg_cert_organ;

		/// <summary>
		/// LoadCectificates only ever appends to this list, so repeated loads accumulate
		/// certificates.
		/// </summary>
		private List<CertificateItem> certificates = new List<CertificateItem>();

		/// <summary>
		/// IMPORTANT, REGISTER_PRICE and PRODUCER_RELEASE_DATE are added only when they hold a
		/// value. AddNode is called for every other field even when it is null, zero or MinValue,
		/// and the certificates sit between SERIES_NUMBER and QUANTITY.
		/// </summary>
		public void Serialize(XmlNode root)
		{
			Utils.AddNode(root, "GOODS_CODE", GOODS_CODE);
			Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
            if (IMPORTANT != null)
			    Utils.AddNode(root, "IMPORTANT", IMPORTANT.Value);
            if(this.registerPrice != null)
                Utils.AddNode(root, "REGISTER_PRICE", this.registerPrice.Value);
			Utils.AddNode(root, "PRODUCER", PRODUCER);
			Utils.AddNode(root, "COUNTRY", COUNTRY);
			Utils.AddNode(root, "BARCODE", BARCODE);
			Utils.AddNode(root, "CD_NUMBER", CD_NUMBER);
			Utils.AddNode(root, "BEST_BEFORE", BEST_BEFORE);
			Utils.AddNode(root, "SERIES_NUMBER", SERIES_NUMBER);

			// CERTIFICATES is added even with no certificates, with one CERTIFICATE child per
			// entry.
			var certRoot = Utils.AddNode(root, "CERTIFICATES", null);
			foreach (var cert in certificates)
			{
				var node = Utils.AddNode(certRoot, "CERTIFICATE", null);
				cert.Serialize(node);
			}

			Utils.AddNode(root, "QUANTITY", QUANTITY);
			Utils.AddNode(root, "PRODUCER_PRICE0", PRODUCER_PRICE0);
			Utils.AddNode(root, "PRODUCER_PRICE", PRODUCER_PRICE);
			Utils.AddNode(root, "SUPPLIER_VAT", SUPPLIER_VAT);
			Utils.AddNode(root, "SUPPLIER_PRICE0", SUPPLIER_PRICE0);
			Utils.AddNode(root, "SUPPLIER_PRICE", SUPPLIER_PRICE);
			Utils.AddNode(root, "SUPPLIER_SUM0", SUPPLIER_SUM0);
			Utils.AddNode(root, "SUPPLIER_SVAT", SUPPLIER_SVAT);
			Utils.AddNode(root, "SUPPLIER_SUM", SUPPLIER_SUM);

			Utils.AddNode(root, "REG_CERT_NAME", REG_CERT_NAME);
			Utils.AddNode(root, "REG_CERT_DATE", REG_CERT_DATE);
			Utils.AddNode(root, "REG_CERT_ORGAN", REG_CERT_ORGAN);
			if (PRODUCER_RELEASE_DATE != null)
				Utils.AddNode(root, "PRODUCER_RELEASE_DATE", PRODUCER_RELEASE_DATE.Value);
		}

		/// <summary>
		/// Records are separated by character 0x7F, and each record is split on '^'. In the 3- and
		/// 4-part forms the first part is ignored; 4 parts give number, date and organ, and a
		/// single part is taken as the organ alone. Records with 2 or more than 4 parts are
		/// dropped. Null or empty input adds nothing, but an empty record, such as after a trailing
		/// separator, still adds a certificate with an empty organ.
		/// </summary>
		public void LoadCectificates(string val)
		{
			if (String.IsNullOrEmpty(val))
				return;
			var certs = val.Split('\x7F');
			foreach (var c in certs)
			{
				var lst = c.Split('^');
				if (lst.Length == 3)
				{
					var cert = new CertificateItem();
					cert.CERT_NUMBER = lst[1];
					var tmp = lst[2].TrimStart();
					// In the 3-part form the date and issuing organ share one part, separated by
					// the first space; leading spaces are skipped, so "
					// 01.02.2020 Organ" gives date 01.02.2020 and organ "Organ". Without a space
					// only the number is set.
					var index = tmp.IndexOf(' ');
					if (index > 0)
					{
						cert.CERT_DATE = tmp.Substring(0, index).GetDate();
						cert.CERT_ORGAN = tmp.Substring(index + 1);
					}
					certificates.Add(cert);
				}
				else if (lst.Length == 4)
				{
					var cert = new CertificateItem();
					cert.CERT_NUMBER = lst[1];
					cert.CERT_DATE = lst[2].GetDate();
					cert.CERT_ORGAN = lst[3];
					certificates.Add(cert);
				}
				else if (lst.Length == 1)
				{
					var cert = new CertificateItem();
					cert.CERT_ORGAN = lst[0];
					certificates.Add(cert);
				}
			}
		}

        /// <summary>
        /// vatKof multiplies the parsed SUPPLIER_VAT percent; with vatKof -1, "-20%" gives 20.
        /// After reading, a missing SUPPLIER_PRICE triggers derivation of prices and sums from the
        /// amounts. A missing SUPPLIER_VAT is then computed from amounts or prices. Finally the
        /// producer prices, the supplier prices and the supplier amounts are each reconciled by
        /// SstLoader.CheckPrice at that rate.
        /// </summary>
        public void Fill(Dictionary<string, string> mapDict, decimal vatKof)
        {
            string tmpstr = null;
            bool vatfromfield = true;
            bool quantitybabyprice = false;
            if (mapDict.TryGetValue("CERTIFICATE", out tmpstr))
                LoadCectificates(tmpstr);
            if (mapDict.TryGetValue("GOODS_CODE", out tmpstr))
                goods_code = tmpstr;
            if (mapDict.TryGetValue("GOODS_NAME", out tmpstr))
                goods_name = tmpstr;
            // An empty IMPORTANT value leaves important null, whereas registerPrice becomes
            // non-null whenever its key is present.
            if (mapDict.TryGetValue("IMPORTANT", out tmpstr) && !string.IsNullOrEmpty(tmpstr))
                important = tmpstr.GetBoolExact();
            if (mapDict.TryGetValue("REGISTER_PRICE", out tmpstr))
                this.registerPrice = tmpstr.GetDecimal();
            if (mapDict.TryGetValue("PRODUCER", out tmpstr))
                producer = tmpstr;
            if (mapDict.TryGetValue("COUNTRY", out tmpstr))
                country = tmpstr;
            if (mapDict.TryGetValue("BARCODE", out tmpstr))
                barcode = tmpstr;
            if (mapDict.TryGetValue("CD_NUMBER", out tmpstr))
                cd_number = tmpstr;
            if (mapDict.TryGetValue("SERIES_NUMBER", out tmpstr))
                series_number = tmpstr;
            // BEST_BEFORE goes through the private GetDate below rather than the GetDate string
            // extension used for the other dates.
            if (mapDict.TryGetValue("BEST_BEFORE", out tmpstr))
                best_before = GetDate(tmpstr);
            if (mapDict.TryGetValue("QUANTITY", out tmpstr))
                quantity = tmpstr.GetDecimal();
            // vatfromfield records whether the rate came from the map; when it is false, the rate
            // is worked out from sums or prices further down.
            if (mapDict.TryGetValue("SUPPLIER_VAT", out tmpstr))
                supplier_vat = vatKof * GetPercent(tmpstr); // иначе НДС мог записыватся со знаком минус
            else
                vatfromfield = false;
            if (mapDict.TryGetValue("PRODUCER_PRICE0", out tmpstr))
                producer_price0 = tmpstr.GetDecimal();
            if (mapDict.TryGetValue("PRODUCER_PRICE", out tmpstr))
                producer_price = tmpstr.GetDecimal();
            if (mapDict.TryGetValue("SUPPLIER_PRICE0", out tmpstr))
                supplier_price0 = tmpstr.GetDecimal();
            else quantitybabyprice = false;
            // quantitybabyprice is true only when SUPPLIER_PRICE is in the map, and only then is
            // the derivation block below skipped.
            if (mapDict.TryGetValue("SUPPLIER_PRICE", out tmpstr))
            {
                supplier_price = tmpstr.GetDecimal();
                quantitybabyprice = true;
            }
            if (mapDict.TryGetValue("SUPPLIER_SUM0", out tmpstr))
                supplier_sum0 = tmpstr.GetDecimal();
            if (mapDict.TryGetValue("SUPPLIER_SVAT", out tmpstr))
                supplier_svat = tmpstr.GetDecimal();
            if (mapDict.TryGetValue("SUPPLIER_SUM", out tmpstr))
                supplier_sum = tmpstr.GetDecimal();

            if (mapDict.TryGetValue("REG_CERT_NAME", out tmpstr))
                reg_cert_name = tmpstr.GetString();
            if (mapDict.TryGetValue("REG_CERT_ORGAN", out tmpstr))
                reg_cert_organ = tmpstr.GetString();
            if (mapDict.TryGetValue("REG_CERT_DATE", out tmpstr))
                reg_cert_date = tmpstr.GetDate();
            if (mapDict.TryGetValue("PRODUCER_RELEASE_DATE", out tmpstr))
            {
                var dt = tmpstr.GetDate();
                if (dt != DateTime.MinValue)
                    PRODUCER_RELEASE_DATE = dt;
            }

            // Example without SUPPLIER_PRICE, using vatKof 1 on a fresh item: SUPPLIER_SUM0 = 200,
            // QUANTITY = 4 and SUPPLIER_VAT = 10 give supplier_price0 = 50, supplier_price = 50 ×
            // 1.1 = 55 and supplier_sum = 220, while supplier_sum0 stays 200. Nothing is derived
            // when quantity is 0 or both sums are 0.
            if (!quantitybabyprice)
            {
                if (supplier_sum > 0 || supplier_sum0 > 0)
                {
                    if (quantity > 0)
                    {
                        if (supplier_sum > 0)
                            supplier_price = (supplier_sum) / (quantity);
                        if (supplier_sum0 > 0)
                            supplier_price0 = (supplier_sum0) / (quantity);
                        // A price derived from a sum takes precedence; the VAT rate fills in only
                        // the side that is still zero.
                        if (supplier_price == 0 && supplier_price0 > 0 && supplier_vat > 0)
                            supplier_price = supplier_price0 * ((supplier_vat / 100) + 1);
                        if (supplier_price0 == 0 && supplier_price > 0 && supplier_vat > 0)
                            supplier_price0 = supplier_price / ((supplier_vat / 100) + 1);

                        if (supplier_sum == 0)
                            supplier_sum = supplier_price * quantity;
                        if (supplier_sum0 == 0)
                            supplier_sum0 = supplier_price0 * quantity;
                    }
                }
            }
						// tmp1 and tmp2 occupy the by-ref middle slot of CheckPrice. Whatever it
						// leaves in tmp2, times quantity, fills a zero supplier_svat, while tmp1
						// is discarded.
						decimal tmp1 = 0, tmp2 = 0;
						// Without a rate from the map, the rate comes from the ratio of the
						// amounts. If supplier_price0 is non-zero, it is then overridden by the
						// ratio of the prices, rounded to whole percent through Utils.Round. For
						// example, sums 120 and 100 give (1.2 − 1) × 100 = 20.
						if(supplier_sum0 != 0 && !vatfromfield)
							supplier_vat = Utils.Round((((supplier_sum / supplier_sum0) - 1) * 100), 0);
						if (supplier_price0 != 0 && !vatfromfield)
							supplier_vat = Utils.Round((((supplier_price / supplier_price0) - 1) * 100), 0);

						SstLoader.CheckPrice(ref producer_price0, ref tmp1, ref producer_price, supplier_vat);
						SstLoader.CheckPrice(ref supplier_price0, ref tmp2, ref supplier_price, supplier_vat);

						// Sums still zero at this point, including when SUPPLIER_PRICE was
						// supplied, are filled from the checked unit prices.
						if (supplier_sum == 0)
							supplier_sum = supplier_price * quantity;
						if (supplier_svat == 0)
							supplier_svat = tmp2 * quantity;
						if (supplier_sum0 == 0)
							supplier_sum0 = supplier_price0 * quantity;

						// The amounts are reconciled last, after every zero sum and VAT amount has
						// been filled.
						SstLoader.CheckPrice(ref supplier_sum0, ref supplier_svat, ref supplier_sum, supplier_vat);
        }

		/// <summary>
		/// Strips every '%' and the surrounding spaces before parsing, so "20 %" gives 20; null
		/// gives 0.
		/// </summary>
		private decimal GetPercent(string val)
		{
			if (val == null)
				return 0;
			val = val.Replace("%", "").Trim();
			return val.GetDecimal();
		}

		/// <summary>
		/// Accepts a DateTime as it is and tries string patterns in this order: day, month, year
		/// with time (only an optional T between date and time), then day, month, four-digit year,
		/// then year, month, day, then day, month, two-digit year, and last month with a two-digit
		/// year. A match that is not a real calendar date, such as 31.02.2021, returns MinValue.
		/// </summary>
		private DateTime GetDate(object value)
		{
			if (value == null)
				return DateTime.MinValue;
			if (value is DateTime)
				return (DateTime)value;
			if (value is string)
			{
				string tmp = ((string)value).Trim();
				System.Text.RegularExpressions.Regex rex1 = new System.Text.RegularExpressions.Regex(@"^(?<Day>\d{2})(.|/|\\)(?<Month>\d{2})(.|/|\\)(?<Year>\d{4})[T]?(?<Hour>\d{2}):(?<Min>\d{2}):(?<Sec>\d{2})$");
				System.Text.RegularExpressions.Regex rex2 = new System.Text.RegularExpressions.Regex(@"^(?<Day>\d{2})(.|/|\\)(?<Month>\d{2})(.|/|\\)(?<Year>\d{4})$");
				System.Text.RegularExpressions.Regex rex3 = new System.Text.RegularExpressions.Regex(@"^(?<Year>\d{4})(.|/|\\)(?<Month>\d{2})(.|/|\\)(?<Day>\d{2})$");
				System.Text.RegularExpressions.Regex rex4 = new System.Text.RegularExpressions.Regex(@"^(?<Day>\d{2})(.|/|\\)(?<Month>\d{2})(.|/|\\)(?<Year>\d{2})$");
				System.Text.RegularExpressions.Regex rex5 = new System.Text.RegularExpressions.Regex(@"^(?<Month>\d{2})(.|/|\\)(?<Year>\d{2})$");

				{
					if (rex1.IsMatch(tmp))
					{
						System.Text.RegularExpressions.Match match = rex1.Match(tmp);

						int year = int.Parse(match.Groups["Year"].Value);
						int month = int.Parse(match.Groups["Month"].Value);
						int day = int.Parse(match.Groups["Day"].Value);
						int hour = int.Parse(match.Groups["Hour"].Value);
						int min = int.Parse(match.Groups["Min"].Value);
						int sec = int.Parse(match.Groups["Sec"].Value);

						DateTime dt = DateTime.MinValue;
						try
						{
							dt = new DateTime(year, month, day, hour, min, sec);
						}
						catch (Exception ex)
						{
						}
						return dt;
					}
				}
				{
					if (rex2.IsMatch(tmp))
					{
						System.Text.RegularExpressions.Match match = rex2.Match(tmp);

						int year = int.Parse(match.Groups["Year"].Value);
						int month = int.Parse(match.Groups["Month"].Value);
						int day = int.Parse(match.Groups["Day"].Value);

						DateTime dt = DateTime.MinValue;
						try
						{
							dt = new DateTime(year, month, day);
						}
						catch (Exception ex)
						{
						}
						return dt;
					}
				}
				{
					if (rex3.IsMatch(tmp))
					{
						System.Text.RegularExpressions.Match match = rex3.Match(tmp);

						int year = int.Parse(match.Groups["Year"].Value);
						int month = int.Parse(match.Groups["Month"].Value);
						int day = int.Parse(match.Groups["Day"].Value);

						DateTime dt = DateTime.MinValue;
						try
						{
							dt = new DateTime(year, month, day);
						}
						catch (Exception ex)
						{
						}
						return dt;
					}
				}
				{
					if (rex4.IsMatch(tmp))
					{
						System.Text.RegularExpressions.Match match = rex4.Match(tmp);

						string year = match.Groups["Year"].Value;
						// A two-digit year takes its century from the current year, so in any year
						// 20xx "24" becomes 2024.
						year = (DateTime.Now.ToString("yyyy")).Substring(0, 2) + year;
						int y = int.Parse(year);
						int month = int.Parse(match.Groups["Month"].Value);
						int day = int.Parse(match.Groups["Day"].Value);

						DateTime dt = DateTime.MinValue;
						try
						{
							dt = new DateTime(y, month, day);
						}
						catch (Exception ex)
						{
						}
						return dt;
					}
				}
				{
					if (rex5.IsMatch(tmp))
					{
						System.Text.RegularExpressions.Match match = rex5.Match(tmp);

						string year = match.Groups["Year"].Value;
						year = (DateTime.Now.ToString("yyyy")).Substring(0, 2) + year;
						int y = int.Parse(year);
						// With no day given, the day is the month's last day in the current
						// culture's calendar, so "02.24" gives 29 February 2024.
						int month = int.Parse(match.Groups["Month"].Value);
						DateTime dt = DateTime.MinValue;
						try
						{
							// перестраховаться на случай отсутствия дня
							int day = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(y, month); ;
							dt = new DateTime(y, month, day);
						}
						catch (Exception ex)
						{
						}
						return dt;
					}
				}
			}
			// Reached for values that are neither string nor DateTime, and for strings matching
			// none of the patterns.
			return DateTime.MinValue;

		}


		public string SERIES_NUMBER { get { return series_number; } }
		public DateTime BEST_BEFORE { get { return best_before; } }
		public string BARCODE { get { return barcode; } }
		public string CD_NUMBER { get { return cd_number; } }
		public List<CertificateItem> CERTIFICATES { get { return certificates; } }
		public decimal SUPPLIER_SUM0 { get { return supplier_sum0; } }
		public decimal SUPPLIER_SVAT { get { return supplier_svat; } }
		public decimal SUPPLIER_SUM { get { return supplier_sum; } }
		public decimal SUPPLIER_VAT { get { return supplier_vat; } }
		public decimal PRODUCER_PRICE0 { get { return producer_price0; } }
		public decimal PRODUCER_PRICE { get { return producer_price; } }
		public decimal SUPPLIER_PRICE0 { get { return supplier_price0; } }
		public decimal SUPPLIER_PRICE { get { return supplier_price; } }
        public string GOODS_CODE { get { return goods_code; } }
        public string GOODS_NAME { get { return goods_name; } }
        public bool? IMPORTANT { get { return important; } }
        public decimal? REGISTER_PRICE { get { return this.registerPrice; } }
        public string PRODUCER { get { return producer; } }
        public string COUNTRY { get { return country; } }
        public decimal QUANTITY { get { return quantity; } }
        public string REG_CERT_NAME { get { return reg_cert_name; } }
        public DateTime REG_CERT_DATE { get { return reg_cert_date; } }
        public string REG_CERT_ORGAN { get { return reg_cert_organ; } }
		/// <summary>
		/// Stays null unless Fill parses a date other than MinValue, and Serialize omits the
		/// element while it is null.
		/// </summary>
		public DateTime? PRODUCER_RELEASE_DATE { get; private set; } = null;
	}
}
