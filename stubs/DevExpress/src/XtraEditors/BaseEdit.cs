// Stand-in for DevExpress.XtraEditors.BaseEdit: an editor of one value (EditValue) over a WinForms
// control. Its key, mouse and value events are raised on the editor and through its Properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        private RepositoryItem properties;
        private object editValue;
        private bool settingValue;
        protected Control inner;

        public BaseEdit()
        {
            AttachProperties(CreateRepositoryItem());
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        /// <summary>Makes the editor work with the given settings (an in-place editor shares its column's).</summary>
        internal void AttachProperties(RepositoryItem item)
        {
            if (properties != null)
            {
                properties.PropertiesChanged -= Properties_Changed;
                properties.Appearance.Changed -= Properties_Changed;
            }
            properties = item;
            properties.PropertiesChanged += Properties_Changed;
            properties.Appearance.Changed += Properties_Changed;
            if (inner != null) OnPropertiesChanged();
        }

        private void Properties_Changed(object sender, EventArgs e) { OnPropertiesChanged(); }

        /// <summary>Applies the settings of Properties to the inner WinForms control.</summary>
        protected virtual void OnPropertiesChanged()
        {
            if (inner == null) return;
            inner.Enabled = properties.Enabled;
            properties.Appearance.ApplyTo(inner);
            if (!properties.Enabled || !Enabled) properties.AppearanceDisabled.ApplyTo(inner);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }

        /// <summary>Hosts the WinForms control that does the editing and forwards its events.</summary>
        protected void SetInner(Control control)
        {
            inner = control;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            control.KeyDown += (s, e) => OnKeyDown(e);
            control.KeyUp += (s, e) => OnKeyUp(e);
            control.KeyPress += (s, e) => OnKeyPress(e);
            control.Click += (s, e) => OnClick(e);
            control.DoubleClick += (s, e) => OnDoubleClick(e);
            control.MouseDown += (s, e) => OnMouseDown(e);
            control.MouseUp += (s, e) => OnMouseUp(e);
            control.MouseEnter += (s, e) => OnMouseEnter(e);
            control.MouseLeave += (s, e) => OnMouseLeave(e);
            control.GotFocus += (s, e) => base.OnGotFocus(e);
            control.LostFocus += (s, e) => OnLostFocus(e);
            control.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            OnPropertiesChanged();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (inner != null && inner.CanFocus) inner.Focus(); else base.OnGotFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); properties.RaiseKeyDown(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); properties.RaiseKeyPress(this, e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); properties.RaiseDoubleClick(this); }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); OnPropertiesChanged(); }

        public event EventHandler EditValueChanged;

        /// <summary>The value being edited.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                OldEditValue = editValue;
                editValue = value;
                UpdateInnerFromValue();
                OnEditValueChanged();
            }
        }

        public object OldEditValue { get; private set; }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            base.OnTextChanged(EventArgs.Empty);
        }

        /// <summary>Shows the current EditValue in the inner control.</summary>
        protected virtual void UpdateInnerFromValue() { }

        /// <summary>Sets EditValue from the inner control (the user's input), not writing it back.</summary>
        protected void SetValueFromInner(object value)
        {
            if (settingValue) return;
            settingValue = true;
            try { EditValue = value; } finally { settingValue = false; }
        }

        protected bool SettingValue { get { return settingValue; } }

        /// <summary>The value's text as the editor displays it.</summary>
        public override string Text
        {
            get { return properties.GetDisplayText(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>The icon shown beside an editor with an error.</summary>
        public static Image DefaultErrorIcon { get { return SystemIcons.Error.ToBitmap(); } }

        public Controls.BorderStyles BorderStyle { get { return properties.BorderStyle; } set { properties.BorderStyle = value; OnPropertiesChanged(); } }

        /// <summary>Called once the editor is created with its settings loaded.</summary>
        protected virtual void OnLoaded() { }

        protected override void OnCreateControl() { base.OnCreateControl(); OnLoaded(); }
    }
}
