/*
 * Builds a small .xls workbook with NPOI and imports it with
 * AssortmentPlanImportFromExcelImporter. The import reads the rows under the header and stops at
 * the first missing row. A second test checks which ASSORTMENT_PLAN fields ToXml writes.
 */
using System.IO;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Client;
using Xunit;

namespace ralraRex.PartsF.Tests
{
    public class AssortmentPlanTests
    {
        [Fact]
        public void ImportReadsTheRowsUnderTheHeaderUpToTheFirstGap()
        {
            // The file gets an .xls extension because HSSFWorkbook writes the binary Excel format.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            var workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("АП");
            // Row 0 is the header and is not imported.
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Код ЕС");
            IRow row = sheet.CreateRow(1);
            // Columns used: 0 is the EC code, 1 the plan id, 3 the goods code, 4 the goods id, 5
            // the producer and 13 the maximum balance. Cell 2 is left unset.
            row.CreateCell(0).SetCellValue("ES-1");
            row.CreateCell(1).SetCellValue("AP-7");
            row.CreateCell(3).SetCellValue("G-100");
            row.CreateCell(4).SetCellValue("42");
            row.CreateCell(5).SetCellValue("Фармстандарт");
            row.CreateCell(13).SetCellValue("12");
            // This row fills only the goods code. With no cell 13, its MaxBalance must come out as
            // 0.
            sheet.CreateRow(2).CreateCell(3).SetCellValue("G-200");
            // Row 3 is never created. That gap ends the import, so this row must not appear among
            // the items.
            sheet.CreateRow(4).CreateCell(3).SetCellValue("after the gap");
            using (var stream = File.Create(file))
                workbook.Write(stream);
            try
            {
                var items = new AssortmentPlanImportFromExcelImporter().LoadFromExcel(file);

                Assert.Equal(2, items.Count);
                Assert.Equal("ES-1", items[0].GoodsCodeEs);
                Assert.Equal("AP-7", items[0].IdAssortmentPlan);
                Assert.Equal("G-100", items[0].GoodsCode);
                Assert.Equal("42", items[0].IdGoods);
                Assert.Equal("Фармстандарт", items[0].Producer);
                Assert.Equal(12m, items[0].MaxBalance);
                Assert.Equal(0m, items[1].MaxBalance);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedPlanRowCarriesTheMinimumOnlyWhenFilledAndNoUnsetIds()
        {
            var doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("DATA"));
            // A minimum of 0 is written because QUANTITY_MIN_FILLED is true. ID_CONTRACTOR was
            // never set and must not appear.
            new ASSORTMENT_PLAN { ID_GOODS = 5, QUANTITY_MIN = 0, QUANTITY_MIN_FILLED = true }.ToXml(root);
            Assert.Equal("0", root.SelectSingleNode("QUANTITY_MIN").InnerText);
            Assert.Null(root.SelectSingleNode("ID_CONTRACTOR"));

            // RemoveAll clears the root, so the second object's output is checked on its own.
            root.RemoveAll();
            // Without the filled flag, QUANTITY_MIN 3 is left out, while ID_GOODS is still
            // written.
            new ASSORTMENT_PLAN { ID_GOODS = 5, QUANTITY_MIN = 3 }.ToXml(root);
            Assert.Null(root.SelectSingleNode("QUANTITY_MIN"));
            Assert.Equal("5", root.SelectSingleNode("ID_GOODS").InnerText);
        }
    }
}
