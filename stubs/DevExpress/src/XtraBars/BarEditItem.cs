// Stand-in for DevExpress.XtraBars.BarEditItem: an editor in a bar: the repository item's editor hosted
// in the tool strip; EditValue follows what the user picks.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private object editValue;
        private bool showing;
        private readonly System.Collections.Generic.List<BaseEdit> editors = new System.Collections.Generic.List<BaseEdit>();

        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; } = -1;
        public bool AutoHideEdit { get; set; } = true;
        public DefaultBoolean AutoFillWidthInMenu { get; set; }
        public bool UseEditorPadding { get; set; } = true;

        /// <summary>The editor's size in the bar (a zero height keeps the editor's own).</summary>
        public Size Size { get { return new Size(EditWidth, EditHeight > 0 ? EditHeight : 0); } set { EditWidth = value.Width; EditHeight = value.Height > 0 ? value.Height : -1; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                showing = true;
                try { foreach (BaseEdit e in editors) e.EditValue = value; } finally { showing = false; }
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); }

        protected override ToolStripItem CreateToolStripItemCore(BarItemLink link)
        {
            RepositoryItem item = Edit ?? new RepositoryItemTextEdit();
            BaseEdit editor = item.CreateEditor();
            editor.AttachProperties(item);
            editor.Width = EditWidth;
            if (EditHeight > 0) editor.Height = EditHeight;
            editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => { if (!showing) EditValue = ((BaseEdit)s).EditValue; };
            editors.Add(editor);
            editor.Disposed += (s, e) => editors.Remove((BaseEdit)s);
            var label = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
            editor.Dock = DockStyle.Fill;
            var panel = new Panel { Height = editor.Height };
            panel.Controls.Add(editor);
            panel.Controls.Add(label);
            return new ToolStripControlHost(panel) { AutoSize = false };
        }

        protected override void Apply(ToolStripItem item)
        {
            var host = (ToolStripControlHost)item;
            Label label = (Label)host.Control.Controls[1];
            label.Text = Caption;
            label.Visible = Caption.Length > 0;
            host.Size = new Size(EditWidth + (label.Visible ? label.PreferredWidth : 0), host.Control.Height);
            item.Enabled = Enabled;
            item.Visible = Visibility != BarItemVisibility.Never;
            item.ToolTipText = string.IsNullOrEmpty(Hint) ? Caption : Hint;
        }
    }
}
