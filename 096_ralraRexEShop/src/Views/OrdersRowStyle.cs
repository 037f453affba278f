/*
 * Row styler that changes the background only for rows whose NEED_CHEQUE is true, using color2;
 * other rows keep their existing style.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Views
{
    /// <summary>
    /// Окрашивание документов
    /// </summary>
    public class OrdersRowStyle : IRowStyleEx
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // Passes White for both colours, so flagged rows get a white background.
            SetRowStyle(row, rowStyle, Color.White, Color.White);
        }

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle, Color color1, Color color2)
        {
            bool isFlag = Utils.GetBool(row, "NEED_CHEQUE");
            if (isFlag) 
            {
                rowStyle.BackColor = color2;
            }
        }
    }
}
