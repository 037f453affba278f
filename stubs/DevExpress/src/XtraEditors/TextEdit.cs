// Stand-in for DevExpress.XtraEditors.TextEdit: a one-line text editor over a WinForms TextBox.
// EditValue is the text, or a number or date where the mask is numeric or a date.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private bool showingValue;

        public TextEdit()
        {
            MaskBox = new TextBoxMaskBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            MaskBox.Mask = Properties.Mask;
            MaskBox.TextChanged += MaskBox_TextChanged;
            MaskBox.Leave += (s, e) => UpdateInnerFromValue();
            SetInner(MaskBox);
            Height = MaskBox.PreferredHeight;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        internal TextBoxMaskBox MaskBox { get; private set; }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox == null) return;
            MaskBox.Mask = Properties.Mask;
            MaskBox.ReadOnly = Properties.ReadOnly;
            MaskBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            MaskBox.HideSelection = Properties.HideSelection;
            MaskBox.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            MaskBox.TextAlign = Properties.Appearance.TextOptions.HAlignment == Utils.HorzAlignment.Center ? HorizontalAlignment.Center
                : Properties.Appearance.TextOptions.HAlignment == Utils.HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        private void MaskBox_TextChanged(object sender, EventArgs e)
        {
            if (showingValue) return;
            SetValueFromInner(ParseText(MaskBox.Text));
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>The edit value for typed text.</summary>
        protected virtual object ParseText(string text)
        {
            return Properties.Mask.MaskType == MaskType.None ? text : Properties.Mask.Parse(text);
        }

        /// <summary>The text shown for the edit value.</summary>
        protected virtual string FormatValue(object value)
        {
            if (Properties.Mask.MaskType != MaskType.None) return Properties.Mask.Format(value);
            if (value == null || value is DBNull) return "";
            return MaskBox.Focused || Properties.DisplayFormat.FormatType == Utils.FormatType.None ? Convert.ToString(value) : Properties.DisplayFormat.GetDisplayText(value);
        }

        protected override void UpdateInnerFromValue()
        {
            if (SettingValue || MaskBox == null) return;
            showingValue = true;
            try { MaskBox.Text = FormatValue(EditValue); } finally { showingValue = false; }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!Properties.Mask.IsValid(MaskBox.Text)) { e.Cancel = true; return; }
            base.OnValidating(e);
        }

        public override string Text
        {
            get { return MaskBox == null ? "" : MaskBox.Text; }
            set { if (MaskBox != null) MaskBox.Text = value ?? ""; }
        }

        private System.Drawing.Font font;
        private System.Drawing.Color backColor;

        /// <summary>
        /// The editor's own font, not its container's: unset, the default font. (A container that
        /// hands its Font on to the editor inside it, as the suite's SmartText does, would
        /// otherwise ask itself again without end.)
        /// </summary>
        public override System.Drawing.Font Font
        {
            get { return font ?? DefaultFont; }
            set { font = value; base.Font = value; }
        }

        /// <summary>The editor's own background, not its container's: unset, the window colour.</summary>
        public override System.Drawing.Color BackColor
        {
            get { return backColor.IsEmpty ? System.Drawing.SystemColors.Window : backColor; }
            set { backColor = value; base.BackColor = value; }
        }

        public int SelectionStart { get { return MaskBox.SelectionStart; } set { MaskBox.SelectionStart = value; } }
        public int SelectionLength { get { return MaskBox.SelectionLength; } set { MaskBox.SelectionLength = value; } }
        public string SelectedText { get { return MaskBox.SelectedText; } set { MaskBox.SelectedText = value; } }

        public void SelectAll() { MaskBox.SelectAll(); }

        /// <summary>Inserts the clipboard text in place of the selection.</summary>
        public void Paste() { MaskBox.Paste(); }
    }
}
