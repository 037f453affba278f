/*
 * Repaints a group box with a single light border that starts at half the caption height, and
 * draws the caption centred at the top.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ralraRex.ARMCasherNew.Controls
{
    public class GroupBoxEx : GroupBox
    {
        protected override void OnPaint(PaintEventArgs e)
        {
                Color clrBorder = SystemColors.Control;
                Pen penBorder = new Pen(SystemColors.ControlLight);
                Pen penBtmRght = new Pen(SystemColors.ControlDark);
                Size s = TextRenderer.MeasureText(this.Text, this.Font);
                // Half the text height puts the top border line through the middle of the caption.
                int TextDiv2 = s.Height / 2;
                Rectangle rc = new Rectangle(1, TextDiv2 + 1, this.Width - 1 - 1, this.Height - TextDiv2 - 1 - 1);
                Rectangle rc2 = new Rectangle(0, TextDiv2, this.Width - 1, this.Height - TextDiv2 - 1);
                e.Graphics.DrawRectangle(penBorder, rc2);
                // Example: width 200 and caption width 60 give x = 70. BackColor behind the text
                // covers the border where the caption sits.
                TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Point(this.Width / 2 - s.Width / 2, 0), ForeColor, BackColor);
        }
    }
}
