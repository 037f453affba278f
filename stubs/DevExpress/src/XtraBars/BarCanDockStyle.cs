// Stand-in for the DevExpress enum DevExpress.XtraBars.BarCanDockStyle: where a bar may dock.
using System;

namespace DevExpress.XtraBars
{
    [Flags]
    public enum BarCanDockStyle { None = 0, Top = 1, Bottom = 2 }
}
