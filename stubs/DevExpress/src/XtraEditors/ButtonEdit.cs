// Stand-in for DevExpress.XtraEditors.ButtonEdit: a TextEdit with buttons at its side (WinForms
// buttons); pressing one raises ButtonPressed and ButtonClick with that EditorButton.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };

        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            RebuildButtons();
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox == null || buttonPanel == null) return;
            MaskBox.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor) MaskBox.ReadOnly = true;
            RebuildButtons();
        }

        private void RebuildButtons()
        {
            if (buttonPanel == null) return;
            buttonPanel.Controls.Clear();
            int width = 0;
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var button = new Button
                {
                    Text = b.GlyphText, Image = b.Image, Enabled = b.Enabled, Tag = b, TabStop = false,
                    Dock = b.IsLeft ? DockStyle.Left : DockStyle.Right, FlatStyle = FlatStyle.Standard,
                    Width = b.Width > 0 ? b.Width : b.Kind == ButtonPredefines.Glyph && b.Caption.Length > 1 ? TextRenderer.MeasureText(b.Caption, Font).Width + 10 : 20
                };
                button.Click += (s, e) => PerformClick((EditorButton)((Control)s).Tag);
                buttonPanel.Controls.Add(button);
                width += button.Width;
            }
            buttonPanel.Width = width;
            buttonPanel.SendToBack();
        }

        /// <summary>Presses the button: raises ButtonClick.</summary>
        internal void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled || !Enabled) return;
            var e = new ButtonPressedEventArgs(button);
            // Only ButtonClick is raised here, while DevExpress also raises ButtonPressed when one
            // of the editor's buttons is pressed.
            OnClickButton(e);
        }

        protected virtual void OnClickButton(ButtonPressedEventArgs e) { Properties.RaiseButtonClick(this, e); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            foreach (EditorButton b in Properties.Buttons)
                if (b.Shortcut != null && b.Shortcut.Key != Keys.None && b.Shortcut.Key == e.KeyData) { PerformClick(b); e.Handled = true; return; }
        }
    }
}
