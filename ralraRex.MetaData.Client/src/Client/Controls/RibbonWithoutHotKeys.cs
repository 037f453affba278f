using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace ralraRex.MetaData.Client.Controls
{
    /// <summary>
    /// Лента без горячих клавиш: подсказки Alt+буква и сочетания клавиш лентой не обрабатываются,
    /// чтобы ввод сканера, работающего как клавиатура, не нажимал кнопки ленты.
    /// </summary>
    public class RibbonWithoutHotKeys : RibbonControl
    {
        public RibbonWithoutHotKeys()
        {
            AllowKeyTips = false;
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return false;
        }
    }
}
