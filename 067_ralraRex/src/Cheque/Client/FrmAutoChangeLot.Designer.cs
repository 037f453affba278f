namespace ralraRex.Cheque.Client
{
    partial class FrmAutoChangeLot
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAutoChangeLot));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.grdChequeList = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.cmbStateFilter = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.ucCashSession = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.label1 = new System.Windows.Forms.Label();
            this.chkUseCashSessionFilter = new System.Windows.Forms.CheckBox();
            this.pnlSessionFilter = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnAutoChangeLot = new System.Windows.Forms.Button();
            this.btnProc = new System.Windows.Forms.Button();
            this.dctFrom = new ralraRex.MetaData.Controls.DateControl();
            this.dctTo = new ralraRex.MetaData.Controls.DateControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pnlSessionFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            this.splitContainer.Panel1.Controls.Add(this.btnRefresh);
            this.splitContainer.Panel1.Controls.Add(this.grdChequeList);
            this.splitContainer.Panel1.Controls.Add(this.cmbStateFilter);
            this.splitContainer.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer.Panel2
            // 
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.Controls.Add(this.pnlControls);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // grdChequeList
            // 
            resources.ApplyResources(this.grdChequeList, "grdChequeList");
            this.grdChequeList.DataSource = null;
            this.grdChequeList.Mnemocode = "CHEQUE_TABLE";
            ((System.Windows.Forms.Control)(this.grdChequeList)).Name = "grdChequeList";
            this.grdChequeList.ObjectList = null;
            this.grdChequeList.SearchingEnabled = true;
            // 
            // cmbStateFilter
            // 
            resources.ApplyResources(this.cmbStateFilter, "cmbStateFilter");
            this.cmbStateFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStateFilter.FormattingEnabled = true;
            this.cmbStateFilter.Items.AddRange(new object[] {
            resources.GetString("cmbStateFilter.Items"),
            resources.GetString("cmbStateFilter.Items1"),
            resources.GetString("cmbStateFilter.Items2")});
            this.cmbStateFilter.Name = "cmbStateFilter";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pnlControls
            // 
            resources.ApplyResources(this.pnlControls, "pnlControls");
            this.pnlControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlControls.Name = "pnlControls";
            // 
            // ucCashSession
            // 
            resources.ApplyResources(this.ucCashSession, "ucCashSession");
            this.ucCashSession.AllowSaveState = false;
            this.ucCashSession.Caption = "";
            this.ucCashSession.Mnemocode = "CASH_SESSION";
            this.ucCashSession.MultiSelect = true;
            ((System.Windows.Forms.Control)(this.ucCashSession)).Name = "ucCashSession";
            this.ucCashSession.Pinnable = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkUseCashSessionFilter
            // 
            resources.ApplyResources(this.chkUseCashSessionFilter, "chkUseCashSessionFilter");
            this.chkUseCashSessionFilter.Name = "chkUseCashSessionFilter";
            this.chkUseCashSessionFilter.UseVisualStyleBackColor = true;
            this.chkUseCashSessionFilter.CheckedChanged += new System.EventHandler(this.chkUseCashSessionFilter_CheckedChanged);
            // 
            // pnlSessionFilter
            // 
            resources.ApplyResources(this.pnlSessionFilter, "pnlSessionFilter");
            this.pnlSessionFilter.Controls.Add(this.label1);
            this.pnlSessionFilter.Controls.Add(this.ucCashSession);
            this.pnlSessionFilter.Name = "pnlSessionFilter";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAutoChangeLot
            // 
            resources.ApplyResources(this.btnAutoChangeLot, "btnAutoChangeLot");
            this.btnAutoChangeLot.Name = "btnAutoChangeLot";
            this.btnAutoChangeLot.UseVisualStyleBackColor = true;
            this.btnAutoChangeLot.Click += new System.EventHandler(this.btnAutoChangeLot_Click);
            // 
            // btnProc
            // 
            resources.ApplyResources(this.btnProc, "btnProc");
            this.btnProc.Name = "btnProc";
            this.btnProc.UseVisualStyleBackColor = true;
            this.btnProc.Click += new System.EventHandler(this.btnProc_Click);
            // 
            // dctFrom
            // 
            resources.ApplyResources(this.dctFrom, "dctFrom");
            this.dctFrom.Checked = true;
            this.dctFrom.DefaultDay = 9;
            this.dctFrom.DefaultMonth = 6;
            this.dctFrom.DefaultYear = 2011;
            this.dctFrom.ErrorColor = System.Drawing.Color.Red;
            ((System.Windows.Forms.MaskedTextBox)(this.dctFrom)).InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dctFrom.MaxDate = new System.DateTime(((long)(0)));
            this.dctFrom.MinDate = new System.DateTime(((long)(0)));
            ((System.Windows.Forms.Control)(this.dctFrom)).Name = "dctFrom";
            this.dctFrom.NormalColor = System.Drawing.SystemColors.Window;
            this.dctFrom.Value = new System.DateTime(2011, 6, 9, 14, 13, 59, 601);
            // 
            // dctTo
            // 
            resources.ApplyResources(this.dctTo, "dctTo");
            this.dctTo.Checked = true;
            this.dctTo.DefaultDay = 9;
            this.dctTo.DefaultMonth = 6;
            this.dctTo.DefaultYear = 2011;
            this.dctTo.ErrorColor = System.Drawing.Color.Red;
            ((System.Windows.Forms.MaskedTextBox)(this.dctTo)).InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dctTo.MaxDate = new System.DateTime(((long)(0)));
            this.dctTo.MinDate = new System.DateTime(((long)(0)));
            ((System.Windows.Forms.Control)(this.dctTo)).Name = "dctTo";
            this.dctTo.NormalColor = System.Drawing.SystemColors.Window;
            this.dctTo.Value = new System.DateTime(2011, 6, 9, 14, 13, 59, 601);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // FrmAutoChangeLot
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dctTo);
            this.Controls.Add(this.dctFrom);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.btnProc);
            this.Controls.Add(this.btnAutoChangeLot);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlSessionFilter);
            this.Controls.Add(this.chkUseCashSessionFilter);
            this.MinimizeBox = false;
            this.Name = "FrmAutoChangeLot";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmAutoChangeLot_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.pnlSessionFilter.ResumeLayout(false);
            this.pnlSessionFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.MetaData.Client.UCPluginMultiSelect ucCashSession;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkUseCashSessionFilter;
        private System.Windows.Forms.Panel pnlControls;
        private System.Windows.Forms.Panel pnlSessionFilter;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnAutoChangeLot;
        private System.Windows.Forms.Button btnProc;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grdChequeList;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbStateFilter;
        private System.Windows.Forms.Button btnRefresh;
        private ralraRex.MetaData.Controls.DateControl dctFrom;
        private ralraRex.MetaData.Controls.DateControl dctTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
