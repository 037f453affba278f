using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved
{
    /// <summary>
    /// Сводная инвентаризация: номер, склад, контрагент, признак полной инвентаризации, суммы и
    /// входящие в неё ведомости. Добавление, изменение и копия (Initialize); ОК сохраняет документ.
    /// </summary>
    public class InventorySvedForm : Form
    {
        private readonly INVENTORY_SVED_BL _bl = new INVENTORY_SVED_BL();
        private readonly TextBox txtDocNum = new TextBox { Width = 200 };
        private readonly TextBox txtStore = new TextBox { Width = 300, ReadOnly = true };
        private readonly TextBox txtContractor = new TextBox { Width = 300, ReadOnly = true };
        private readonly CheckBox chkFull = new CheckBox { Text = "Полная инвентаризация", AutoSize = true };
        private readonly Label lblSums = new Label { AutoSize = true };
        private readonly ListBox lstItems = new ListBox { Dock = DockStyle.Fill };

        public InventorySvedForm()
        {
            Text = "Сводная инвентаризация";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            var header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 150, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            header.Controls.Add(Row("Номер:", txtDocNum));
            header.Controls.Add(Row("Склад:", txtStore));
            header.Controls.Add(Row("Контрагент:", txtContractor));
            header.Controls.Add(chkFull);
            header.Controls.Add(lblSums);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "ОК" };
            btnOk.Click += OnOk;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            CancelButton = btnCancel;

            var itemsBox = new GroupBox { Text = "Ведомости", Dock = DockStyle.Fill };
            itemsBox.Controls.Add(lstItems);

            Controls.Add(itemsBox);
            Controls.Add(header);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Документ формы.
        /// </summary>
        public INVENTORY_SVED EditObject { get; private set; }

        /// <summary>
        /// Загружает документ: для добавления - новый, для копии - копию строки id.
        /// </summary>
        public void Initialize(EEditMode mode, Guid id, GridController gridController)
        {
            EditObject = mode == EEditMode.Add ? _bl.Load(Guid.Empty) : _bl.Load(id, mode == EEditMode.Copy);
            if (EditObject.ID_DOCUMENT_GLOBAL == Guid.Empty)
                EditObject.ID_DOCUMENT_GLOBAL = Guid.NewGuid();

            txtDocNum.Text = EditObject.DOC_NUM;
            txtStore.Text = EditObject.STORE_NAME;
            txtContractor.Text = EditObject.CONTRACTOR;
            chkFull.Checked = EditObject.FULL;
            lblSums.Text = string.Format("Сумма пост.: {0:n2}   Сумма розн.: {1:n2}   Расхождение: {2:n2}",
                                         EditObject.SUM_SUP, EditObject.SUM_SAL, EditObject.DIFF);
            lstItems.Items.Clear();
            foreach (var item in EditObject.Items)
                lstItems.Items.Add(item.Text ?? item.Code);
            Text = mode == EEditMode.Add ? "Сводная инвентаризация (новая)" : "Сводная инвентаризация № " + EditObject.DOC_NUM;
        }

        private void OnOk(object sender, EventArgs e)
        {
            EditObject.DOC_NUM = txtDocNum.Text;
            EditObject.FULL = chkFull.Checked;
            _bl.Save(EditObject);
            DialogResult = DialogResult.OK;
            Close();
        }

        private static Control Row(string caption, Control editor)
        {
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.Add(new Label { Text = caption, Width = 90, TextAlign = ContentAlignment.MiddleLeft });
            row.Controls.Add(editor);
            return row;
        }
    }
}
