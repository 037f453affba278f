/*
 * Parses SST invoice text files into a single digital invoice. The file is read line by line in
 * the windows-1251 encoding. A "[Header]" or "[Body]" marker line switches the current section.
 * Lines after [Header] are split on ';' and overwrite the invoice header fields. Lines after
 * [Body] each become one SSTDigitalInvoiceItem, which is appended to the invoice and added to its
 * running sum. Parse helpers at the end of the class turn text into numbers and dates. Subclasses
 * only change MaxHeaderLength, the minimum number of header fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    class SSTReaderBase : DigitalInvoiceReaderBase
    {
        private const string FILE_MASK = "*.sst";
        /// <summary>
        /// The code page must be registered for Encoding.GetEncoding to find it on the running
        /// platform; otherwise opening the file fails.
        /// </summary>
        private const string ENCODING = "windows-1251";
        private const string DATE_FORMAT = "dd.MM.yyyy";
        private const string DATE_TIME_FORMAT = "dd.MM.yyyy HH:mm:ss";
        private const string DECIMAL_SEPARATOR = ".";
		
        /// <summary>
        /// The control character 127 separates several certificates packed into one body column.
        /// </summary>
        private readonly char CERTIFICATES_SEPARATOR = (char) 127;
        /// <summary>
        /// Splits one certificate into series number, certificate number and a "date issuer" part.
        /// </summary>
        private const char CERT_PARTS_SEPARATOR = '^';
        /// <summary>
        /// Separates the certification date from the issuer name inside the third certificate part.
        /// </summary>
        private const char DATE_CERTIFIER_SEPARATOR = ' ';

        /// <summary>
        /// Shared by all reader instances; only GetInt reads numberFormatInfo, and GetDateTime
        /// passes dateFormatInfo to exact-format parsing.
        /// </summary>
        private static readonly NumberFormatInfo numberFormatInfo;
        private static readonly DateTimeFormatInfo dateFormatInfo;

        /// <summary>
        /// Sets '.' as the decimal separator and a space as the group separator before any instance
        /// exists.
        /// </summary>
        static SSTReaderBase()
        {
            numberFormatInfo = new NumberFormatInfo();
            dateFormatInfo = new DateTimeFormatInfo();

            numberFormatInfo.NumberDecimalSeparator = DECIMAL_SEPARATOR;
            numberFormatInfo.NumberGroupSeparator = " ";
        }

        /// <summary>
        /// None is the state before the first marker; any data line seen in that state makes the
        /// whole file invalid.
        /// </summary>
        private enum EFileParts
        {
            None = 0,
            Header,
            Body
        }

        /// <summary>
        /// Repeats the separator settings of the static constructor. A MaxHeaderLength of 0
        /// disables the header field-count check.
        /// </summary>
        public SSTReaderBase(ImportArgs pSupplier)
            : base(pSupplier)
        {
            MaxHeaderLength = 0;

            numberFormatInfo.NumberDecimalSeparator = DECIMAL_SEPARATOR;

            numberFormatInfo.NumberGroupSeparator = " ";
        }

        /// <summary>
        /// Minimum number of ';' fields a header line must have. Example: with 9, a header line of
        /// 8 fields throws a FormatException.
        /// </summary>
        protected int MaxHeaderLength { get; set; }

        public override string FileMask
        {
            get
            {
                return FILE_MASK;
            }
        }

        /// <summary>
        /// The context data is ignored; parsing depends only on the file content.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            return Read(filePath);
        }

        /// <summary>
        /// Always returns a list holding exactly one invoice, even when the body section has no
        /// item lines. A FormatException thrown while reading is rethrown as a FormatException
        /// naming the file. Other exceptions, such as those raised by the field converters, pass
        /// out unchanged.
        /// </summary>
        public IList<IDigitalInvoice> Read(string filePath)
        {
			IList<SSTDigitalInvoice> ders = new List<SSTDigitalInvoice>();
            // Created before the file is opened, so header and body lines fill the same object;
            // repeated header lines overwrite earlier values.
            SSTDigitalInvoice der = new SSTDigitalInvoice();
			ders.Add(der);
			
            try
            {
                using (var reader = new StreamReader(filePath, Encoding.GetEncoding(ENCODING)))
                {
					string line;
                    EFileParts efp = EFileParts.None;
					while ((line = reader.ReadLine()) != null)
					{
                        // Empty lines and lines starting with '-' are skipped in every section.
                        if (line.Length > 0 && line[0] != '-')
                        {
                            if (line.Trim() == "[Header]")
                            {
                                efp = EFileParts.Header;
                            }
                            else if (line.Trim() == "[Body]")
                            {
                                efp = EFileParts.Body;
                            }
                            else
                            {
                                // Any line that is not a marker is parsed according to the last
                                // marker seen.
                                switch (efp)
                                {
                                    case EFileParts.Header:
                                        ReadDigitalInvoiceHeader(line, der);
                                        break;
                                    case EFileParts.Body:
                                        IDigitalInvoiceItem diInv = ReadDigitalInvoiceItem(line);
                                        // Uses the rounded price with VAT. Example: quantity 2 at
                                        // 10.50 adds 21.00 to SumByItems.
                                        der.SumByItems += diInv.SupplierPrice * diInv.Quantity;
                                        der.Items.Add(diInv);
                                        break;
                                    default:
                                        // This throws a FormatException, which the catch below
                                        // wraps once more with the same file message.
                                        ThrowIncorrectFormatException(filePath);
                                        break;
                                }
                            }
                        }
					}

                    // A file whose last marker is [Header], or that has no markers, is rejected
                    // even if it parsed without errors.
                    if (efp != EFileParts.Body)
                    {
                        ThrowIncorrectFormatException(filePath);	
                    }

                }
            }
            catch (FormatException ex)
            {
                // Keeps the original parse error as the inner exception.
                ThrowIncorrectFormatException(filePath, ex);
            }

            // Copies the typed list into the interface-typed list the base contract returns.
            var result = new List<IDigitalInvoice>();
			foreach(SSTDigitalInvoice i in ders)
				result.Add(i);
            
			return result;
        }

        /// <summary>
        /// Columns 0 to 18 are guaranteed by the length check. Optional trailing columns 25 to 28
        /// may be absent. Columns 8, 10, 14 and 19 to 24 are not read. Code, name, quantity and
        /// price with VAT are mandatory: their failures are wrapped with a message. Most other
        /// columns fall back to an empty or null value.
        /// </summary>
        private IDigitalInvoiceItem ReadDigitalInvoiceItem(string line)
        {
			string[] lineArgs = line.Split(new [] { ';' });
            // Fewer than 19 fields raises a FormatException, which Read turns into the file-level
            // format error.
            if (lineArgs.Length < 19)
                throw new FormatException("В спецификации менее 19 полей");

            var result = new SSTDigitalInvoiceItem();
            try
            {
                result.GoodsCode = lineArgs[0].Trim();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Товар: Не удалось сконвертировать Код товара - [{0}]", lineArgs[0]), ex);
            }

            try
            {
                result.Goods = lineArgs[1].Trim();
            }
            catch (Exception ex)
            {
                // The error messages for name, quantity and price all quote the goods code from
                // column 0, not the failing column.
                throw new Exception(String.Format("Товар: Не удалось сконвертировать Наименование товара - [{0}]", lineArgs[0]), ex);
            }

            try
            {
                result.Manufacturer = lineArgs[2].Trim();
            }
            catch
            {
                result.Manufacturer = String.Empty;
            }

            try
            {
                result.Country = lineArgs[3].Trim();
            }
            catch
            {
                result.Country = String.Empty;
            }

            try
            {   
                result.Quantity = GetDecimal(lineArgs[4]);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Товар: Не удалось сконвертировать Количество товара - [{0}]", lineArgs[0]), ex);
            }

            try
            {
                // Math.Round uses banker's rounding here. Example: 12.345 becomes 12.34 and 12.355
                // becomes 12.36.
                result.SupplierPrice = Math.Round(GetDecimal(lineArgs[5]), 2);
            }
            catch (Exception ex) 
            {
                throw new Exception(String.Format("Товар: Не удалось сконвертировать Цену товара (от поставщика с НДС) - [{0}]", lineArgs[0]), ex);
            }

            try
            {
                // An empty column gives null, which becomes 0. Unparseable text also falls back to
                // 0.
                var price  = GetNullableDecimal(lineArgs[6]);
				result.ManufacturerPriceWithoutVat = Math.Round(price ?? 0, 2);
            }
            catch
            {
                result.ManufacturerPriceWithoutVat=0;
            }


            try
            {
                result.SupplierPriceWithoutVat = Math.Round(GetDecimal(lineArgs[7]), 2);
            }
            catch
            {
                result.SupplierPriceWithoutVat = 0;
            }

            try
            {
                // The markup is stored without rounding; empty gives null, and FillInvoiceItem
                // later turns null into 0.
                result.MarkUp = (GetNullableDecimal(lineArgs[9]));
            }
            catch
            {
                result.MarkUp = null;
            }

            try
            {
                result.GTD = lineArgs[11].Trim();
            }
            catch
            {
                result.GTD = String.Empty;
            }

            // Not guarded: an exception from certificate parsing leaves this method and aborts the
            // item.
            result.Certificates.AddRange(ReadCertificates(lineArgs[12]));

            try
            {
                result.Series = lineArgs[13].Trim();
            }
            catch
            {
                result.Series = String.Empty;
            }

            try
            {
                // A date that parses in neither format comes back as null instead of throwing.
                result.BestBefore = GetNullableDateTime(lineArgs[15]);
            }
            catch
            {
                result.BestBefore = null;
            }

            try
            {
                result.ManufacturerBarCode = lineArgs[16].Trim();
            }
            catch 
            {
                result.ManufacturerBarCode = String.Empty;
            }

            try
            {
                result.RegistrationDate = GetNullableDateTime(lineArgs[17]);
            }
            catch
            {
                result.RegistrationDate = null;
            }

            try
            {
                result.RegistrationPrice = GetNullableDecimal(lineArgs[18]);
            }
            catch
            {
                result.RegistrationPrice = null;
            }

            try
            {
                // Only a missing column is caught here. An exception from GetBoolExact propagates
                // out of the method.
                var strImportant = lineArgs[25];
                result.Important = null;
                if (!String.IsNullOrEmpty(strImportant))
                {
                    result.Important = strImportant.GetBoolExact();
                }
            }
            catch (IndexOutOfRangeException)
            {
                result.Important = null;
            }

            try
            {
                // On any failure the property keeps its default null.
                result.PRODUCER_RELEASE_DATE = GetNullableDateTime(lineArgs[26]);
            }
            catch
            {
            }

            try
            {
                // Empty gives null; a short line is handled by the catch, which also yields null.
                result.IsKiz = String.IsNullOrEmpty(lineArgs[27]) ? (bool?) null : lineArgs[27].GetBoolExact();
            }
            catch
            {
                result.IsKiz = null;
            }
            
            try
            {
                // Taken untrimmed, unlike the other text columns.
                result.GTIN = lineArgs[28];
            }
            catch
            {
                result.GTIN = null;
            }

            return result;
        }

        /// <summary>
        /// Each certificate is made of up to three '^' parts. A first part alone gives only a
        /// series number. Two parts add the certificate number. A third part is "date issuer",
        /// split at the first space. Example: in "D X" the space is at index 1, so "D" is parsed as
        /// the date and "X" becomes the issuer.
        /// </summary>
        private List<SSTCertificate> ReadCertificates(string line)
        {
            var resultCertificates = new List<SSTCertificate>();
            
            // An empty column yields an empty list, so the item has no certificates.
            if (String.IsNullOrEmpty(line))
            {
                return resultCertificates;
            }

            // Consecutive or trailing separators produce certificates with an empty series number.
            foreach (string stringCertificate in line.Split(CERTIFICATES_SEPARATOR))
            {
                string[] lineArgs = stringCertificate.Split(CERT_PARTS_SEPARATOR);
                if (lineArgs.Length > 0)
                {
                    var certificate = new SSTCertificate();
                    try
                    {
                        certificate.SeriesNumber = lineArgs[0].Trim();
                    }
                    catch
                    {
                        certificate.SeriesNumber = String.Empty;
                    }


                    if (lineArgs.Length > 1)
                    {
                        try
                        {
                            certificate.CertificateNumber = lineArgs[1].Trim();
                        }
                        catch
                        {
                            certificate.CertificateNumber = String.Empty;
                        }

                        if (lineArgs.Length > 2)
                        {
                            // Only the first space counts, so an issuer name may itself contain
                            // spaces.
                            int p = lineArgs[2].IndexOf(DATE_CERTIFIER_SEPARATOR);
                            if (p >= 0)
                            {
                                try
                                {
                                    certificate.CertificationDate = GetNullableDateTime(lineArgs[2].Substring(0, p));   
                                }
                                catch
                                {
                                    certificate.CertificationDate = null;
                                }

                                // A space as the last character leaves no issuer text, so the
                                // issuer is set empty.
                                if (p + 1 < lineArgs[2].Length)
                                {
                                    try
                                    {
                                        certificate.Certifier = lineArgs[2].Substring(p + 1, lineArgs[2].Length - p - 1).Trim();
                                    }
                                    catch
                                    {
                                        certificate.Certifier = String.Empty;
                                    }
                                }
                                else
                                {
                                    certificate.Certifier = String.Empty;
                                }
                            }
                            else
                            {
                                // Without a space, the whole part is treated as the date and no
                                // issuer is set.
                                try
                                {
                                    certificate.CertificationDate = GetNullableDateTime(lineArgs[2]);   
                                }
                                catch
                                {
                                    certificate.CertificationDate = null;
                                }
                            }
                        }
                    }

                    resultCertificates.Add(certificate);
                }
            }

            return resultCertificates;
        }

        /// <summary>
        /// Columns 0 to 2 (number, date, sum) are mandatory: a failure is wrapped in an Exception
        /// carrying the raw value. Columns 10 to 19 are optional and default to empty or null.
        /// Columns 3 to 9 and 15 are not read.
        /// </summary>
        private void ReadDigitalInvoiceHeader(string line, SSTDigitalInvoice digitalInvoice)
        {
            string[] f = line.Split(new [] { ';' });
            // With MaxHeaderLength 0 this check never fires, and a short line fails at the first
            // missing mandatory column instead.
            if (f.Length < MaxHeaderLength)
                throw new FormatException(string.Format("В заголовке менее {0} полей!", MaxHeaderLength));
			
            try
            {
                digitalInvoice.DocumentNumber = f[0].Trim();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Заголовок: Не удалось сконвертировать номер накладной - [{0}]", f[0]), ex);
            }

            try
            {
                // Unparseable text does not throw here; GetDateTime returns DateTime.MinValue,
                // which is stored as the invoice date.
                digitalInvoice.Date = GetDateTime(f[1]);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Заголовок: Не удалось сконвертировать дату накладной - [{0}]", f[1]), ex);
            }

            try
            {
                digitalInvoice.Sum = GetDecimal(f[2]);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Заголовок: Не удалось сконвертировать сумму накладной - [{0}]", f[2]), ex);
            }

            try
            {
                // Names default to an empty string while codes default to null when their column
                // is missing.
                digitalInvoice.Supplier = f[10].Trim();
            }
            catch
            {
                digitalInvoice.Supplier = String.Empty;
            }

            try
            {
                digitalInvoice.PayerCode = f[11].Trim();
            }
            catch
            {
                digitalInvoice.PayerCode = null;
            }

            try
            {
                digitalInvoice.Payer = f[12].Trim();
            }
            catch
            {
                digitalInvoice.Payer = String.Empty;
            }

            try
            {
                digitalInvoice.RecipientCode = f[13].Trim();
            }
            catch
            {
                digitalInvoice.RecipientCode = null;
            }

            try
            {
                digitalInvoice.Recipient = f[14].Trim();
            }
            catch
            {
                digitalInvoice.Recipient = String.Empty;
            }

            try
            {
                // Empty gives null; text that int.Parse rejects also ends in null through the
                // catch.
                digitalInvoice.PaymentDelay = GetNullableInt(f[16]);
            }
            catch
            {
                digitalInvoice.PaymentDelay = null;
            }

            try
            {
                // Kiz codes are stored untrimmed.
                digitalInvoice.KizCode = f[17];
            }
            catch
            {
                digitalInvoice.KizCode = null;
            }

            try
            {
                digitalInvoice.KizCodeSup = f[18];
            }
            catch
            {
                digitalInvoice.KizCodeSup = null;
            }

            try
            {
                // Empty gives null; otherwise the value is converted with GetShort, and any
                // failure is caught and also gives null.
                digitalInvoice.KizAcceptionType = String.IsNullOrEmpty(f[19]) ? (short?) null : f[19].GetShort();
            }
            catch
            {
                digitalInvoice.KizAcceptionType = null;
            }
        }

        private void ThrowIncorrectFormatException(string fileName)
        {
            ThrowIncorrectFormatException(fileName, null);
        }

        /// <summary>
        /// All format errors are FormatException with the file name in the message, so callers can
        /// catch a single exception type.
        /// </summary>
        private void ThrowIncorrectFormatException(string fileName, Exception innerException)
        {
            throw new FormatException(String.Format("Содержимое файла {0} не соответствует формату SST.", fileName), innerException);
        }

        /// <summary>
        /// Parsed with numberFormatInfo and the default integer style, which accepts optional sign
        /// and surrounding whitespace.
        /// </summary>
        private int GetInt(string s)
        {
            return int.Parse(s, numberFormatInfo);
        }

        /// <summary>
        /// Conversion is delegated to the string extension GetDecimal; numberFormatInfo is not
        /// passed.
        /// </summary>
        private decimal GetDecimal(string s)
        {
          
            decimal f = s.GetDecimal();
            return f;
        }

        /// <summary>
        /// Tries a date-only format and then a date-with-time format. Any result earlier than the
        /// cutoff below, including a failed parse, is returned as DateTime.MinValue.
        /// </summary>
        private DateTime GetDateTime(string s)
        {
            DateTime dt;
            // On failure TryParseExact sets dt to DateTime.MinValue, and that value triggers the
            // second attempt.
            DateTime.TryParseExact(s, DATE_FORMAT, dateFormatInfo, DateTimeStyles.None, out dt);
            if (dt == DateTime.MinValue)
            {
                DateTime.TryParseExact(s, DATE_TIME_FORMAT, dateFormatInfo, DateTimeStyles.None, out dt);
            }
            // Values earlier than this cutoff are treated the same as unparseable input.
            if (dt < DateTime.ParseExact("01.01.1753", DATE_FORMAT, dateFormatInfo))
                return DateTime.MinValue;
            else
                return dt;
        }

        private int? GetNullableInt(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;
            return GetInt(s);
        }

        /// <summary>
        /// Null or empty input gives null; any other text goes through GetDecimal, and a conversion
        /// failure surfaces as its exception.
        /// </summary>
        private decimal? GetNullableDecimal(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;
            return GetDecimal(s);
        }

        private DateTime? GetNullableDateTime(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;
            var t = GetDateTime(s);
            // DateTime.MinValue is the failure marker from GetDateTime, so both an unparseable
            // date and one before the cutoff become null.
            return t == DateTime.MinValue ? null : (DateTime?) t;
        }
    }
}
