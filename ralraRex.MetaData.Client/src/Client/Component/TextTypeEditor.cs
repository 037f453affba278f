/*
 * Gives string properties in a property grid a modal dialog editor. GetEditStyle tells the grid to
 * show the "..." button. EditValue builds a throwaway form with a multi-line text box and
 * OK/Cancel buttons, and returns the new text only when the dialog ends with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client.Component
{
    /// <summary>
    /// Редактор многострочного текста для свойств в окне свойств (кнопка "...").
    /// </summary>
    public class TextTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form())
            {
                // When the grid passes no context or no property descriptor, the title falls back
                // to a fixed caption.
                form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : "Текст";
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(520, 360);
                TextBox editor = new TextBox
                {
                    Multiline = true,
                    AcceptsReturn = true,
                    AcceptsTab = true,
                    ScrollBars = ScrollBars.Both,
                    WordWrap = false,
                    Dock = DockStyle.Fill,
                    Text = value as string ?? string.Empty
                };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                // The fill-docked editor is added first and the bottom panel last. The panel then
                // takes its strip before the editor fills the rest; in the other order the editor
                // would cover the buttons.
                form.Controls.Add(editor);
                form.Controls.Add(buttons);
                form.CancelButton = cancel;
                // Cancel, Escape (through CancelButton) or closing the window returns the original
                // value unchanged, so the grid sees no edit.
                return form.ShowDialog() == DialogResult.OK ? editor.Text : value;
            }
        }
    }
}
