/*
 * A passive view over a list of supplier goods codes. It builds a toolbar, a filter panel and a
 * read-only grid, and turns each user action into an event for an outside controller. The
 * controller supplies rows through SetDataSource and reads the filter fields through the Id and
 * text properties. After changes it calls RefreshDataSource, and it enables the Edit, Delete and
 * Restore buttons through the Set...Enabled methods, because those buttons start disabled. The
 * form never loads, saves or filters data itself.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Список кодов товаров поставщиков: фильтр (поставщик, код, товар), таблица кодов и
    /// команды добавления, правки, удаления и восстановления; всю работу делает контроллер по
    /// событиям окна.
    /// </summary>
    public class SupplierGoodsCodeCollectionForm : Form
    {
        private readonly MetaPluginDictionarySelectControl editContractor;
        private readonly MetaPluginDictionarySelectControl editGoods;
        private readonly TextBox editCode;
        private readonly DataGridView dgvCodes;
        /// <summary>
        /// The single link between the grid and the caller's list; SetDataSource and
        /// RefreshDataSource both work on it.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        private readonly ToolStripButton bEdit;
        private readonly ToolStripButton bDelete;
        private readonly ToolStripButton bRestore;

        /// <summary>
        /// Raised only by the Find button; changing a filter field alone raises nothing.
        /// </summary>
        public event EventHandler FilterChanged;
        public event EventHandler SelectionChanged;
        public event DataGridViewCellFormattingEventHandler CellFormatting;
        public event EventHandler Add;
        public event EventHandler Edit;
        public event EventHandler Delete;
        public event EventHandler Restore;

        public SupplierGoodsCodeCollectionForm()
        {
            Text = "Коды товаров поставщиков";
            Size = new Size(900, 600);

            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            var bAdd = new ToolStripButton("Добавить");
            bEdit = new ToolStripButton("Изменить") { Enabled = false };
            bDelete = new ToolStripButton("Удалить") { Enabled = false };
            bRestore = new ToolStripButton("Восстановить") { Enabled = false };
            // Toolbar clicks only raise events, so a command with no subscriber does nothing.
            bAdd.Click += (s, e) => Raise(Add);
            bEdit.Click += (s, e) => Raise(Edit);
            bDelete.Click += (s, e) => Raise(Delete);
            bRestore.Click += (s, e) => Raise(Restore);
            toolStrip.Items.AddRange(new ToolStripItem[] { bAdd, bEdit, bDelete, bRestore });

            var pFilter = new Panel { Dock = DockStyle.Top, Height = 36 };
            // The contractor and goods pickers are configured by plugin mnemocode strings, and
            // their selected ids are read through IdContractor and IdGoods.
            editContractor = new MetaPluginDictionarySelectControl { PluginMnemocode = "CONTRACTOR", Location = new Point(80, 7), Size = new Size(220, 21) };
            editCode = new TextBox { Location = new Point(350, 7), Size = new Size(100, 21) };
            editGoods = new MetaPluginDictionarySelectControl { PluginMnemocode = "GOODS2", Location = new Point(510, 7), Size = new Size(250, 21) };
            var bFind = new Button { Text = "Найти", Location = new Point(770, 6) };
            bFind.Click += (s, e) => Raise(FilterChanged);
            pFilter.Controls.Add(new Label { Text = "Поставщик:", AutoSize = true, Location = new Point(6, 10) });
            pFilter.Controls.Add(editContractor);
            pFilter.Controls.Add(new Label { Text = "Код:", AutoSize = true, Location = new Point(310, 10) });
            pFilter.Controls.Add(editCode);
            pFilter.Controls.Add(new Label { Text = "Товар:", AutoSize = true, Location = new Point(460, 10) });
            pFilter.Controls.Add(editGoods);
            pFilter.Controls.Add(bFind);

            // The grid is read-only and selects whole rows, so SelectedIndexes reports row
            // positions and every change has to go through the toolbar events.
            dgvCodes = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AutoGenerateColumns = false,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect
                };
            // Columns bind by DataPropertyName, so items in the data source need Contractor, Code,
            // Goods, Producer and Country members; with AutoGenerateColumns off, their other
            // members are not shown.
            dgvCodes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Contractor", HeaderText = "Поставщик", Width = 200 });
            dgvCodes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Code", HeaderText = "Код", Width = 100 });
            dgvCodes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Goods", HeaderText = "Товар", Width = 300 });
            dgvCodes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Producer", HeaderText = "Производитель", Width = 150 });
            dgvCodes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Country", HeaderText = "Страна", Width = 100 });
            dgvCodes.DataSource = bindingSource;
            dgvCodes.SelectionChanged += (s, e) => Raise(SelectionChanged);
            // The grid's own event args are forwarded with this form as the sender, so a
            // subscriber can set e.Value or the cell style for each cell.
            dgvCodes.CellFormatting += (s, e) => { if (CellFormatting != null) CellFormatting(this, e); };
            // Double-clicking a data row raises Edit, the same as the Edit button; header cells
            // have RowIndex -1 and are skipped.
            dgvCodes.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Raise(Edit); };

            // The grid is added first and the toolbar last. WinForms docks controls in reverse
            // z-order, so the toolbar takes the top edge, the filter panel sits below it, and the
            // grid fills the remaining space.
            Controls.Add(dgvCodes);
            Controls.Add(pFilter);
            Controls.Add(toolStrip);
        }

        /// <summary>
        /// The getter and setter pass straight to the contractor picker's Id, with no conversion.
        /// </summary>
        public long IdContractor
        {
            get { return editContractor.Id; }
            set { editContractor.Id = value; }
        }

        public long IdGoods
        {
            get { return editGoods.Id; }
            set { editGoods.Id = value; }
        }

        public string Goods
        {
            get { return editGoods.Text; }
            set { editGoods.Text = value; }
        }

        public string Code
        {
            get { return editCode.Text; }
            set { editCode.Text = value; }
        }

        /// <summary>Индексы выделенных строк по возрастанию</summary>
        public int[] SelectedIndexes
        {
            // Sorting makes the result independent of selection order; for example, selecting rows
            // 5, 2 and 3 gives [2, 3, 5].
            get { return dgvCodes.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray(); }
        }

        public void SetDataSource(object items)
        {
            // Assigning a new source rebinds the grid; later RefreshDataSource calls act on
            // whatever object was given here.
            bindingSource.DataSource = items;
        }

        /// <summary>
        /// reset - список перечитан целиком; иначе перерисовываются строки indexes (индекс за
        /// пределами показанных строк - строка добавлена, список показывается заново)
        /// </summary>
        public void RefreshDataSource(bool reset, int[] indexes)
        {
            // Any index at or past the current row count means the list has grown, so only a full
            // reset can show the new rows; for example, with 10 rows, [3, 10] resets the whole
            // binding. On this path no SelectionChanged is raised explicitly.
            if (reset || indexes.Any(i => i >= dgvCodes.Rows.Count))
            {
                bindingSource.ResetBindings(false);
                return;
            }
            // Negative indexes are skipped, so [-1, 4] redraws only row 4, and an empty array
            // redraws nothing but still reaches the event below.
            foreach (var i in indexes.Where(i => i >= 0))
                bindingSource.ResetItem(i);
            // Raised even though the selection did not change, so subscribers re-read the updated
            // values of the rows.
            Raise(SelectionChanged);
        }

        /// <summary>
        /// Edit, Delete and Restore start disabled, and only these setters change that.
        /// </summary>
        public void SetEditEnabled(bool enabled)
        {
            bEdit.Enabled = enabled;
        }

        public void SetDeleteEnabled(bool enabled)
        {
            bDelete.Enabled = enabled;
        }

        public void SetRestoreEnabled(bool enabled)
        {
            bRestore.Enabled = enabled;
        }

        /// <summary>
        /// The event's delegate is passed in as a value, so this one null check covers events
        /// without subscribers; the sender is always this form.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
