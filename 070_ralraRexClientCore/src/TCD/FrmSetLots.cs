/*
 * Modal confirmation window for data read from a terminal. The caller sets DataList and optionally
 * LotsInformation, shows the form, and reads the DialogResult of the OK or Cancel button. The grid
 * is read-only and shows the list through a BindingSource with five fixed columns, and the
 * information box appears only when there is text for it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// Просмотр данных, считанных с терминала сбора данных, перед добавлением в документ: список
    /// партий (DataList) и, если задано, описание строк, которые не удалось разобрать
    /// (LotsInformation). OK - данные принять, Cancel - отказаться.
    /// </summary>
    public class FrmSetLots : Form
    {
        private readonly DataGridView grid;
        private readonly TextBox txtInformation;
        private List<TCD_LOT_DATA> dataList;

        public FrmSetLots()
        {
            Text = "Данные терминала сбора данных";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(760, 480);
            MinimizeBox = false;
            ShowInTaskbar = false;

            // Setting AutoGenerateColumns to false limits the grid to the columns added below,
            // whatever other properties TCD_LOT_DATA has.
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            // Each first argument becomes DataPropertyName, so it must match a TCD_LOT_DATA
            // property name exactly.
            AddColumn("BARCODE", "Штрихкод", 120);
            AddColumn("GOODS_NAME", "Товар", 260);
            AddColumn("LOT_NAME", "Партия", 160);
            AddColumn("QUANTITY", "Количество", 80);
            AddColumn("PRICE", "Цена", 80);

            txtInformation = new TextBox
            {
                Dock = DockStyle.Bottom,
                Height = 80,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Visible = false
            };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            // The panel flows right to left, so Cancel, added first, ends up rightmost with OK to
            // its left.
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // Docking is laid out from the last added control back. The button panel takes the
            // very bottom, the information box sits above it, and the grid, added first, fills
            // what is left.
            Controls.Add(grid);
            Controls.Add(txtInformation);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Считанные партии.
        /// </summary>
        public List<TCD_LOT_DATA> DataList
        {
            get { return dataList; }
            set
            {
                dataList = value;
                // A null list clears the grid. Otherwise the BindingSource wraps the caller's own
                // list, so the grid shows those same objects.
                grid.DataSource = value == null ? null : new BindingSource { DataSource = value };
            }
        }

        /// <summary>
        /// Описание строк с ошибками; пусто - поле скрыто.
        /// </summary>
        public string LotsInformation
        {
            get { return txtInformation.Text; }
            set
            {
                txtInformation.Text = value ?? string.Empty;
                // Visibility follows the passed value: null or empty text hides the box.
                txtInformation.Visible = !string.IsNullOrEmpty(value);
            }
        }

        private void AddColumn(string property, string header, int width)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width, Name = property });
        }
    }
}
