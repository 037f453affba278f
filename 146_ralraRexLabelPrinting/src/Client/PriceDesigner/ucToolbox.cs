/*
 * Builds the designer's toolbox as a column of labels stacked top to bottom, each placed just
 * below the one before. Add places each entry in turn, and a left-button press on an entry starts
 * a drag carrying that entry's element.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// The designer's toolbox: a column of entries, a null entry being a separator. Dragging an
    /// entry drops its Tag (the element) onto the label.
    /// </summary>
    public class ucToolbox : UserControl
    {
        /// <summary>
        /// One tooltip component serves every entry's hint.
        /// </summary>
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Y coordinate just below the last added control. For example, a first entry gets top 2
        /// and bottom 22, so this becomes 24 and the next entry goes at 26.
        /// </summary>
        private int nextTop;

        public void Add(ToolboxItem item)
        {
            Control ctrl;
            if (item == null)
            {
                // A 2-pixel sunken line serves as the separator; it gets no Tag and no mouse
                // handler.
                ctrl = new Label { BorderStyle = BorderStyle.Fixed3D, Height = 2 };
            }
            else
            {
                // Tag holds the entry itself, so OnItemMouseDown can get it back from the sender.
                var lbl = new Label { Text = item.Text, Tag = item, Height = 20, TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.Hand };
                toolTip.SetToolTip(lbl, item.Description);
                lbl.MouseDown += OnItemMouseDown;
                ctrl = lbl;
            }
            ctrl.Left = 2;
            ctrl.Top = nextTop + 2;
            // Width comes from the current client width, and the right anchor keeps it stretching
            // when the toolbox is resized.
            ctrl.Width = ClientSize.Width - 4;
            ctrl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            nextTop = ctrl.Bottom + 2;
            Controls.Add(ctrl);
        }

        private void OnItemMouseDown(object sender, MouseEventArgs e)
        {
            // The cast holds because only entry labels, which all carry a ToolboxItem Tag, get
            // this handler.
            var item = (ToolboxItem)((Control)sender).Tag;
            // Entries without an element, and presses with other buttons, start no drag.
            if (e.Button == MouseButtons.Left && item.Tag != null)
            {
                DoDragDrop(item.Tag, DragDropEffects.Copy);
            }
        }
    }
}
