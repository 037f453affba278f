/*
 * Parses one delimited text file, decoded as code page 1251, into a single PDDigitalInvoice. The
 * file is read line by line: a skipped first line, a line whose first character is the field
 * delimiter, a header column line, a header value line, an item column line, and then one line per
 * item. Column lines give each name followed by two more fields, so only every third field is a
 * name, and values are matched to names by position. After each row is parsed, the item's price
 * without VAT is derived from it, and the invoice total is the sum of quantity times price with
 * VAT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD
{
    /// <summary>
    /// Чтение накладных формата PD
    /// </summary>
    [DigitalInvoiceReaderName("PD",
        "Электронные накладные формата: PD ПРОТЕК")]
    public class PDReader : DigitalInvoiceReaderBase
    {
        /// <summary>
        /// Passes the import arguments to the base reader unchanged.
        /// </summary>
        public PDReader(ImportArgs pSupplier)
            : base(pSupplier)
        {
        }

        /// <summary>
        /// Files ending in .pd are matched for this reader.
        /// </summary>
        public override string FileMask
        {
            get { return "*.pd"; }
        }

        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            // A missing file raises a plain Exception with the path in its message, before
            // anything is created.
            if (!File.Exists(filePath))
            {
                throw new Exception(string.Format("Не найден файл накладной {0}", filePath));
            }

            PDDigitalInvoice invoice = new PDDigitalInvoice();
            using (StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding(1251)))
            {
                // The first line carries nothing this reader uses.
                sr.ReadLine();
                string cols = sr.ReadLine();
                // The delimiter is the first character of the second line; a line starting with
                // ';', for example, makes ';' the separator for every later line.
                char ch = cols[0];
                string headerCols = sr.ReadLine();
                string[] headerColList = headerCols.Split(ch);
                headerCols = sr.ReadLine();
                string[] headerValueList = headerCols.Split(ch);
                List<string> headerColNames = new List<string>();
                // Names sit at fields 0, 3, 6 and so on. Unlike the item columns below, a trailing
                // partial triple still yields a name here.
                for (int i = 0; i < headerColList.Length; i += 3)
                {
                    headerColNames.Add(headerColList[i]);
                }
                // The i-th name pairs with value field i, not with field i×3, so the third name
                // reads headerValueList[2]. Unknown names are skipped, and Payer and Recipient are
                // never set from the header.
                for (int i = 0; i < headerColNames.Count; i++)
                {
                    switch (headerColNames[i])
                    {
                        case "Номер":
                            invoice.DocumentNumber = headerValueList[i];
                            break;
                        case "Дата":
                            invoice.Date = Utils.GetDate(headerValueList[i]);
                            break;
                        case "Поставщик":
                            invoice.Supplier = headerValueList[i];
                            break;
                        case "Покупатель":
                            // The buyer field fills PayerCode, and the payer name stays empty.
                            invoice.PayerCode = Utils.GetString(headerValueList[i]);
                            break;
                        case "Отсрочка":
                            invoice.PaymentDelay = Utils.GetInt(headerValueList[i]);
                            break;
                        default:
                            break;
                    }
                }

                string itemCols = sr.ReadLine();
                List<string> itemColNames = new List<string>();
                string[] itemColList = itemCols.Split(ch);
                // Only full triples count. E.g. 12 fields give names at 0, 3, 6 and 9, and 13
                // fields (a trailing delimiter) give the same.
                for (int i = 0; i <= itemColList.Length - 3; i += 3)
                {
                    itemColNames.Add(itemColList[i]);
                }

                List<string[]> itemValuesList = new List<string[]>();
                // Reads to the end of the file; lines that are blank after trimming are dropped,
                // so they never become empty items.
                while (sr.Peek() >= 0)
                {
                    string line = sr.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(line))
                    {
                        itemValuesList.Add(line.Split(ch));
                    }
                }

                foreach (string[] valueList in itemValuesList)
                {
                    PDDigitalInvoiceItem item = new PDDigitalInvoiceItem();
                    // Reset for each row, so an item without PROC_NDS is treated as 0% VAT and its
                    // price without VAT equals its price.
                    decimal taxPercent = 0M;

                    // As in the header, value i belongs to name i, and columns not listed in the
                    // switch are ignored.
                    for (int i = 0; i < itemColNames.Count; i++)
                    {
                        switch (itemColNames[i])
                        {
                            case "CD_M":
                                item.GoodsCode = valueList[i];
                                break;
                            case "NM_M":
                                item.Goods = valueList[i];
                                break;
                            case "NM_PROD":
                                item.Manufacturer = valueList[i];
                                break;
                            case "COUNTRY":
                                item.Country = valueList[i];
                                break;
                            case "QTY":
                                item.Quantity = Utils.GetDecimal(valueList[i]);
                                break;
                            case "RRPRICE":
                                item.SupplierPrice = Utils.GetDecimal(valueList[i]);
                                break;
                            case "GTDN":
                                item.GTD = valueList[i];
                                break;
                            case "SSERIA":
                                // The value is split on '#' and only the first part is used. That
                                // part is split on '@': index 0 is the series, index 1 is the
                                // best-before date with commas turned into dots, and the last part
                                // holds certificates separated by '^'. For example,
                                // 'A1@01,06,2026' gives series A1 and the date from '01.06.2026';
                                // here the last part is the date itself, which has no ';' and so
                                // yields no certificate.
                                string[] serList = valueList[i].Split('#');
                                if (serList == null || serList.Length == 0)
                                {
                                    break;
                                }
                                string[] tmpList = serList[0].Split('@');
                                if (tmpList == null || tmpList.Length == 0)
                                {
                                    break;
                                }

                                item.Series = tmpList[0];
                                item.BestBefore = Utils.GetDate(tmpList[1].Replace(',', '.'));
                                string[] certificates = tmpList[tmpList.Length - 1].Split('^');
                                if (certificates == null || certificates.Length == 0)
                                {
                                    break;
                                }
                                foreach (string str in certificates)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                    {
                                        string[] certificateStr = str.Split(';');
                                        // Parts with fewer than three ';'-separated fields are
                                        // skipped. The number comes from the first field and the
                                        // two dates from the last two, so any fields in between
                                        // are ignored: 'N5;x;y;01,01,2024;01,01,2029' gives number
                                        // N5, a date from '01.01.2024' and an end date from
                                        // '01.01.2029'. No Certifier is set.
                                        if (certificateStr != null && certificateStr.Length >= 3)
                                        {
                                            PDCertificate cert = new PDCertificate
                                                                     {
                                                                         SeriesNumber = item.Series,
                                                                         CertificateNumber = certificateStr[0],
                                                                         CertificationDate =
                                                                             Utils.GetDate(
                                                                                 certificateStr[
                                                                                     certificateStr.Length - 2].Replace(
                                                                                         ',', '.')),
                                                                         CertificationEndDate =
                                                                             Utils.GetDate(
                                                                                 certificateStr[
                                                                                     certificateStr.Length - 1].Replace
                                                                                     (',', '.')),
                                                                     };
                                            item.Certificates.Add(cert);
                                        }
                                    }
                                }
                                break;
                            case "BARCODE":
                                item.ManufacturerBarCode = valueList[i];
                                break;
                            case "PRICERUB":
                                item.RegistrationPrice = Utils.GetDecimal(valueList[i]);
                                break;
                            case "PROC_NDS":
                                taxPercent = Utils.GetDecimal(valueList[i]);
                                break;
                            default:
                                break;
                        }
                    }
                    // Uses the price with VAT, after the column loop, so QTY and RRPRICE are both
                    // known wherever they appear in the row.
                    invoice.SumByItems += item.SupplierPrice * item.Quantity;
                    // Computed after the loop because PROC_NDS may come after RRPRICE in the row;
                    // price 110 at 10% gives 110 / 1.10 = 100.00.
                    item.SupplierPriceWithoutVat = Utils.Round(item.SupplierPrice / (taxPercent / 100.0M + 1), 2);
                    invoice.Items.Add(item);
                }
            }
            // Sum equals the item total, since no header field sets it. The result holds exactly
            // one invoice.
            invoice.Sum = invoice.SumByItems;
            return new List<IDigitalInvoice> {invoice};
        }
    }
}
