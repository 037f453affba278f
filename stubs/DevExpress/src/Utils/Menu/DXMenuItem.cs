// Stand-in for DevExpress.Utils.Menu.DXMenuItem: an item of a popup menu; shown as a WinForms menu item
// whose click raises Click.
using System;
using System.Drawing;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() : this("") { }
        public DXMenuItem(string caption) : this(caption, null) { }
        public DXMenuItem(string caption, EventHandler click) : this(caption, click, null) { }

        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            Image = image;
            Visible = Enabled = true;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }

        public event EventHandler Click;

        /// <summary>Runs the item's Click handlers.</summary>
        public virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal virtual System.Windows.Forms.ToolStripItem CreateToolStripItem()
        {
            var item = new System.Windows.Forms.ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.Click += (s, e) => OnClick();
            return item;
        }
    }
}
