/*
 * Lists stop-listed goods and classifiers in a read-only grid and lets the user take selected
 * entries off the list. The constructor only builds the layout, so the caller must call Init to
 * fill the grid. After every removal, bRemove_Click calls Init again so the grid shows the
 * server's current list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Defectura
{
    /// <summary>
    /// Стоп-лист дефектуры: товары (и классификаторы), поставленные в стоп-лист действием
    /// InsertGoodsIntoStopList. Выбранные позиции можно вернуть из стоп-листа. Список читает
    /// процедура usp_defectura_stop_list, возврат - usp_defectura_unstop_item.
    /// </summary>
    public class StopListForm : Form
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Button bRemove = new Button();

        public StopListForm()
        {
            Text = "Стоп-лист";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            grid.Dock = DockStyle.Fill;
            // Only the NAME column is shown. The other STOP_LIST fields stay on the bound objects
            // and are read back through DataBoundItem.
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            // Full-row selection makes SelectedRows hold every highlighted row, which the remove
            // handler relies on.
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NAME", HeaderText = "Наименование", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            bRemove.Text = "Убрать из стоп-листа";
            bRemove.AutoSize = true;
            bRemove.Location = new Point(6, 5);
            bRemove.Click += bRemove_Click;
            // Its Cancel result closes the form, and CancelButton also maps Esc to it.
            var bClose = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Location = new Point(436, 5) };
            buttons.Controls.Add(bRemove);
            buttons.Controls.Add(bClose);
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = bClose;
        }

        /// <summary>
        /// Загружает стоп-лист.
        /// </summary>
        public void Init()
        {
            grid.DataSource = CustomDataService.ExecStoredProc("usp_defectura_stop_list")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<STOP_LIST>>().Collection;
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            // Selected items are gathered first, so an empty selection returns before any server
            // call.
            var items = new List<STOP_LIST>();
            foreach (DataGridViewRow row in grid.SelectedRows)
                items.Add((STOP_LIST)row.DataBoundItem);
            if (items.Count == 0)
                return;
            // Each item is a separate call. If one throws, the earlier removals already stand and
            // the grid is not reloaded.
            foreach (STOP_LIST item in items)
            {
                // Нулевой товар и пустой классификатор уходят в процедуру как NULL.
                CustomDataService.ExecStoredProc("usp_defectura_unstop_item",
                    CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, item.ID_GOODS == 0 ? (object)null : (long)item.ID_GOODS),
                    CustomDataService.CreateNullableSqlParameter("@ID_GOODS_CLASSIFIER", SqlDbType.UniqueIdentifier, item.ID_GOODS_CLASSIFIER == Guid.Empty ? (object)null : item.ID_GOODS_CLASSIFIER)).AsNonQuery();
            }
            // Rebinding replaces the data source, so the previous selection does not carry over.
            Init();
        }
    }
}
