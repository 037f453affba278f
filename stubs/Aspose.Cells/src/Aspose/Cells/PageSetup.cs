// Replacement for Aspose.Cells' PageSetup, on NPOI: fitting to pages and margins (in inches) of a sheet.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class PageSetup
    {
        private readonly ISheet _sheet;

        internal PageSetup(ISheet sheet)
        {
            _sheet = sheet;
        }

        public int FitToPagesWide
        {
            get { return _sheet.PrintSetup.FitWidth; }
            set
            {
                _sheet.FitToPage = true;
                _sheet.PrintSetup.FitWidth = (short)value;
            }
        }

        public int FitToPagesTall
        {
            get { return _sheet.PrintSetup.FitHeight; }
            set
            {
                _sheet.FitToPage = true;
                _sheet.PrintSetup.FitHeight = (short)value;
            }
        }

        public double TopMarginInch
        {
            get { return _sheet.GetMargin(MarginType.TopMargin); }
            set { _sheet.SetMargin(MarginType.TopMargin, value); }
        }

        public double BottomMarginInch
        {
            get { return _sheet.GetMargin(MarginType.BottomMargin); }
            set { _sheet.SetMargin(MarginType.BottomMargin, value); }
        }

        public double LeftMarginInch
        {
            get { return _sheet.GetMargin(MarginType.LeftMargin); }
            set { _sheet.SetMargin(MarginType.LeftMargin, value); }
        }

        public double RightMarginInch
        {
            get { return _sheet.GetMargin(MarginType.RightMargin); }
            set { _sheet.SetMargin(MarginType.RightMargin, value); }
        }

        public double HeaderMarginInch
        {
            get { return _sheet.GetMargin(MarginType.HeaderMargin); }
            set { _sheet.SetMargin(MarginType.HeaderMargin, value); }
        }

        public double FooterMarginInch
        {
            get { return _sheet.GetMargin(MarginType.FooterMargin); }
            set { _sheet.SetMargin(MarginType.FooterMargin, value); }
        }
    }
}
