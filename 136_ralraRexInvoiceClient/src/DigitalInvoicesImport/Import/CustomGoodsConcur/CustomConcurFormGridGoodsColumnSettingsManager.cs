/*
 * Connects the settings store to a live DataGridView. Settings are loaded once when the manager is
 * built. Apply rebuilds the grid's columns from the active view's layout, and SaveSettings reads
 * the grid's current layout back into that view and writes both views to the store. Default resets
 * the in-memory layouts only.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    internal class CustomConcurFormGridGoodsColumnSettingsManager
    {
        private readonly CustomConcurFormGridGoodsColumnSettingsXmlStore _store;
        private readonly CustomConcurFormGridGoodsColumnSettings _settings;

        public CustomConcurFormGridGoodsColumnSettingsManager()
        {
            _store = new CustomConcurFormGridGoodsColumnSettingsXmlStore();
            _settings = _store.LoadSettings();
        }

        public bool CompactView
        {
            get => _settings.CompactView;
            set => _settings.CompactView = value;
        }

        /// <summary>
        /// Rebuilds the active view from the grid. Columns with an empty DataPropertyName are
        /// skipped. Any other DataPropertyName must be an enum name, or Enum.Parse throws
        /// ArgumentException. In compact view the grid holds only compact columns, so only those
        /// entries are saved for that view.
        /// </summary>
        public void SaveSettings(DataGridView grid)
        {
            _settings.ClearColumns();
            foreach (DataGridViewColumn col in grid.Columns)
            {
                var dataPropertyName = col.DataPropertyName;
                if (!string.IsNullOrEmpty(dataPropertyName))
                {
                    _settings.AddColumn((CustomConcurFormGridGoodsColumn)System.Enum.Parse(typeof(CustomConcurFormGridGoodsColumn), dataPropertyName),
                        CustomConcurFormGridGoodsColumnSetting.CreateFrom(col));
                }
            }
            _store.SaveSettings(_settings);
        }

        public void Apply(DataGridView grid, ContextMenuStrip headContextMenu)
        {
            // Existing columns are removed so that switching views does not leave columns from the
            // other view behind.
            grid.Columns.Clear();
            var compact = _settings.CompactView;
            var columns = new Dictionary<DataGridViewColumn, CustomConcurFormGridGoodsColumnSetting>();
            foreach (var col in _settings.Columns)
            {
                if (compact && !CustomConcurFormGridGoodsColumnDescription.IsCompactColumn(col.Key)) continue;
                var desc = new CustomConcurFormGridGoodsColumnDescription(col.Key);
                var gridColumn = compact
                    ? desc.CreateCompactColumn()
                    : desc.CreateColumn();
                gridColumn.HeaderCell.ContextMenuStrip = headContextMenu;
                grid.Columns.Add(gridColumn);
                columns.Add(gridColumn, col.Value);
            }
            // A second pass is needed because DisplayIndex may refer to any position among all the
            // new columns. Setting index 8 while only three columns exist would throw.
            foreach (var col in columns)
            {
                col.Value.Apply(col.Key);
            }
            grid.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
        }

        /// <summary>
        /// Resets both layouts in memory while keeping CompactView. The grid is unchanged, and
        /// nothing is written until Apply or SaveSettings runs.
        /// </summary>
        public void Default()
        {
            _store.Default(_settings);
        }
    }
}
