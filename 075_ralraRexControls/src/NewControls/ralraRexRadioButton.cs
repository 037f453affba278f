/*
 * A RadioButton subclass that adds no behavior of its own.
 */
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexRadioButton : RadioButton
    {
        public ralraRexRadioButton()
        {
        }
    }
}
