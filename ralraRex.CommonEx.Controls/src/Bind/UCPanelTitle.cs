/*
 * Draws a title strip across the top of a panel, in the space reserved by Padding.Top. The panel's
 * Text sits at the left of the strip and a flat "×" button at the right raises ButtonClick. The
 * strip's height follows Padding.Top, so changing the top padding resizes the strip and, on the
 * next layout, the button. TitleVisible hides the strip and the button but leaves the padding, so
 * the space stays reserved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Bind
{
    /// <summary>
    /// Панель с заголовком: полоса заголовка с текстом панели (Text) и кнопкой справа
    /// (ButtonClick) вверху, в отступе Padding.Top; содержимое - под ней.
    /// </summary>
    public class UCPanelTitle : Panel
    {
        private const int DefaultTitleHeight = 19;
        private readonly Button button;
        private bool titleVisible = true;

        public UCPanelTitle()
        {
            // ResizeRedraw repaints the whole panel on resize, so the strip and border follow the
            // new width; double buffering avoids flicker.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // A top padding of 19 gives an 18-pixel strip (see TitleBounds), and child controls
            // are laid out below it.
            Padding = new Padding(1, DefaultTitleHeight, 1, 1);
            // The size and place given here are replaced by PlaceButton.
            button = new Button
            {
                Text = "×",
                FlatStyle = FlatStyle.Flat,
                Size = new Size(DefaultTitleHeight - 2, DefaultTitleHeight - 2),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                TabStop = false
            };
            button.FlatAppearance.BorderSize = 0;
            // The button's click is raised again as the panel's own event, with the panel as
            // sender.
            button.Click += delegate { OnButtonClick(EventArgs.Empty); };
            Controls.Add(button);
            PlaceButton();
        }

        /// <summary>Нажата кнопка в заголовке.</summary>
        public event EventHandler ButtonClick;

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Repaints so the strip shows the new caption.
                Invalidate();
            }
        }

        /// <summary>Показывать полосу заголовка.</summary>
        [DefaultValue(true)]
        public bool TitleVisible
        {
            get { return titleVisible; }
            set
            {
                titleVisible = value;
                // PlaceButton applies the same flag again at the next layout, together with the
                // size check.
                button.Visible = value;
                Invalidate();
            }
        }

        /// <summary>Полоса заголовка (по отступу сверху).</summary>
        protected Rectangle TitleBounds
        {
            // The strip is Padding.Top minus one pixel high and never negative: a padding of 19
            // gives 18, a padding of 0 gives 0.
            get { return new Rectangle(0, 0, ClientSize.Width, Math.Max(0, Padding.Top - 1)); }
        }

        protected virtual void OnButtonClick(EventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlaceButton();
        }

        private void PlaceButton()
        {
            Rectangle title = TitleBounds;
            // The button is a square 2 pixels shorter than the strip, placed 1 pixel from the top
            // and right edges: width 200 with an 18-pixel strip gives a 16-pixel button at x 183.
            int size = Math.Max(0, title.Height - 2);
            button.Bounds = new Rectangle(title.Right - size - 1, 1, size, size);
            // The button is hidden when the strip is too short for it, that is with Padding.Top of
            // 3 or less.
            button.Visible = titleVisible && size > 0;
            // Keeps the button above child controls placed in the panel.
            button.BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!titleVisible)
                return;
            Rectangle title = TitleBounds;
            if (title.Height <= 0)
                return;
            using (Brush back = new SolidBrush(SystemColors.ActiveCaption))
                e.Graphics.FillRectangle(back, title);
            // The text keeps 3 pixels at the left and the strip's height plus 3 at the right for
            // the button; text that does not fit ends with an ellipsis.
            Rectangle textBounds = new Rectangle(title.X + 3, title.Y, title.Width - title.Height - 6, title.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, SystemColors.ActiveCaptionText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            // Because of the early returns, the border is painted only while the title strip is
            // shown and has height.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
