using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;

namespace ralraRex.ARMCasherNew.Forms.GridFormatter
{
    /// <summary>
    /// Handlers for grid CellFormatting events. Each one colours a cell from the row's bound object
    /// and leaves the style untouched when no rule applies.
    /// </summary>
    public static class GridCellFormatter
    {
        /// <summary>
        /// Форматирование вызвано окном замещения партий
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FormLotsSelectApCellFormatting(object sender, CustomDataGridViewCellFormattingEventArgs e)
        {
            // Later rules overwrite BackColor, so the last match wins, in this order: view-only,
            // partial disassembly, expiry period, internal barcode search hit.
            var stockDetailItem = GetItem<STOCK_DETAIL>(sender, e);
            if (stockDetailItem != null)
            {
                // Окрашивание полностью Разборочной партии
                if (stockDetailItem.ONLY_VIEW)
                    e.CellStyle.BackColor = AppConfigurator.ViewOnlyColorRGB;

                // Частично разборочная партия
                if (stockDetailItem.SCALING_RATIO_FACTOR < 1)
                {
                    // A ratio below 1 marks a partly disassembled lot. A row with ID_GOODS equal
                    // to 0 gets the services colour instead of the disassembly colour.
                    e.CellStyle.BackColor = stockDetailItem.ID_GOODS != 0L ? AppConfigurator.DisassmRecordColor : AppConfigurator.ServicesColor;
                }

                // Окрашивание в сроков годности
                if (!DateTime.MinValue.Equals(stockDetailItem.BEST_BEFORE))
                {
                    // Color.Empty means the expiry date falls in no configured period. The colour
                    // chosen above is then kept.
                    var clr = AppConfigurator.GetExpirePeriodColor(stockDetailItem.BEST_BEFORE);
                    if (!Color.Empty.Equals(clr))
                        e.CellStyle.BackColor = clr;
                }
                // При поиске по внутреннему ШК - выделяем цветом все строки соответствующие условию
                if (AppConfigurator.IsSearchByInternalBarcodeOnly && stockDetailItem.INTERNAL_BARCODE == e.SearchString)
                    e.CellStyle.BackColor = AppConfigurator.InternalBarcodeSearchResultColor;
            }
        }

