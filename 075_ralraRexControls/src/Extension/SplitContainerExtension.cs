/*
 * Clamps a requested splitter distance between Panel1MinSize and the largest value that still
 * leaves room for the splitter and Panel2MinSize, measured along the height for horizontal
 * orientation and along the width otherwise.
 */
using System.Windows.Forms;

namespace ralraRex.Controls.Extension {
    public static class SplitContainerExtension {
        public static void SplitterDistanceWithBorderCheck(this SplitContainer sc, int splitterDistance) {

            if (sc.Orientation == Orientation.Horizontal) {
                if (splitterDistance < sc.Panel1MinSize)
                    splitterDistance = sc.Panel1MinSize;

                // Example: Height 300, Panel2MinSize 25, SplitterWidth 4 gives a maximum of 271,
                // so a request for 290 becomes 271.
                if (splitterDistance + sc.SplitterWidth > sc.Height - sc.Panel2MinSize)
                    splitterDistance = sc.Height - sc.Panel2MinSize - sc.SplitterWidth;

                // A result of zero or less, as in a container too small for both minimums, leaves
                // SplitterDistance unchanged.
                if (splitterDistance > 0)
                    sc.SplitterDistance = splitterDistance;
            } else {
                if (splitterDistance < sc.Panel1MinSize)
                    splitterDistance = sc.Panel1MinSize;

                if (splitterDistance + sc.SplitterWidth > sc.Width - sc.Panel2MinSize)
                    splitterDistance = sc.Width - sc.Panel2MinSize - sc.SplitterWidth;

                if (splitterDistance > 0)
                    sc.SplitterDistance = splitterDistance;
            }
        }
    }
}
