// Replacement for Aspose.Cells' Workbook, on the served NPOI: a new workbook is an Excel 97-2003 one with one
// sheet; Open reads an .xls or .xlsx file; Save writes the workbook in its own format, formulas evaluated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Workbook
    {
        private readonly Dictionary<string, ICellStyle> _styles = new Dictionary<string, ICellStyle>();

        public Workbook()
        {
            Book = new HSSFWorkbook();
            Book.CreateSheet("Sheet1");
            Worksheets = new WorksheetCollection(this);
        }

        internal IWorkbook Book { get; private set; }

        public WorksheetCollection Worksheets { get; private set; }

        public void Open(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Book = WorkbookFactory.Create(stream);
            }
            _styles.Clear();
            Worksheets = new WorksheetCollection(this);
        }

        public void Save(string fileName)
        {
            IFormulaEvaluator evaluator = Book.GetCreationHelper().CreateFormulaEvaluator();
            for (int i = 0; i < Book.NumberOfSheets; i++)
            {
                ISheet sheet = Book.GetSheetAt(i);
                sheet.ForceFormulaRecalculation = true;
                foreach (Cell cell in Worksheets[i].Cells)
                {
                    if (cell.IsFormula)
                        EvaluateFormula(evaluator, cell.Existing);
                }
            }
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Book.Write(stream);
            }
        }

        /// <summary>
        /// Stores the formula's result in the file. A formula NPOI can't compute keeps no stored
        /// result; the spreadsheet program computes it on opening (ForceFormulaRecalculation).
        /// </summary>
        private static void EvaluateFormula(IFormulaEvaluator evaluator, ICell cell)
        {
            try
            {
                evaluator.EvaluateFormulaCell(cell);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The style of this workbook that looks like <paramref name="source"/> of
        /// <paramref name="sourceBook"/>, made once and kept.
        /// </summary>
        internal ICellStyle ImportStyle(IWorkbook sourceBook, ICellStyle source)
        {
            if (sourceBook == Book)
                return source;
            return GetStyle("import " + RuntimeHelpers.GetHashCode(sourceBook) + " " + source.Index,
                style => StyleCopier.Copy(sourceBook, source, Book, style));
        }

        /// <summary>
        /// The style of this workbook made by <paramref name="make"/> from a new style, made once
        /// for each key and kept, so that cells formatted alike share one style.
        /// </summary>
        internal ICellStyle GetStyle(string key, Action<ICellStyle> make)
        {
            ICellStyle style;
            if (!_styles.TryGetValue(key, out style))
            {
                style = Book.CreateCellStyle();
                make(style);
                _styles[key] = style;
            }
            return style;
        }
    }
}
