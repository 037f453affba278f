/*
 * Read-only picker that shows one row chosen from the plugin form identified by Mnemocode. The
 * selection is held as a DataRowItem. Every change path (the select button, the clear button,
 * SetId, SetGuid and SetCode) ends in SetValues, which replaces the item, refreshes the text box
 * and raises ValueChanged. The Set methods open the plugin view, find a row through its
 * GridController and dispose the view. SelectValue instead shows the view so the user can pick a
 * row. Id, Guid, Code and CodeText are read from the current item.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Поле выбора одной строки из формы плагина Mnemocode: текст выбранной строки и кнопки выбора
    /// (и очистки).
    /// </summary>
    public class UCMetaPluginSelect : UserControl
    {
        /// <summary>Обработчик смены выбранной строки.</summary>
        public delegate void ValueChangedDelegate();

        private readonly TextBox textBox = new TextBox();
        private readonly Button buttonSelect = new Button();
        private readonly Button buttonClear = new Button();
        /// <summary>
        /// Never null: it starts empty, and SetValues replaces a null argument with an empty item.
        /// </summary>
        private DataRowItem rowItem = new DataRowItem();
        private EButtonStyle buttonStyle = EButtonStyle.Select;

        public UCMetaPluginSelect()
        {
            textBox.ReadOnly = true;
            textBox.Dock = DockStyle.Fill;
            buttonSelect.Text = "...";
            buttonSelect.Width = 24;
            buttonSelect.Dock = DockStyle.Right;
            buttonSelect.Click += (s, e) => SelectValue();
            buttonClear.Text = "X";
            buttonClear.Width = 24;
            buttonClear.Dock = DockStyle.Right;
            // Clearing goes through SetValues, so ValueChanged is raised for a clear as well.
            buttonClear.Click += (s, e) => SetValues(new DataRowItem());
            Controls.Add(textBox);
            Controls.Add(buttonSelect);
            Controls.Add(buttonClear);
            // Sizes the control to the single-line height of the text box.
            Height = textBox.Height;
            // Assigning through the property, not the field, applies button visibility: Select
            // shows the select button and hides the clear button.
            ButtonStyle = EButtonStyle.Select;
        }

        /// <summary>Код формы плагина, из которой выбирается строка.</summary>
        public string Mnemocode { get; set; }

        public EButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                // NONE hides both buttons, Select shows only the select button, and SelectClear
                // shows both.
                buttonSelect.Visible = value != EButtonStyle.NONE;
                buttonClear.Visible = value == EButtonStyle.SelectClear;
            }
        }

        /// <summary>Выбранная строка.</summary>
        public DataRowItem RowItem
        {
            get { return rowItem; }
        }

        public long Id
        {
            get { return rowItem.Id; }
        }

        public Guid Guid
        {
            get { return rowItem.Guid; }
        }

        public string Code
        {
            get { return rowItem.Code; }
        }

        /// <summary>Код и текст выбранной строки.</summary>
        public string CodeText
        {
            // For example, Code "A1" and Text "Box" give "A1 Box"; an empty or null Code gives
            // just the text.
            get { return string.IsNullOrEmpty(rowItem.Code) ? rowItem.Text : string.Format("{0} {1}", rowItem.Code, rowItem.Text); }
        }

        public override string Text
        {
            get { return rowItem.Text ?? string.Empty; }
            // Writes to Text are ignored; the text always comes from the selected row.
            set { }
        }

        /// <summary>Выбранная строка сменилась.</summary>
        public event ValueChangedDelegate ValueChanged;

        /// <summary>Ставит строку value (без чтения из плагина).</summary>
        public void SetValues(DataRowItem value)
        {
            rowItem = value ?? new DataRowItem();
            textBox.Text = rowItem.Text ?? string.Empty;
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot null it; the event fires even when the same row is set
            // again.
            ValueChangedDelegate handler = ValueChanged;
            if (handler != null)
                handler();
        }

        /// <summary>Ставит строку плагина с идентификатором id (0 - очистка).</summary>
        public void SetId(long id)
        {
            if (id == 0)
                SetValues(new DataRowItem());
            else
                SetFromPlugin(grid => grid.LoadRowById(id));
        }

        /// <summary>Ставит строку плагина с Guid (Guid.Empty - очистка).</summary>
        public void SetGuid(Guid guid)
        {
            if (guid == Guid.Empty)
                SetValues(new DataRowItem());
            else
                SetFromPlugin(grid => grid.LoadRowByGuid(guid));
        }

        /// <summary>Ставит строку плагина с кодом code (пусто - очистка).</summary>
        public void SetCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                SetValues(new DataRowItem());
                return;
            }
            SetFromPlugin(grid =>
            {
                // Reloads the grid data, then scans every row and takes the first whose RowCode
                // matches code, ignoring case; no data source or no match clears the selection.
                grid.RefreshData();
                if (grid.DataSource == null)
                    return null;
                foreach (DataRow row in grid.DataSource.Rows)
                {
                    if (string.Equals(grid.RowCode(row), code, StringComparison.OrdinalIgnoreCase))
                        return row;
                }
                return null;
            });
        }

        private void SetFromPlugin(Func<GridController, DataRow> find)
        {
            // Each lookup gets its own plugin view and disposes it when the using block ends.
            using (PluginFormView view = AppManager.GetPluginView(Mnemocode))
            {
                GridController grid = view.Grid();
                // A view without a grid, or a lookup that finds nothing, clears the selection and
                // still raises ValueChanged.
                DataRow row = grid == null ? null : find(grid);
                SetValues(row == null ? new DataRowItem() : new DataRowItem(grid, row));
            }
        }

        /// <summary>Выбор строки в форме плагина.</summary>
        public void SelectValue()
        {
            using (PluginFormView view = AppManager.GetPluginView(Mnemocode))
            {
                // Shown for single selection; if SelectResult is false after the view closes, the
                // current value stays unchanged and no event fires.
                view.Show(Core.ESelectMode.Single);
                if (!view.SelectResult)
                    return;
                GridController grid = view.Grid();
                DataRow row = grid.SelectedRow();
                // When the pick is confirmed but no row is selected, the value stays unchanged as
                // well.
                if (row != null)
                    SetValues(new DataRowItem(grid, row));
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The child buttons follow the control's own Enabled state.
            buttonSelect.Enabled = Enabled;
            buttonClear.Enabled = Enabled;
        }
    }
}