        /// <summary>
        /// Форматирование вызвано окном замещения партий
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FormLotsSelectApReplacementCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // The analog colour is applied after the view-only colour, so an analog row that is
            // also view-only shows the analog colour.
            var stockDetailItem = GetItem<STOCK_DETAIL>(sender, e);
            if (stockDetailItem != null)
            {
                // Окрашивание полностью Разборочной партии
                if (stockDetailItem.ONLY_VIEW)
                    e.CellStyle.BackColor = AppConfigurator.ViewOnlyColorRGB;

                // Окрашивание аналогов
                if (stockDetailItem.IS_ANALOG)
                    e.CellStyle.BackColor = AppConfigurator.AnalogColorRGB;
            }

        }
        /// <summary>
        /// Форматирование строк в расходной накладной на главной форме.(SaleForm)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FormSaleChequeCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            var chequeItem = GetItem<CHEQUE_ITEM>(sender, e);
            if(chequeItem != null) 
            {
                // With GarroNex marketing on, only the loyalty font and background apply. The
                // return skips the general cheque colour below.
                if (AppConfigurator.EnableGarroNexMarketing)
                {
                    var isGoodsLoyalty = chequeItem.IS_GARRONEX_MARKETING_EVENT_GOODS;
                    var font = ColorSettingsUtils.GetFontColor(isGoodsLoyalty);
                    if (!Color.Empty.Equals(font))
                        e.CellStyle.ForeColor = font;

                    var color = ColorSettingsUtils.GetProAptekaCellColor(isGoodsLoyalty);
                    if (!Color.Empty.Equals(color))
                        e.CellStyle.BackColor = color;
                    return;
                }

                // Основной цвет
                var clr = ColorSettingsUtils.GetCellColor(chequeItem);
                if (!Color.Empty.Equals(clr))
                    e.CellStyle.BackColor = clr;
            }
        }

        /// <summary>
        /// Форматирование лотов(SaleLot).
        /// </summary>
        public static void FormLotsSelectCellFormatting(object sender, CustomDataGridViewCellFormattingEventArgs e)
        {
            // The search highlight is applied last, so a matching row shows the search colour over
            // its status colour. The font colour is kept.
            var detail = GetItem<STOCK_DETAIL>(sender, e);
            if (detail != null)
            {
                // Основной цвет
                var clr = ColorSettingsUtils.GetCellColor(detail, e.SourceColorSetting);
                if (!Color.Empty.Equals(clr))
                    e.CellStyle.BackColor = clr;

                // Определение цвета шрифта:                
                var font = ColorSettingsUtils.GetFontColor(detail);
                if (!Color.Empty.Equals(font))
                    e.CellStyle.ForeColor = font;

                // При поиске по внутреннему ШК - выделяем цветом все строки соответствующие условию
                if (AppConfigurator.IsSearchByInternalBarcodeOnly && detail.INTERNAL_BARCODE == e.SearchString)
                    e.CellStyle.BackColor = AppConfigurator.InternalBarcodeSearchResultColor;
            }
        }

        /// <summary>
        /// Форматирование лотов(SaleLot).
        /// </summary>
        public static void ProAptekaLotsSelectCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            var detail = GetItem<STOCK_DETAIL>(sender, e);
            if (detail != null)
            {
                var clr = ColorSettingsUtils.GetProAptekaCellColor(detail);
                if (!Color.Empty.Equals(clr))
                    e.CellStyle.BackColor = clr;

                var font = ColorSettingsUtils.GetProAptekaFontColor(detail);
                if (!Color.Empty.Equals(font))
                    e.CellStyle.ForeColor = font;
            }
        }

        /// <summary>
        /// Форматирование компенсированных акций.
        /// </summary>
        public static void ProAptekaPromotionCellFormatting(object sender, CustomDataGridViewCellFormattingEventArgs e)
        {
            // Same order as for lots: status background, then font, then the search highlight on
            // top.
            var discountDetail = GetItem<COMPENSATED_DISCOUNT_DETAIL>(sender, e);
            if (discountDetail != null)
            {
                // Основной цвет.
                var clr = ColorSettingsUtils.GetCellColor(discountDetail);
                if (!Color.Empty.Equals(clr))
                    e.CellStyle.BackColor = clr;

                // Цвет шрифта:                
                var font = ColorSettingsUtils.GetFontColor(discountDetail);
                if (!Color.Empty.Equals(font))
                    e.CellStyle.ForeColor = font;

                // При поиске по внутреннему ШК - выделяем цветом все строки соответствующие условию
                if (AppConfigurator.IsSearchByInternalBarcodeOnly && discountDetail.INTERNAL_BARCODE == e.SearchString)
                    e.CellStyle.BackColor = AppConfigurator.InternalBarcodeSearchResultColor;
            }
        }

        /// <summary>
        /// Форматирует строки окна выбора рецептурного товара.
        /// </summary>
        public static void FormRecipeGoodsSelectCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var recipeItem = GetItem<RECIPE_ITEM>(sender, e);
            if (recipeItem != null && recipeItem.ONLY_VIEW)
                e.CellStyle.BackColor = AppConfigurator.ViewOnlyColorRGB;
        }

        /// <summary>
        ///  Форматирование строк в расходной накладной на FormLotOCardsForm.(Форма карт ЛОТО, в которые были добавлены товары).
        /// </summary>
        public static void FormLOTOCardsCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            var stockDetailItem = GetItem<STOCK_DETAIL>(sender, e);
            if(stockDetailItem != null && stockDetailItem.ONLY_VIEW) 
                e.CellStyle.BackColor = AppConfigurator.ViewOnlyColorRGB;
        }

        /// <summary>
        /// Возвращает объект, который форматируется в текущей строке
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие</param>
        /// <param name="e">Параметры события</param>
        /// <returns></returns>
        public static T GetItem<T>(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e) where T : class
        {
            // Header rows are formatted with RowIndex -1. They have no bound item, so null is
            // returned.
            if (e.RowIndex < 0)
            {
                return null;
            }
            // sender must be a DataGridView. This cast is outside the try, so any other sender
            // throws.
            var dataGridView = (System.Windows.Forms.DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            try
            {
                // 'as' gives null when the bound item is not of type T. Callers treat null as
                // "leave the style as is".
                return row.DataBoundItem as T;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Форматирование ячеек в окне подбора лотов
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FormLotsSelectCellFormattingNotGardelia(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // выделяем выделенные строки темно-серым, если  фон отличается от белого.
            if (e.CellStyle.BackColor.R != Color.White.R || e.CellStyle.BackColor.G != Color.White.G || e.CellStyle.BackColor.B != Color.White.B)
            {
                // The cell keeps its status colour when selected, darkened by 10 percent. Only R,
                // G and B are compared, so a white colour with a different alpha counts as white.
                // This handler must run after the colouring handlers, or it always sees the
                // default background.
                e.CellStyle.SelectionBackColor = ControlPaint.Dark(e.CellStyle.BackColor, 0.1f);
                e.CellStyle.SelectionForeColor = ControlPaint.Dark(e.CellStyle.ForeColor, 0.1f);
            }
        }
    }
}
