/*
 * Builds DataGridView column definitions for the goods-matching grid, one per
 * CustomConcurFormGridGoodsColumn value. Each column comes in two variants. The normal variant has
 * its own cell and a caption prefixed by side: "Поставщик: " for invoice-item columns and "F3
 * TAIL: " for matched-goods columns. The compact variant exists only for the trust flag and the
 * invoice-item columns. Its cells are given the enum name of the matched counterpart, so one
 * compact column stands for a pair. Both variants share BaseCreateColumn, which binds the column
 * by the enum name. CustomConcurFormGridGoodsColumnSettingsManager relies on that name when it
 * reads the grid back.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    internal class CustomConcurFormGridGoodsColumnDescription
    {
        /// <summary>
        /// The enum name of this value becomes both Name and DataPropertyName of every column built
        /// from this description.
        /// </summary>
        private readonly CustomConcurFormGridGoodsColumn _column;

        /// <summary>
        /// Caption with no side prefix, used in compact view, where one column covers both sides of
        /// a pair.
        /// </summary>
        private readonly string _compactCaption;

        /// <summary>
        /// Prefixed caption for normal view, e.g. InvoiceItemGoodsName gives "Поставщик: Товар" and
        /// ConcuredGoodsName gives "F3 TAIL: Товар". TrustSupplierGoodsInfo has no prefix, so both
        /// of its captions are equal.
        /// </summary>
        private readonly string _caption;
        private readonly DataGridViewCell _cellTemplate;
        /// <summary>
        /// Stays null for matched-goods columns, because they are never shown in compact view.
        /// </summary>
        private readonly DataGridViewCell _compactCellTemplate;

        public CustomConcurFormGridGoodsColumnDescription(CustomConcurFormGridGoodsColumn column)
        {
            _column = column;
            var caption = GetCaption(column);
            _caption = $"{GetPrefix(column)}{caption}";
            _compactCaption = $"{caption}";
            _cellTemplate = GetCellTemplate(column);
            // Guard needed because GetCompactCellTemplate throws for every matched-goods column.
            if (IsCompactColumn(_column))
            {
                _compactCellTemplate = GetCompactCellTemplate(column);
            }
        }

        /// <summary>
        /// Compact cell for each compact column. Every invoice-item column is paired with its
        /// matched counterpart by passing that counterpart's enum name, e.g. InvoiceItemGoodsCode
        /// passes "ConcuredGoodsCode". That string equals the DataPropertyName that
        /// BaseCreateColumn gives the counterpart's own column.
        /// </summary>
        private static DataGridViewCell GetCompactCellTemplate(CustomConcurFormGridGoodsColumn column)
        {
            switch (column)
            {
                case CustomConcurFormGridGoodsColumn.TrustSupplierGoodsInfo:
                    // The trust flag has no counterpart and uses the same checkbox as in normal
                    // view.
                    return new DataGridViewCheckBoxCell { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } };
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                    return new DataGridViewDualValueSearchCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsCode}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                    return new DataGridViewDualValueSearchCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                    return new DataGridViewDualValueSearchCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsName}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                    return new DataGridViewDualValueSearchCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                    return new DataGridViewDualValueSearchCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                    // Unlike normal view, importance here is not a three-state checkbox but a
                    // dual-value cell tied by name to ConcuredGoodsImportant.
                    return new DataGridViewDualValueCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant}");
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                    return new DataGridViewDualValueCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice}")
                    {
                        Style = { Alignment = DataGridViewContentAlignment.MiddleRight },
                        NumberFormat = "#0.00"
                    };
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                    return new DataGridViewDualValueCell($"{CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate}")
                    {
                        Style = { Alignment = DataGridViewContentAlignment.MiddleRight },
                        NumberFormat = "#0\\%"
                    };
                default:
                    // Reached for every matched-goods column, which is why the constructor checks
                    // IsCompactColumn first.
                    throw new ArgumentOutOfRangeException(nameof(column));
            }
        }

        /// <summary>
        /// Normal-view cell for each column. Both sides of a pair get the same cell kind, except
        /// importance, which differs in how a null value is shown.
        /// </summary>
        private static DataGridViewCell GetCellTemplate(CustomConcurFormGridGoodsColumn column)
        {
            switch (column)
            {
                case CustomConcurFormGridGoodsColumn.TrustSupplierGoodsInfo:
                    return new DataGridViewCheckBoxCell { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } };
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsName:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry:
                    return new DataGridViewTextBoxCell2();
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                    // ThreeState with NullValue Indeterminate makes a null supplier importance
                    // display as indeterminate, so "unknown" is told apart from "not important".
                    return new DataGridViewCheckBoxCell
                    {
                        Style =
                        {
                            Alignment = DataGridViewContentAlignment.MiddleCenter,
                            NullValue = CheckState.Indeterminate
                        },
                        ThreeState = true
                    };
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant:
                    // Two-state checkbox: a null matched importance displays as unchecked.
                    return new DataGridViewCheckBoxCell
                    {
                        Style =
                        {
                            Alignment = DataGridViewContentAlignment.MiddleCenter,
                            NullValue = false
                        }
                    };
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice:
                    // Same two-decimal pattern as the compact cell, but set through Style.Format
                    // instead of NumberFormat.
                    return new DataGridViewNumericCell
                    {
                        Style =
                        {
                            Alignment = DataGridViewContentAlignment.MiddleRight,
                            Format = "#0.00"
                        }
                    };
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate:
                    // Same literal-percent format as in compact view: 18 is shown as "18%".
                    return new DataGridViewNumericCell
                    {
                        Style =
                        {
                            Alignment = DataGridViewContentAlignment.MiddleRight,
                            Format = "#0\\%"
                        }
                    };
                default:
                    throw new ArgumentOutOfRangeException(nameof(column));
            }
        }

        /// <summary>
        /// Both members of a pair share one caption text, and the prefix tells them apart. An
        /// unknown value yields an empty caption instead of throwing, unlike the template methods.
        /// </summary>
        private static string GetCaption(CustomConcurFormGridGoodsColumn column)
        {
            switch(column)
            {
                case CustomConcurFormGridGoodsColumn.TrustSupplierGoodsInfo:
                    return "Доверять данным поставщика";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCode:
                    return "Код товара";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode:
                    return "ШК товара";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsName:
                    return "Товар";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer:
                    return "Производитель";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry:
                    return "Страна";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant:
                    return "ЖНВЛП";
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice:
                    return "Предельная зарегистрированная цена производителя";
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate:
                    return "НДС %";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// TrustSupplierGoodsInfo falls to the default branch, so its caption never gets a prefix.
        /// </summary>
        private static string GetPrefix(CustomConcurFormGridGoodsColumn column)
        {
            switch (column)
            {
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                    return "Поставщик: ";
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsName:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate:
                    return "F3 TAIL: ";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Also used by the settings manager to drop columns in compact view. It is true for the
        /// trust flag and the invoice-item columns, and false for the matched-goods columns. Any
        /// other value throws.
        /// </summary>
        public static bool IsCompactColumn(CustomConcurFormGridGoodsColumn column)
        {
            switch(column)
            {
                case CustomConcurFormGridGoodsColumn.TrustSupplierGoodsInfo:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                    return true;
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsName:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice:
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(nameof(column));
            }
        }

        /// <summary>
        /// Name and DataPropertyName must stay equal to the enum name. SaveSettings turns
        /// DataPropertyName back into the enum with Enum.Parse, and compact cells find their
        /// counterpart by this name. With Programmatic sort mode, a header click does not sort by
        /// itself; sorting happens only when code asks for it.
        /// </summary>
        private DataGridViewColumn BaseCreateColumn(DataGridViewCell template, string caption)
        {
            return new DataGridViewColumn(template)
            {
                DataPropertyName = _column.ToString(),
                Name = _column.ToString(),
                HeaderText = caption,
                SortMode = DataGridViewColumnSortMode.Programmatic
            };
        }

        /// <summary>
        /// Call this only for columns where IsCompactColumn is true; for any other column the
        /// compact template was never built and is null.
        /// </summary>
        public DataGridViewColumn CreateCompactColumn()
        {
            return BaseCreateColumn(_compactCellTemplate, _compactCaption);
        }

        public DataGridViewColumn CreateColumn()
        {
            return BaseCreateColumn(_cellTemplate, _caption);
        }
    }
}
