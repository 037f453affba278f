/*
 * Shows the stock details of one goods item as a modal picker: the caller fills DataSource, and
 * optionally Mask and GoodsName, then reads StockDetail after the dialog closes with
 * DialogResult.OK. Refresh filters DataSource into grdDetail by the search text. Editing the text
 * sets applyFilter, so the next Enter or scan filters the list, and a later Enter confirms the
 * selection. Each move of the current cell hides the balloon and restarts a one-shot 3-second
 * timer, which then shows the row's reason and description. Alt+F1 shows the same text in a
 * separate window. If Mask is non-empty at Load, DataSource must already be set, because Refresh
 * iterates it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.MetaData;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    public class FrmAssociatedGoodsAp : BaseFocusedForm
    {
        /// <summary>
        /// Lets the timer handler pass ShowTooltip to Invoke, because System.Timers.Timer raises
        /// Elapsed on a worker thread, not on the UI thread.
        /// </summary>
        private delegate void ShowTooltipDelegate();

        private long idGoods;

        /// <summary>
        /// Setting this changes txtSearch.Text, which raises TextChanged and sets applyFilter.
        /// </summary>
        public string Mask
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        /// <summary>
        /// Effected goods id
        /// </summary>
        public long IdGoods
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        /// <summary>
        /// Effected goods name.
        /// </summary>
        public string GoodsName
        {
            get { return txtAcceleratorName.Text; }
            set { txtAcceleratorName.Text = value; }
        }

        private List<STOCK_DETAIL> unfilteredList;
        /// <summary>
        /// Holds the full list. Refresh only reads it and gives the grid either this list or a new
        /// filtered list built from it.
        /// </summary>
        public List<STOCK_DETAIL> DataSource
        {
            get { return unfilteredList; }
            set { unfilteredList = value; }
        }

        /// <summary>
        /// Choosen Stock detail.
        /// </summary>
        public STOCK_DETAIL StockDetail
        {
            // Gives null when no row is current.
            get { return grdDetail.BindingSource.Current as STOCK_DETAIL; }
        }

        private System.Timers.Timer timer = new System.Timers.Timer();
        private FrmDescriptionAp frmDescription = new FrmDescriptionAp();

        public FrmAssociatedGoodsAp()
        {
            InitializeComponent();

            SetFocusedControl(grdDetail);

            // Turns off the grid's own cell tooltips so that only the delayed balloon appears.
            grdDetail.DataGridView.ShowCellToolTips = false;
            grdDetail.DataGridView.CurrentCellChanged += DataGridView_CurrentCellChanged;

            ttDescription.ToolTipIcon = ToolTipIcon.Info;
            ttDescription.ToolTipTitle = "Причина и описание";
            ttDescription.IsBalloon = true;

            timer.Elapsed += timer_Elapsed;
            // The interval is 3000 ms and AutoReset is false, so the timer fires once per restart.
            timer.Interval = 3000;
            timer.AutoReset = false;

            // Tag serves as a flag for whether the description window has been placed yet. AltF1
            // casts it to bool, so it must hold a bool before the first Alt+F1.
            frmDescription.Tag = false;
            frmDescription.Text = "Причина и описание";
        }

        /// <summary>
        /// True after the search text changes and before the next Refresh. While it is true, Enter
        /// filters instead of confirming.
        /// </summary>
        private bool applyFilter;
        /// <summary>
        /// True only when the last Refresh had a barcode-type mask that matched exactly one row.
        /// Every Refresh resets it.
        /// </summary>
        private bool internalBarcode;
        /// <summary>
        /// Enter works in two steps. After an edit it only re-filters. Otherwise, with a current
        /// row, it checks the apply permission that matches the search type (Name or Price) and
        /// closes the dialog with OK. When search by internal barcode only is configured,
        /// confirming needs internalBarcode. An empty mask, or a barcode matching two rows, shows a
        /// message and leaves the dialog open.
        /// </summary>
        private void Enter()
        {
            if (applyFilter)
            {
                Refresh();
                return;
            }

            if (grdDetail.BindingSource.Current != null)
            {
                if ((ralraRex.ARMUtils.StringTypeDetector.GetStringType(txtSearch.Text) == ralraRex.ARMUtils.StringType.Name))
                    ralraRex.ARMCasher.ArmSecurityManager.OperationPermitionValidation(ralraRex.ARMCasher.ArmSecurityOperation.StockAcceleratorApply);

                if ((ralraRex.ARMUtils.StringTypeDetector.GetStringType(txtSearch.Text) == ralraRex.ARMUtils.StringType.Price))
                    ralraRex.ARMCasher.ArmSecurityManager.OperationPermitionValidation(ralraRex.ARMCasher.ArmSecurityOperation.StockAcceleratorApplyByBarCode);

                if ((AppConfigurator.IsSearchByInternalBarcodeOnly) && (!internalBarcode))
                {
                    UtilsArm.ShowMessageInformationOK("Подбор товара в чек возможен только по внутреннему ШК");
                    return;
                }

                DialogResult = DialogResult.OK;
            }
        }

        private void ShowTooltip()
        {
            // The timer can fire after the form closes, so a disposed form or one without a handle
            // is skipped.
            if (!AppConfigurator.EnableBaloonDescription || this.IsDisposed || !this.IsHandleCreated) return;

            if (grdDetail.BindingSource.Current != null && grdDetail.DataGridView.CurrentCell != null)
            {
                string tooltip = "";
                tooltip = string.Format("Причина:\n{0}\n", ((STOCK_DETAIL)grdDetail.BindingSource.Current).REASON);
                if (!string.IsNullOrEmpty(((STOCK_DETAIL)grdDetail.BindingSource.Current).DESCRIPTION))
                {
                    tooltip += string.Format("Описание:\n{0}", ((STOCK_DETAIL)grdDetail.BindingSource.Current).DESCRIPTION);
                }
                // The balloon is placed at the bottom of the current cell's display rectangle, so
                // it appears under the selected row.
                var rect = grdDetail.DataGridView.GetCellDisplayRectangle(grdDetail.DataGridView.CurrentCell.ColumnIndex, grdDetail.DataGridView.CurrentCell.RowIndex, true);
                ttDescription.Show(tooltip, grdDetail.DataGridView, grdDetail.DataGridView.CurrentCellAddress.X + grdDetail.DataGridView.RowHeadersWidth, rect.Bottom);
            }
        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!this.IsDisposed && this.IsHandleCreated)
            {
                // Invoke is used only while the handle exists, since Invoke needs a created
                // handle.
                this.Invoke(new ShowTooltipDelegate(ShowTooltip));
            }
        }

        void DataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Disabling and then starting the timer restarts the 3-second countdown. The balloon
            // shows only once the selection has stayed on one cell that long.
            ttDescription.Hide(grdDetail.DataGridView);
            timer.Enabled = false;
            timer.Start();
        }

        private void FrmAssociatedGoodsAp_Load(object sender, EventArgs e)
        {
            frmDescription.Tag = false;
            _searchControl = txtSearch;

            // Applies any Mask set by the caller before the form is shown.
            Refresh();
        }

        private void AltF1()
        {
            if (grdDetail.BindingSource.Current == null) return;

            // The first Alt+F1 places the window at this form's top-right corner. Later calls keep
            // the window wherever the user moved it.
            if (!(bool)frmDescription.Tag)
            {
                frmDescription.Top = Top;
                frmDescription.Left = Right - frmDescription.Width;
                frmDescription.Tag = true;
            }
            frmDescription.Description = String.Format("Причина:\r\n{0}\r\n", ((STOCK_DETAIL)grdDetail.BindingSource.Current).REASON);
            if (!string.IsNullOrEmpty(((STOCK_DETAIL)grdDetail.BindingSource.Current).DESCRIPTION))
            {
                frmDescription.Description += String.Format("Описание:\r\n{0}\r\n", ((STOCK_DETAIL)grdDetail.BindingSource.Current).DESCRIPTION);
            }

            frmDescription.Show();
            // Gives focus back to this dialog, so its keys still reach ProcessCmdKey.
            Activate();
        }

        private void HideTooltip()
        {
            ttDescription.Hide(grdDetail.DataGridView);
            // Hides the balloon when the form moves and starts the timer, so it can reappear at
            // the new position.
            timer.Start();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            applyFilter = true;
        }

        private void FrmLotsSelectAp_LocationChanged(object sender, EventArgs e)
        {
            HideTooltip();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Strips the modifier bits so that Alt+F1 and Alt+Escape can be told apart from plain
            // F1 and Escape.
            var keyCode = keyData & Keys.KeyCode;

            if (keyCode == Keys.F1 && (keyData & Keys.Alt) != 0)
                AltF1();
            else if (keyCode == Keys.Escape && (keyData & Keys.Alt) != 0)
            {
                frmDescription.Hide();
            }
            else
                switch (keyData)
                {
                    // Returns true so the Enter key is consumed here and not passed on to the grid
                    // or the text box. Escape sets Cancel but still goes to the base handler.
                    case Keys.Enter:
                        Enter();
                        return true;
                    case Keys.Escape:
                        DialogResult = DialogResult.Cancel;
                        break;
                }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void FrmLotsSelectAp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a pending countdown so no tooltip is scheduled while the form closes.
            if (timer.Enabled) timer.Stop();
        }

        private void FrmLotsSelectAp_FormClosed(object sender, FormClosedEventArgs e)
        {
            frmDescription.Hide();
        }

        /// <summary>
        /// The type of the mask decides which field is matched. BarCode uses INTERNAL_BARCODE with
        /// the hard pattern. Price uses LOT_PRICE_VAT with the start pattern. Any other type uses
        /// GOODS_NAME with the start pattern.
        /// </summary>
        private void Refresh()
        {
            internalBarcode = false;

            var searchType = StringTypeDetector.GetStringType(this.Mask);

            if ((ralraRex.ARMUtils.StringTypeDetector.GetStringType(txtSearch.Text) == ralraRex.ARMUtils.StringType.Name))
                ralraRex.ARMCasher.ArmSecurityManager.OperationPermitionValidation(ralraRex.ARMCasher.ArmSecurityOperation.StockAcceleratorSearchByName);

            if ((ralraRex.ARMUtils.StringTypeDetector.GetStringType(txtSearch.Text) == ralraRex.ARMUtils.StringType.Price))
                ralraRex.ARMCasher.ArmSecurityManager.OperationPermitionValidation(ralraRex.ARMCasher.ArmSecurityOperation.StockAcceleratorSearchByBarCode);

            var filteredList = new List<STOCK_DETAIL>();

            // An empty mask shows the whole list and returns before the loop, leaving
            // internalBarcode false.
            if (string.IsNullOrEmpty(this.Mask))
            {
                grdDetail.DataSource = unfilteredList;
                applyFilter = false;
                return;
            }

            foreach (var goods in unfilteredList)
            {
                switch (searchType)
                {
                    case StringType.BarCode:
                        if (System.Text.RegularExpressions.Regex.IsMatch(goods.INTERNAL_BARCODE, StringTypeDetector.GetHardSearchPattern(this.Mask)))
                        {
                            filteredList.Add(goods);
                        }
                        break;
                    case StringType.Price:
                        // The price is formatted with two decimals, and a comma becomes a dot. For
                        // example, 12.5 becomes "12.50" even under a culture that uses a decimal
                        // comma, so the match does not depend on culture.
                        if (System.Text.RegularExpressions.Regex.IsMatch(goods.LOT_PRICE_VAT.ToString("#0.00").Replace(",", "."), StringTypeDetector.GetStartSearchPattern(this.Mask)))
                        {
                            filteredList.Add(goods);
                        }
                        break;
                    default:
                        if (System.Text.RegularExpressions.Regex.IsMatch(goods.GOODS_NAME, StringTypeDetector.GetStartSearchPattern(this.Mask)))
                        {
                            filteredList.Add(goods);
                        }
                        break;
                }
            }

            // Only a single barcode match marks the result as an internal-barcode pick. Zero or
            // several matches leave it false.
            if (StringTypeDetector.GetStringType(Mask) == StringType.BarCode)
                if (filteredList.Count == 1)
                {
                    internalBarcode = true;
                }

            // Each filtered Refresh gives the grid a new list, and DataSource itself stays
            // unchanged.
            grdDetail.DataSource = filteredList;


            // Cleared last, so the next Enter confirms against the list just shown.
            applyFilter = false;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            // A scanner read follows the same path as pressing Enter.
            Enter();
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyboardScannerProcessor.SupressCapsLock(e);

        }

        #region // Designer

        private System.ComponentModel.IContainer components;
        private ARMLabel armLabel1;
        private ARMTextBox txtAcceleratorName;
        private ARMTableEditorControl grdDetail;
        private ToolTip toolTip1;
        private ToolTip ttDescription;
        private ARMButton buttonRefresh;
        private ARMGroupBox gpbSearch;
        private ARMBarcodeTextBox txtSearch;

        /// <summary>
        /// Disposes components, which own both ToolTip instances.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers the logic above depends on: TextChanged,
        /// DataReceived and KeyPress on the search box, the refresh button's Click, and the form's
        /// Load, LocationChanged, FormClosing and FormClosed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtAcceleratorName = new ralraRex.ARMCommon.Controls.ARMTextBox();
            this.grdDetail = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ttDescription = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.gpbSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(12, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(97, 16);
            this.armLabel1.TabIndex = 3;
            this.armLabel1.Text = "Акселератор:";
            // 
            // txtAcceleratorName
            // 
            this.txtAcceleratorName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAcceleratorName.BackColor = System.Drawing.SystemColors.Window;
            this.txtAcceleratorName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtAcceleratorName.Location = new System.Drawing.Point(115, 6);
            this.txtAcceleratorName.Name = "txtAcceleratorName";
            this.txtAcceleratorName.ReadOnly = true;
            this.txtAcceleratorName.Size = new System.Drawing.Size(624, 22);
            this.txtAcceleratorName.TabIndex = 4;
            this.txtAcceleratorName.TabStop = false;
            // 
            // grdDetail
            // 
            this.grdDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDetail.ApplyMarginSortByDefault = false;
            this.grdDetail.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdDetail.DataSource = null;
            this.grdDetail.DoNotUseCustomRowHeader = true;
            this.grdDetail.Location = new System.Drawing.Point(12, 81);
            this.grdDetail.Mnemocode = "AP_STOCK_ASSOCIATED_DETAIL";
            this.grdDetail.Name = "grdDetail";
            this.grdDetail.ObjectList = null;
            this.grdDetail.SearchingEnabled = false;
            this.grdDetail.Size = new System.Drawing.Size(727, 280);
            this.grdDetail.SupportsSorting = true;
            this.grdDetail.TabIndex = 5;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(288, 47);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(143, 24);
            this.buttonRefresh.TabIndex = 7;
            this.buttonRefresh.Text = "Обновить F5";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // gpbSearch
            // 
            this.gpbSearch.Controls.Add(this.txtSearch);
            this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbSearch.Location = new System.Drawing.Point(12, 34);
            this.gpbSearch.Name = "gpbSearch";
            this.gpbSearch.Size = new System.Drawing.Size(270, 41);
            this.gpbSearch.TabIndex = 6;
            this.gpbSearch.TabStop = false;
            this.gpbSearch.Text = "Поиск";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Goods;
            this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(9, 16);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(256, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // FrmAssociatedGoodsAp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(751, 373);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.gpbSearch);
            this.Controls.Add(this.grdDetail);
            this.Controls.Add(this.txtAcceleratorName);
            this.Controls.Add(this.armLabel1);
            this.Name = "FrmAssociatedGoodsAp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Сопутствующие товары";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLotsSelectAp_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLotsSelectAp_FormClosed);
            this.Load += new System.EventHandler(this.FrmAssociatedGoodsAp_Load);
            this.LocationChanged += new System.EventHandler(this.FrmLotsSelectAp_LocationChanged);
            this.Controls.SetChildIndex(this.armLabel1, 0);
            this.Controls.SetChildIndex(this.txtAcceleratorName, 0);
            this.Controls.SetChildIndex(this.grdDetail, 0);
            this.Controls.SetChildIndex(this.gpbSearch, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.gpbSearch.ResumeLayout(false);
            this.gpbSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
