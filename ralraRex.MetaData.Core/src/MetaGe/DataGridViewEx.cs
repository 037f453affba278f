/*
 * When a labeling document is set, each row header shows that document's label for the row. The
 * label is drawn in the header's normal color, or in red when the document marks the row as
 * invalid. GetKizInfo parses the same label, in the form "scanned из total", back into two numbers
 * for the row bound to a given object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Таблица редактора строк документа (TableEditorControl). Если задан KizLabeling, заголовки
    /// строк показывают его подписи (счёт кодов маркировки), несошедшиеся - красным.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        /// <summary>
        /// Source of row labels; null turns off both header painting and GetKizInfo.
        /// </summary>
        private IKizLabeling kizLabeling;

        public DataGridViewEx()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Документ, который подписывает строки; null - подписей нет.
        /// </summary>
        public IKizLabeling KizLabeling
        {
            get { return kizLabeling; }
            set
            {
                kizLabeling = value;
                // Headers narrower than 70 pixels are widened to 70 to fit a label like "12 из
                // 15"; clearing the labeling never shrinks them back.
                if (kizLabeling != null && RowHeadersWidth < 70)
                    RowHeadersWidth = 70;
                // Repaints at once so labels appear or vanish without waiting for another redraw.
                Invalidate();
            }
        }

        /// <summary>
        /// Счёт кодов маркировки строки, к которой привязан item: (отсканировано, нужно) из
        /// подписи KizLabeling вида «3 из 5»; null, если строки нет или она без подписи.
        /// </summary>
        public Tuple<int, int> GetKizInfo(object item)
        {
            if (kizLabeling == null || item == null)
                return null;
            // Rows match by reference, not Equals, and the first match wins.
            foreach (DataGridViewRow row in Rows)
            {
                if (!ReferenceEquals(row.DataBoundItem, item))
                    continue;
                string label = kizLabeling.GetLabel(row.Index);
                if (string.IsNullOrEmpty(label))
                    return null;
                // Example: "3 из 5" gives (3, 5); "3/5" or "1 из 2 из 3" do not split into exactly
                // 2 parts and give null.
                string[] parts = label.Split(new[] { " из " }, StringSplitOptions.None);
                int scanned, total;
                if (parts.Length != 2 || !int.TryParse(parts[0].Trim(), out scanned) || !int.TryParse(parts[1].Trim(), out total))
                    return null;
                return Tuple.Create(scanned, total);
            }
            return null;
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (kizLabeling == null || !RowHeadersVisible)
                return;
            string label = kizLabeling.GetLabel(e.RowIndex);
            if (string.IsNullOrEmpty(label))
                return;
            Color color = kizLabeling.IsValid(e.RowIndex) ? RowHeadersDefaultCellStyle.ForeColor : Color.Red;
            Rectangle bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth - 4, e.RowBounds.Height);
            // Refills the header inside a 1-pixel margin, hiding what the base paint drew there,
            // before the label is drawn.
            using (SolidBrush background = new SolidBrush(RowHeadersDefaultCellStyle.BackColor))
                e.Graphics.FillRectangle(background, new Rectangle(bounds.Left + 1, bounds.Top + 1, bounds.Width - 2, bounds.Height - 2));
            TextRenderer.DrawText(e.Graphics, label, RowHeadersDefaultCellStyle.Font ?? Font, bounds, color,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
