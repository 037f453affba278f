/*
 * Shows documents and dictionary items in two grids bound directly to the caller's lists, with
 * only the Selected column editable. Init must run before the form is shown. The Delete button
 * commits pending edits and removes unselected entries from those same lists, so after
 * DialogResult OK the caller holds the filtered lists.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core.DeletedItems
{
    /// <summary>
    /// Документы и элементы справочников, помеченные на удаление: пользователь снимает отметку
    /// (Selected) с тех, что удалять не нужно; по OK они убираются из переданных списков, и
    /// в списках остаётся только то, что будет удалено.
    /// </summary>
    public class DeletedItemsForm : Form
    {
        private readonly DataGridView gridDocs = CreateGrid();
        private readonly DataGridView gridDicts = CreateGrid();
        /// <summary>
        /// References to the caller's lists, kept so that Accept can filter them in place.
        /// </summary>
        private List<DELETED_DOCUMENT> docs;
        private List<DELETED_DICT> dicts;

        public DeletedItemsForm()
        {
            Text = "Удаление помеченных элементов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 520);

            var tabs = new TabControl { Dock = DockStyle.Fill };
            var tabDocs = new TabPage("Документы");
            var tabDicts = new TabPage("Справочники");
            tabDocs.Controls.Add(gridDocs);
            tabDicts.Controls.Add(gridDicts);
            tabs.TabPages.Add(tabDocs);
            tabs.TabPages.Add(tabDicts);

            var panel = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            var label = new Label
            {
                Text = "Перед удалением будет сделана резервная копия базы данных.",
                Location = new Point(8, 10),
                AutoSize = true
            };
            var btnOk = new Button { Text = "Удалить", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            // The buttons are placed from the right edge and anchored right, so they stay there
            // when the form is resized.
            btnOk.SetBounds(ClientSize.Width - 170, 5, 75, 23);
            btnOk.Click += (sender, e) => Accept();
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnCancel.SetBounds(ClientSize.Width - 85, 5, 75, 23);
            panel.Controls.AddRange(new Control[] { label, btnOk, btnCancel });

            Controls.Add(tabs);
            Controls.Add(panel);
            CancelButton = btnCancel;
        }

        /// <summary>Показывает списки к удалению; все элементы сначала отмечены.</summary>
        public void Init(List<DELETED_DOCUMENT> documents, List<DELETED_DICT> dictionaries)
        {
            docs = documents;
            dicts = dictionaries;
            // A plain List raises no change notifications, so the grid shows the lists as they are
            // at this call.
            gridDocs.DataSource = documents;
            gridDicts.DataSource = dictionaries;
        }

        private static DataGridView CreateGrid()
        {
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            // Only the mark can be changed.
            grid.DataBindingComplete += (sender, e) =>
            {
                // Runs after each binding, because the columns are generated from the bound type
                // only at that point. Every column not bound to Selected becomes read-only.
                foreach (DataGridViewColumn column in grid.Columns)
                    column.ReadOnly = column.DataPropertyName != "Selected";
            };
            return grid;
        }

        private void Accept()
        {
            // EndEdit commits a checkbox still in edit, so the last click reaches Selected before
            // the lists are filtered.
            gridDocs.EndEdit();
            gridDicts.EndEdit();
            // The null checks cover Accept being called before Init.
            if (docs != null)
                docs.RemoveAll(d => !d.Selected);
            if (dicts != null)
                dicts.RemoveAll(d => !d.Selected);
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
