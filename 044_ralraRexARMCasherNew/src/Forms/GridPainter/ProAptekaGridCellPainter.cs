/*
 * Paints the goods name cell of a data grid with marker icons at its right edge and the name text
 * shortened to leave room for them. The handler reads flags from the row's bound goods object:
 * promo position, health-program goods, marketing event and package row. The marketing flag comes
 * from whichever of three row types the object is. A first pass works out the icon size, the
 * top-right start point and the total width the icons take. A second pass repaints the background,
 * draws the text in the remaining width and places the icons from right to left, and other columns
 * are left to the grid's default painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew.Forms.GridPainter
{
    public class ProAptekaGridCellPainter : DefaultGridCellPainter
    {
        public static void DataGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView view = (DataGridView)sender;

            object item = GetItem(view, e);

            bool isPromo = false;
            bool isMyHealth = false;
            bool isMarketingEvent = false;
            bool isMyHealthPackage = false;

            // Objects that are not IGoodsInfo, including the null item of the header row, keep
            // every flag false.
            if (item is IGoodsInfo)
            {
                IGoodsInfo goods = (IGoodsInfo)item;
                isPromo = goods.IS_GARRONEX_MARKETING_EVENT_GOODS;
                isMyHealth = goods.IS_MY_HEALTH_ONLY;              

                // The marketing flag comes from the profit data of whichever of these three types
                // the item is; only the synonym row can be a package, marked by REC_TYPE equal to
                // "Z".
                STOCK_DETAIL stockDetail = item as STOCK_DETAIL;
                STOCK_ANALOG_SYNONYM s = item as STOCK_ANALOG_SYNONYM;
                CHEQUE_ITEM chequeItem = item as CHEQUE_ITEM;

                if (s != null)
                {
                    isMyHealthPackage = s.REC_TYPE == "Z";
                    isMarketingEvent = s.IsMarketingEventOfTypeGoodsDay || s.IsMarketingEventOfTypeSaleQuantity;
                }
                else if (stockDetail != null)
                {
                    if (stockDetail.PROFIT != null)
                    {
                        isMarketingEvent = stockDetail.PROFIT.IsMarketingEventOfTypeGoodsDay || stockDetail.PROFIT.IsMarketingEventOfTypeSaleQuantity;
                    }
                }
                else if (chequeItem != null && chequeItem.PROFIT_CHEQUE_ITEM != null && chequeItem.PROFIT_CHEQUE_ITEM.PROFIT != null)
                {
                    isMarketingEvent = chequeItem.PROFIT_CHEQUE_ITEM.PROFIT.IsMarketingEventOfTypeGoodsDay || chequeItem.PROFIT_CHEQUE_ITEM.PROFIT.IsMarketingEventOfTypeSaleQuantity;
                }
            }

            // The promo logo also needs the global GarroNex marketing setting.
            bool isPromoPositionEnabled = item != null && isPromo != false && AppConfigurator.EnableGarroNexMarketing;
            // Both checks need a non-negative row index, so header cells are never custom painted;
            // a grid without the named column simply gets false.
            bool isGoodsName = view.Columns["GOODS_NAME"] != null && e.ColumnIndex == view.Columns["GOODS_NAME"].Index && e.RowIndex >= 0;
            bool isRecType = view.Columns["REC_TYPE"] != null && e.ColumnIndex == view.Columns["REC_TYPE"].Index && e.RowIndex >= 0;

            int logoSize = 0;
            int startCoordinateX = 0;
            int startCoordinateY = 0;
            int coordinateY = 0;

            if (isGoodsName)
            {
                // Example: a cell 22 pixels high gives logoSize 19, with icons starting 21 pixels
                // left of the cell's right edge and 1 pixel below its top.
                logoSize = e.CellBounds.Height - 3;
                startCoordinateX = e.CellBounds.Left + e.CellBounds.Width - logoSize - 2;
                startCoordinateY = e.CellBounds.Top + 1;           
                // This early draw covers promo rows without the health flag; the second pass below
                // paints over it with the full set of icons.
                if (isPromoPositionEnabled && !isMyHealth)
                {
                    if (isGoodsName)
                    {
                        //выводим логотип Про Аптеки
                        Brush destBackBrush = new SolidBrush(e.CellStyle.BackColor);
                        Brush destFontBrush = new SolidBrush(e.CellStyle.ForeColor);
                        e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
                        StringFormat sf = new StringFormat();
                        sf.LineAlignment = StringAlignment.Center;
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, destFontBrush, new RectangleF(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width - logoSize - 3, (float)e.CellBounds.Height), sf);
                        e.Graphics.DrawImage(Properties.Resources.LogoProaptekaBlue16, new Rectangle(startCoordinateX, startCoordinateY, logoSize, logoSize));
                        // coordinateY is not a vertical position: it adds logoSize once for each
                        // icon to be drawn, and the second pass narrows the text by that amount.
                        coordinateY += logoSize;
                    }
                }

                // Matches the icon choice in the second pass: with the REC_TYPE flag set, a
                // marketing event counts only for package rows; otherwise any marketing event adds
                // a coin icon.
                if (isRecType && isMarketingEvent != false)
                {
                    if (isMyHealthPackage)
                    {
                        coordinateY += logoSize;
                    }
                }
                else
                    if (isMarketingEvent)
                    {
                        coordinateY += logoSize;
                    }

                if (isMyHealth)
                {
                    coordinateY += logoSize;
                }

            }
            // Any exception while painting is swallowed; if it happens before e.Handled is set,
            // the grid paints the cell in its default way.
            try
            {
                if (isGoodsName)
                {
                    Brush destBackBrush = new SolidBrush(e.CellStyle.BackColor);
                    if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    {                    
                        // Selected cells get white text; this changes the cell style object passed
                        // in for this paint.
                        e.CellStyle.ForeColor = Color.White;
                    }
                    Brush destFontBrush = new SolidBrush(e.CellStyle.ForeColor);
                    e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    // Example: with logoSize 19, a marketing event and a promo position,
                    // coordinateY is 38 and the text gets the cell width minus 41 pixels.
                    e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, destFontBrush, new RectangleF(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width - coordinateY - 3, (float)e.CellBounds.Height), sf);

                    if (isRecType && isMarketingEvent != false)
                    {
                        if (isMyHealthPackage)
                        {
                            e.Graphics.DrawImage(Properties.Resources.LogoCoin16, new Rectangle(startCoordinateX, startCoordinateY, logoSize, logoSize));
                            // Each icon moves the next start point left by its width plus 1 pixel,
                            // so the coin is rightmost, then the health icon, then the promo logo.
                            startCoordinateX = startCoordinateX - logoSize - 1;
                        }
                    }
                    else
                        if (isMarketingEvent)
                        {
                            e.Graphics.DrawImage(Properties.Resources.LogoCoin16, new Rectangle(startCoordinateX, startCoordinateY, logoSize, logoSize));
                            startCoordinateX = startCoordinateX - logoSize - 1;
                        }
                    
                    if (isMyHealth)
                    {
                        e.Graphics.DrawImage(Properties.Resources.LogoMyHealth16, new Rectangle(startCoordinateX, startCoordinateY, logoSize, logoSize));
                        startCoordinateX = startCoordinateX - logoSize - 1;
                    }

                    if (isPromoPositionEnabled)
                    {
                        e.Graphics.DrawImage(Properties.Resources.LogoProaptekaBlue16, new Rectangle(startCoordinateX, startCoordinateY, logoSize, logoSize));
                    }                    
                    // Marks the cell as painted so the grid does not draw its default content over
                    // the icons.
                    e.Handled = true;
                }
            }
            catch { }
        }
    }
}
