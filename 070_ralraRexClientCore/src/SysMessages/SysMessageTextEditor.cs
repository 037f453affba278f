/*
 * Edits the text of a system message in a multi-line box. Read-only messages are shown but never
 * written back.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Редактор текста системного сообщения (многострочный); сообщение только для чтения не
    /// редактируется.
    /// </summary>
    public class SysMessageTextEditor : UserControl, ISysMessageEditor
    {
        private readonly TextBox txtValue;

        public SysMessageTextEditor()
        {
            txtValue = new TextBox();
            txtValue.Name = "txtValue";
            txtValue.Multiline = true;
            // Enter inserts a line break instead of pressing the dialog's default button.
            txtValue.AcceptsReturn = true;
            txtValue.ScrollBars = ScrollBars.Vertical;
            txtValue.Dock = DockStyle.Fill;
            Controls.Add(txtValue);
            Name = "SysMessageTextEditor";
        }

        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_MESSAGE item)
        {
            // The read-only flag is checked again here, so a read-only message keeps its VALUE
            // even if the box's text was changed in code.
            if (!item.IS_READONLY)
                item.VALUE = txtValue.Text;
        }

        public void Object2Control(SYS_MESSAGE item)
        {
            // A null value shows as an empty box.
            txtValue.Text = item.VALUE ?? string.Empty;
            txtValue.ReadOnly = item.IS_READONLY;
        }
    }
}
