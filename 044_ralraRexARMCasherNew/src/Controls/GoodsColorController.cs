/*
 * Works out how each row of a goods grid is painted. It does this from settings that are read once
 * into fields when the object is built. The public cell-formatting handler sends each visible cell
 * through SetRowStyle. That method unwraps the row's bound item into an IGoodsColor and asks
 * ApplyPrioritizedColoring for a background colour, walking the configured priority list until one
 * rule yields a colour. Font colour comes separately from the best-before date. Accelerator items
 * get a font one point larger, and disassembled items are drawn in bold. An optional
 * internal-barcode search highlight is applied last, so it overrides the row's background.
 */
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using ralraRex.Dictionary.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.Interfaces;

namespace ralraRex.ARMCasherNew.Controls
{
    public class GoodsColorController
    {
        private List<INT_COLOR_PAIR> _expiryDates;
        private Color _readOnlyItemColor;
        private Color _disassembled;
        private Color _serviceItemColor;
        private Color _acceleratorItemColor;
        private Color _analogItemcolor;
        /// <summary>
        /// Keyed by the integer part of each configured pair's Value, so lookups match an item's
        /// whole-number margin exactly rather than by range.
        /// </summary>
        private Dictionary<int, INT_COLOR_PAIR> _marginalityColors;
        /// <summary>
        /// Value is read as a month threshold by ApplyExpiryFontColoring: items expiring within
        /// this many 30-day months get this pair's colour.
        /// </summary>
        private INT_COLOR_PAIR _expiration;
        private INT_COLOR_PAIR _criticalExpiration;
        private ItemColoringPriorities _coloringPriorities;
        /// <summary>
        /// The order of this list decides which rule wins when an item matches several, because
        /// ApplyPrioritizedColoring stops at the first non-empty colour.
        /// </summary>
        private List<ItemColoringPriorities.ColoringMethodRecord> _coloringPrioritiesSorted;
        private Color _noLiquidGoodsItemColor;
        private Color _riskISGGoodsItemColor;
        private Color _raitingSaleGoodsItemColor;
        private Color _needFreeForLgotaGoodsColor;

