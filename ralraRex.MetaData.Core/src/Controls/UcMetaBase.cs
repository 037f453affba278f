/*
 * Edit panel for the common fields of a MetaBaseObject, laid out as two rows of label and text box
 * pairs. Initialize binds the object, Object2Controls fills the boxes from it, ValidValues marks
 * an empty code or name with an ErrorProvider, and Controls2Object writes the boxes back. The load
 * and save methods do nothing until an object is bound, so Initialize must come first. The
 * description box is active only for a MetaTypedObject.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.Controls
{
    /// <summary>
    /// Поля общих свойств объекта метаданных: идентификатор, код, название и описание.
    /// </summary>
    public class UcMetaBase : UserControl
    {
        private readonly TextBox textId;
        private readonly TextBox textMnemocode;
        private readonly TextBox textName;
        private readonly TextBox textDescription;
        private readonly ErrorProvider errorProvider;
        private MetaBaseObject editValue;

        public UcMetaBase()
        {
            errorProvider = new ErrorProvider();
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            // Columns 0 and 2 hold auto-sized captions; columns 1 and 3 split the remaining width
            // half and half.
            table.ColumnCount = 4;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            textId = AddField(table, "Идентификатор", 0, 0);
            // The identifier is display only; Controls2Object never writes it back.
            textId.ReadOnly = true;
            textMnemocode = AddField(table, "Код", 2, 0);
            textName = AddField(table, "Название", 0, 1);
            textDescription = AddField(table, "Описание", 2, 1);
            Controls.Add(table);
            Size = new Size(500, 60);
        }

        private static TextBox AddField(TableLayoutPanel table, string caption, int column, int row)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            TextBox text = new TextBox();
            text.Dock = DockStyle.Fill;
            // The caption goes in the given column and its box in the next one, so column must be
            // 0 or 2 in this four-column table.
            table.Controls.Add(label, column, row);
            table.Controls.Add(text, column + 1, row);
            return text;
        }

        /// <summary>
        /// Объект, свойства которого правит элемент.
        /// </summary>
        public void Initialize(MetaBaseObject editValue)
        {
            this.editValue = editValue;
            // Other object kinds have no description, so the box is disabled and Object2Controls
            // leaves it empty.
            textDescription.Enabled = editValue is MetaTypedObject;
        }

        /// <summary>
        /// Переносит свойства объекта в поля.
        /// </summary>
        public void Object2Controls()
        {
            if (editValue == null)
                return;
            textId.Text = editValue.Id;
            textMnemocode.Text = editValue.Mnemocode;
            textName.Text = editValue.Name;
            MetaTypedObject typed = editValue as MetaTypedObject;
            textDescription.Text = typed == null ? string.Empty : typed.Description;
        }

        /// <summary>
        /// Переносит поля в свойства объекта.
        /// </summary>
        public void Controls2Object()
        {
            if (editValue == null)
                return;
            // Code and name are trimmed before storing; the description is stored as typed.
            editValue.Mnemocode = textMnemocode.Text.Trim();
            editValue.Name = textName.Text.Trim();
            MetaTypedObject typed = editValue as MetaTypedObject;
            if (typed != null)
                typed.Description = textDescription.Text;
        }

        /// <summary>
        /// Код и название заполнены; иначе поля отмечаются ошибкой.
        /// </summary>
        public bool ValidValues()
        {
            bool valid = true;
            // Uses &= rather than && so both fields are always checked and both get their error
            // marks in one pass.
            valid &= Check(textMnemocode, "Не задан код");
            valid &= Check(textName, "Не задано название");
            return valid;
        }

        private bool Check(TextBox text, string message)
        {
            bool filled = text.Text.Trim().Length > 0;
            // An empty string clears an earlier error mark once the field is filled.
            // Whitespace-only text counts as empty.
            errorProvider.SetError(text, filled ? string.Empty : message);
            return filled;
        }

        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider is not a child control, so the base class would not dispose it.
            if (disposing)
                errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
