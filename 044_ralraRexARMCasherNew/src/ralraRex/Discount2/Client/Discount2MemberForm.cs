/*
 * Edits the owner of a discount card in a dialog. The caller sets the database with
 * InitConnectionString, then calls Init with an id and mode. Init builds or loads EditObject and
 * fills the four text boxes. OK validates the boxes, copies them back into EditObject and saves it
 * through DISCOUNT2_MEMBER_BL. Only then does it set DialogResult.OK. Cancel saves nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Discount2.Client
{
    /// <summary>
    /// Владелец дисконтной карты: новый (Add) или имеющийся (Edit, загружается из БД). OK
    /// записывает владельца в БД; EditObject — записанный владелец.
    /// </summary>
    public class Discount2MemberForm : Form
    {
        private readonly TextBox _lastName = new TextBox();
        private readonly TextBox _firstName = new TextBox();
        private readonly TextBox _patronymic = new TextBox();
        private readonly TextBox _phone = new TextBox();
        /// <summary>
        /// This is null until InitConnectionString is called. Init in Edit mode and Accept both
        /// pass it to DISCOUNT2_MEMBER_BL.
        /// </summary>
        private string _connectionString;

        public Discount2MemberForm()
        {
            Text = "Владелец дисконтной карты";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 180);

            // The rows are 30 pixels apart. AddField places each caption 3 pixels lower so it
            // lines up with its box.
            AddField("Фамилия", _lastName, 12);
            AddField("Имя", _firstName, 42);
            AddField("Отчество", _patronymic, 72);
            AddField("Телефон", _phone, 102);

            var ok = new Button { Text = "OK", Location = new Point(212, 142), Width = 75 };
            // OK has no DialogResult of its own. A failed check in Accept therefore leaves the
            // dialog open.
            ok.Click += (s, e) => Accept();
            // Cancel closes through its DialogResult, so EditObject is not saved.
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(293, 142), Width = 75 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Владелец, которого показывает (и записывает) форма.</summary>
        public DISCOUNT2_MEMBER EditObject { get; private set; }

        public EEditMode EditMode { get; private set; }

        /// <summary>БД, в которой хранятся владельцы.</summary>
        public void InitConnectionString(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Владелец idDiscount2MemberGlobal в режиме mode (Add — новый владелец); parent — объект,
        /// из которого форма открыта (не используется).
        /// </summary>
        public void Init(Guid idDiscount2MemberGlobal, EEditMode mode, object parent)
        {
            EditMode = mode;
            // Add mode, or an empty id, gives a new owner with a fresh Guid. Otherwise the owner
            // is loaded. If the id is missing from the table, a new owner keeps that id, so Save
            // will insert it under that id.
            EditObject = mode == EEditMode.Add || idDiscount2MemberGlobal == Guid.Empty
                ? new DISCOUNT2_MEMBER { ID_DISCOUNT2_MEMBER_GLOBAL = Guid.NewGuid() }
                : new DISCOUNT2_MEMBER_BL(_connectionString).Load(idDiscount2MemberGlobal)
                  ?? new DISCOUNT2_MEMBER { ID_DISCOUNT2_MEMBER_GLOBAL = idDiscount2MemberGlobal };

            // The boxes show whatever EditObject holds, so a new owner starts with empty fields.
            _lastName.Text = EditObject.LAST_NAME;
            _firstName.Text = EditObject.FIRST_NAME;
            _patronymic.Text = EditObject.PATRONYMIC;
            _phone.Text = EditObject.PHONE;
        }

        private void AddField(string caption, TextBox box, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), Size = new Size(90, 20) });
            box.Location = new Point(108, top);
            box.Width = 260;
            Controls.Add(box);
        }

        private void Accept()
        {
            // The last name is the only required field. A blank one keeps the form open.
            if (string.IsNullOrWhiteSpace(_lastName.Text))
            {
                MessageBox.Show(this, "Не задана фамилия владельца", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            EditObject.LAST_NAME = _lastName.Text.Trim();
            EditObject.FIRST_NAME = _firstName.Text.Trim();
            EditObject.PATRONYMIC = _patronymic.Text.Trim();
            // The phone is trimmed and then loses its leading pluses, so " +79001234567 " is
            // stored as "79001234567".
            EditObject.PHONE = _phone.Text.Trim().TrimStart('+');
            // The database is written before DialogResult is set. An exception from Save leaves
            // the dialog open.
            new DISCOUNT2_MEMBER_BL(_connectionString).Save(EditObject);
            DialogResult = DialogResult.OK;
        }
    }
}
