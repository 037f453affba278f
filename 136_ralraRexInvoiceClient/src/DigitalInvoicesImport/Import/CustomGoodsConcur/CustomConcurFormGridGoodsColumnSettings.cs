/*
 * Keeps two independent column layouts, one for normal view and one for compact view, each a
 * dictionary from column to setting. CompactView chooses which dictionary Columns, AddColumn and
 * ClearColumns act on. CompactColumns and NormalColumns always expose a fixed one, so the store
 * can save both whatever the active view is.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    internal class CustomConcurFormGridGoodsColumnSettings
    {
        public bool CompactView { get; set; }
        private readonly Dictionary<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting> normalColumns =
            new Dictionary<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting>();

        private readonly Dictionary<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting> compactColumns =
            new Dictionary<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting>();

        public CustomConcurFormGridGoodsColumnSettings()
        {
            // Starting in compact view with both layouts at defaults gives a complete layout even
            // when no settings file is read.
            CompactView = true;
            DefaultCompact();
            DefaultNormal();
        }

        public IEnumerable<KeyValuePair<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting>> Columns
        {
            get
            {
                if (!CompactView)
                {
                    return normalColumns;
                }
                return compactColumns;
            }
        }

        public IEnumerable<KeyValuePair<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting>> CompactColumns => compactColumns;

        public IEnumerable<KeyValuePair<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting>> NormalColumns => normalColumns;

        public void DefaultNormal()
        {
            Default(normalColumns);
        }

        public void DefaultCompact()
        {
            Default(compactColumns);
        }

        /// <summary>
        /// Clearing first is required, because Dictionary.Add throws on a key already present.
        /// After the loop, every enum value has its default entry.
        /// </summary>
        private void Default(Dictionary<CustomConcurFormGridGoodsColumn, CustomConcurFormGridGoodsColumnSetting> columns)
        {
            columns.Clear();

            foreach (CustomConcurFormGridGoodsColumn column in System.Enum.GetValues(typeof(CustomConcurFormGridGoodsColumn)))
            {
                columns.Add(column, CustomConcurFormGridGoodsColumnSetting.Default(column));
            }
        }

        /// <summary>
        /// The indexer replaces an existing entry for the column instead of throwing.
        /// </summary>
        public void AddNormalColumn(CustomConcurFormGridGoodsColumn col, CustomConcurFormGridGoodsColumnSetting colSettings)
        {
            normalColumns[col] = colSettings;
        }

        public void AddCompactColumn(CustomConcurFormGridGoodsColumn col, CustomConcurFormGridGoodsColumnSetting colSettings)
        {
            compactColumns[col] = colSettings;
        }

        public void AddColumn(CustomConcurFormGridGoodsColumn col, CustomConcurFormGridGoodsColumnSetting colSettings)
        {
            if (CompactView)
            {
                AddCompactColumn(col, colSettings);
                return;
            }
            AddNormalColumn(col, colSettings);
        }

        /// <summary>
        /// Only the active view is emptied. Saving from a compact grid leaves the normal layout as
        /// it was.
        /// </summary>
        public void ClearColumns()
        {
            if (CompactView)
            {
                compactColumns.Clear();
                return;
            }
            normalColumns.Clear();
        }
    }
}
