using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Выпадающий список, раскрывающийся на ширину самой длинной строки, чтобы длинные строки
    /// читались целиком, даже когда само поле узкое.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDropDown(EventArgs e)
        {
            int width = Width;
            using (Graphics g = CreateGraphics())
            {
                foreach (object item in Items)
                {
                    int itemWidth = (int)Math.Ceiling(g.MeasureString(GetItemText(item), Font).Width) + SystemInformation.VerticalScrollBarWidth;
                    if (itemWidth > width)
                        width = itemWidth;
                }
            }
            DropDownWidth = width;
            base.OnDropDown(e);
        }
    }
}
