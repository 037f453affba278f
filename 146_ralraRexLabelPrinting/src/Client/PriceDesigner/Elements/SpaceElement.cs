using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// What the template designer keeps for each control it places: the field name the control
    /// stands for (written into the template). The typed elements add their own properties, which
    /// the property grid shows.
    /// </summary>
    public class SpaceElement
    {
        private Control ctrl;

        public SpaceElement()
        {
        }

        public SpaceElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        [Browsable(false)]
        public string Name { get; set; }
    }
}
