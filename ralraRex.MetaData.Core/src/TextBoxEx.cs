using System;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Поле ввода программы: при входе в поле текст выделяется целиком, чтобы его можно было
    /// сразу заменить.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            BeginInvokeSelectAll();
        }

        private void BeginInvokeSelectAll()
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(SelectAll));
            else
                SelectAll();
        }
    }
}
