/*
 * A dialog that lets the user pick one recipe goods row from a grid filled by RECIPE_BL. The
 * search text, the c_mnn value and the company ID taken from FrmRecipe.RecipeManager.Peoples are
 * passed to the query. Editing the search text only marks a filter as pending. Enter then
 * re-queries while a filter is pending, and otherwise closes with OK if a grid row is current,
 * after which the caller reads RecipeDetail. Keystrokes not handled as navigation, Enter or Escape
 * are moved to the search box, so typing anywhere feeds the filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.ARMCasher_CALROREX.BusinessLogic;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMUtils;
using ralraRex.CommonEx.Controls;

namespace ralraRex.ARMCasherNew.Forms {
    public class FrmRecipeGoodsLpuSelect : BaseFocusedForm {
        #region Fields

        private readonly RECIPE_BL recipeBl = new RECIPE_BL();
        /// <summary>
        /// Set by TextChanged and cleared after each query; while set, Enter re-runs the query
        /// instead of accepting a row.
        /// </summary>
        private bool applyFilter;
        /// <summary>
        /// Passed unchanged to every GetRecipeGoodsList call in this form.
        /// </summary>
        private string c_mnn;
        private IContainer components;
        private ARMCheckBox checkFindSub;
        private ARMButton buttonRefresh;
        private ARMGroupBox gpbSearch;
        private ARMBarcodeTextBox txtSearch;
        private ARMGroupBox groupBox1;
        private ARMTableEditorControl grdGoodsLpu;

        #endregion

        #region Constructors

        public FrmRecipeGoodsLpuSelect() {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public string C_MNN {
            get { return c_mnn; }
            set { c_mnn = value; }
        }

        /// <summary>
        /// The grid's current row cast to RECIPE_GOODS; null when there is no current row or it is
        /// another type.
        /// </summary>
        public RECIPE_GOODS RecipeDetail {
            get {
                return grdGoodsLpu.BindingSource.Current as RECIPE_GOODS;
            }
        }
        public string Mask {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Two-step key: the first Enter after editing reloads the grid and keeps the dialog open,
        /// and the next Enter accepts. With an empty grid, Enter does nothing.
        /// </summary>
        private void Enter() {
            if (applyFilter) {
                Refresh();
                return;
            }

            if (grdGoodsLpu.BindingSource.Current != null) {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Chooses the query by how StringTypeDetector classifies the mask; a type not listed below
        /// leaves the grid as it was.
        /// </summary>
        private void CommandRefreshForm() {
            StringType stringType = StringTypeDetector.GetStringType(Mask);
            switch (stringType) {
                case StringType.NameString:
                    // A name gets '*' turned into '%' plus a trailing '%', and a leading '%' only
                    // when substring search is checked: "asp*in" becomes "asp%in%" or "%asp%in%".
                    var partLike = (checkFindSub.Checked ? "%" : "") + Mask.Replace("*", "%") + "%";
                    List<RECIPE_GOODS> list = null;
                    list = recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, partLike, null, c_mnn,
                                                       FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY, false);
                    grdGoodsLpu.DataSource = list;
                    break;
                case StringType.InnString:
                    // Text of the InnString type goes in as the third argument, with '*' mapped to
                    // '%' but no '%' added at either end.
                    grdGoodsLpu.DataSource = recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, null,
                                                                         Mask.Replace("*", "%"), c_mnn,
                                                                         FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY,
                                                                         false);
                    break;
                case StringType.EmptyString:
                    // An empty mask passes null for both text filters, so only the cash register,
                    // c_mnn and company narrow the list.
                    grdGoodsLpu.DataSource = recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, null, null,
                                                                         c_mnn,
                                                                         FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY,
                                                                         false);
                    break;
            }
        }

        #endregion

        #region Events handling

        private void txtSearch_TextChanged(object sender, EventArgs e) {
            applyFilter = true;
        }

        #endregion

        #region Common

        /// <summary>
        /// The flag is cleared only after the query returns, so a query that throws leaves the
        /// filter pending.
        /// </summary>
        public void Refresh(bool fillExternalBarcode) {
            CommandRefreshForm();
            applyFilter = false;
        }

        public void Refresh() {
            Refresh(false);
        }

        /// <summary>
        /// Enter returns true so the focused control never sees it. Arrow and page keys are posted
        /// to the focused control. Escape sets Cancel and still reaches the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            switch (keyData) {
                case Keys.Enter:
                    Enter();
                    return true;
                case Keys.Down:
                case Keys.Up:
                case Keys.Next:
                case Keys.Prior:
                    return PostMessageToFocusedControl(msg);
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
                default:
                    // Keys aimed at another control are re-posted to the search box after focusing
                    // it, so they edit the filter text.
                    if (msg.HWnd != txtSearch.Handle) {
                        txtSearch.Focus();
                        PostMessage(txtSearch.Handle, msg.Msg, msg.WParam, msg.LParam);
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        private void buttonRefresh_Click(object sender, EventArgs e) {
            Refresh();
        }

        /// <summary>
        /// Setting Mask before showing the form raises TextChanged; this initial load clears that
        /// pending flag, so the first Enter can accept.
        /// </summary>
        private void FrmRecipeGoodsLpuSelect_Load(object sender, EventArgs e) {
            SetFocusedControl(grdGoodsLpu);
            Refresh();
        }

        /// <summary>
        /// A scanned code takes the same path as pressing Enter.
        /// </summary>
        private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e) {
            Enter();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.checkFindSub = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.groupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.grdGoodsLpu = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.gpbSearch.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkFindSub
            // 
            this.checkFindSub.AutoSize = true;
            this.checkFindSub.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkFindSub.Location = new System.Drawing.Point(455, 21);
            this.checkFindSub.Name = "checkFindSub";
            this.checkFindSub.Size = new System.Drawing.Size(177, 20);
            this.checkFindSub.TabIndex = 10;
            this.checkFindSub.Text = "Поиск по подстроке F6";
            this.checkFindSub.UseVisualStyleBackColor = true;
            // 
            // gpbSearch
            // 
            this.gpbSearch.Controls.Add(this.txtSearch);
            this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbSearch.Location = new System.Drawing.Point(12, 5);
            this.gpbSearch.Name = "gpbSearch";
            this.gpbSearch.Size = new System.Drawing.Size(297, 41);
            this.gpbSearch.TabIndex = 8;
            this.gpbSearch.TabStop = false;
            this.gpbSearch.Text = "Поиск";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Search;
            this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(9, 16);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(282, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.grdGoodsLpu);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(12, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(904, 302);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Товар в рецепте";
            // 
            // grdGoodsLpu
            // 
            this.grdGoodsLpu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdGoodsLpu.DataSource = null;
            this.grdGoodsLpu.Location = new System.Drawing.Point(6, 19);
            this.grdGoodsLpu.Mnemocode = "RECIPE_GOODS";
            this.grdGoodsLpu.Name = "grdGoodsLpu";
            this.grdGoodsLpu.ObjectList = null;
            this.grdGoodsLpu.Size = new System.Drawing.Size(892, 277);
            this.grdGoodsLpu.TabIndex = 0;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(315, 18);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(134, 24);
            this.buttonRefresh.TabIndex = 9;
            this.buttonRefresh.Text = "Обновить F5";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // FrmRecipeGoodsLpuSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(927, 358);
            this.Controls.Add(this.checkFindSub);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.gpbSearch);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmRecipeGoodsLpuSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Подбор выписанного товара";
            this.Load += new System.EventHandler(this.FrmRecipeGoodsLpuSelect_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gpbSearch, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.Controls.SetChildIndex(this.checkFindSub, 0);
            this.gpbSearch.ResumeLayout(false);
            this.gpbSearch.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
