// Stand-in for DevExpress.Utils.Drawing.HeaderObjectInfoArgs: a column header to paint: its caption and
// the glyphs inside it (sort and filter marks).
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Drawing
{
    public class HeaderObjectInfoArgs : ObjectInfoArgs
    {
        public string Caption { get; set; } = "";

        /// <summary>Whether the header is painted in its appearance's back colour.</summary>
        public bool AllowColoring { get; set; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        public Collection<object> InnerElements { get; } = new Collection<object>();
    }
}
