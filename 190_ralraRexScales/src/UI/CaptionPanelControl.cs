using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Scales.UI
{
    /// <summary>
    /// Панель весов: заголовок, панель инструментов над содержимым (кнопки добавляет наследник в
    /// AddToolbarControls при загрузке панели), общий список картинок кнопок, сообщения
    /// пользователю и строки для журнала хоста (LogMessage).
    /// </summary>
    public class CaptionPanelControl : UserControl
    {
        private readonly IContainer components = new Container();
        private readonly Label lblCaption;
        private readonly ToolStrip toolStrip;

        /// <summary>
        /// Картинки кнопок панели инструментов (по ключам "add", "edit", ...).
        /// </summary>
        protected ImageList imageList;

        /// <summary>
        /// Строка для журнала сообщений хоста.
        /// </summary>
        public event EventHandler<LogMessageEventArgs> LogMessage;

        public CaptionPanelControl()
        {
            imageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, TransparentColor = Color.Transparent };
            toolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            lblCaption = new Label
            {
                Dock = DockStyle.Top,
                Height = 22,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font(Font, FontStyle.Bold)
            };
            Controls.Add(toolStrip);
            Controls.Add(lblCaption);
        }

        /// <summary>
        /// Заголовок панели.
        /// </summary>
        public string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AddToolbarControls(toolStrip);
        }

        /// <summary>
        /// Заполнить панель инструментов.
        /// </summary>
        protected virtual void AddToolbarControls(ToolStrip toolStrip)
        {
        }

        protected void OnLogMessage(string message)
        {
            LogMessage?.Invoke(this, new LogMessageEventArgs { Message = message });
        }

        protected void ShowError(string caption, string text)
        {
            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void ShowExclamation(string caption, string text)
        {
            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
