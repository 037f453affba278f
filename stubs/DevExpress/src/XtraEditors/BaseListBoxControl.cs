// Stand-in for DevExpress.XtraEditors.BaseListBoxControl: a list of items or of a data source's rows
// over a WinForms ListBox; its key handling is kept in the field "handler".
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseListBoxControl : BaseControl
    {
        private readonly ListBoxControlHandler handler;
        protected readonly ListBox list;

        public BaseListBoxControl() : this(new ListBox()) { }

        protected BaseListBoxControl(ListBox list)
        {
            this.list = list;
            list.Dock = DockStyle.Fill;
            list.IntegralHeight = false;
            handler = new ListBoxControlHandler(list);
            Controls.Add(list);
            list.Click += (s, e) => OnClick(e);
            list.DoubleClick += (s, e) => OnDoubleClick(e);
            list.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled) handler.OnKeyDown(e); };
            list.MouseDown += (s, e) => OnMouseDown(e);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(list);
            Size = new System.Drawing.Size(120, 95);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        [AttributeProvider(typeof(IListSource))]
        public object DataSource { get { return list.DataSource; } set { list.DataSource = value; } }
        public string DisplayMember { get { return list.DisplayMember; } set { list.DisplayMember = value; } }
        public string ValueMember { get { return list.ValueMember; } set { list.ValueMember = value; } }
        public object SelectedItem { get { return list.SelectedItem; } set { list.SelectedItem = value; } }
        public int ItemCount { get { return list.Items.Count; } }
        public int ItemHeight { get { return list.ItemHeight; } set { list.ItemHeight = value; } }
    }
}
