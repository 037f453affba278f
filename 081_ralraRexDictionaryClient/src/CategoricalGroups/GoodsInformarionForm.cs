/*
 * Shows a modal dialog, centred on its owner, with a read-only grid listing the GOODS_NAME of each
 * GOODS_2_CATEGORICAL_GROUPS entry passed in; ShowForm creates it, blocks until it closes and then
 * disposes it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    /// <summary>
    /// Справка к привязке товара к категориальным группам: товары, которые продаются вместе с ним.
    /// </summary>
    public class GoodsInformarionForm : Form
    {
        public GoodsInformarionForm(List<GOODS_2_CATEGORICAL_GROUPS> goods)
        {
            Text = "Товары, продаваемые вместе с выбранным";
            ClientSize = new Size(480, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;

            // Columns are not generated automatically, so the grid shows only the one column added
            // below, whatever other properties the items carry.
            var grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AutoGenerateColumns = false,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    RowHeadersVisible = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect
                };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "GOODS_NAME", HeaderText = "Товар", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // The caller's list is bound as is, so an empty list yields an empty grid.
            grid.DataSource = goods;
            Controls.Add(grid);
        }

        /// <summary>Показывает список товаров в диалоге</summary>
        public static void ShowForm(List<GOODS_2_CATEGORICAL_GROUPS> goods)
        {
            using (var form = new GoodsInformarionForm(goods))
                form.ShowDialog();
        }
    }
}
