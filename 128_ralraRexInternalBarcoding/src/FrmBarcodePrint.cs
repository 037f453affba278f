/*
 * Small progress window for label printing. Callers update its two labels through SetProcessText
 * while the report builds its Excel file. Each update pumps pending window messages, so the new
 * text is painted even while the work runs on the UI thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Окно печати этикеток: пока отчёт формирует файл Excel, показывает, что выполняется
    /// (SetProcessText); пустой текст убирает надпись.
    /// </summary>
    public class FrmBarcodePrint : Form
    {
        private readonly Label lProcessCaption;
        private readonly Label lProcessText;

        public FrmBarcodePrint()
        {
            Text = "Печать этикеток";
            ClientSize = new Size(420, 60);
            StartPosition = FormStartPosition.CenterParent;
            lProcessCaption = new Label { AutoSize = true, Location = new Point(10, 12) };
            lProcessText = new Label { AutoSize = true, Location = new Point(10, 32) };
            Controls.Add(lProcessCaption);
            Controls.Add(lProcessText);
        }

        public void SetProcessText(string caption, string text)
        {
            lProcessCaption.Text = caption;
            lProcessText.Text = text;
            // Both labels are hidden only when caption and text are both null or empty; one
            // non-empty string shows both.
            lProcessCaption.Visible = lProcessText.Visible = !string.IsNullOrEmpty(caption) || !string.IsNullOrEmpty(text);
            Application.DoEvents();
        }
    }
}
