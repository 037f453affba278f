using System.ComponentModel;
using DevExpress.XtraEditors;

namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// Поле ввода на основе TextEdit, которое добавляет себя в контейнер компонентов формы
    /// (только для форм этой части: в других частях ralraRexTextEdit - поле из ralraRex.Controls.NewControls).
    /// </summary>
    internal class ralraRexTextEdit : TextEdit
    {
        public ralraRexTextEdit()
        {
        }

        public ralraRexTextEdit(IContainer container)
        {
            container.Add(this);
        }
    }
}
