/*
 * A settings editor control for a price-list update task. The constructor binds the grid to an
 * empty list so its columns exist and can be set up. LoadSettings then binds the grid to the
 * settings' price lists and sets the checkbox. Space toggles IS_SELECT on the selected rows, and
 * the checkbox writes UpdateAll. Both edit the loaded settings directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks
{
    public partial class UpdatePriceListEditor : UserControl, ITaskSettingsEditor
    {
        #region Variables

        private PriceListUpdateTaskSettings _settings;

        #endregion

        #region Constructors

        public UpdatePriceListEditor()
        {
            InitializeComponent();

            gridPriceLists.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridPriceLists.RowTemplate.Resizable = DataGridViewTriState.False;
            gridPriceLists.RowTemplate.Height = 18;
            gridPriceLists.ColumnHeadersVisible = false;
            gridPriceLists.AllowUserToAddRows = false;
            gridPriceLists.RowHeadersVisible = false;
            gridPriceLists.MultiSelect = true;
            gridPriceLists.ReadOnly = false;
            // Binding an empty list makes the grid generate its columns from the row type, so the
            // Columns lookups below work before any settings are loaded.
            gridPriceLists.DataSource = new List<ralraRex.PriceList.PriceList.Client.TABLE_PRICE_LIST>();
            gridPriceLists.Columns["ID_PRICE_LIST"].Visible = false;
            gridPriceLists.Columns["NAME"].Resizable = DataGridViewTriState.True;
            gridPriceLists.Columns["NAME"].Width = 200;
            gridPriceLists.Columns["NAME"].ReadOnly = true;
            gridPriceLists.Columns["ID_STORE"].Visible = false;
            gridPriceLists.Columns["IS_SELECT"].Resizable = DataGridViewTriState.False;
            gridPriceLists.Columns["IS_SELECT"].Width = 50;
            gridPriceLists.Columns["IS_UNLOADED"].Visible = false;
            gridPriceLists.KeyDown += new KeyEventHandler(OnDataGridViewKeyDown);
        }

        #endregion

        #region Private methods

        void OnDataGridViewKeyDown(object sender, KeyEventArgs e)
        {
            // Raised for every key press, not only the space toggle.
            OnControlDataChanged(new EventArgs());

            // Skipped while UpdateAll is on, because the checkbox handler then makes IS_SELECT
            // read-only.
            if (e.KeyData == Keys.Space && (!gridPriceLists.Columns["IS_SELECT"].ReadOnly))
            {
                ((DataGridView)sender).BeginEdit(false);

                for (int i = 0; i < ((DataGridView)sender).SelectedRows.Count; i++)
                {
                    DataGridViewRow row = ((DataGridView)sender).SelectedRows[i];

                    // Maps the row back to its bound object by position, so the cast needs
                    // DataSource to be a List of this type in row order.
                    ralraRex.PriceList.PriceList.Client.TABLE_PRICE_LIST priceList =
                        ((List<ralraRex.PriceList.PriceList.Client.TABLE_PRICE_LIST>)gridPriceLists.DataSource)
                            [((DataGridView)sender).Rows.IndexOf(row)];

                    priceList.IS_SELECT = !priceList.IS_SELECT;
                }

                // The bound objects were changed directly, not through cells, so bindings are
                // reset and the grid redrawn to show the new values.
                this.ResetBindings();
                gridPriceLists.Refresh();
                ((DataGridView)sender).EndEdit();
                // Stops the grid from also acting on the space key.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        #endregion

        #region ITaskSettingsEditor Members

        public void LoadSettings(ITaskSettings settings)
        {
            // Throws InvalidCastException if given any other settings type.
            _settings = (PriceListUpdateTaskSettings)settings;
            gridPriceLists.DataSource = _settings.PriceList;
            UpdateAllСheckBox.Checked = _settings.UpdateAll;
        }

        /// <summary>
        /// Edits already go straight into the loaded settings objects, so there is nothing to copy
        /// back.
        /// </summary>
        public void SaveSettings()
        {
            // Nothing to do here
        }

        public event EventHandler ControlDataChanged;

        #endregion

        private void OnControlDataChanged(EventArgs e)
        {
            EventHandler handler = ControlDataChanged;
            if (handler != null)
                handler(this, e);
        }

        private void UpdateAllСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While UpdateAll is checked, the per-list IS_SELECT column is locked.
            _settings.UpdateAll = UpdateAllСheckBox.Checked;
            gridPriceLists.Columns["IS_SELECT"].ReadOnly = _settings.UpdateAll;
            gridPriceLists.Refresh();
        }
    }
}
