/*
 * Shows one marketplace order in a dialog and lets the user edit only the buyer's contact fields.
 * Init loads the order and its lines, or builds an empty order, and passes both to ShowOrder,
 * which fills the label, text boxes and grid. The OK button runs Control2Object, which copies the
 * trimmed buyer fields back into the same order object and keeps the dialog open while the phone
 * is blank. Closing with OK does not write anything to storage; the caller has to call Save
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.NortaVel.UI.Forms
{
    /// <summary>
    /// Заказ маркетплейса: покупатель (имя, фамилия, почта, телефон) правится, номер, даты и
    /// строки заказа показываются. Save пишет заказ через NortavelBL.
    /// </summary>
    public class EditOrderForm : Form
    {
        private NortavelBL bl;
        private NortavelBL.NortavelOrder order;

        private TableLayoutPanel tlpFields;
        private Label lOrder;
        private TextBox tName;
        private TextBox tSurname;
        private TextBox tEmail;
        private TextBox tPhone;
        private DataGridView dgvItems;
        private Panel pButtons;
        private Button bOK;
        private Button bCancel;

        public EditOrderForm()
        {
            InitializeComponent();
        }

        private NortavelBL Bl
        {
            // The business layer is created on first use, with the connection string from
            // DataService_BL, and the same instance is reused for every later load and save.
            get { return bl ?? (bl = new NortavelBL(new MetaData.Server.DataService_BL().ConnectionString)); }
        }

        public NortavelBL.NortavelOrder Order
        {
            get { return order; }
        }

        /// <summary>
        /// Loads the order with its lines; a new order starts empty under a new id.
        /// </summary>
        public void Init(Guid id, GridController gridController, EEditMode editMode)
        {
            // In Add mode no lookup is made. If an edit lookup returns null, the form also falls
            // back to a new order. For example, Add with Guid.Empty gives a fresh Guid and an
            // empty line list, while Add with a given id keeps that id.
            NortavelBL.NortavelOrder loaded = editMode == EEditMode.Add ? null : Bl.GetOrder(id);
            ShowOrder(loaded ?? new NortavelBL.NortavelOrder { ID_NORTAVEL_ORDERS_GLOBAL = id == Guid.Empty ? Guid.NewGuid() : id },
                loaded == null ? new List<NortavelBL.NortavelOrderItem>() : Bl.GetOrderItems(id));
        }

        /// <summary>
        /// Puts the order and its lines into the form.
        /// </summary>
        public void ShowOrder(NortavelBL.NortavelOrder order, List<NortavelBL.NortavelOrderItem> items)
        {
            this.order = order;
            Text = string.IsNullOrEmpty(order.ORDER_ID) ? "Заказ" : "Заказ № " + order.ORDER_ID;
            // The cancellation part appears only when CANCELLED_DATE has a value; otherwise the
            // label ends with an empty string.
            lOrder.Text = string.Format("№ {0}   от {1:d}   {2}", order.ORDER_ID, order.ORDER_DATE,
                order.CANCELLED_DATE.HasValue ? "отменен " + order.CANCELLED_DATE.Value.ToString("d") : string.Empty);
            tName.Text = order.BUYER_NAME;
            tSurname.Text = order.BUYER_SURNAME;
            tEmail.Text = order.BUYER_EMAIL;
            tPhone.Text = order.BUYER_PHONE;
            // The grid has AutoGenerateColumns off, so only the three columns from AddColumn show,
            // bound by their DataPropertyName.
            dgvItems.DataSource = items;
        }

        /// <summary>
        /// The buyer's data back into the order (the save needs a phone).
        /// </summary>
        public bool Control2Object()
        {
            // A phone that is only spaces counts as blank. In that case nothing is written, so the
            // order keeps all its earlier buyer values.
            if (string.IsNullOrEmpty(tPhone.Text.Trim()))
                return false;
            order.BUYER_NAME = tName.Text.Trim();
            order.BUYER_SURNAME = tSurname.Text.Trim();
            order.BUYER_EMAIL = tEmail.Text.Trim();
            order.BUYER_PHONE = tPhone.Text.Trim();
            return true;
        }

        public void Save()
        {
            Bl.Save(order);
        }

        /// <summary>
        /// DialogResult is set only after validation succeeds, so OK with a blank phone leaves the
        /// form open with the focus on the phone box.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (!Control2Object())
            {
                MessageBox.Show(this, "Не указан телефон покупателя", "Заказ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tPhone.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each call adds a label and then a box, so in the two-column table every caption lands on
        /// the left of its own row.
        /// </summary>
        private TextBox AddField(string caption)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            TextBox box = new TextBox();
            box.Width = 300;
            tlpFields.Controls.Add(label);
            tlpFields.Controls.Add(box);
            return box;
        }

        private void AddColumn(string property, string header, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            dgvItems.Columns.Add(column);
        }

        /// <summary>
        /// Controls are docked in reverse order of adding, so pButtons and tlpFields take the
        /// bottom and top first and dgvItems fills the rest. Cancel closes through its DialogResult
        /// without running any validation.
        /// </summary>
        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel();
            lOrder = new Label();
            dgvItems = new DataGridView();
            pButtons = new Panel();
            bOK = new Button();
            bCancel = new Button();
            SuspendLayout();

            tlpFields.ColumnCount = 2;
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFields.Dock = DockStyle.Top;
            tlpFields.AutoSize = true;
            tlpFields.Padding = new Padding(6);
            lOrder.AutoSize = true;
            tlpFields.Controls.Add(new Label { AutoSize = true, Text = "Заказ:" });
            tlpFields.Controls.Add(lOrder);
            tName = AddField("Имя:");
            tSurname = AddField("Фамилия:");
            tEmail = AddField("E-mail:");
            tPhone = AddField("Телефон:");

            dgvItems.AllowUserToAddRows = false;
            dgvItems.AllowUserToDeleteRows = false;
            dgvItems.AutoGenerateColumns = false;
            dgvItems.Dock = DockStyle.Fill;
            dgvItems.ReadOnly = true;
            AddColumn("NAME", "Товар", 300);
            AddColumn("QUANTITY", "Кол-во", 70);
            AddColumn("PRICE", "Цена", 90);

            bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOK.Location = new Point(436, 4);
            bOK.Size = new Size(75, 23);
            bOK.Text = "ОК";
            bOK.Click += bOK_Click;
            bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(517, 4);
            bCancel.Size = new Size(75, 23);
            bCancel.Text = "Отмена";
            pButtons.Dock = DockStyle.Bottom;
            pButtons.Height = 32;
            pButtons.Controls.Add(bOK);
            pButtons.Controls.Add(bCancel);

            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new Size(595, 420);
            Controls.Add(dgvItems);
            Controls.Add(tlpFields);
            Controls.Add(pButtons);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
