// Replacement for Aspose.Cells' Worksheet, on NPOI: a sheet's cells, page setup, page breaks and pictures.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Worksheet
    {
        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Cells = new Cells(this);
            PageSetup = new PageSetup(sheet);
            HPageBreaks = new HorizontalPageBreakCollection(sheet);
            VPageBreaks = new VerticalPageBreakCollection(sheet);
            Pictures = new PictureCollection(this);
        }

        /// <summary>
        /// This property is internal here. Aspose.Cells exposes Worksheet.Workbook publicly, so
        /// outside code cannot get from a sheet to its workbook through this class.
        /// </summary>
        internal Workbook Workbook { get; private set; }

        internal ISheet Sheet { get; private set; }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Workbook.Book.SetSheetName(Workbook.Book.GetSheetIndex(Sheet), value); }
        }

        public Cells Cells { get; private set; }

        public PageSetup PageSetup { get; private set; }

        public HorizontalPageBreakCollection HPageBreaks { get; private set; }

        public VerticalPageBreakCollection VPageBreaks { get; private set; }

        public PictureCollection Pictures { get; private set; }
    }
}