        /// <summary>
        /// Snapshots the configuration into fields. Colour structs copied here keep their values,
        /// so an existing controller does not see later changes to those settings.
        /// </summary>
        private void ReadSystemConstants()
        {
            _expiryDates = AppConfigurator.ExpiringDatesColors;
            _selectedRowColor = AppConfigurator.SelectedRecordColor;
            _readOnlyItemColor = AppConfigurator.ViewOnlyColorRGB;
            _disassembled = AppConfigurator.DisassmRecordColor;
            _serviceItemColor = AppConfigurator.ServicesColor;
            _acceleratorItemColor = AppConfigurator.AcceleratorColorRGB;
            _analogItemcolor = AppConfigurator.AnalogColorRGB;

            _marginalityColors = new Dictionary<int, INT_COLOR_PAIR>();
            foreach (INT_COLOR_PAIR color_pair in AppConfigurator.MarginalityColors)
            {
                // Pairs whose Values truncate to the same integer keep only the first one seen.
                // For example, values 10 and 10.4 both map to key 10, and the later pair is
                // dropped instead of throwing on Add.
                if (!_marginalityColors.ContainsKey((int)color_pair.Value))
                {
                    _marginalityColors.Add((int)color_pair.Value, color_pair);
                }
            }

            _expiration = AppConfigurator.ExpiringItemsColor;
            _criticalExpiration = AppConfigurator.CriticallyExpiringItemsColor;
            _coloringPriorities = AppConfigurator.ColoringPriorities;
            // Sorted once here so the per-cell formatting path does not re-sort for every cell.
            _coloringPrioritiesSorted = _coloringPriorities.GetMethodsSorted();
            
            _noLiquidGoodsItemColor = AppConfigurator.NoLiquidGoodsColor;
            _riskISGGoodsItemColor = AppConfigurator.RiskISGGoodsColor;
            _raitingSaleGoodsItemColor = AppConfigurator.RaitingSaleGoodsColor;

            _needFreeForLgotaGoodsColor = AppConfigurator.NeedFreeForLgotaGoodsColor;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this default is replaced by the
        /// configured colour when ReadSystemConstants runs.
        /// </summary>
        private Color _selectedRowColor = Color.DarkBlue;
        /// <summary>
        /// White is compared by ARGB value because Color equality also compares the colour's name.
        /// A named White and an unnamed white from FromArgb therefore both count as "no colour"
        /// here.
        /// </summary>
        private readonly int argbWhite = Color.White.ToArgb();

        public GoodsColorController()
        {
            ReadSystemConstants();
        }

        /// <summary>
        /// Header cells report a negative row index and are left to the grid's own styling.
        /// </summary>
        public void goodsGrid_CellFormatting(object sender, CustomDataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            SetRowStyle(sender, e);
        }

        /// <summary>
        /// Returns the item itself when it implements IGoodsColor, otherwise the stock detail
        /// wrapped by a holder. Anything else yields null, which the rule checks below treat as
        /// matching nothing except the margin rule.
        /// </summary>
        private IGoodsColor GetGoodsColor(object obj)
        {
            var gc = obj as IGoodsColor;
            if (gc != null)
            {
                return gc;
            }
            var h = obj as IObjectHoder<STOCK_DETAIL>;
            return h != null ? h.GetObject() : null;
        }

        private void SetRowStyle(object sender, CustomDataGridViewCellFormattingEventArgs e)
        {
            var grid = (DataGridView)sender;            
            // Skips indexes past the end of the grid's current rows, where indexing Rows would
            // throw.
            if (e.RowIndex >= grid.Rows.Count)
            {
                return;
            }

            var row = grid.Rows[e.RowIndex];
            var style = e.CellStyle;

            var currentFont = style.Font;
            // The fore colour comes from the grid's defaults rather than the cell style, so a
            // selected coloured cell is drawn with the plain text colour.
            var currentForeColor = grid.DefaultCellStyle.ForeColor;

            bool? isBold = null;
            int? fontSizeChange = null;

            object dbItem = row.DataBoundItem;
            var goodsColor = GetGoodsColor(dbItem);
            // Holds the first colour produced by the priority list, or Color.Empty when no rule
            // matched.
            var backColor = ApplyPrioritizedColoring(goodsColor);
            if (IsAccelerator(goodsColor))
            {
                fontSizeChange = 1;
            }

            if (IsDisassembled(goodsColor))
            {
                isBold = true;
            }


            // A white result is handled like no colour, so the grid's normal selection look is
            // kept.
            if (!backColor.IsEmpty && backColor.ToArgb() != argbWhite)
            {
                if (row.Selected)
                {
                    // In a selected coloured row, the current cell shows the row's own colour so
                    // it stands out. The other cells of the row get that colour darkened by 30
                    // percent.
                    if (grid.CurrentCell != null && grid.CurrentCell.ColumnIndex == e.ColumnIndex)
                    {
                        style.SelectionBackColor = backColor;
                        style.SelectionForeColor = currentForeColor;
                    }
                    else
                    {
                        style.SelectionBackColor = ControlPaint.Dark(backColor, 0.3f);
                    }
                }
                style.BackColor = backColor;
            }
            else if (grid.CurrentCell != null && grid.CurrentCell.ColumnIndex == e.ColumnIndex && row.Selected)
            {
                style.SelectionBackColor = style.BackColor;
                style.SelectionForeColor = style.ForeColor;
            }

            // Expiry font colouring runs apart from the priority list, so an item can get a
            // priority background and an expiry text colour at once. It also overrides the
            // selection fore colour set above.
            var expiryColor = ApplyExpiryFontColoring(goodsColor);
            if (!expiryColor.IsEmpty && expiryColor.ToArgb() != argbWhite)
            {
                style.ForeColor = expiryColor;
                style.SelectionForeColor = expiryColor;
            }

            // A new Font is built only when a size or weight change is needed. For example, a
            // 9-point regular font on an accelerator item becomes 10-point regular. A disassembled
            // one also gets Bold added to its existing style.
            if (fontSizeChange.HasValue || isBold.HasValue)
            {
                style.Font = new Font(currentFont.Name,
                                      currentFont.Size + (fontSizeChange.HasValue ? fontSizeChange.Value : 0),
                                      currentFont.Style |
                                      (isBold.GetValueOrDefault() && isBold.HasValue ? FontStyle.Bold : 0));
            }

            // Runs last, so a match on the search string replaces any priority background. The
            // selection back colour is left as set above.
            if (AppConfigurator.IsSearchByInternalBarcodeOnly)
            {
                var item = goodsColor as IStockDetailGoodsColor;

                if (item != null && item.INTERNAL_BARCODE == e.SearchString)
                {
                    e.CellStyle.BackColor = AppConfigurator.InternalBarcodeSearchResultColor;
                }
            }
        }

        /// <summary>
        /// Tries each rule in configured order and returns the first non-empty colour. For
        /// instance, with the order Margin then Accelerator, an accelerator item whose margin has a
        /// configured colour gets the margin colour. A method not handled by the switch leaves the
        /// colour empty, and the loop moves on.
        /// </summary>
        private Color ApplyPrioritizedColoring(IGoodsColor goodsColor)
        {
            var returnColor = Color.Empty;
            foreach (var rec in _coloringPrioritiesSorted)
            {
                switch (rec.method)
                {
                    case ItemColoringPriorities.ColoringMethod.Accelerator:
                        returnColor = ApplyAcceleratorColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.BestBeforeDate:
                        returnColor = ApplyExpiryBackgroundColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.Margin:
                        returnColor = ApplyMarginalityColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.Service:
                        returnColor = ApplyServiceColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.ReadOnly:
                        returnColor = ApplyViewOnlyColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.Disassembled:
                        returnColor = ApplyDisassembledColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.Analog:
                        returnColor = ApplyAnalogColoring(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.NoLiquid:
                        returnColor = ApplyNoLiquid(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.RiskISG:
                        returnColor = ApplyRiskISG(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.RaitingSale:
                        returnColor = ApplyRaitingSale(goodsColor);
                        break;
                    case ItemColoringPriorities.ColoringMethod.NeedFreeForLgota:
                        returnColor = GetNeedFreeForLgotaGoodsColor(goodsColor);
                        break;
                }
                if (!returnColor.IsEmpty)
                {
                    break;
                }
            }

            return returnColor;
        }

        /// <summary>
        /// Cheque items never qualify. For other items the goods id comes from the SKU view first,
        /// then the stock detail view, before RetailRecipeUtils is asked.
        /// </summary>
        private static bool IsNeedFreeForLgota(IGoodsColor goodsColor)
        {
            if (goodsColor is IChequeItemGoodsColor)
            {
                return false;
            }
            long goodsId;
            var sku = goodsColor as IGoodsSKUGoodsColor;
            if (sku != null)
            {
                goodsId = sku.ID_GOODS;
            }
            else if(goodsColor is IStockDetailGoodsColor sd)
            {
                goodsId = sd.ID_GOODS;
            }
            else
            {
                return false;
            }

            return RetailRecipeUtils.IsNeedFreeForLgota(goodsId);
        }

        private Color GetNeedFreeForLgotaGoodsColor(IGoodsColor goodsColor)
        {
            if (!IsNeedFreeForLgota(goodsColor))
            {
                return Color.Empty;
            }
            return _needFreeForLgotaGoodsColor;
        }

        /// <summary>
        /// A positive RATING counts. For stock rows the check needs the concrete STOCK_DETAIL type
        /// rather than the stock detail interface.
        /// </summary>
        private bool HasRaiting(IGoodsColor goodsColor)
        {
            if (goodsColor is IGoodsSKUGoodsColor color)
            {
                return color.RATING > 0;
            }
            return goodsColor is STOCK_DETAIL stockDetail && stockDetail.RATING > 0;
        }

        private Color ApplyRaitingSale(IGoodsColor goodsColor)
        {
            if (!HasRaiting(goodsColor))
            {
                return Color.Empty;
            }
            return _raitingSaleGoodsItemColor;
        }

        /// <summary>
        /// The SKU view is checked before the stock detail view. An object exposing both is judged
        /// by its SKU flag.
        /// </summary>
        private bool IsRiskISG(IGoodsColor goodsColor)
        {            
            if (goodsColor is IGoodsSKUGoodsColor color)
            {
                return color.RISK_ISG;
            }
            return goodsColor is IStockDetailGoodsColor stockDetailGoodsColor && stockDetailGoodsColor.RISK_ISG;
        }

        private Color ApplyRiskISG(IGoodsColor goodsColor)
        {
            if (!IsRiskISG(goodsColor))
            {
                return Color.Empty;
            }
            return _riskISGGoodsItemColor;
        }

        /// <summary>
        /// Same precedence as IsRiskISG: the SKU flag is checked first, then the stock detail flag.
        /// Any other item is treated as liquid.
        /// </summary>
        private bool NoLiquid(IGoodsColor goodsColor)
        {
            if (goodsColor is IGoodsSKUGoodsColor color)
            {
                return color.NO_LIQUID;
            }
            return goodsColor is IStockDetailGoodsColor stockDetailGoodsColor && stockDetailGoodsColor.NO_LIQUID;
        }

        private Color ApplyNoLiquid(IGoodsColor goodsColor)
        {
            if (!NoLiquid(goodsColor))
            {
                return Color.Empty;
            }
            return _noLiquidGoodsItemColor;
        }

        private Color ApplyAnalogColoring(IGoodsColor goodsColor)
        {
            if (!IsAnalog(goodsColor))
            {
                return Color.Empty;
            }
            return _analogItemcolor;
        }

        /// <summary>
        /// Only stock detail items can be analogs. SKU and cheque items never get the analog
        /// colour.
        /// </summary>
        private bool IsAnalog(IGoodsColor goodsColor)
        {
            return goodsColor is IStockDetailGoodsColor && ((IStockDetailGoodsColor)goodsColor).IS_ANALOG;
        }

        private Color ApplyViewOnlyColoring(IGoodsColor goodsColor)
        {
            if (!IsViewOnlyItem(goodsColor))
            {
                return Color.Empty;
            }
            return _readOnlyItemColor;
        }

        private Color ApplyDisassembledColoring(IGoodsColor goodsColor)
        {
            if (!IsDisassembled(goodsColor))
            {
                return Color.Empty;
            }
            return _disassembled;
        }

        private Color ApplyServiceColoring(IGoodsColor goodsColor)
        {
            if (!IsServiceItem(goodsColor))
            {
                return Color.Empty;
            }
            return _serviceItemColor;
        }

        /// <summary>
        /// Returns the colour of the pair whose integer key equals the item's margin exactly.
        /// Margins with no configured key give no colour.
        /// </summary>
        private Color ApplyMarginalityColoring(IGoodsColor goodsColor)
        {
            Color returnColor = Color.Empty;
            var marginality = ReadItemMarginality(goodsColor);
            if (!marginality.HasValue)
            {
                return returnColor;
            }
            INT_COLOR_PAIR marginItem = null;
            if (_marginalityColors.ContainsKey(marginality.Value))
            {
                marginItem = _marginalityColors[marginality.Value];;
            }
            if (marginItem == null)
            {
                return returnColor;
            }
            returnColor = marginItem.Color;
            return returnColor;
        }

        /// <summary>
        /// Counts 30-day months rounded up. For example, 31 days ahead gives 2, and 10 days in the
        /// past gives 0. Expired dates therefore yield zero or negative counts, which fall under
        /// any non-negative threshold.
        /// </summary>
        private int MonthsBetween(DateTime date1, DateTime date2)
        {
            return (int)Math.Ceiling((date2 - date1).TotalDays / 30);
        }

        /// <summary>
        /// DateTime.MinValue marks a missing best-before date, including for items of none of the
        /// three kinds. The colour for real dates comes from AppConfigurator.GetExpirePeriodColor.
        /// </summary>
        private Color ApplyExpiryBackgroundColoring(IGoodsColor goodsColor)
        {
            DateTime bestBefore = DateTime.MinValue;
            if (goodsColor is IChequeItemGoodsColor chequeItemGoodsColor)
            {            
                bestBefore = chequeItemGoodsColor.BEST_BEFORE;
            }
            else if (goodsColor is IStockDetailGoodsColor color)
            {
                bestBefore = color.BEST_BEFORE;
            }
            else if (goodsColor is IGoodsSKUGoodsColor skuGoodsColor)
            {
                bestBefore = skuGoodsColor.BEST_BEFORE;
            }
            
            if (DateTime.MinValue.Equals(bestBefore))
            {
                return Color.Empty;
            }
            return AppConfigurator.GetExpirePeriodColor(bestBefore);
        }

        /// <summary>
        /// Service items never get an expiry font colour. The critical threshold is checked before
        /// the ordinary one, so a count under both gets the critical colour. For example, with
        /// thresholds 1 and 3, a date 50 days ahead gives ceil(50/30) = 2, which is the ordinary
        /// expiration colour.
        /// </summary>
        private Color ApplyExpiryFontColoring(IGoodsColor goodsColor)
        {
            if (IsServiceItem(goodsColor))
            {
                return Color.Empty;
            }

            DateTime bestBefore = DateTime.MinValue;
            if (goodsColor is IChequeItemGoodsColor chequeItemGoodsColor)
            {
                bestBefore = chequeItemGoodsColor.BEST_BEFORE;
            }
            else if (goodsColor is IStockDetailGoodsColor color)
            {
                bestBefore = color.BEST_BEFORE;
            }
            else if (goodsColor is IGoodsSKUGoodsColor skuGoodsColor)
            {
                bestBefore = skuGoodsColor.BEST_BEFORE;
            }
            else
            {
                return Color.Empty;
            }
            if (DateTime.MinValue.Equals(bestBefore))
            {
                return Color.Empty;
            }

            // Uses the current local time, so the result can change while the grid stays open.
            var today = DateTime.Now;
            int monthsToExpiry = MonthsBetween(today, bestBefore);
            if (monthsToExpiry <= (int)_criticalExpiration.Value)
            {
                return _criticalExpiration.Color;
            }

            if (monthsToExpiry <= (int)_expiration.Value)
            {
                return _expiration.Color;
            }

            return Color.Empty;
        }

        private Color ApplyAcceleratorColoring(IGoodsColor goodsColor)
        {
            if (!IsAccelerator(goodsColor))
            {
                return Color.Empty;
            }
            return _acceleratorItemColor;
        }

        private bool IsViewOnlyItem(IGoodsColor goodsColor)
        {
            return goodsColor is IStockDetailGoodsColor && ((IStockDetailGoodsColor)goodsColor).ONLY_VIEW;
        }

        /// <summary>
        /// A service item has a scaling ratio below 1 and no goods id. For stock details this is
        /// the exact complement of IsDisassembled, which needs a non-zero id, so the two never
        /// match the same item. Cheque items are never services.
        /// </summary>
        private bool IsServiceItem(IGoodsColor goodsColor)
        {
            if (goodsColor is IStockDetailGoodsColor)
            {
                var sd = (IStockDetailGoodsColor) goodsColor;
                return sd.SCALING_RATIO_FACTOR < 1 && sd.ID_GOODS == 0;
            }

            if (goodsColor is IGoodsSKUGoodsColor)
            {
                var sku = (IGoodsSKUGoodsColor) goodsColor;
                return sku.SCALING_RATIO_FACTOR < 1 && sku.ID_GOODS == 0;
            }

            return false;
        }

        /// <summary>
        /// Disassembled items share the below-1 scaling ratio with services but carry a real goods
        /// id. SKU items are never disassembled.
        /// </summary>
        private bool IsDisassembled(IGoodsColor goodsColor)
        {
            var sd = goodsColor as IStockDetailGoodsColor;

            var cheque = goodsColor as IChequeItemGoodsColor;
            return (sd != null && sd.SCALING_RATIO_FACTOR < 1 && sd.ID_GOODS != 0) ||
                   (cheque != null && cheque.SCALING_RATIO_FACTOR < 1 && cheque.ID_GOODS != 0);
        }

        /// <summary>
        /// Only stock detail and cheque items can be accelerators. For those items this also drives
        /// the one-point larger font in SetRowStyle.
        /// </summary>
        private bool IsAccelerator(IGoodsColor goodsColor)
        {
            var sd = goodsColor as IStockDetailGoodsColor;
            var cheque = goodsColor as IChequeItemGoodsColor;

            return (sd != null && sd.IS_ACCEL) || (cheque != null && cheque.IS_ACCEL);
        }


        /// <summary>
        /// Checks cheque, then stock detail, then SKU, so an object exposing several views uses the
        /// first match. Other items, including null, get 0 rather than null. They can therefore
        /// still receive the colour configured for margin key 0.
        /// </summary>
        private int? ReadItemMarginality(IGoodsColor goodsColor)
        {
            if (goodsColor is IChequeItemGoodsColor)
            {
                return ((IChequeItemGoodsColor)goodsColor).MarginInt;
            }
            if (goodsColor is IStockDetailGoodsColor)
            {
                return ((IStockDetailGoodsColor)goodsColor).MarginInt;
            }
            if (goodsColor is IGoodsSKUGoodsColor)
            {
                return ((IGoodsSKUGoodsColor)goodsColor).MarginInt;
            }
            return 0;
        }

    }
}
