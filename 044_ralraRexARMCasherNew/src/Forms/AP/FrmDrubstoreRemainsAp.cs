/*
 * Read-only lookup dialog that shows a goods name and a grid of STOCK_DETAIL rows, both supplied
 * by the caller through GoodsName and DataSource. StockDetail exposes the row under the grid's
 * cursor. Focus starts on the grid, and Escape closes the dialog with Cancel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using static ralraRex.ARMCasherNew.Controls.ARMShotcutTooltipPanel;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    public class FrmDrubstoreRemainsAp : BaseFocusedForm
    {
        /// <summary>
        /// Kept for the caller through IdGoods; nothing in this form reads it.
        /// </summary>
        private long idGoods;

        private IContainer components;
        private ARMLabel armLabel1;
        private ARMTextBox txtAcceleratorName;
        private ARMTableEditorControl grdDetail;
        private ToolTip toolTip1;

        #region Property

        public long IdGoods
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        public string GoodsName
        {
            get
            {
                return txtAcceleratorName.Text;
            }
            set
            {
                txtAcceleratorName.Text = value;
            }
        }

        public List<STOCK_DETAIL> DataSource
        {
            get
            {
                // Returns null when the grid holds anything other than a List<STOCK_DETAIL>, since
                // the cast uses as.
                return grdDetail.DataSource as List<STOCK_DETAIL>;
            }
            set
            {
                grdDetail.DataSource = value;
            }
        }

        public STOCK_DETAIL StockDetail
        {
            get
            {
                // The current row of the grid's binding source, or null when that row is not a
                // STOCK_DETAIL.
                return grdDetail.BindingSource.Current as STOCK_DETAIL;
            }
        }
        #endregion

        public FrmDrubstoreRemainsAp()
        {
            InitializeComponent();
            // Makes the grid the control the base form focuses, instead of the read-only name box.
            SetFocusedControl(grdDetail);
        }        

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
                switch (keyData)
                {
                       // Escape is the only key handled here and closes with Cancel; no key in
                       // this form sets OK, and every key still reaches the base handler.
                       case Keys.Escape:
                        DialogResult = DialogResult.Cancel;
                        break;
                }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.armLabel1 = new ARMLabel();
            this.txtAcceleratorName = new ARMTextBox();
            this.grdDetail = new ARMTableEditorControl();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new Point(12, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new Size(97, 16);
            this.armLabel1.TabIndex = 3;
            this.armLabel1.Text = "Акселератор:";
            // 
            // txtAcceleratorName
            // 
            this.txtAcceleratorName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtAcceleratorName.BackColor = SystemColors.Window;
            this.txtAcceleratorName.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.txtAcceleratorName.Location = new Point(115, 6);
            this.txtAcceleratorName.Name = "txtAcceleratorName";
            this.txtAcceleratorName.ReadOnly = true;
            this.txtAcceleratorName.Size = new Size(515, 22);
            this.txtAcceleratorName.TabIndex = 4;
            // 
            // grdDetail
            // 
            this.grdDetail.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.grdDetail.DataSource = null;
            this.grdDetail.Location = new Point(12, 34);
            this.grdDetail.Mnemocode = "AP_STOCK_ASSOCIATED_DETAIL";
            this.grdDetail.Name = "grdDetail";
            this.grdDetail.ObjectList = null;
            this.grdDetail.Size = new Size(618, 241);
            this.grdDetail.TabIndex = 5;
            // 
            // FrmDrubstoreRemainsAp
            // 
            this.ClientSize = new Size(642, 287);
            this.Controls.Add(this.grdDetail);
            this.Controls.Add(this.txtAcceleratorName);
            this.Controls.Add(this.armLabel1);
            this.Name = "FrmAssociatedGoodsAp";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Сопутствующие товары";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
