/*
 * Edit card for a stored stock filter: a name box above a grid with one row per condition.
 * Object2Control binds the grid to the object's own Filters list, so edits in the grid change that
 * list directly. Control2Object only has to commit the pending cell edit and copy the trimmed
 * name. SetControlsState switches between viewing and editing, and ValidateObject rejects an empty
 * name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.CommonEx.StockFilter.New.StockFilterEx
{
    /// <summary>
    /// Карточка расширенного фильтра остатков: название и условия (поле, операция, значение).
    /// </summary>
    public class StockFilterExForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// These are the only choices offered in the operator column drop-down.
        /// </summary>
        private static readonly string[] Operators = { "=", "<>", ">", "<", ">=", "<=", "LIKE" };
        private readonly TextBox tbName = new TextBox();
        private readonly DataGridView gridFilters = new DataGridView();
        private readonly BindingSource filters = new BindingSource();

        public StockFilterExForm()
        {
            Text = "Расширенный фильтр";
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 1, Height = 30 };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.Controls.Add(new Label { Text = "Название", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            tbName.Dock = DockStyle.Fill;
            panel.Controls.Add(tbName, 1, 0);

            gridFilters.Dock = DockStyle.Fill;
            gridFilters.AutoGenerateColumns = false;
            gridFilters.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "FIELD", HeaderText = "Поле", Name = "FIELD", Width = 200 });
            DataGridViewComboBoxColumn operators = new DataGridViewComboBoxColumn { DataPropertyName = "OPERATOR", HeaderText = "Условие", Name = "OPERATOR" };
            operators.Items.AddRange(Operators);
            gridFilters.Columns.Add(operators);
            gridFilters.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "VALUE", HeaderText = "Значение", Name = "VALUE", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            gridFilters.DataSource = filters;
            Controls.Add(gridFilters);
            Controls.Add(panel);
            // The grid is brought to the front so it is docked after the top-docked panel, and its
            // Fill docking takes only the space below that panel.
            gridFilters.BringToFront();
        }

        public string DocumentType
        {
            get { return "Расширенный фильтр остатков"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            StockFilterEx filter = (StockFilterEx)editObject;
            tbName.Text = filter.NAME;
            // The BindingList wraps filter.Filters rather than copying it, so rows added or
            // deleted in the grid are added to or removed from the object's list.
            filters.DataSource = new BindingList<StockFilterExItem>(filter.Filters);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            StockFilterEx filter = (StockFilterEx)editObject;
            // EndEdit pushes a cell that is still being edited into the bound item before the
            // object is used. Without it, the last typed value could be lost.
            gridFilters.EndEdit();
            filter.NAME = tbName.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            tbName.ReadOnly = !canModify;
            gridFilters.ReadOnly = !canModify;
            gridFilters.AllowUserToAddRows = canModify;
            gridFilters.AllowUserToDeleteRows = canModify;
        }

        /// <summary>Фильтр без названия не сохраняется.</summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // Control2Object trims the name, so when it runs first, a name of only spaces arrives
            // here as empty and is rejected.
            if (string.IsNullOrEmpty(((StockFilterEx)editObject).NAME))
            {
                ValidationUtils.ShowError("Не указано название фильтра");
                return false;
            }
            return true;
        }
    }
}
