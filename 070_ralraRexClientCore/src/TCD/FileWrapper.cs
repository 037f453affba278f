/*
 * Imports stock positions from a file the user picks, turning them into XML batches for one store.
 * The FrmFile dialog supplies the format and the column indices, and a FileLoader reads the file
 * into a DataTable. The indices are then checked, GroupData merges duplicate rows and sums their
 * quantities, and each grouped row is checked by CheckImport with IdStore. Accepted rows go into
 * XML documents, one per run of 200 grouped rows. Rejected rows go into the single
 * errorPositionList document with a comment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.DataAccess;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// класс загрузки из файла
    /// </summary>
    public class FileWrapper: TCDWrapper
    {
        /// <summary>
        /// The store passed to CheckImport for every row, so set it before calling GetXmlData.
        /// </summary>
        public long IdStore { get; set; }

        public override string ToString()
        {
            return "Загрузка из файла";
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or the loader yields no table. Otherwise it
        /// returns a list, which is empty when the file has no rows. Throws when the format is
        /// unknown or a chosen column index lies past the last column.
        /// </summary>
        public override System.Collections.Generic.List<System.Xml.XmlDocument> GetXmlData(out System.Xml.XmlDocument errorPositionList)
        {
            // Cleared first so that the early null returns leave the out parameter null.
            errorPositionList = null;
            using (FrmFile form = new FrmFile())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                FileLoader loader;
                if (form.FileFormat == FrmFile.DataFileFormat.Text)
                {
                    // Text and CSV go through the same text loader and differ only by the
                    // separator chosen in the dialog.
                    loader = new TextFileLoader(form.Filename, form.Separator);
                }
                else if (form.FileFormat == FrmFile.DataFileFormat.DBase4)
                {
                    loader = new DBaseFileLoader(form.Filename);
                }
                else if (form.FileFormat == FrmFile.DataFileFormat.Csv)
                {
                    loader = new TextFileLoader(form.Filename, form.Separator);
                }
                else
                {
                    throw new Exception("Unknown data file format.");
                }

                DataTable dt = loader.GetData();

                if (dt == null)
                {
                    return null;
                }                

                // Indices are checked before GroupData, which reads these columns directly. A null
                // optional index passes, because comparing with a null int? is false. For example,
                // a table with 3 columns and a barcode index of 3 throws.
                if (dt.Columns.Count <= form.BarcodeFieldIndex)
                {
                    throw new Exception("Индекс колонки 'Штрих-код' выходит за пределы индексов колонок строки");
                }

                if (dt.Columns.Count <= form.QuantityFieldIndex)
                {
                    throw new Exception("Индекс колонки 'Количество' выходит за пределы индексов колонок строки");
                }

                if (form.DividerFieldIndex != null && dt.Columns.Count <= form.DividerFieldIndex)
                {
                    throw new Exception("Индекс колонки 'Делитель' выходит за пределы индексов колонок строки");
                }

                if (form.BestBeforeFieldIndex != null && dt.Columns.Count <= form.BestBeforeFieldIndex)
                {
                    throw new Exception("Индекс колонки 'Срок годности' выходит за пределы индексов колонок строки");
                }

                errorPositionList = new XmlDocument();
                XmlNode xmlDocumentNode = Utils.AddNode(errorPositionList, "XML");

                List<XmlDocument> list = new List<XmlDocument>();
                int countRow = 0;
                XmlNode itemList = null;

                //группировка данных, заполнение количества

                dt = GroupData(dt, form.BarcodeFieldIndex, form.QuantityFieldIndex, form.DividerFieldIndex, form.BestBeforeFieldIndex);
                // With no quantity column, GroupData has added or reused a QUANTITY column that
                // holds row counts, so its index is looked up in the grouped table.
                var quantityFieldIndex = form.QuantityFieldIndex ?? dt.Columns.IndexOf("QUANTITY");

                foreach (DataRow row in dt.Rows)
                {
                    // Every 200 grouped rows start a new XML document, and rejected rows count
                    // toward the 200. For example, 450 rows give three documents covering 200, 200
                    // and 50 rows, each holding only the accepted ones.
                    if (countRow == 200)
                    {
                        countRow = 0;
                    }

                    if (countRow == 0)
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        list.Add(xmlDocument);
                        itemList = Utils.AddNode(xmlDocument, "XML");
                    }
                    countRow++;

                    string barCode, quantity;
                    string divider = null;                    
                    DateTime bestBefore = DateTime.MinValue;

                    barCode = row[form.BarcodeFieldIndex].ToString();
                    quantity = row[quantityFieldIndex].ToString();                    

                    if (form.DividerFieldIndex != null)
                    {
                        divider = row[form.DividerFieldIndex.Value].ToString();
                    }

                    // A best-before value that cannot be converted is dropped instead of failing
                    // the row. MinValue means no BEST_BEFORE node is written.
                    try
                    {
                        if (form.BestBeforeFieldIndex != null)
                        {
                            bestBefore = Convert.ToDateTime(row[form.BestBeforeFieldIndex.Value].ToString());
                            if (bestBefore == new DateTime(1, 1, 1))
                            {
                                bestBefore = DateTime.MinValue;
                            }
                        }
                    }
                    catch
                    {
                        bestBefore = DateTime.MinValue;
                    }
                    decimal aQuantity;
                    bool isOkQuantity = decimal.TryParse(quantity, out aQuantity);
                    bool isKiz = KizParser.IsKiz(barCode);

                    CHECK_IMPORT_DATA questionError = CheckImport(barCode, IdStore, isKiz);
                    bool isError = questionError.IsError;

                    string comment = String.Empty;
                    // A row is accepted only when its quantity parses and CheckImport reports no
                    // error. Otherwise it goes under the error root, and its COMMENT collects the
                    // quantity message first, then the check text.
                    XmlNode xmlNode = (isOkQuantity && !isError) ? Utils.AddNode(itemList, "ITEM") : Utils.AddNode(xmlDocumentNode, "ITEM");
                    if (isOkQuantity)
                    {
                        // A KIZ barcode always gets quantity 1. Other quantities are rounded to
                        // int with halves going to even, so 2.5 gives 2 and 3.5 gives 4, and a
                        // value beyond Int32 throws.
                        Utils.AddNode(xmlNode, "QUANTITY", (long)(isKiz ? 1 : Convert.ToInt32(aQuantity)));
                    }
                    else
                    {
                        Utils.AddNode(xmlNode, "QUANTITY", quantity);
                        comment = "Неверно введено количество. ";
                    }
                    if (isError)
                    {
                        comment += questionError.TEXT;
                    }
                    Utils.AddNode(xmlNode, "BARCODE", barCode);
                    Utils.AddNode(xmlNode, "DIVIDER", divider);
                    if (bestBefore != DateTime.MinValue)
                    {
                        Utils.AddNode(xmlNode, "BEST_BEFORE", bestBefore);
                    }
                    // Set only by the "20" prefix, e.g. 2000123456789 gives 1.
                    bool isInternal = barCode.StartsWith("20");
                    Utils.AddNode(xmlNode, "IS_INTERNAL", (long)(isInternal ? 1 : 0));
                    Utils.AddNode(xmlNode, "IS_KIZ", (long)(isKiz ? 1 : 0));
                    Utils.AddNode(xmlNode, "COMMENT", comment);
                    Utils.AddNode(xmlNode, "TEXT_CHECK_IMPORT", questionError.TEXT);
                    Utils.AddNode(xmlNode, "ERROR_TYPE_CHECK_IMPORT", questionError.ERROR_TYPE);
                }

                return list;
            }
        }

        /// <summary>
        /// группировка данных
        /// </summary>
        private DataTable GroupData(DataTable dt, int aBarcodeFieldIndex, int? aQuantityFieldIndex, int? aDividerFieldIndex, int? aBestBeforeFieldIndex)
        {
            // Merges rows with the same barcode, divider and best-before date into one row carrying
            // the summed quantity; other columns of the merged row stay empty. Groups come out in
            // order of first appearance.
            var newResult = dt.Clone();

            // The quantity index is copied before it is reassigned below. The query runs lazily
            // inside the foreach, and without the copy GetQuantity would read the added QUANTITY
            // column instead of counting 1 per row.
            var index = aQuantityFieldIndex;
            // Unselected key fields are DBNull.Value in every row, so they never split groups. For
            // example, rows (A, 2), (A, 3), (B, 1) become (A, 5) and (B, 1).
            var groupDataRow = from o in dt.AsEnumerable()
                               group o by new { BarCodeField = o[aBarcodeFieldIndex], DividerField = aDividerFieldIndex != null ? o[(int)aDividerFieldIndex] : DBNull.Value, BestBeforeField = aBestBeforeFieldIndex != null ? o[(int)aBestBeforeFieldIndex] : DBNull.Value } into g
                               select new
                               {
                                   BarCode = g.Key.BarCodeField,
                                   Divider = g.Key.DividerField,
                                   BestBefore = g.Key.BestBeforeField,
                                   QuantitySum = g.Sum(n => GetQuantity(n, index))
                               };

            // Without a quantity column, each group's sum is its row count. It is stored in a
            // string QUANTITY column, which is added only if the table does not already have a
            // column of that name.
            if (aQuantityFieldIndex == null)
            {
                if (newResult.Columns.IndexOf("QUANTITY") < 0)
                {
                    newResult.Columns.Add("QUANTITY", typeof(string));                
                }

                aQuantityFieldIndex = newResult.Columns.IndexOf("QUANTITY");
            }

            foreach (var o in groupDataRow)
            {
                var row = newResult.NewRow();
                row[aBarcodeFieldIndex] = o.BarCode;

                if (aDividerFieldIndex != null)
                {
                    row[(int)aDividerFieldIndex] = o.Divider;
                }

                if (aBestBeforeFieldIndex != null)
                {
                    row[(int)aBestBeforeFieldIndex] = o.BestBefore;
                }

                row[(int)aQuantityFieldIndex] = o.QuantitySum;

                newResult.Rows.Add(row);
            }

            return newResult;
        }

        /// <summary>
        /// получение количества строки
        /// </summary>
        private decimal GetQuantity(DataRow n, int? aQuantityFieldIndex)
        {
            decimal quantity;
            if (aQuantityFieldIndex == null)
            {
                quantity = 1;
            }
            else
            {
                // An unparseable quantity leaves 0, so it adds nothing to its group's sum. Parsing
                // uses the current culture.
                decimal.TryParse(n[(int)aQuantityFieldIndex].ToString(), out quantity);
            }
            return quantity;
        }
    }
}
