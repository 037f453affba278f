// Replacement for Aspose.Cells' WorksheetCollection, on NPOI: the sheets of a workbook by index.
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class WorksheetCollection : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
            for (int i = 0; i < workbook.Book.NumberOfSheets; i++)
                _sheets.Add(new Worksheet(workbook, workbook.Book.GetSheetAt(i)));
        }

        public Worksheet this[int index]
        {
            get { return _sheets[index]; }
        }

        /// <summary>
        /// Adds a sheet at the end, named "SheetN" like the first one, and gives its index.
        /// </summary>
        public int Add(SheetType type)
        {
            int number = _sheets.Count + 1;
            while (_workbook.Book.GetSheet("Sheet" + number) != null)
                number++;
            _sheets.Add(new Worksheet(_workbook, _workbook.Book.CreateSheet("Sheet" + number)));
            return _sheets.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
    }
}
