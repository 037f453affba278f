/*
 * Custom-paints the GOODS_NAME cell of an invoice grid row, adding a logo for each of two row
 * flags, IS_MARKETING_PROAPTEKA_ACTIVE and IS_MY_HEALTH_ACTIVE. When either flag is set, it draws
 * the background, draws the text in a narrowed area and places the logos at the right edge. It
 * then marks the event handled. Other columns, and rows with both flags false, keep the grid's
 * default drawing. The plain Execute does nothing, and IsEnabled always returns true.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;
using ralraRex.Invoice.Client.Properties;
using DevExpress.XtraGrid.Views.Base;

namespace ralraRex.Invoice.Client.Actions
{
    public class DrawCellInvoiceAction : IPluginGridActionEx
    {
        #region IPluginGridActionEx Members

        public void Execute(IGridController gridController, DataRow row, GridActionParameter param)
        {
            var parameter = param as GridActionParameterDrawCell;
            RowCellCustomDrawEventArgs e = parameter.CellDrawParameter;
            if (e.Column.FieldName == "GOODS_NAME")
            {
                bool IS_MARKETING_PROAPTEKA_ACTIVE = Utils.GetBool(row["IS_MARKETING_PROAPTEKA_ACTIVE"]);
                bool IS_MY_HEALTH_ACTIVE = Utils.GetBool(row["IS_MY_HEALTH_ACTIVE"]);
                if (IS_MARKETING_PROAPTEKA_ACTIVE || IS_MY_HEALTH_ACTIVE)
                {
                    // Logos are square and 3 px shorter than the cell: a 20 px cell gives 17 px
                    // images.
                    var imageSize = e.Bounds.Height - 3;
                    var width = 0;
                    // Reserves room for both logos (34 px in that example) or for one (17 px); the
                    // else branch always matches here, because the outer check already requires a
                    // set flag.
                    if (IS_MARKETING_PROAPTEKA_ACTIVE && IS_MY_HEALTH_ACTIVE)
                    {
                        width = 2*imageSize;
                    }
                    else if(IS_MARKETING_PROAPTEKA_ACTIVE || IS_MY_HEALTH_ACTIVE)
                    {
                        width = imageSize;
                    }

                    e.Appearance.DrawBackground(e.Cache, e.Bounds);
                    // The text area is narrowed by the reserved width plus a 3 px gap, so the text
                    // stops before the logos.
                    e.Appearance.DrawString(e.Cache, e.DisplayText, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - width - 3, e.Bounds.Height));
                    // The first logo sits 2 px in from the right edge: Left 100, Width 200 and
                    // size 17 give x = 281.
                    var imageLeft = e.Bounds.Left + e.Bounds.Width - imageSize - 2;
                    var imageTop = e.Bounds.Top + 1;
                    if (IS_MY_HEALTH_ACTIVE)
                    {
                        e.Graphics.DrawImage((Image)ralraRex.Invoice.Client.Properties.Resources.LogoMyHealth16, new Rectangle(imageLeft, imageTop, imageSize, imageSize));
                        // Moves left by one image plus a 1 px gap, so a Proapteka logo drawn next
                        // lands at 263, left of the MyHealth logo.
                        imageLeft -= imageSize + 1;
                    }
                    if (IS_MARKETING_PROAPTEKA_ACTIVE)
                    {
                        e.Graphics.DrawImage((Image)ralraRex.Invoice.Client.Properties.Resources.LogoProapteka16, new Rectangle(imageLeft, imageTop, imageSize, imageSize));
                    }
                    // Without this, the default painting would draw over the custom text and
                    // logos.
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
