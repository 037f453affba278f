// Stand-in for DevExpress.Utils.TextOptions: alignment, wrapping and trimming of painted text.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class TextOptions
    {
        private readonly Action changed;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;
        private Trimming trimming;
        internal TextOptions(Action changed) { this.changed = changed; }

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; changed?.Invoke(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; changed?.Invoke(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; changed?.Invoke(); } }
        public Trimming Trimming { get { return trimming; } set { trimming = value; changed?.Invoke(); } }

        public void Reset() { hAlignment = HorzAlignment.Default; vAlignment = VertAlignment.Default; wordWrap = WordWrap.Default; trimming = Trimming.Default; }

        internal StringFormat GetStringFormat()
        {
            var sf = new StringFormat();
            sf.Alignment = hAlignment == HorzAlignment.Center ? StringAlignment.Center : hAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = vAlignment == VertAlignment.Top ? StringAlignment.Near : vAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (wordWrap == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            if (trimming == Trimming.EllipsisCharacter) sf.Trimming = StringTrimming.EllipsisCharacter;
            return sf;
        }

        /// <summary>The matching WinForms alignment for a label or text box.</summary>
        internal ContentAlignment ToContentAlignment()
        {
            int h = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int v = vAlignment == VertAlignment.Top ? 0 : vAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (v * 4 + h));
        }
    }
}
