// Stand-in for DevExpress.XtraPrinting.Document: the pages a report was rendered to.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class Document : IDisposable
    {
        internal List<Bitmap> Pages { get; } = new List<Bitmap>();

        internal int PageCount { get { return Pages.Count; } }

        public void Dispose()
        {
            foreach (Bitmap b in Pages) b.Dispose();
            Pages.Clear();
        }
    }
}
