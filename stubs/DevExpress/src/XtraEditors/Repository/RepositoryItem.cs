// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem: the settings and events that an
// editor shares with its in-place copies in a grid. An editor raises its events through these.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly, enabled = true;

        internal event EventHandler PropertiesChanged;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();

        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }

        /// <summary>Whether the editor takes input; a disabled editor shows AppearanceDisabled.</summary>
        public bool Enabled { get { return enabled; } set { enabled = value; OnPropertiesChanged(); } }

        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler DoubleClick;

        protected void OnPropertiesChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }

        internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyDown?.Invoke(sender, e); }
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPress?.Invoke(sender, e); }
        internal void RaiseDoubleClick(object sender) { DoubleClick?.Invoke(sender, EventArgs.Empty); }

        /// <summary>Lays the item's value out for painting without a control.</summary>
        public virtual ViewInfo.BaseEditViewInfo CreateViewInfo() { return new ViewInfo.BaseEditViewInfo(this); }

        /// <summary>Paints the item's value without a control.</summary>
        public virtual Drawing.BaseEditPainter CreatePainter() { return new Drawing.BaseEditPainter(); }

        /// <summary>Makes an editor that works with these settings (used for in-place editing).</summary>
        public virtual BaseEdit CreateEditor() { return new TextEdit(); }

        /// <summary>The text a grid cell shows for the value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            return DisplayFormat.GetDisplayText(editValue);
        }

        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }
    }
}
