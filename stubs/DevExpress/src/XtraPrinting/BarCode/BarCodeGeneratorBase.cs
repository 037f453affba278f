// Stand-in for DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase: a bar code symbology. The stand-in
// renderer draws the encoded text in a frame, not the bars.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.BarCode
{
    public abstract class BarCodeGeneratorBase
    {
        /// <summary>The symbology's name, drawn above the data.</summary>
        protected abstract string Name { get; }

        /// <summary>Draws the data that the code holds into the bounds.</summary>
        internal void Draw(Graphics g, Rectangle bounds, string text, Font font, bool showText)
        {
            g.FillRectangle(Brushes.White, bounds);
            g.DrawRectangle(Pens.Black, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            string caption = showText || string.IsNullOrEmpty(text) ? text : "[" + Name + "] " + text;
            TextRenderer.DrawText(g, caption ?? "", font, bounds, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
