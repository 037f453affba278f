/*
 * Shows a goods item's description, looked up by id, across four tabs. The constructor replaces
 * the designer positions and sizes of the labels and text boxes, then fills them through LoadData.
 * Tab steps through the pages in a loop, and Escape closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmGoodsDescription : Form
    {
        private readonly Guid _idGoods;
        /// <summary>
        /// The indications tab stacks two half-height boxes: the first starts at y 30 and, at
        /// height 155, ends at 185. That leaves room for the second label at 195 and the second box
        /// at 215, which ends at 370.
        /// </summary>
        private readonly Point _lbStartingPoint = new Point(26, 11);
        private readonly Point _lbHalfStartingPoint = new Point(26, 195);
        private readonly Point  _tbStartingPoint = new Point(26, 30);
        private readonly Point _tbHalfStartingPoint = new Point(26, 215);
        private readonly Size _defaultSize = new Size(560, 340);
        private readonly Size _halfSize = new Size(560, 155);

        public FrmGoodsDescription(Guid idGoods)
        {
            _idGoods = idGoods;
            InitializeComponent();
            //Set location for labels and textBoxes
            labelShortDescription.Location = _lbStartingPoint;
            textBoxShortDescription.Location = _tbStartingPoint;
            textBoxShortDescription.Size = _defaultSize;
            labelConditionsOfKeeping.Location = _lbStartingPoint;
            textBoxConditionsOfKeeping.Location = _tbStartingPoint;
            textBoxConditionsOfKeeping.Size = _defaultSize;
            labelInteraction.Location = _lbStartingPoint;
            textBoxInteraction.Location = _tbStartingPoint;
            textBoxInteraction.Size = _defaultSize;
            labelIndicationsForUsage.Location = _lbStartingPoint;
            textBoxIndicationsForUse.Location = _tbStartingPoint;
            textBoxIndicationsForUse.Size = _halfSize;
            labelProcessOfUsage.Location = _lbHalfStartingPoint;
            textBoxProcessOfUsage.Location = _tbHalfStartingPoint;
            textBoxProcessOfUsage.Size = _halfSize;
            LoadData();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                    // The four tabs have indexes 0 to 3, so from index 3 the selection wraps to 0.
                    // Every key, Tab included, still goes on to the base handler afterwards.
                    if (goodsDescription.SelectedIndex < 3)
                        goodsDescription.SelectedIndex += 1;
                    else
                        goodsDescription.SelectedIndex = 0;
                    break;
                case Keys.Escape:
                    Close();
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void LoadData()
        {
            var result = GOODS_BL.GetGoodsDescription(_idGoods);
            // When no description is found, every box keeps its empty text.
            if (result != null)
            {
                textBoxShortDescription.Text = result.SHORT_DESCRIPTION;
                // The check avoids calling Replace on null. Each "|" becomes a line break, so
                // "A|B" shows as two lines.
                if (!string.IsNullOrEmpty(result.KEEPING_CONDITIONS))
                {
                    textBoxConditionsOfKeeping.Text = result.KEEPING_CONDITIONS.Replace("|", "\r\n");
                }
                textBoxInteraction.Text = result.INTERACTION;
                // A null part formats as empty text, so a missing special instruction leaves the
                // dosage alone on the second line.
                textBoxProcessOfUsage.Text = string.Format("{0}\r\n{1}", result.SPECIAL_INSTRUCTION, result.DOSAGE);
                textBoxIndicationsForUse.Text = result.INDICATION;
            }
        }
    }
}
