/*
 * Reads supplier invoices from a DBF table through the Visual FoxPro OLE DB provider. Each row is
 * one invoice line, and rows sharing a document number are grouped into one DBFDigitalInvoice in
 * order of first appearance. The first row of each document supplies the header: number, date,
 * payer and recipient codes. The names for those codes are looked up in the supplier's contractor
 * codes, which are loaded once per Read. The class registers itself under the reader name
 * "DBF_SIA", which the readers factory matches.
 */
using ralraRex.DigitalInvoice;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Common.Exceptions;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.DBF
{
    [DigitalInvoiceReaderName("DBF_SIA", "Электронные накладные формата: DBF СИА")]
    internal class DBFReader : DigitalInvoiceReaderBase
    {
        private const string FILE_MASK = "*.dbf";
        /// <summary>
        /// A fresh DateTimeFormatInfo makes date parsing independent of the server's current
        /// culture.
        /// </summary>
        private readonly static DateTimeFormatInfo dateFormatInfo = new DateTimeFormatInfo();
        private const string DATE_FORMAT = "dd.MM.yyyy";

        /// <summary>
        /// Перечень полей, которые читатель берёт из файла загружаемой накладной в формате DBF.
        /// </summary>
        #region File field constants

        private const int IC_CODE = 0;
        private const int IC_KOLVO = 1;
        private const int IC_PRICE_OPL = 2;
        private const int IC_SUM_BASE = 3;
        private const int IC_NDS_PR = 4;
        private const int IC_SUM_OPL = 5;
        private const int IC_PRICE_BASE = 6;
        private const int IC_PRO = 7;
        private const int IC_PRO_NNDS = 8;
        private const int IC_NC_OPT_PR = 9;
        private const int IC_PRICE_REES = 10;
        private const int IC_DATE_REES = 11;
        private const int IC_SERIES = 12;
        private const int IC_SROK_S = 13;
        private const int IC_GTD = 14;
        private const int IC_PRODUCT = 15;
        private const int IC_PRODUCER = 16;
        private const int IC_EAN13 = 17;
        private const int IC_SE_NUM = 18;
        private const int IC_SE_ORG = 19;
        private const int IC_SE_SROK = 20;
        private const int IC_DCODE = 21;
        private const int IC_DATE_DOC = 22;
        private const int IC_ID_APTEKA = 23;
        private const int IC_ID_FILIAL = 24;

        #endregion

        public DBFReader(ImportArgs supplier)
            :
            base(supplier)
        {

        }

        public override string FileMask
        {
            get
            {
                return FILE_MASK;
            }
        }

        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            // Loaded before the file is opened. It is null when IdSupplier is 0, and then every
            // payer and recipient name stays empty.
            IList<CONTRACTOR_CODE> codes = LoadSupplierCodes(data.IdSupplier);
            string fileName = Path.GetFileName(filePath);
            var connectionString = String.Format(@"Provider=VFPOLEDB.1;Data Source={0}", filePath);
            using (var connection = new OleDbConnection(connectionString))
            {
                connection.Open();

                try
                {
                    using (var oleDbcommand = connection.CreateCommand())
                    {
                        // The column order here defines the IC_ constants, which are zero-based
                        // ordinals into this SELECT. Adding or reordering columns requires
                        // updating those constants, or GetDecimal and GetString read the wrong
                        // fields.
                        oleDbcommand.CommandText = string.Format(@"SELECT 
                CODE, KOLVO, PRICE_OPL, SUM_BASE, NDS_PR, SUM_OPL, 
                PRICE_BASE, PRO, PRO_NNDS, NC_OPT_PR, PRICE_REES, DATE_REES,
                SERIES, SROK_S, GTD, PRODUCT, PRODUCER, EAN13, SE_NUM, SE_ORG, SE_SROK,
                DCODE, DATE_DOC, ID_APTEKA, ID_FILIAL
                FROM {0}", fileName);

                        var dataReader = oleDbcommand.ExecuteReader();

                        IList<DBFDigitalInvoice> invoices = new List<DBFDigitalInvoice>();

                        DBFDigitalInvoice invoice;

                        // Each row first finds or creates its invoice and then appends its line,
                        // so the items keep file order within each invoice.
                        while (dataReader.Read())
                        {
                            invoice = GetDBFDigitalInvoice(dataReader, invoices, codes);

                            invoice.Items.Add(LoadInvoiceItem(dataReader));
                        }

                        IList<IDigitalInvoice> invoicesList = new List<IDigitalInvoice>();

                        foreach (var invoiceDiscussion in invoices)
                        {
                            invoicesList.Add(invoiceDiscussion);
                        }

                        return invoicesList;
                    }
                }
                catch (OleDbException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Every other failure, such as a bad date, a DBNull value read as a string or
                    // a malformed PRODUCER value, is rethrown as a FormatException that names the
                    // file.
                    ThrowIncorrectFormatException(filePath, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by trimmed DCODE. For example, rows with DCODE A, B, A give two invoices,
        /// with two items under A. Header fields on later rows of the same document are ignored.
        /// </summary>
        private DBFDigitalInvoice GetDBFDigitalInvoice(IDataReader pReader, IList<DBFDigitalInvoice> pInvoices, IList<CONTRACTOR_CODE> codes)
        {
            string documentNumber = pReader.GetString(IC_DCODE).Trim();
            DBFDigitalInvoice invoice = null;
            foreach (var digitalInvoice in pInvoices)
            {
                if (digitalInvoice.DocumentNumber == documentNumber)
                {
                    invoice = digitalInvoice;
                    break;
                }
            }

            if (invoice == null)
            {
                invoice = new DBFDigitalInvoice();

                LoadInvoice(pReader, invoice, codes);

                pInvoices.Add(invoice);
            }

            return invoice;
        }

        private void LoadInvoice(IDataReader dataReader, DBFDigitalInvoice digitalInvoice, IList<CONTRACTOR_CODE> codes)
        {
            digitalInvoice.DocumentNumber = dataReader.GetString(IC_DCODE).Trim();

            // The document date must match dd.MM.yyyy exactly. An empty DATE_DOC throws, and Read
            // turns that into a FormatException.
            digitalInvoice.Date = GetDateTime(dataReader.GetString(IC_DATE_DOC).Trim());

            // PayerCode is trimmed, as stored codes are trimmed before comparison, so padding on
            // the DBF value does not prevent a match.
            digitalInvoice.PayerCode = dataReader.GetString(IC_ID_APTEKA).Trim();

            digitalInvoice.Payer = LoadRecipientName(digitalInvoice.PayerCode, codes);

            var recipientCode = dataReader.GetString(IC_ID_FILIAL).Trim();

            // When ID_FILIAL is blank, the pharmacy itself (ID_APTEKA) is used as the recipient.
            digitalInvoice.RecipientCode = String.IsNullOrEmpty(recipientCode) ? digitalInvoice.PayerCode : recipientCode;

            digitalInvoice.Recipient = LoadRecipientName(digitalInvoice.RecipientCode, codes);
        }

        /// <summary>
        /// Returns the name of the first contractor code whose trimmed CODE equals the given code.
        /// It returns an empty string when no code matches or none were loaded.
        /// </summary>
        private string LoadRecipientName(string code, IList<CONTRACTOR_CODE> codes)
        {
            if (codes != null && codes.Count > 0)
            {
                foreach (var contractorCode in codes)
                {
                    if (contractorCode.CODE.Trim() == code)
                    {
                        return contractorCode.CONTRACTOR_NAME;
                    }
                }
            }
            return String.Empty;
        }

        private IList<CONTRACTOR_CODE> LoadSupplierCodes(long idSupplier)
        {
            if (idSupplier != 0)
            {
                // Codes are filtered by the supplier id through the business layer's List filter.
                CONTRACTOR_CODE_BL codeBl = (CONTRACTOR_CODE_BL)(BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL)));
                return codeBl.List(String.Format(" ([ID_CONTRACTOR_PROVIDER] = {0})", idSupplier));
            }
            return null;
        }

        private DBFDigitalInvoiceItem LoadInvoiceItem(IDataReader dataReader)
        {
            // CODE is cast to int, which drops any fraction: 1234.00 becomes "1234". A value
            // outside the int range throws. DATE_REES may be empty and then gives a null
            // RegistrationDate. SROK_S and SE_SROK must hold valid dates, since they are parsed
            // without that allowance.
            var item = new DBFDigitalInvoiceItem
            {
                GoodsCode = ((int)dataReader.GetDecimal(IC_CODE)).ToString(),
                Quantity = dataReader.GetDecimal(IC_KOLVO),
                SupplierPrice = dataReader.GetDecimal(IC_PRICE_OPL),
                SupplierSumWithoutVat = dataReader.GetDecimal(IC_SUM_BASE),
                SupplierVatRate = dataReader.GetDecimal(IC_NDS_PR),
                SupplierSum = dataReader.GetDecimal(IC_SUM_OPL),
                SupplierPriceWithoutVat = dataReader.GetDecimal(IC_PRICE_BASE),
                ManufacturerPriceWithoutVat = dataReader.GetDecimal(IC_PRO),
                ManufacturerPrice = dataReader.GetDecimal(IC_PRO_NNDS),
                MarkUp = dataReader.GetDecimal(IC_NC_OPT_PR),
                RegisterPrice = dataReader.GetDecimal(IC_PRICE_REES),
                RegistrationDate = GetNullableDateTime(dataReader.GetString(IC_DATE_REES).Trim()),
                Series = dataReader.GetString(IC_SERIES).Trim(),
                BestBefore = GetDateTime(dataReader.GetString(IC_SROK_S).Trim()),
                GTD = dataReader.GetString(IC_GTD).Trim(),
                Goods = dataReader.GetString(IC_PRODUCT).Trim()
            };

            // PRODUCER is expected as "Name(Country)". For example, "Acme Pharma (Germany)" gives
            // Manufacturer "Acme Pharma " with its trailing space kept, and Country "Germany".
            // Without a '(' the index is -1, Substring throws, and Read reports a FormatException.
            string manufacturerAndCountry = dataReader.GetString(IC_PRODUCER).Trim();
            int bracketIndex = manufacturerAndCountry.IndexOf('(');
            int closingBracketIndex = manufacturerAndCountry.IndexOf(')');
            item.Manufacturer = manufacturerAndCountry.Substring(0, bracketIndex);
            item.Country = manufacturerAndCountry.Substring(bracketIndex + 1, closingBracketIndex - bracketIndex - 1);

            item.ManufacturerBarCode = dataReader.GetString(IC_EAN13).Trim();
            item.CertificateNumber = dataReader.GetString(IC_SE_NUM).Trim();
            item.IssuedBy = dataReader.GetString(IC_SE_ORG).Trim();
            item.CertificationEndDate = GetDateTime(dataReader.GetString(IC_SE_SROK).Trim());

            return item;
        }

        /// <summary>
        /// Strict parse: two-digit day, two-digit month and four-digit year, separated by dots. An
        /// empty string throws a FormatException.
        /// </summary>
        private DateTime GetDateTime(string s)
        {
            return DateTime.ParseExact(s, DATE_FORMAT, dateFormatInfo);
        }

        /// <summary>
        /// Callers pass trimmed text, so a field made only of spaces also yields null.
        /// </summary>
        private DateTime? GetNullableDateTime(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                return null;
            }
            return GetDateTime(s);
        }

        /// <summary>
        /// Always throws. The caller's original exception is kept as the inner exception.
        /// </summary>
        private void ThrowIncorrectFormatException(string fileName, Exception innerException)
        {
            throw new FormatException(String.Format("Содержимое файла {0} не соответствует формату DBF с электронными накладными.", fileName), innerException);
        }
    }
}
