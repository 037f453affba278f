// Stand-in for DevExpress.XtraBars.BarItem: a command of bars, menus and the ribbon. Each place it is
// linked to shows it as a WinForms ToolStripItem; a click raises its ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> shown = new List<ToolStripItem>();
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility;

        public BarItem() { ImageOptions = new BarItemImageOptions(this); }

        public string Name { get; set; }
        public int Id { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemEventFireMode ItemClickFireMode { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        public DefaultBoolean ShowItemShortcut { get; set; }

        /// <summary>The bar manager or ribbon whose items hold this item.</summary>
        public BarManager Manager { get; internal set; }
        internal RibbonControl Ribbon { get; set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; Refresh(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Refresh(); } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>The other items of the same manager or ribbon of the type that match.</summary>
        internal IEnumerable<T> GroupMates<T>(Func<T, bool> match) where T : BarItem
        {
            IEnumerable<BarItem> items = Manager != null ? (IEnumerable<BarItem>)Manager.Items : Ribbon != null ? Ribbon.Items : new BarItem[0];
            foreach (BarItem i in items)
            {
                var t = i as T;
                if (t != null && t != this && match(t)) yield return t;
            }
        }

        protected internal virtual void OnClick(BarItemLink link)
        {
            if (!enabled) return;
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }

        /// <summary>Makes the WinForms item that shows this item in a tool strip.</summary>
        internal ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            ToolStripItem item = CreateToolStripItemCore(link);
            item.Tag = link;
            if (Alignment == BarItemLinkAlignment.Right) item.Alignment = ToolStripItemAlignment.Right;
            shown.Add(item);
            item.Disposed += (s, e) => shown.Remove((ToolStripItem)s);
            Apply(item);
            return item;
        }

        protected virtual ToolStripItem CreateToolStripItemCore(BarItemLink link)
        {
            var button = new ToolStripButton();
            button.Click += (s, e) => OnClick(link);
            return button;
        }

        /// <summary>Shows the item's caption, image, state and visibility on its tool strip items.</summary>
        protected internal void Refresh() { foreach (ToolStripItem i in shown.ToArray()) Apply(i); }

        protected virtual void Apply(ToolStripItem item)
        {
            item.Text = caption;
            item.Image = ImageOptions.Image ?? ImageOptions.LargeImage;
            item.DisplayStyle = item.Image == null ? ToolStripItemDisplayStyle.Text : string.IsNullOrEmpty(caption) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            item.Enabled = enabled;
            item.Visible = visibility != BarItemVisibility.Never;
            item.ToolTipText = Hint;
        }
    }
}
