// Stand-in for DevExpress.XtraPrinting.PaddingInfo: the padding of a report control.
namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi) : this()
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}
