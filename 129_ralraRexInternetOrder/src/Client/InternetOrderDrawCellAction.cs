/*
 * Marks the DOCUMENT_STATE cell of prepaid internet orders. When the row's last state-change
 * reason is a site cancel or delete error, it draws the standard error icon at the cell's right
 * edge. That reason, and a notice about missing delivery data, are gathered into the row's
 * RowError. The work is done in the Execute overload that takes a GridActionParameter, and only
 * when it receives a GridActionParameterDrawCell.
 */
using System;
using System.Drawing;
using System.Text;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using DevExpress.XtraEditors;

namespace ralraRex.InternetOrder.Client
{
    public class InternetOrderDrawCellAction : IPluginGridActionEx
    {
        /// <summary>
        /// Shared by every call and cleared at the start of each draw, so messages from one cell or
        /// row never carry over to the next.
        /// </summary>
        private StringBuilder errorMsgSb = new StringBuilder();

        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {            
            return row != null && Utils.GetBool(row["INTERNET_ORDER_PREPAYMENT"]);            
        }

        public void Execute(IGridController gridController, DataRow row, GridActionParameter param)
        {
            GridActionParameterDrawCell drawCellParam = param as GridActionParameterDrawCell;
            if (drawCellParam != null)
            {
                errorMsgSb.Clear();
                var e = drawCellParam.CellDrawParameter;
                // Only the DOCUMENT_STATE cell is decorated. All other columns are left untouched.
                if (e.Cell != null && e.Column.FieldName == "DOCUMENT_STATE")
                {
                    var id = gridController.RowGuid(row);
                    string lastReasonForChangeDocState = row["LAST_REASON_FOR_CHANGE_DOCUMENT_STATE"].ToString();

                    // These two strings must match the log texts written by the cancel and delete
                    // actions exactly.
                    if (lastReasonForChangeDocState == "Ошибка отмены" || lastReasonForChangeDocState == "Ошибка удаления")
                    {
                        // Example: for a cell at Left 100, Width 80, Top 20, Height 20, the icon
                        // is 17 px square at x = 100 + 80 − 17 − 2 = 161 and y = 21, so it sits 2
                        // px inside the right edge and 1 px below the top.
                        int imageSize = e.Bounds.Height - 3;
                        int imageLeft = e.Bounds.Left + e.Bounds.Width - imageSize - 2;
                        int imageTop = e.Bounds.Top + 1;
                        Image image = BaseEdit.DefaultErrorIcon;
                        e.Graphics.DrawImage(image, new Rectangle(imageLeft, imageTop, imageSize, imageSize));
                        errorMsgSb.AppendLine(lastReasonForChangeDocState);
                    }

                    // Convert.ToBoolean throws InvalidCastException if MISSED_SERVICE holds
                    // DBNull.
                    bool MissedService = Convert.ToBoolean(row["MISSED_SERVICE"]);
                    if (MissedService)
                    {
                        errorMsgSb.AppendLine("В заказе отсутствуют данные о доставке. Обратитесь в службу поддержки");
                    }

                    // RowError is assigned only when at least one message was gathered.
                    if (errorMsgSb.Length > 0)
                    {
                        row.RowError = errorMsgSb.ToString();
                    }                    
                }
            }
        }
    }
}
