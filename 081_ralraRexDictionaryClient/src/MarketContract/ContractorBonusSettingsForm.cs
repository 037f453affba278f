/*
 * Grid editor for a contract's buyer bonus scale. It tracks which rows need saving but does not
 * save them itself. Cell edits and deletions put rows into _changed, and GetChanged returns the
 * rows with an empty ID plus every tracked row. Nothing in this form sets bindingSource's data
 * source, so the rows must come from outside before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarketContract
{
    /// <summary>
    /// Шкала бонуса покупателя по договору: строки "сумма от - бонус". Удаление сохранённой строки
    /// проставляет ей дату удаления, несохранённая строка убирается из списка.
    /// GetChanged - добавленные, изменённые и удалённые строки (несохранённые - всегда).
    /// </summary>
    public class ContractorBonusSettingsForm : Form
    {
        public readonly BindingSource bindingSource;
        private readonly DataGridView dgv;
        /// <summary>
        /// Rows edited or marked deleted while the form is open. Rows with an empty ID need not be
        /// here, because GetChanged includes them anyway.
        /// </summary>
        private readonly HashSet<MarketContractContractorBonus> _changed = new HashSet<MarketContractContractorBonus>();

        public ContractorBonusSettingsForm(string marketContractName)
        {
            Text = "Бонус покупателя: " + marketContractName;
            Width = 450;
            Height = 350;
            StartPosition = FormStartPosition.CenterParent;

            bindingSource = new BindingSource();
            // Rows added in the grid are created as MarketContractContractorBonus, so the Cast in
            // GetChanged and the as-casts elsewhere can rely on that type.
            bindingSource.AddingNew += (s, e) => e.NewObject = new MarketContractContractorBonus();

            dgv = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToDeleteRows = false };
            dgv.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SUM_FROM", HeaderText = "Сумма от", Width = 150 });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "BONUS", HeaderText = "Бонус", Width = 100 });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_DELETED", HeaderText = "Удалено", ReadOnly = true, Width = 120 });
            dgv.DataSource = bindingSource;
            dgv.CellValueChanged += (s, e) =>
            {
                // The range check skips header cells (index -1) and any row index that has no
                // matching item in the binding source.
                if (e.RowIndex >= 0 && e.RowIndex < bindingSource.Count)
                    MarkChanged(bindingSource[e.RowIndex] as MarketContractContractorBonus);
            };

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var bDelete = new Button { Text = "Удалить", AutoSize = true };
            // Deletes the current row; when there is no current row, DeleteItem receives null and
            // does nothing.
            bDelete.Click += (s, e) => DeleteItem(bindingSource.Current as MarketContractContractorBonus);
            bottom.Controls.Add(bCancel);
            bottom.Controls.Add(bOk);
            bottom.Controls.Add(bDelete);
            AcceptButton = bOk;
            CancelButton = bCancel;

            Controls.Add(dgv);
            Controls.Add(bottom);
        }

        internal void MarkChanged(MarketContractContractorBonus item)
        {
            if (item != null)
                _changed.Add(item);
        }

        internal void DeleteItem(MarketContractContractorBonus item)
        {
            if (item == null)
                return;
            // A row with an empty ID simply leaves both the list and the tracking set, so
            // GetChanged never returns it.
            if (item.ID == Guid.Empty)
            {
                _changed.Remove(item);
                bindingSource.Remove(item);
                return;
            }
            // A row with an ID stays in the list and is only stamped with the current time.
            // ResetBindings redraws the grid so the read-only Deleted column shows the date.
            // Deleting the row again overwrites the date.
            item.DATE_DELETED = DateTime.Now;
            MarkChanged(item);
            bindingSource.ResetBindings(false);
        }

        public List<MarketContractContractorBonus> GetChanged()
        {
            // Pending grid and binding edits are committed first. A value still being typed is
            // then included, and through CellValueChanged its row is tracked.
            dgv.EndEdit();
            bindingSource.EndEdit();
            return bindingSource.List.Cast<MarketContractContractorBonus>()
                .Where(i => i.ID == Guid.Empty || _changed.Contains(i))
                .ToList();
        }
    }
}
