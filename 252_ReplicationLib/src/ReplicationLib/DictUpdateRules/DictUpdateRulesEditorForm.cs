/*
 * Dialog that edits a working copy of DictUpdateRules: the list box shows its LinkedTable items,
 * the property grid edits the selected one, and the buttons add or remove items. Setting EditValue
 * clones every LinkedTable into a fresh object, so edits go to the clones and not to the caller's
 * LinkedTable objects. After OK the caller reads EditValue to get the edited copy. RefreshList
 * rebuilds the list after every change and puts the selection back within range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;

namespace ReplicationLib.DictUpdateRules
{
    /// <summary>
    /// Редактор правил обновления справочника: список связанных таблиц и свойства выбранной.
    /// Правится копия; EditValue отдаёт её после ОК.
    /// </summary>
    public class DictUpdateRulesEditorForm : BaseDialogForm
    {
        private readonly ListBox listTables = new ListBox();
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly Button buttonAdd = new Button();
        private readonly Button buttonDelete = new Button();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();
        /// <summary>
        /// Starts empty, so EditValue is never null even if it was never set.
        /// </summary>
        private DictUpdateRules editValue = new DictUpdateRules();

        public DictUpdateRulesEditorForm()
        {
            Text = "Правила обновления справочника";
            ClientSize = new Size(640, 400);

            listTables.Location = new Point(12, 12);
            listTables.Size = new Size(240, 300);
            // The grid edits the selected LinkedTable object itself, which is the one held in
            // editValue.
            listTables.SelectedIndexChanged += (s, e) => propertyGrid.SelectedObject = listTables.SelectedItem;

            propertyGrid.Location = new Point(264, 12);
            propertyGrid.Size = new Size(364, 340);
            // The list shows each item as text, so it is rebuilt after an edit to show the new
            // value, and the same position stays selected.
            propertyGrid.PropertyValueChanged += (s, e) => RefreshList(listTables.SelectedIndex);

            buttonAdd.Text = "Добавить";
            buttonAdd.Location = new Point(12, 322);
            buttonAdd.Size = new Size(115, 25);
            buttonAdd.Click += buttonAdd_Click;

            buttonDelete.Text = "Удалить";
            buttonDelete.Location = new Point(137, 322);
            buttonDelete.Size = new Size(115, 25);
            buttonDelete.Click += buttonDelete_Click;

            ucButtonsPanel.Location = new Point(328, 360);
            ucButtonsPanel.ButtonOkClick += (s, e) => { DialogResult = DialogResult.OK; Close(); };

            Controls.AddRange(new Control[] { listTables, propertyGrid, buttonAdd, buttonDelete, ucButtonsPanel });
        }

        public DictUpdateRules EditValue
        {
            get { return editValue; }
            set
            {
                editValue = new DictUpdateRules();
                if (value != null && value.LinkedTables != null)
                {
                    foreach (LinkedTable table in value.LinkedTables)
                        editValue.LinkedTables.Add(table.Clone());
                }
                // Opens with the first item selected, if there is one.
                RefreshList(0);
            }
        }

        private void RefreshList(int selectedIndex)
        {
            listTables.Items.Clear();
            foreach (LinkedTable table in editValue.LinkedTables)
                listTables.Items.Add(table);
            // The wanted index is clamped: deleting the last of three items calls RefreshList(2)
            // with two items left, which selects index 1, and -1 becomes 0. With no items left,
            // the grid is cleared so it does not keep showing a removed object.
            if (listTables.Items.Count > 0)
                listTables.SelectedIndex = Math.Max(0, Math.Min(selectedIndex, listTables.Items.Count - 1));
            else
                propertyGrid.SelectedObject = null;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            editValue.LinkedTables.Add(new LinkedTable());
            RefreshList(editValue.LinkedTables.Count - 1);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            int index = listTables.SelectedIndex;
            if (index < 0)
                return;
            editValue.LinkedTables.RemoveAt(index);
            RefreshList(index);
        }
    }
}
