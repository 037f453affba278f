/*
 * Reads import rows from the first sheet of an .xls workbook through NPOI, building one
 * AssortmentPlanImportFromExcel per sheet row. DataFormatter turns each cell into its displayed
 * text.
 */
using System.Collections.Generic;
using System.IO;
using ralraRex.AssortmentPlan.BusinessObjects;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ralraRex.AssortmentPlan.Client
{
    public class AssortmentPlanImportFromExcelImporter
    {
        public List<AssortmentPlanImportFromExcel> LoadFromExcel(string fileName)
        {
            var result = new List<AssortmentPlanImportFromExcel>();

            using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                HSSFWorkbook hssfWorkbook = new HSSFWorkbook(file);
                if (hssfWorkbook.NumberOfSheets == 0)
                {
                    return result;
                }
                ISheet sheet = hssfWorkbook.GetSheetAt(0);
                DataFormatter df = new DataFormatter();
                // Reading starts at row 1, so row 0 is never read.
                int rowIndex = 1;

                IRow row = sheet.GetRow(rowIndex);
                // Reading stops at the first row that GetRow returns null for, so a gap ends the
                // import even if later rows exist.
                while (row != null)
                {
                    decimal balance;
                    // Columns 0, 1, 3, 4, 5 and 13 are read. MaxBalance falls back to 0 when
                    // column 13's text does not parse, for example "n/a".
                    var aap = new AssortmentPlanImportFromExcel
                    {
                        IdAssortmentPlan = df.FormatCellValue(row.GetCell(1)),
                        GoodsCode = df.FormatCellValue(row.GetCell(3)),
                        IdGoods = df.FormatCellValue(row.GetCell(4)),
                        Producer = df.FormatCellValue(row.GetCell(5)),
                        GoodsCodeEs = df.FormatCellValue(row.GetCell(0)),
                        MaxBalance = decimal.TryParse(df.FormatCellValue(row.GetCell(13)), out balance) ? balance : 0
                    };
                    result.Add(aap);
                    rowIndex++;
                    row = sheet.GetRow(rowIndex);

                }
                return result;
            }
        }
    }
}
