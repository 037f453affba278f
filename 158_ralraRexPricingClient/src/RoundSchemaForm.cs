/*
 * Creates, edits or copies one rounding schema. Initialize must run before the form is shown: it
 * sets the mode, gets the business logic object and prepares _editItem, either new or loaded by
 * id. The OK handler checks the name, copies the fields into _editItem and then inserts or
 * updates. In Copy mode it inserts first and then copies the source schema's rounding scales onto
 * the new schema.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using Logger = ralraRex.Common.Logger;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Схема округления: наименование и описание; при копировании копируются и шкалы округления
    /// исходной схемы.
    /// </summary>
    public class RoundSchemaForm : Form
    {
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _description = new TextBox { Multiline = true, Height = 60 };

        private PRICING_ROUND_SCHEMA _editItem;
        private EEditMode _editMode;
        private PRICING_ROUND_SCHEMA_BL _bl;
        /// <summary>
        /// The id passed to Initialize. Copy mode needs it after the insert to name the schema
        /// whose scales are copied.
        /// </summary>
        private long _originalId;

        public RoundSchemaForm()
        {
            Text = "Схема округления";
            Width = 420;
            Height = 200;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _name.Dock = DockStyle.Fill;
            _description.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = "Наименование", AutoSize = true }, 0, 0);
            layout.Controls.Add(_name, 1, 0);
            layout.Controls.Add(new Label { Text = "Описание", AutoSize = true }, 0, 1);
            layout.Controls.Add(_description, 1, 1);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so a failed check keeps the dialog open.
            // ButtonOkClick sets the result and closes the form only on success.
            var btnOk = new Button { Text = "OK" };
            btnOk.Click += ButtonOkClick;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(layout);
            Controls.Add(buttons);
            CancelButton = btnCancel;
        }

        public void Initialize(long rowid, EEditMode editMode)
        {
            _editMode = editMode;
            _originalId = rowid;
            _bl = (PRICING_ROUND_SCHEMA_BL)BLProvider.Instance.GetBL(typeof(PRICING_ROUND_SCHEMA_BL));

            if (editMode == EEditMode.Add)
            {
                // A new schema starts empty, and the text boxes stay blank.
                _editItem = new PRICING_ROUND_SCHEMA();
                return;
            }

            _editItem = (PRICING_ROUND_SCHEMA)_bl.GetObject(new ParamSet("ID_PRICING_ROUND_SCHEMA", rowid));
            if (editMode == EEditMode.Copy)
            {
                // The copy gets a fresh global Guid, so it does not carry the source schema's
                // global id when inserted.
                _editItem.ID_PRICING_ROUND_SCHEMA_GLOBAL = Guid.NewGuid();
            }
            _name.Text = _editItem.NAME;
            _description.Text = _editItem.DESCRIPTION;
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Only an empty name is rejected; a name made only of spaces passes this check.
            if (string.IsNullOrEmpty(_name.Text))
            {
                Logger.ShowDialog("Ошибка заполнения полей", "Поле не заполнено: \"Наименование\"\r\n");
                _name.Focus();
                return;
            }

            _editItem.NAME = _name.Text;
            _editItem.DESCRIPTION = _description.Text;

            if (_editMode == EEditMode.Add || _editMode == EEditMode.Copy)
            {
                // Insert runs before Copy because the copy target is read from
                // _editItem.ID_PRICING_ROUND_SCHEMA after the insert.
                _bl.Insert(_editItem);
                if (_editMode == EEditMode.Copy)
                {
                    // шкалы округления исходной схемы переходят в новую
                    _bl.Copy(_originalId, _editItem.ID_PRICING_ROUND_SCHEMA);
                }
            }
            else
            {
                // Every mode other than Add and Copy is saved as an update of the loaded schema.
                _bl.Update(_editItem);
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
