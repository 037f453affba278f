namespace ralraRex.Dictionary.Client.MarketContract
{
    partial class MarketContractForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarketContractForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.dtpDateFrom = new ralraRex.MetaData.Controls.DateControl();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDateTo = new ralraRex.MetaData.Controls.DateControl();
            this.label4 = new System.Windows.Forms.Label();
            this.mpsOrganizer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label5 = new System.Windows.Forms.Label();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.label6 = new System.Windows.Forms.Label();
            this.nbSaleBonusProg = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label17 = new System.Windows.Forms.Label();
            this.nbSaleBonusFact = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nbSaleBonusPlan = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.cbSaleBonusUnit = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.bSaleBonusRefresh = new System.Windows.Forms.Button();
            this.nbPurchaseBonusProg = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label20 = new System.Windows.Forms.Label();
            this.nbPurchaseBonusFact = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label19 = new System.Windows.Forms.Label();
            this.nbPurchaseBonusPlan = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label18 = new System.Windows.Forms.Label();
            this.bPurchaseBonusRefresh = new System.Windows.Forms.Button();
            this.bRefreshFactPurchaseSum = new System.Windows.Forms.Button();
            this.nbPctPrePurchaseSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label15 = new System.Windows.Forms.Label();
            this.nbPctPurchaseSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label14 = new System.Windows.Forms.Label();
            this.nbFactPurchaseSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label13 = new System.Windows.Forms.Label();
            this.nbPlanPurchaseSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbProvisorBonusUnit = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.nbPriority = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbContractType = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbOrganizerType = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageEessentialElements = new System.Windows.Forms.TabPage();
            this.popupContainerControlUnitSettings = new DevExpress.XtraEditors.PopupContainerControl();
            this.cbBonusUnitForPurchase = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.enumComboBoxBackMargin = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.popupContainerEditUnitSettings = new DevExpress.XtraEditors.PopupContainerEdit();
            this.simpleButtonShowChart = new DevExpress.XtraEditors.SimpleButton();
            this.defaultToolTipController1 = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.navBarGroupControlContainerPurchaseSum = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.progressPanelPurchasesSum = new DevExpress.XtraWaitForm.ProgressPanel();
            this.navBarGroupControlContainerSales = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.bRefreshFactSaleSum = new System.Windows.Forms.Button();
            this.nbPctPreSaleSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.nbPlanSaleSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbPctSaleSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.nbFactSaleSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.progressPanelSalesSum = new DevExpress.XtraWaitForm.ProgressPanel();
            this.navBarGroupControlContainerPurchaseBonus = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.progressPanelPurchasesBonus = new DevExpress.XtraWaitForm.ProgressPanel();
            this.navBarGroupControlContainerSaleBonus = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.progressPanelSalesBonus = new DevExpress.XtraWaitForm.ProgressPanel();
            this.enumComboBoxContractBy = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.tpMembers = new System.Windows.Forms.TabPage();
            this.tecMembers = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tbMembers = new System.Windows.Forms.TextBox();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.tsbAddMember = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDelMember = new System.Windows.Forms.ToolStripButton();
            this.tpGoods = new System.Windows.Forms.TabPage();
            this.tecGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tbGoods = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddGoods = new System.Windows.Forms.ToolStripButton();
            this.tsbDelGoods = new System.Windows.Forms.ToolStripButton();
            this.tpPlan = new System.Windows.Forms.TabPage();
            this.splitContainerControlPlanParam = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControlPlanParameters = new DevExpress.XtraEditors.PanelControl();
            this.dcDateTo = new ralraRex.MetaData.Controls.DateControl();
            this.lbDateTo = new System.Windows.Forms.Label();
            this.dcDateFrom = new ralraRex.MetaData.Controls.DateControl();
            this.lbDateFrom = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPlanPerc = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonRefreshPlanPercent = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlPlanValue = new DevExpress.XtraEditors.LabelControl();
            this.labelControl100PlanPercent = new DevExpress.XtraEditors.LabelControl();
            this.gridLookUpEdit100PlanPercent = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gridView100PlanPercent = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridLookUpEditPlanParam = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gridLookUpEdit2View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupControlHelp = new DevExpress.XtraEditors.GroupControl();
            this.memoEditPlanParameterHelp = new DevExpress.XtraEditors.MemoEdit();
            this.simpleButtonCalcPlanSaleQty = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gridControl4PurchaseSumParam = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceSumAndBonusPlanParameter = new System.Windows.Forms.BindingSource(this.components);
            this.gridView4PurchaseSumParam = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMemberName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSumm1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBonus1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSumm2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBonus2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSumm3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBonus3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dgvPlan = new System.Windows.Forms.DataGridView();
            this.dgvcGoodsBarCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcGoodsCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcGoodsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcGoodsProducer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gcPlanParameter = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceSaleSumPlanParameter = new System.Windows.Forms.BindingSource(this.components);
            this.gvPlanParameter = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSaleSumPlanMemberName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSaleSumPlanSumm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tpSuppliers = new System.Windows.Forms.TabPage();
            this.tecSuppliers = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tbSupplier = new System.Windows.Forms.TextBox();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tsbAddSupplier = new System.Windows.Forms.ToolStripButton();
            this.tsbDelSupplier = new System.Windows.Forms.ToolStripButton();
            this.navBarGroupControlContainerContractorBonus = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.bContractorBonusRefresh = new System.Windows.Forms.Button();
            this.buttonContractorBonusSettings = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.ralraRexNumericBoxContractorBonus = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label28 = new System.Windows.Forms.Label();
            this.progressPanelContractorBous = new DevExpress.XtraWaitForm.ProgressPanel();
            this.navBarControlStatistics = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroupPurchaseSum = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupSaleSum = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupPurchaseBonus = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupSaleBonus = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupContractorBonus = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItem1 = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.memoEditComment = new DevExpress.XtraEditors.MemoEdit();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageEessentialElements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlUnitSettings)).BeginInit();
            this.popupContainerControlUnitSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditUnitSettings.Properties)).BeginInit();
            this.navBarGroupControlContainerPurchaseSum.SuspendLayout();
            this.navBarGroupControlContainerSales.SuspendLayout();
            this.navBarGroupControlContainerPurchaseBonus.SuspendLayout();
            this.navBarGroupControlContainerSaleBonus.SuspendLayout();
            this.tpMembers.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.tpGoods.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tpPlan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPlanParam)).BeginInit();
            this.splitContainerControlPlanParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlPlanParameters)).BeginInit();
            this.panelControlPlanParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit100PlanPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView100PlanPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditPlanParam.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit2View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHelp)).BeginInit();
            this.groupControlHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditPlanParameterHelp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4PurchaseSumParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSumAndBonusPlanParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4PurchaseSumParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPlanParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSaleSumPlanParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPlanParameter)).BeginInit();
            this.tpSuppliers.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.navBarGroupControlContainerContractorBonus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControlStatistics)).BeginInit();
            this.navBarControlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditComment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bOK, DevExpress.Utils.DefaultBoolean.Default);
            this.bOK.Location = new System.Drawing.Point(579, 4);
            this.bOK.Margin = new System.Windows.Forms.Padding(4);
            this.bOK.Size = new System.Drawing.Size(75, 21);
            this.bOK.Click += new System.EventHandler(this.bSave_Click_1);
            // 
            // bCancel
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bCancel, DevExpress.Utils.DefaultBoolean.Default);
            this.bCancel.Location = new System.Drawing.Point(654, 4);
            this.bCancel.Margin = new System.Windows.Forms.Padding(4);
            this.bCancel.Size = new System.Drawing.Size(75, 21);
            // 
            // bSave
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bSave, DevExpress.Utils.DefaultBoolean.Default);
            this.bSave.Location = new System.Drawing.Point(420, 4);
            this.bSave.Margin = new System.Windows.Forms.Padding(4);
            this.bSave.Size = new System.Drawing.Size(75, 21);
            this.bSave.Click += new System.EventHandler(this.bSave_Click_1);
            // 
            // pBottom
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.pBottom, DevExpress.Utils.DefaultBoolean.Default);
            this.pBottom.Location = new System.Drawing.Point(0, 558);
            this.pBottom.Margin = new System.Windows.Forms.Padding(4);
            this.pBottom.Padding = new System.Windows.Forms.Padding(4);
            this.pBottom.Size = new System.Drawing.Size(817, 29);
            this.pBottom.TabIndex = 2;
            // 
            // bPrev
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bPrev, DevExpress.Utils.DefaultBoolean.Default);
            this.bPrev.Location = new System.Drawing.Point(495, 4);
            this.bPrev.Margin = new System.Windows.Forms.Padding(4);
            this.bPrev.Size = new System.Drawing.Size(84, 21);
            this.bPrev.Click += new System.EventHandler(this.bNextPrev_Click);
            // 
            // bNext
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bNext, DevExpress.Utils.DefaultBoolean.Default);
            this.bNext.Location = new System.Drawing.Point(729, 4);
            this.bNext.Margin = new System.Windows.Forms.Padding(4);
            this.bNext.Size = new System.Drawing.Size(84, 21);
            this.bNext.Click += new System.EventHandler(this.bNextPrev_Click);
            // 
            // label1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label1, DevExpress.Utils.DefaultBoolean.Default);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Название:";
            // 
            // tbName
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tbName, DevExpress.Utils.DefaultBoolean.Default);
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(88, 6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(570, 20);
            this.tbName.TabIndex = 0;
            // 
            // dtpDateFrom
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dtpDateFrom, DevExpress.Utils.DefaultBoolean.Default);
            this.dtpDateFrom.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDateFrom.Checked = true;
            this.dtpDateFrom.DefaultDay = 25;
            this.dtpDateFrom.DefaultMonth = 8;
            this.dtpDateFrom.DefaultYear = 2015;
            this.dtpDateFrom.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateFrom.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateFrom.Location = new System.Drawing.Point(158, 6);
            this.dtpDateFrom.Mask = "00/00/0000";
            this.dtpDateFrom.MaxDate = new System.DateTime(0L);
            this.dtpDateFrom.MinDate = new System.DateTime(0L);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateFrom.Size = new System.Drawing.Size(91, 20);
            this.dtpDateFrom.TabIndex = 0;
            this.dtpDateFrom.Text = "25082015";
            this.dtpDateFrom.Value = new System.DateTime(2015, 8, 25, 15, 33, 34, 64);
            this.dtpDateFrom.ValueChanged += new System.EventHandler(this.dtpDateFrom_ValueChanged);
            // 
            // label2
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label2, DevExpress.Utils.DefaultBoolean.Default);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Период действия договора с:";
            // 
            // label3
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label3, DevExpress.Utils.DefaultBoolean.Default);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(255, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "по:";
            // 
            // dtpDateTo
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dtpDateTo, DevExpress.Utils.DefaultBoolean.Default);
            this.dtpDateTo.Checked = true;
            this.dtpDateTo.DefaultDay = 25;
            this.dtpDateTo.DefaultMonth = 8;
            this.dtpDateTo.DefaultYear = 2015;
            this.dtpDateTo.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateTo.Location = new System.Drawing.Point(278, 6);
            this.dtpDateTo.Mask = "00/00/0000";
            this.dtpDateTo.MaxDate = new System.DateTime(0L);
            this.dtpDateTo.MinDate = new System.DateTime(0L);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateTo.Size = new System.Drawing.Size(87, 20);
            this.dtpDateTo.TabIndex = 1;
            this.dtpDateTo.Text = "25082015";
            this.dtpDateTo.Value = new System.DateTime(2015, 8, 25, 15, 33, 34, 79);
            this.dtpDateTo.ValueChanged += new System.EventHandler(this.dtpDateTo_ValueChanged);
            // 
            // label4
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label4, DevExpress.Utils.DefaultBoolean.Default);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(216, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Заказчик:";
            // 
            // mpsOrganizer
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.mpsOrganizer, DevExpress.Utils.DefaultBoolean.Default);
            this.mpsOrganizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsOrganizer.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsOrganizer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Default;
            this.mpsOrganizer.FocusAfterSelectEntity = true;
            this.mpsOrganizer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsOrganizer.Location = new System.Drawing.Point(280, 60);
            this.mpsOrganizer.Name = "mpsOrganizer";
            this.mpsOrganizer.PluginMnemocode = null;
            this.mpsOrganizer.SelectNextControlAfterSelectEntity = false;
            this.mpsOrganizer.Size = new System.Drawing.Size(522, 20);
            this.mpsOrganizer.TabIndex = 6;
            this.mpsOrganizer.UseEnterToOpenPlugin = true;
            this.mpsOrganizer.UseSpaceToOpenPlugin = true;
            // 
            // label5
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label5, DevExpress.Utils.DefaultBoolean.Default);
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(676, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Дата:";
            // 
            // dtpDate
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dtpDate, DevExpress.Utils.DefaultBoolean.Default);
            this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 25;
            this.dtpDate.DefaultMonth = 8;
            this.dtpDate.DefaultYear = 2015;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(718, 6);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(0L);
            this.dtpDate.MinDate = new System.DateTime(0L);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(88, 20);
            this.dtpDate.TabIndex = 3;
            this.dtpDate.Text = "25082015";
            this.dtpDate.Value = new System.DateTime(2015, 8, 25, 15, 33, 34, 95);
            // 
            // label6
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label6, DevExpress.Utils.DefaultBoolean.Default);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 93);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Комментарий:";
            // 
            // nbSaleBonusProg
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbSaleBonusProg, DevExpress.Utils.DefaultBoolean.Default);
            this.nbSaleBonusProg.DecimalPlaces = 2;
            this.nbSaleBonusProg.DecimalSeparator = ',';
            this.nbSaleBonusProg.Location = new System.Drawing.Point(616, 6);
            this.nbSaleBonusProg.MaxLength = 19;
            this.nbSaleBonusProg.Name = "nbSaleBonusProg";
            this.nbSaleBonusProg.Nullable = false;
            this.nbSaleBonusProg.Positive = true;
            this.nbSaleBonusProg.ReadOnly = true;
            this.nbSaleBonusProg.Size = new System.Drawing.Size(101, 20);
            this.nbSaleBonusProg.TabIndex = 3;
            this.nbSaleBonusProg.Text = "0,00";
            this.nbSaleBonusProg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSaleBonusProg.ThousandSeparator = ' ';
            this.nbSaleBonusProg.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbSaleBonusProg.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label17
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label17, DevExpress.Utils.DefaultBoolean.Default);
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(520, 9);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(91, 13);
            this.label17.TabIndex = 37;
            this.label17.Text = "Прогноз суммы:";
            // 
            // nbSaleBonusFact
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbSaleBonusFact, DevExpress.Utils.DefaultBoolean.Default);
            this.nbSaleBonusFact.DecimalPlaces = 2;
            this.nbSaleBonusFact.DecimalSeparator = ',';
            this.nbSaleBonusFact.Location = new System.Drawing.Point(424, 6);
            this.nbSaleBonusFact.MaxLength = 19;
            this.nbSaleBonusFact.Name = "nbSaleBonusFact";
            this.nbSaleBonusFact.Nullable = false;
            this.nbSaleBonusFact.Positive = true;
            this.nbSaleBonusFact.ReadOnly = true;
            this.nbSaleBonusFact.Size = new System.Drawing.Size(90, 20);
            this.nbSaleBonusFact.TabIndex = 2;
            this.nbSaleBonusFact.Text = "0,00";
            this.nbSaleBonusFact.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSaleBonusFact.ThousandSeparator = ' ';
            this.nbSaleBonusFact.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbSaleBonusFact.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label21
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label21, DevExpress.Utils.DefaultBoolean.Default);
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(310, 9);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(109, 13);
            this.label21.TabIndex = 35;
            this.label21.Text = "Сумма выполнения:";
            // 
            // nbSaleBonusPlan
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbSaleBonusPlan, DevExpress.Utils.DefaultBoolean.Default);
            this.nbSaleBonusPlan.DecimalPlaces = 2;
            this.nbSaleBonusPlan.DecimalSeparator = ',';
            this.nbSaleBonusPlan.Location = new System.Drawing.Point(200, 6);
            this.nbSaleBonusPlan.MaxLength = 19;
            this.nbSaleBonusPlan.Name = "nbSaleBonusPlan";
            this.nbSaleBonusPlan.Nullable = false;
            this.nbSaleBonusPlan.Positive = true;
            this.nbSaleBonusPlan.ReadOnly = true;
            this.nbSaleBonusPlan.Size = new System.Drawing.Size(105, 20);
            this.nbSaleBonusPlan.TabIndex = 1;
            this.nbSaleBonusPlan.Text = "0,00";
            this.nbSaleBonusPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSaleBonusPlan.ThousandSeparator = ' ';
            this.nbSaleBonusPlan.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbSaleBonusPlan.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label22
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label22, DevExpress.Utils.DefaultBoolean.Default);
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(146, 9);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(53, 13);
            this.label22.TabIndex = 31;
            this.label22.Text = "Выручка:";
            // 
            // label23
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label23, DevExpress.Utils.DefaultBoolean.Default);
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.label23.Location = new System.Drawing.Point(10, 43);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(178, 13);
            this.label23.TabIndex = 33;
            this.label23.Text = "Ед.изм. бонуса по продажам:";
            // 
            // cbSaleBonusUnit
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.cbSaleBonusUnit, DevExpress.Utils.DefaultBoolean.Default);
            this.cbSaleBonusUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSaleBonusUnit.Location = new System.Drawing.Point(201, 43);
            this.cbSaleBonusUnit.Name = "cbSaleBonusUnit";
            this.cbSaleBonusUnit.Size = new System.Drawing.Size(98, 21);
            this.cbSaleBonusUnit.TabIndex = 1;
            this.cbSaleBonusUnit.SelectedIndexChanged += new System.EventHandler(this.cbSaleBonusUnit_SelectedIndexChanged);
            // 
            // bSaleBonusRefresh
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bSaleBonusRefresh, DevExpress.Utils.DefaultBoolean.Default);
            this.bSaleBonusRefresh.Location = new System.Drawing.Point(722, 4);
            this.bSaleBonusRefresh.Name = "bSaleBonusRefresh";
            this.bSaleBonusRefresh.Size = new System.Drawing.Size(64, 23);
            this.bSaleBonusRefresh.TabIndex = 4;
            this.bSaleBonusRefresh.Text = "Обновить";
            this.bSaleBonusRefresh.UseVisualStyleBackColor = true;
            this.bSaleBonusRefresh.Click += new System.EventHandler(this.bSaleBonusRefresh_Click);
            // 
            // nbPurchaseBonusProg
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPurchaseBonusProg, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPurchaseBonusProg.DecimalPlaces = 2;
            this.nbPurchaseBonusProg.DecimalSeparator = ',';
            this.nbPurchaseBonusProg.Location = new System.Drawing.Point(616, 6);
            this.nbPurchaseBonusProg.MaxLength = 19;
            this.nbPurchaseBonusProg.Name = "nbPurchaseBonusProg";
            this.nbPurchaseBonusProg.Nullable = false;
            this.nbPurchaseBonusProg.Positive = true;
            this.nbPurchaseBonusProg.ReadOnly = true;
            this.nbPurchaseBonusProg.Size = new System.Drawing.Size(101, 20);
            this.nbPurchaseBonusProg.TabIndex = 3;
            this.nbPurchaseBonusProg.Text = "0,00";
            this.nbPurchaseBonusProg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPurchaseBonusProg.ThousandSeparator = ' ';
            this.nbPurchaseBonusProg.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPurchaseBonusProg.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label20
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label20, DevExpress.Utils.DefaultBoolean.Default);
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(520, 9);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(91, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "Прогноз суммы:";
            // 
            // nbPurchaseBonusFact
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPurchaseBonusFact, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPurchaseBonusFact.DecimalPlaces = 2;
            this.nbPurchaseBonusFact.DecimalSeparator = ',';
            this.nbPurchaseBonusFact.Location = new System.Drawing.Point(424, 6);
            this.nbPurchaseBonusFact.MaxLength = 19;
            this.nbPurchaseBonusFact.Name = "nbPurchaseBonusFact";
            this.nbPurchaseBonusFact.Nullable = false;
            this.nbPurchaseBonusFact.Positive = true;
            this.nbPurchaseBonusFact.ReadOnly = true;
            this.nbPurchaseBonusFact.Size = new System.Drawing.Size(90, 20);
            this.nbPurchaseBonusFact.TabIndex = 2;
            this.nbPurchaseBonusFact.Text = "0,00";
            this.nbPurchaseBonusFact.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPurchaseBonusFact.ThousandSeparator = ' ';
            this.nbPurchaseBonusFact.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPurchaseBonusFact.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label19
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label19, DevExpress.Utils.DefaultBoolean.Default);
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(380, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(38, 13);
            this.label19.TabIndex = 26;
            this.label19.Text = "Факт:";
            // 
            // nbPurchaseBonusPlan
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPurchaseBonusPlan, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPurchaseBonusPlan.DecimalPlaces = 2;
            this.nbPurchaseBonusPlan.DecimalSeparator = ',';
            this.nbPurchaseBonusPlan.Location = new System.Drawing.Point(200, 6);
            this.nbPurchaseBonusPlan.MaxLength = 19;
            this.nbPurchaseBonusPlan.Name = "nbPurchaseBonusPlan";
            this.nbPurchaseBonusPlan.Nullable = false;
            this.nbPurchaseBonusPlan.Positive = true;
            this.nbPurchaseBonusPlan.ReadOnly = true;
            this.nbPurchaseBonusPlan.Size = new System.Drawing.Size(105, 20);
            this.nbPurchaseBonusPlan.TabIndex = 1;
            this.nbPurchaseBonusPlan.Text = "0,00";
            this.nbPurchaseBonusPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPurchaseBonusPlan.ThousandSeparator = ' ';
            this.nbPurchaseBonusPlan.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPurchaseBonusPlan.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label18
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label18, DevExpress.Utils.DefaultBoolean.Default);
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(157, 8);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "План:";
            // 
            // bPurchaseBonusRefresh
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bPurchaseBonusRefresh, DevExpress.Utils.DefaultBoolean.Default);
            this.bPurchaseBonusRefresh.Location = new System.Drawing.Point(723, 4);
            this.bPurchaseBonusRefresh.Name = "bPurchaseBonusRefresh";
            this.bPurchaseBonusRefresh.Size = new System.Drawing.Size(64, 23);
            this.bPurchaseBonusRefresh.TabIndex = 4;
            this.bPurchaseBonusRefresh.Text = "Обновить";
            this.bPurchaseBonusRefresh.UseVisualStyleBackColor = true;
            this.bPurchaseBonusRefresh.Click += new System.EventHandler(this.bPurchaseBonusRefresh_Click);
            // 
            // bRefreshFactPurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bRefreshFactPurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.bRefreshFactPurchaseSum.Location = new System.Drawing.Point(722, 5);
            this.bRefreshFactPurchaseSum.Name = "bRefreshFactPurchaseSum";
            this.bRefreshFactPurchaseSum.Size = new System.Drawing.Size(64, 23);
            this.bRefreshFactPurchaseSum.TabIndex = 4;
            this.bRefreshFactPurchaseSum.Text = "Обновить";
            this.bRefreshFactPurchaseSum.UseVisualStyleBackColor = true;
            this.bRefreshFactPurchaseSum.Click += new System.EventHandler(this.bRefreshFactPurchaseSum_Click);
            // 
            // nbPctPrePurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPctPrePurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPctPrePurchaseSum.DecimalPlaces = 2;
            this.nbPctPrePurchaseSum.DecimalSeparator = ',';
            this.nbPctPrePurchaseSum.Location = new System.Drawing.Point(616, 7);
            this.nbPctPrePurchaseSum.MaxLength = 19;
            this.nbPctPrePurchaseSum.Name = "nbPctPrePurchaseSum";
            this.nbPctPrePurchaseSum.Nullable = false;
            this.nbPctPrePurchaseSum.Positive = true;
            this.nbPctPrePurchaseSum.ReadOnly = true;
            this.nbPctPrePurchaseSum.Size = new System.Drawing.Size(102, 20);
            this.nbPctPrePurchaseSum.TabIndex = 3;
            this.nbPctPrePurchaseSum.Text = "0,00";
            this.nbPctPrePurchaseSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPctPrePurchaseSum.ThousandSeparator = ' ';
            this.nbPctPrePurchaseSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPctPrePurchaseSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label15
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label15, DevExpress.Utils.DefaultBoolean.Default);
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(535, 2);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 26);
            this.label15.TabIndex = 6;
            this.label15.Text = "% прогноз\r\nвыполнения:";
            // 
            // nbPctPurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPctPurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPctPurchaseSum.DecimalPlaces = 2;
            this.nbPctPurchaseSum.DecimalSeparator = ',';
            this.nbPctPurchaseSum.Location = new System.Drawing.Point(424, 7);
            this.nbPctPurchaseSum.MaxLength = 19;
            this.nbPctPurchaseSum.Name = "nbPctPurchaseSum";
            this.nbPctPurchaseSum.Nullable = false;
            this.nbPctPurchaseSum.Positive = true;
            this.nbPctPurchaseSum.ReadOnly = true;
            this.nbPctPurchaseSum.Size = new System.Drawing.Size(90, 20);
            this.nbPctPurchaseSum.TabIndex = 2;
            this.nbPctPurchaseSum.Text = "0,00";
            this.nbPctPurchaseSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPctPurchaseSum.ThousandSeparator = ' ';
            this.nbPctPurchaseSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPctPurchaseSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label14
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label14, DevExpress.Utils.DefaultBoolean.Default);
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(316, 10);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(83, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "% выполнения:";
            // 
            // nbFactPurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbFactPurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbFactPurchaseSum.DecimalPlaces = 2;
            this.nbFactPurchaseSum.DecimalSeparator = ',';
            this.nbFactPurchaseSum.Location = new System.Drawing.Point(200, 7);
            this.nbFactPurchaseSum.MaxLength = 19;
            this.nbFactPurchaseSum.Name = "nbFactPurchaseSum";
            this.nbFactPurchaseSum.Nullable = false;
            this.nbFactPurchaseSum.Positive = true;
            this.nbFactPurchaseSum.ReadOnly = true;
            this.nbFactPurchaseSum.Size = new System.Drawing.Size(105, 20);
            this.nbFactPurchaseSum.TabIndex = 1;
            this.nbFactPurchaseSum.Text = "0,00";
            this.nbFactPurchaseSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbFactPurchaseSum.ThousandSeparator = ' ';
            this.nbFactPurchaseSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbFactPurchaseSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label13
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label13, DevExpress.Utils.DefaultBoolean.Default);
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(157, 10);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(38, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Факт:";
            // 
            // nbPlanPurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPlanPurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPlanPurchaseSum.DecimalPlaces = 2;
            this.nbPlanPurchaseSum.DecimalSeparator = ',';
            this.nbPlanPurchaseSum.Location = new System.Drawing.Point(38, 7);
            this.nbPlanPurchaseSum.MaxLength = 19;
            this.nbPlanPurchaseSum.Name = "nbPlanPurchaseSum";
            this.nbPlanPurchaseSum.Nullable = false;
            this.nbPlanPurchaseSum.Positive = true;
            this.nbPlanPurchaseSum.Size = new System.Drawing.Size(103, 20);
            this.nbPlanPurchaseSum.TabIndex = 0;
            this.nbPlanPurchaseSum.Text = "0,00";
            this.nbPlanPurchaseSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPlanPurchaseSum.ThousandSeparator = ' ';
            this.nbPlanPurchaseSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPlanPurchaseSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.nbPlanPurchaseSum.ValueChanged += new System.EventHandler(this.nbPlanPurchaseSum_ValueChanged);
            // 
            // label8
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label8, DevExpress.Utils.DefaultBoolean.Default);
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "План:";
            // 
            // label12
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label12, DevExpress.Utils.DefaultBoolean.Default);
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(10, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(95, 26);
            this.label12.TabIndex = 22;
            this.label12.Text = "Ед.изм. бонуса \r\nпровизору:";
            // 
            // cbProvisorBonusUnit
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.cbProvisorBonusUnit, DevExpress.Utils.DefaultBoolean.Default);
            this.cbProvisorBonusUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProvisorBonusUnit.Location = new System.Drawing.Point(201, 101);
            this.cbProvisorBonusUnit.Name = "cbProvisorBonusUnit";
            this.cbProvisorBonusUnit.Size = new System.Drawing.Size(107, 21);
            this.cbProvisorBonusUnit.TabIndex = 3;
            // 
            // nbPriority
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPriority, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPriority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbPriority.DecimalPlaces = 0;
            this.nbPriority.DecimalSeparator = ',';
            this.nbPriority.Location = new System.Drawing.Point(728, 6);
            this.nbPriority.MaxLength = 19;
            this.nbPriority.Name = "nbPriority";
            this.nbPriority.Nullable = false;
            this.nbPriority.Positive = false;
            this.nbPriority.Size = new System.Drawing.Size(74, 20);
            this.nbPriority.TabIndex = 1;
            this.nbPriority.Text = "0";
            this.nbPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPriority.ThousandSeparator = ' ';
            this.nbPriority.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPriority.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label11, DevExpress.Utils.DefaultBoolean.Default);
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(663, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Приоритет:";
            // 
            // label10
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label10, DevExpress.Utils.DefaultBoolean.Default);
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 34);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Тип договора:";
            // 
            // cbContractType
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.cbContractType, DevExpress.Utils.DefaultBoolean.Default);
            this.cbContractType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContractType.Location = new System.Drawing.Point(88, 32);
            this.cbContractType.Name = "cbContractType";
            this.cbContractType.Size = new System.Drawing.Size(116, 21);
            this.cbContractType.TabIndex = 2;
            this.cbContractType.SelectedIndexChanged += new System.EventHandler(this.cbContractType_SelectedIndexChanged);
            // 
            // label9
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label9, DevExpress.Utils.DefaultBoolean.Default);
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(487, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Номер:";
            // 
            // tbNumber
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tbNumber, DevExpress.Utils.DefaultBoolean.Default);
            this.tbNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNumber.Location = new System.Drawing.Point(532, 6);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.ReadOnly = true;
            this.tbNumber.Size = new System.Drawing.Size(121, 20);
            this.tbNumber.TabIndex = 2;
            // 
            // label7
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label7, DevExpress.Utils.DefaultBoolean.Default);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 63);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Тип заказчика:";
            // 
            // cbOrganizerType
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.cbOrganizerType, DevExpress.Utils.DefaultBoolean.Default);
            this.cbOrganizerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrganizerType.Location = new System.Drawing.Point(88, 61);
            this.cbOrganizerType.Name = "cbOrganizerType";
            this.cbOrganizerType.Size = new System.Drawing.Size(116, 21);
            this.cbOrganizerType.TabIndex = 5;
            this.cbOrganizerType.SelectedIndexChanged += new System.EventHandler(this.cbOrganizerType_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.panel1, DevExpress.Utils.DefaultBoolean.Default);
            this.panel1.Controls.Add(this.dtpDateFrom);
            this.panel1.Controls.Add(this.dtpDateTo);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbNumber);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.dtpDate);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(817, 30);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tabControl1, DevExpress.Utils.DefaultBoolean.Default);
            this.tabControl1.Controls.Add(this.tabPageEessentialElements);
            this.tabControl1.Controls.Add(this.tpMembers);
            this.tabControl1.Controls.Add(this.tpGoods);
            this.tabControl1.Controls.Add(this.tpPlan);
            this.tabControl1.Controls.Add(this.tpSuppliers);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 30);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(817, 528);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabPageEessentialElements
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tabPageEessentialElements, DevExpress.Utils.DefaultBoolean.Default);
            this.tabPageEessentialElements.Controls.Add(this.popupContainerControlUnitSettings);
            this.tabPageEessentialElements.Controls.Add(this.popupContainerEditUnitSettings);
            this.tabPageEessentialElements.Controls.Add(this.simpleButtonShowChart);
            this.tabPageEessentialElements.Controls.Add(this.navBarControlStatistics);
            this.tabPageEessentialElements.Controls.Add(this.enumComboBoxContractBy);
            this.tabPageEessentialElements.Controls.Add(this.memoEditComment);
            this.tabPageEessentialElements.Controls.Add(this.nbPriority);
            this.tabPageEessentialElements.Controls.Add(this.label11);
            this.tabPageEessentialElements.Controls.Add(this.label10);
            this.tabPageEessentialElements.Controls.Add(this.cbContractType);
            this.tabPageEessentialElements.Controls.Add(this.label4);
            this.tabPageEessentialElements.Controls.Add(this.label7);
            this.tabPageEessentialElements.Controls.Add(this.mpsOrganizer);
            this.tabPageEessentialElements.Controls.Add(this.cbOrganizerType);
            this.tabPageEessentialElements.Controls.Add(this.label1);
            this.tabPageEessentialElements.Controls.Add(this.tbName);
            this.tabPageEessentialElements.Controls.Add(this.label6);
            this.tabPageEessentialElements.Location = new System.Drawing.Point(4, 22);
            this.tabPageEessentialElements.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageEessentialElements.Name = "tabPageEessentialElements";
            this.tabPageEessentialElements.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageEessentialElements.Size = new System.Drawing.Size(809, 502);
            this.tabPageEessentialElements.TabIndex = 4;
            this.tabPageEessentialElements.Text = "Реквизиты договора";
            this.tabPageEessentialElements.UseVisualStyleBackColor = true;
            // 
            // popupContainerControlUnitSettings
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.popupContainerControlUnitSettings, DevExpress.Utils.DefaultBoolean.Default);
            this.popupContainerControlUnitSettings.Controls.Add(this.cbBonusUnitForPurchase);
            this.popupContainerControlUnitSettings.Controls.Add(this.label31);
            this.popupContainerControlUnitSettings.Controls.Add(this.enumComboBoxBackMargin);
            this.popupContainerControlUnitSettings.Controls.Add(this.label30);
            this.popupContainerControlUnitSettings.Controls.Add(this.cbSaleBonusUnit);
            this.popupContainerControlUnitSettings.Controls.Add(this.label23);
            this.popupContainerControlUnitSettings.Controls.Add(this.cbProvisorBonusUnit);
            this.popupContainerControlUnitSettings.Controls.Add(this.label12);
            this.popupContainerControlUnitSettings.Location = new System.Drawing.Point(371, 52);
            this.popupContainerControlUnitSettings.Margin = new System.Windows.Forms.Padding(2);
            this.popupContainerControlUnitSettings.Name = "popupContainerControlUnitSettings";
            this.popupContainerControlUnitSettings.Size = new System.Drawing.Size(409, 139);
            this.popupContainerControlUnitSettings.TabIndex = 34;
            // 
            // cbBonusUnitForPurchase
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.cbBonusUnitForPurchase, DevExpress.Utils.DefaultBoolean.Default);
            this.cbBonusUnitForPurchase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBonusUnitForPurchase.Location = new System.Drawing.Point(201, 14);
            this.cbBonusUnitForPurchase.Name = "cbBonusUnitForPurchase";
            this.cbBonusUnitForPurchase.Size = new System.Drawing.Size(192, 21);
            this.cbBonusUnitForPurchase.TabIndex = 0;
            this.cbBonusUnitForPurchase.SelectedIndexChanged += new System.EventHandler(this.cbBonusUnitForPurchase_SelectedIndexChanged);
            // 
            // label31
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label31, DevExpress.Utils.DefaultBoolean.Default);
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.label31.Location = new System.Drawing.Point(10, 8);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(122, 26);
            this.label31.TabIndex = 35;
            this.label31.Text = "Ед. измерения \r\nБонусов за закупку";
            // 
            // enumComboBoxBackMargin
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.enumComboBoxBackMargin, DevExpress.Utils.DefaultBoolean.Default);
            this.enumComboBoxBackMargin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxBackMargin.Location = new System.Drawing.Point(201, 72);
            this.enumComboBoxBackMargin.Name = "enumComboBoxBackMargin";
            this.enumComboBoxBackMargin.Size = new System.Drawing.Size(192, 21);
            this.enumComboBoxBackMargin.TabIndex = 2;
            this.enumComboBoxBackMargin.SelectedIndexChanged += new System.EventHandler(this.enumComboBoxBackMargin_SelectedIndexChanged);
            // 
            // label30
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label30, DevExpress.Utils.DefaultBoolean.Default);
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.label30.Location = new System.Drawing.Point(10, 65);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(116, 26);
            this.label30.TabIndex = 32;
            this.label30.Text = "Варианты расчета\r\nдля Back Маржи:";
            // 
            // popupContainerEditUnitSettings
            // 
            this.popupContainerEditUnitSettings.EditValue = "Настройки ед. измерения";
            this.popupContainerEditUnitSettings.Location = new System.Drawing.Point(370, 32);
            this.popupContainerEditUnitSettings.Margin = new System.Windows.Forms.Padding(2);
            this.popupContainerEditUnitSettings.Name = "popupContainerEditUnitSettings";
            this.popupContainerEditUnitSettings.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.popupContainerEditUnitSettings.Properties.CloseOnLostFocus = false;
            this.popupContainerEditUnitSettings.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEditUnitSettings.Properties.PopupControl = this.popupContainerControlUnitSettings;
            this.popupContainerEditUnitSettings.Properties.PopupSizeable = false;
            this.popupContainerEditUnitSettings.Properties.SuppressMouseEventOnOuterMouseClick = true;
            this.popupContainerEditUnitSettings.Size = new System.Drawing.Size(199, 20);
            this.popupContainerEditUnitSettings.TabIndex = 4;
            // 
            // simpleButtonShowChart
            // 
            this.simpleButtonShowChart.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.simpleButtonShowChart.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.simpleButtonShowChart.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.simpleButtonShowChart.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.simpleButtonShowChart.Appearance.Options.UseBackColor = true;
            this.simpleButtonShowChart.Appearance.Options.UseBorderColor = true;
            this.simpleButtonShowChart.AutoSize = true;
            this.simpleButtonShowChart.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.simpleButtonShowChart.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonShowChart.Image")));
            this.simpleButtonShowChart.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonShowChart.Location = new System.Drawing.Point(12, 119);
            this.simpleButtonShowChart.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButtonShowChart.Name = "simpleButtonShowChart";
            this.simpleButtonShowChart.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.simpleButtonShowChart.Size = new System.Drawing.Size(36, 36);
            this.simpleButtonShowChart.TabIndex = 30;
            this.simpleButtonShowChart.ToolTip = "Показать графики";
            this.simpleButtonShowChart.ToolTipController = this.defaultToolTipController1.DefaultController;
            this.simpleButtonShowChart.Visible = false;
            this.simpleButtonShowChart.Click += new System.EventHandler(this.simpleButtonShowChart_Click);
            // 
            // navBarGroupControlContainerPurchaseSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.navBarGroupControlContainerPurchaseSum, DevExpress.Utils.DefaultBoolean.Default);
            this.navBarGroupControlContainerPurchaseSum.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navBarGroupControlContainerPurchaseSum.Appearance.Options.UseBackColor = true;
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.bRefreshFactPurchaseSum);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.nbPctPrePurchaseSum);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.label8);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.label15);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.nbPlanPurchaseSum);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.nbPctPurchaseSum);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.label13);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.label14);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.nbFactPurchaseSum);
            this.navBarGroupControlContainerPurchaseSum.Controls.Add(this.progressPanelPurchasesSum);
            this.navBarGroupControlContainerPurchaseSum.Margin = new System.Windows.Forms.Padding(2);
            this.navBarGroupControlContainerPurchaseSum.Name = "navBarGroupControlContainerPurchaseSum";
            this.navBarGroupControlContainerPurchaseSum.Size = new System.Drawing.Size(791, 35);
            this.navBarGroupControlContainerPurchaseSum.TabIndex = 0;
            // 
            // progressPanelPurchasesSum
            // 
            this.progressPanelPurchasesSum.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelPurchasesSum.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelPurchasesSum.Appearance.Options.UseBackColor = true;
            this.progressPanelPurchasesSum.Appearance.Options.UseFont = true;
            this.progressPanelPurchasesSum.BarAnimationElementThickness = 2;
            this.progressPanelPurchasesSum.Caption = "Пожалуйста, подождите...";
            this.progressPanelPurchasesSum.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanelPurchasesSum.Description = "Загрузка ...";
            this.progressPanelPurchasesSum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelPurchasesSum.Location = new System.Drawing.Point(0, 0);
            this.progressPanelPurchasesSum.Margin = new System.Windows.Forms.Padding(2);
            this.progressPanelPurchasesSum.Name = "progressPanelPurchasesSum";
            this.progressPanelPurchasesSum.ShowDescription = false;
            this.progressPanelPurchasesSum.Size = new System.Drawing.Size(791, 35);
            this.progressPanelPurchasesSum.TabIndex = 33;
            this.progressPanelPurchasesSum.Text = "progressPanel1";
            this.progressPanelPurchasesSum.Visible = false;
            // 
            // navBarGroupControlContainerSales
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.navBarGroupControlContainerSales, DevExpress.Utils.DefaultBoolean.Default);
            this.navBarGroupControlContainerSales.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navBarGroupControlContainerSales.Appearance.Options.UseBackColor = true;
            this.navBarGroupControlContainerSales.Controls.Add(this.bRefreshFactSaleSum);
            this.navBarGroupControlContainerSales.Controls.Add(this.nbPctPreSaleSum);
            this.navBarGroupControlContainerSales.Controls.Add(this.label27);
            this.navBarGroupControlContainerSales.Controls.Add(this.label24);
            this.navBarGroupControlContainerSales.Controls.Add(this.nbPlanSaleSum);
            this.navBarGroupControlContainerSales.Controls.Add(this.nbPctSaleSum);
            this.navBarGroupControlContainerSales.Controls.Add(this.label26);
            this.navBarGroupControlContainerSales.Controls.Add(this.label25);
            this.navBarGroupControlContainerSales.Controls.Add(this.nbFactSaleSum);
            this.navBarGroupControlContainerSales.Controls.Add(this.progressPanelSalesSum);
            this.navBarGroupControlContainerSales.Margin = new System.Windows.Forms.Padding(2);
            this.navBarGroupControlContainerSales.Name = "navBarGroupControlContainerSales";
            this.navBarGroupControlContainerSales.Size = new System.Drawing.Size(791, 36);
            this.navBarGroupControlContainerSales.TabIndex = 1;
            // 
            // bRefreshFactSaleSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bRefreshFactSaleSum, DevExpress.Utils.DefaultBoolean.Default);
            this.bRefreshFactSaleSum.Location = new System.Drawing.Point(723, 5);
            this.bRefreshFactSaleSum.Name = "bRefreshFactSaleSum";
            this.bRefreshFactSaleSum.Size = new System.Drawing.Size(64, 23);
            this.bRefreshFactSaleSum.TabIndex = 4;
            this.bRefreshFactSaleSum.Text = "Обновить";
            this.bRefreshFactSaleSum.UseVisualStyleBackColor = true;
            this.bRefreshFactSaleSum.Click += new System.EventHandler(this.bRefreshFactSaleSum_Click);
            // 
            // nbPctPreSaleSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPctPreSaleSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPctPreSaleSum.DecimalPlaces = 2;
            this.nbPctPreSaleSum.DecimalSeparator = ',';
            this.nbPctPreSaleSum.Location = new System.Drawing.Point(616, 7);
            this.nbPctPreSaleSum.MaxLength = 19;
            this.nbPctPreSaleSum.Name = "nbPctPreSaleSum";
            this.nbPctPreSaleSum.Nullable = false;
            this.nbPctPreSaleSum.Positive = true;
            this.nbPctPreSaleSum.ReadOnly = true;
            this.nbPctPreSaleSum.Size = new System.Drawing.Size(104, 20);
            this.nbPctPreSaleSum.TabIndex = 3;
            this.nbPctPreSaleSum.Text = "0,00";
            this.nbPctPreSaleSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPctPreSaleSum.ThousandSeparator = ' ';
            this.nbPctPreSaleSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPctPreSaleSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label27
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label27, DevExpress.Utils.DefaultBoolean.Default);
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(2, 10);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(36, 13);
            this.label27.TabIndex = 0;
            this.label27.Text = "План:";
            // 
            // label24
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label24, DevExpress.Utils.DefaultBoolean.Default);
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(535, 2);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 26);
            this.label24.TabIndex = 6;
            this.label24.Text = "% прогноз\r\nвыполнения:";
            // 
            // nbPlanSaleSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPlanSaleSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPlanSaleSum.DecimalPlaces = 2;
            this.nbPlanSaleSum.DecimalSeparator = ',';
            this.nbPlanSaleSum.Location = new System.Drawing.Point(38, 7);
            this.nbPlanSaleSum.MaxLength = 19;
            this.nbPlanSaleSum.Name = "nbPlanSaleSum";
            this.nbPlanSaleSum.Nullable = false;
            this.nbPlanSaleSum.Positive = true;
            this.nbPlanSaleSum.Size = new System.Drawing.Size(103, 20);
            this.nbPlanSaleSum.TabIndex = 0;
            this.nbPlanSaleSum.Text = "0,00";
            this.nbPlanSaleSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPlanSaleSum.ThousandSeparator = ' ';
            this.nbPlanSaleSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPlanSaleSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.nbPlanSaleSum.ValueChanged += new System.EventHandler(this.nbPlanSaleSum_ValueChanged);
            // 
            // nbPctSaleSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbPctSaleSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbPctSaleSum.DecimalPlaces = 2;
            this.nbPctSaleSum.DecimalSeparator = ',';
            this.nbPctSaleSum.Location = new System.Drawing.Point(425, 7);
            this.nbPctSaleSum.MaxLength = 19;
            this.nbPctSaleSum.Name = "nbPctSaleSum";
            this.nbPctSaleSum.Nullable = false;
            this.nbPctSaleSum.Positive = true;
            this.nbPctSaleSum.ReadOnly = true;
            this.nbPctSaleSum.Size = new System.Drawing.Size(90, 20);
            this.nbPctSaleSum.TabIndex = 2;
            this.nbPctSaleSum.Text = "0,00";
            this.nbPctSaleSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPctSaleSum.ThousandSeparator = ' ';
            this.nbPctSaleSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbPctSaleSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label26
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label26, DevExpress.Utils.DefaultBoolean.Default);
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(157, 10);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(38, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "Факт:";
            // 
            // label25
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label25, DevExpress.Utils.DefaultBoolean.Default);
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(316, 10);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(83, 13);
            this.label25.TabIndex = 4;
            this.label25.Text = "% выполнения:";
            // 
            // nbFactSaleSum
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.nbFactSaleSum, DevExpress.Utils.DefaultBoolean.Default);
            this.nbFactSaleSum.DecimalPlaces = 2;
            this.nbFactSaleSum.DecimalSeparator = ',';
            this.nbFactSaleSum.Location = new System.Drawing.Point(200, 7);
            this.nbFactSaleSum.MaxLength = 19;
            this.nbFactSaleSum.Name = "nbFactSaleSum";
            this.nbFactSaleSum.Nullable = false;
            this.nbFactSaleSum.Positive = true;
            this.nbFactSaleSum.ReadOnly = true;
            this.nbFactSaleSum.Size = new System.Drawing.Size(105, 20);
            this.nbFactSaleSum.TabIndex = 1;
            this.nbFactSaleSum.Text = "0,00";
            this.nbFactSaleSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbFactSaleSum.ThousandSeparator = ' ';
            this.nbFactSaleSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.nbFactSaleSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // progressPanelSalesSum
            // 
            this.progressPanelSalesSum.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelSalesSum.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelSalesSum.Appearance.Options.UseBackColor = true;
            this.progressPanelSalesSum.Appearance.Options.UseFont = true;
            this.progressPanelSalesSum.BarAnimationElementThickness = 2;
            this.progressPanelSalesSum.Caption = "Пожалуйста, подождите...";
            this.progressPanelSalesSum.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanelSalesSum.Description = "Загрузка ...";
            this.progressPanelSalesSum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelSalesSum.Location = new System.Drawing.Point(0, 0);
            this.progressPanelSalesSum.Margin = new System.Windows.Forms.Padding(2);
            this.progressPanelSalesSum.Name = "progressPanelSalesSum";
            this.progressPanelSalesSum.ShowDescription = false;
            this.progressPanelSalesSum.Size = new System.Drawing.Size(791, 36);
            this.progressPanelSalesSum.TabIndex = 34;
            this.progressPanelSalesSum.Text = "progressPanel1";
            this.progressPanelSalesSum.Visible = false;
            // 
            // navBarGroupControlContainerPurchaseBonus
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.navBarGroupControlContainerPurchaseBonus, DevExpress.Utils.DefaultBoolean.Default);
            this.navBarGroupControlContainerPurchaseBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navBarGroupControlContainerPurchaseBonus.Appearance.Options.UseBackColor = true;
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.nbPurchaseBonusProg);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.bPurchaseBonusRefresh);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.label20);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.nbPurchaseBonusFact);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.label19);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.label18);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.nbPurchaseBonusPlan);
            this.navBarGroupControlContainerPurchaseBonus.Controls.Add(this.progressPanelPurchasesBonus);
            this.navBarGroupControlContainerPurchaseBonus.Margin = new System.Windows.Forms.Padding(2);
            this.navBarGroupControlContainerPurchaseBonus.Name = "navBarGroupControlContainerPurchaseBonus";
            this.navBarGroupControlContainerPurchaseBonus.Size = new System.Drawing.Size(791, 36);
            this.navBarGroupControlContainerPurchaseBonus.TabIndex = 2;
            // 
            // progressPanelPurchasesBonus
            // 
            this.progressPanelPurchasesBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelPurchasesBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelPurchasesBonus.Appearance.Options.UseBackColor = true;
            this.progressPanelPurchasesBonus.Appearance.Options.UseFont = true;
            this.progressPanelPurchasesBonus.BarAnimationElementThickness = 2;
            this.progressPanelPurchasesBonus.Caption = "Пожалуйста, подождите...";
            this.progressPanelPurchasesBonus.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanelPurchasesBonus.Description = "Загрузка ...";
            this.progressPanelPurchasesBonus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelPurchasesBonus.Location = new System.Drawing.Point(0, 0);
            this.progressPanelPurchasesBonus.Margin = new System.Windows.Forms.Padding(2);
            this.progressPanelPurchasesBonus.Name = "progressPanelPurchasesBonus";
            this.progressPanelPurchasesBonus.ShowDescription = false;
            this.progressPanelPurchasesBonus.Size = new System.Drawing.Size(791, 36);
            this.progressPanelPurchasesBonus.TabIndex = 34;
            this.progressPanelPurchasesBonus.Text = "progressPanel1";
            this.progressPanelPurchasesBonus.Visible = false;
            // 
            // navBarGroupControlContainerSaleBonus
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.navBarGroupControlContainerSaleBonus, DevExpress.Utils.DefaultBoolean.Default);
            this.navBarGroupControlContainerSaleBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navBarGroupControlContainerSaleBonus.Appearance.Options.UseBackColor = true;
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.nbSaleBonusProg);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.bSaleBonusRefresh);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.label17);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.nbSaleBonusFact);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.label21);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.label22);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.nbSaleBonusPlan);
            this.navBarGroupControlContainerSaleBonus.Controls.Add(this.progressPanelSalesBonus);
            this.navBarGroupControlContainerSaleBonus.Margin = new System.Windows.Forms.Padding(2);
            this.navBarGroupControlContainerSaleBonus.Name = "navBarGroupControlContainerSaleBonus";
            this.navBarGroupControlContainerSaleBonus.Size = new System.Drawing.Size(791, 32);
            this.navBarGroupControlContainerSaleBonus.TabIndex = 3;
            // 
            // progressPanelSalesBonus
            // 
            this.progressPanelSalesBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelSalesBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelSalesBonus.Appearance.Options.UseBackColor = true;
            this.progressPanelSalesBonus.Appearance.Options.UseFont = true;
            this.progressPanelSalesBonus.BarAnimationElementThickness = 2;
            this.progressPanelSalesBonus.Caption = "Пожалуйста, подождите...";
            this.progressPanelSalesBonus.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanelSalesBonus.Description = "Загрузка ...";
            this.progressPanelSalesBonus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelSalesBonus.Location = new System.Drawing.Point(0, 0);
            this.progressPanelSalesBonus.Margin = new System.Windows.Forms.Padding(2);
            this.progressPanelSalesBonus.Name = "progressPanelSalesBonus";
            this.progressPanelSalesBonus.ShowDescription = false;
            this.progressPanelSalesBonus.Size = new System.Drawing.Size(791, 32);
            this.progressPanelSalesBonus.TabIndex = 38;
            this.progressPanelSalesBonus.Text = "progressPanel1";
            this.progressPanelSalesBonus.Visible = false;
            // 
            // enumComboBoxContractBy
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.enumComboBoxContractBy, DevExpress.Utils.DefaultBoolean.Default);
            this.enumComboBoxContractBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxContractBy.Location = new System.Drawing.Point(218, 32);
            this.enumComboBoxContractBy.Name = "enumComboBoxContractBy";
            this.enumComboBoxContractBy.Size = new System.Drawing.Size(116, 21);
            this.enumComboBoxContractBy.TabIndex = 3;
            this.enumComboBoxContractBy.SelectedIndexChanged += new System.EventHandler(this.enumComboBoxContractBy_SelectedIndexChanged);
            // 
            // tpMembers
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tpMembers, DevExpress.Utils.DefaultBoolean.Default);
            this.tpMembers.Controls.Add(this.tecMembers);
            this.tpMembers.Controls.Add(this.tbMembers);
            this.tpMembers.Controls.Add(this.toolStrip5);
            this.tpMembers.Location = new System.Drawing.Point(4, 22);
            this.tpMembers.Name = "tpMembers";
            this.tpMembers.Padding = new System.Windows.Forms.Padding(3);
            this.tpMembers.Size = new System.Drawing.Size(809, 502);
            this.tpMembers.TabIndex = 1;
            this.tpMembers.Text = "Участники";
            this.tpMembers.UseVisualStyleBackColor = true;
            // 
            // tecMembers
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tecMembers, DevExpress.Utils.DefaultBoolean.Default);
            this.tecMembers.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecMembers.DataSource = null;
            this.tecMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecMembers.Location = new System.Drawing.Point(3, 50);
            this.tecMembers.Margin = new System.Windows.Forms.Padding(4);
            this.tecMembers.Mnemocode = "MARKET_CONTRACT_MEMBER";
            this.tecMembers.Name = "tecMembers";
            this.tecMembers.ObjectList = null;
            this.tecMembers.SearchingEnabled = true;
            this.tecMembers.Size = new System.Drawing.Size(803, 449);
            this.tecMembers.TabIndex = 2;
            // 
            // tbMembers
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tbMembers, DevExpress.Utils.DefaultBoolean.Default);
            this.tbMembers.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbMembers.Location = new System.Drawing.Point(3, 30);
            this.tbMembers.Name = "tbMembers";
            this.tbMembers.Size = new System.Drawing.Size(803, 20);
            this.tbMembers.TabIndex = 1;
            this.tbMembers.Visible = false;
            // 
            // toolStrip5
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.toolStrip5, DevExpress.Utils.DefaultBoolean.Default);
            this.toolStrip5.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddMember,
            this.toolStripButtonAddGroup,
            this.toolStripSeparator1,
            this.tsbDelMember});
            this.toolStrip5.Location = new System.Drawing.Point(3, 3);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(803, 27);
            this.toolStrip5.TabIndex = 0;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // tsbAddMember
            // 
            this.tsbAddMember.Image = ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddMember.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddMember.Name = "tsbAddMember";
            this.tsbAddMember.Size = new System.Drawing.Size(153, 24);
            this.tsbAddMember.Text = "Добавить контрагента";
            this.tsbAddMember.Click += new System.EventHandler(this.OnAddMember);
            // 
            // toolStripButtonAddGroup
            // 
            this.toolStripButtonAddGroup.Image = ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.toolStripButtonAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddGroup.Name = "toolStripButtonAddGroup";
            this.toolStripButtonAddGroup.Size = new System.Drawing.Size(124, 24);
            this.toolStripButtonAddGroup.Text = "Добавить группу";
            this.toolStripButtonAddGroup.Visible = false;
            this.toolStripButtonAddGroup.Click += new System.EventHandler(this.toolStripButtonAddGroup_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbDelMember
            // 
            this.tsbDelMember.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelMember.Image = ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tsbDelMember.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelMember.Name = "tsbDelMember";
            this.tsbDelMember.Size = new System.Drawing.Size(24, 24);
            this.tsbDelMember.Text = "Удалить";
            this.tsbDelMember.Click += new System.EventHandler(this.OnDelMember);
            // 
            // tpGoods
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tpGoods, DevExpress.Utils.DefaultBoolean.Default);
            this.tpGoods.Controls.Add(this.tecGoods);
            this.tpGoods.Controls.Add(this.tbGoods);
            this.tpGoods.Controls.Add(this.toolStrip1);
            this.tpGoods.Location = new System.Drawing.Point(4, 22);
            this.tpGoods.Name = "tpGoods";
            this.tpGoods.Padding = new System.Windows.Forms.Padding(3);
            this.tpGoods.Size = new System.Drawing.Size(809, 502);
            this.tpGoods.TabIndex = 0;
            this.tpGoods.Text = "Товары";
            this.tpGoods.UseVisualStyleBackColor = true;
            // 
            // tecGoods
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tecGoods, DevExpress.Utils.DefaultBoolean.Default);
            this.tecGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods.DataSource = null;
            this.tecGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods.Location = new System.Drawing.Point(3, 50);
            this.tecGoods.Margin = new System.Windows.Forms.Padding(4);
            this.tecGoods.Mnemocode = "MARKET_CONTRACT_GOODS";
            this.tecGoods.Name = "tecGoods";
            this.tecGoods.ObjectList = null;
            this.tecGoods.SearchingEnabled = true;
            this.tecGoods.Size = new System.Drawing.Size(803, 449);
            this.tecGoods.TabIndex = 2;
            // 
            // tbGoods
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tbGoods, DevExpress.Utils.DefaultBoolean.Default);
            this.tbGoods.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbGoods.Location = new System.Drawing.Point(3, 30);
            this.tbGoods.Name = "tbGoods";
            this.tbGoods.Size = new System.Drawing.Size(803, 20);
            this.tbGoods.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.toolStrip1, DevExpress.Utils.DefaultBoolean.Default);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddGoods,
            this.tsbDelGoods});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(803, 27);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddGoods
            // 
            this.tsbAddGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddGoods.Image = ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGoods.Name = "tsbAddGoods";
            this.tsbAddGoods.Size = new System.Drawing.Size(24, 24);
            this.tsbAddGoods.Text = "Добавить";
            this.tsbAddGoods.Click += new System.EventHandler(this.OnAddGoods);
            // 
            // tsbDelGoods
            // 
            this.tsbDelGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelGoods.Image = ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tsbDelGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelGoods.Name = "tsbDelGoods";
            this.tsbDelGoods.Size = new System.Drawing.Size(24, 24);
            this.tsbDelGoods.Text = "Удалить";
            this.tsbDelGoods.Click += new System.EventHandler(this.OnDelGoods);
            // 
            // tpPlan
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tpPlan, DevExpress.Utils.DefaultBoolean.Default);
            this.tpPlan.Controls.Add(this.splitContainerControlPlanParam);
            this.tpPlan.Location = new System.Drawing.Point(4, 22);
            this.tpPlan.Name = "tpPlan";
            this.tpPlan.Size = new System.Drawing.Size(809, 502);
            this.tpPlan.TabIndex = 2;
            this.tpPlan.Text = "Планирование";
            this.tpPlan.UseVisualStyleBackColor = true;
            // 
            // splitContainerControlPlanParam
            // 
            this.splitContainerControlPlanParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControlPlanParam.Horizontal = false;
            this.splitContainerControlPlanParam.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControlPlanParam.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainerControlPlanParam.Name = "splitContainerControlPlanParam";
            this.splitContainerControlPlanParam.Panel1.Controls.Add(this.panelControlPlanParameters);
            this.splitContainerControlPlanParam.Panel1.Text = "Panel1";
            this.splitContainerControlPlanParam.Panel2.Controls.Add(this.gridControl4PurchaseSumParam);
            this.splitContainerControlPlanParam.Panel2.Controls.Add(this.dgvPlan);
            this.splitContainerControlPlanParam.Panel2.Controls.Add(this.gcPlanParameter);
            this.splitContainerControlPlanParam.Panel2.Text = "Panel2";
            this.splitContainerControlPlanParam.Size = new System.Drawing.Size(809, 502);
            this.splitContainerControlPlanParam.TabIndex = 4;
            this.splitContainerControlPlanParam.Text = "splitContainerControl1";
            this.splitContainerControlPlanParam.ToolTipController = this.defaultToolTipController1.DefaultController;
            // 
            // panelControlPlanParameters
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.panelControlPlanParameters, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControlPlanParameters.Controls.Add(this.dcDateTo);
            this.panelControlPlanParameters.Controls.Add(this.lbDateTo);
            this.panelControlPlanParameters.Controls.Add(this.dcDateFrom);
            this.panelControlPlanParameters.Controls.Add(this.lbDateFrom);
            this.panelControlPlanParameters.Controls.Add(this.labelControlPlanPerc);
            this.panelControlPlanParameters.Controls.Add(this.simpleButtonRefreshPlanPercent);
            this.panelControlPlanParameters.Controls.Add(this.labelControlPlanValue);
            this.panelControlPlanParameters.Controls.Add(this.labelControl100PlanPercent);
            this.panelControlPlanParameters.Controls.Add(this.gridLookUpEdit100PlanPercent);
            this.panelControlPlanParameters.Controls.Add(this.gridLookUpEditPlanParam);
            this.panelControlPlanParameters.Controls.Add(this.groupControlHelp);
            this.panelControlPlanParameters.Controls.Add(this.simpleButtonCalcPlanSaleQty);
            this.panelControlPlanParameters.Controls.Add(this.labelControl1);
            this.panelControlPlanParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlPlanParameters.Location = new System.Drawing.Point(0, 0);
            this.panelControlPlanParameters.Margin = new System.Windows.Forms.Padding(2);
            this.panelControlPlanParameters.Name = "panelControlPlanParameters";
            this.panelControlPlanParameters.Size = new System.Drawing.Size(809, 100);
            this.panelControlPlanParameters.TabIndex = 2;
            // 
            // dcDateTo
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dcDateTo, DevExpress.Utils.DefaultBoolean.Default);
            this.dcDateTo.Checked = true;
            this.dcDateTo.DefaultDay = 25;
            this.dcDateTo.DefaultMonth = 8;
            this.dcDateTo.DefaultYear = 2015;
            this.dcDateTo.ErrorColor = System.Drawing.Color.Red;
            this.dcDateTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dcDateTo.Location = new System.Drawing.Point(186, 74);
            this.dcDateTo.Mask = "00/00/0000";
            this.dcDateTo.MaxDate = new System.DateTime(0L);
            this.dcDateTo.MinDate = new System.DateTime(0L);
            this.dcDateTo.Name = "dcDateTo";
            this.dcDateTo.NormalColor = System.Drawing.SystemColors.Window;
            this.dcDateTo.Size = new System.Drawing.Size(87, 21);
            this.dcDateTo.TabIndex = 9;
            this.dcDateTo.Text = "25082015";
            this.dcDateTo.Value = new System.DateTime(2015, 8, 25, 15, 33, 34, 79);
            this.dcDateTo.Visible = false;
            this.dcDateTo.ValueChanged += new System.EventHandler(this.dcDateTo_ValueChanged);
            // 
            // lbDateTo
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.lbDateTo, DevExpress.Utils.DefaultBoolean.Default);
            this.lbDateTo.AutoSize = true;
            this.lbDateTo.Location = new System.Drawing.Point(163, 77);
            this.lbDateTo.Name = "lbDateTo";
            this.lbDateTo.Size = new System.Drawing.Size(23, 13);
            this.lbDateTo.TabIndex = 10;
            this.lbDateTo.Text = "по:";
            this.lbDateTo.Visible = false;
            // 
            // dcDateFrom
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dcDateFrom, DevExpress.Utils.DefaultBoolean.Default);
            this.dcDateFrom.BackColor = System.Drawing.SystemColors.Window;
            this.dcDateFrom.Checked = true;
            this.dcDateFrom.DefaultDay = 25;
            this.dcDateFrom.DefaultMonth = 8;
            this.dcDateFrom.DefaultYear = 2015;
            this.dcDateFrom.ErrorColor = System.Drawing.Color.Red;
            this.dcDateFrom.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dcDateFrom.Location = new System.Drawing.Point(64, 74);
            this.dcDateFrom.Mask = "00/00/0000";
            this.dcDateFrom.MaxDate = new System.DateTime(0L);
            this.dcDateFrom.MinDate = new System.DateTime(0L);
            this.dcDateFrom.Name = "dcDateFrom";
            this.dcDateFrom.NormalColor = System.Drawing.SystemColors.Window;
            this.dcDateFrom.Size = new System.Drawing.Size(91, 21);
            this.dcDateFrom.TabIndex = 39;
            this.dcDateFrom.Text = "25082015";
            this.dcDateFrom.Value = new System.DateTime(2015, 8, 25, 15, 33, 34, 64);
            this.dcDateFrom.Visible = false;
            this.dcDateFrom.ValueChanged += new System.EventHandler(this.dcDateFrom_ValueChanged);
            // 
            // lbDateFrom
            // 
            this.lbDateFrom.Location = new System.Drawing.Point(9, 77);
            this.lbDateFrom.Margin = new System.Windows.Forms.Padding(2);
            this.lbDateFrom.Name = "lbDateFrom";
            this.lbDateFrom.Size = new System.Drawing.Size(50, 13);
            this.lbDateFrom.TabIndex = 38;
            this.lbDateFrom.Text = "Период с:";
            this.lbDateFrom.Visible = false;
            // 
            // labelControlPlanPerc
            // 
            this.labelControlPlanPerc.Location = new System.Drawing.Point(315, 1);
            this.labelControlPlanPerc.Margin = new System.Windows.Forms.Padding(2);
            this.labelControlPlanPerc.Name = "labelControlPlanPerc";
            this.labelControlPlanPerc.Size = new System.Drawing.Size(134, 26);
            this.labelControlPlanPerc.TabIndex = 37;
            this.labelControlPlanPerc.Text = "Общий план\r\n / суммарный план (в руб.)";
            // 
            // simpleButtonRefreshPlanPercent
            // 
            this.simpleButtonRefreshPlanPercent.Location = new System.Drawing.Point(337, 55);
            this.simpleButtonRefreshPlanPercent.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButtonRefreshPlanPercent.Name = "simpleButtonRefreshPlanPercent";
            this.simpleButtonRefreshPlanPercent.Size = new System.Drawing.Size(65, 19);
            this.simpleButtonRefreshPlanPercent.TabIndex = 36;
            this.simpleButtonRefreshPlanPercent.Text = "Обновить";
            this.simpleButtonRefreshPlanPercent.Click += new System.EventHandler(this.simpleButtonRefreshPlanPercent_Click);
            // 
            // labelControlPlanValue
            // 
            this.labelControlPlanValue.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlPlanValue.Appearance.Options.UseFont = true;
            this.labelControlPlanValue.Appearance.Options.UseTextOptions = true;
            this.labelControlPlanValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlPlanValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControlPlanValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlPlanValue.Location = new System.Drawing.Point(287, 34);
            this.labelControlPlanValue.Margin = new System.Windows.Forms.Padding(2);
            this.labelControlPlanValue.Name = "labelControlPlanValue";
            this.labelControlPlanValue.Size = new System.Drawing.Size(209, 14);
            this.labelControlPlanValue.TabIndex = 35;
            this.labelControlPlanValue.Text = "Plan%";
            this.labelControlPlanValue.VisibleChanged += new System.EventHandler(this.labelControlPlanValue_VisibleChanged);
            // 
            // labelControl100PlanPercent
            // 
            this.labelControl100PlanPercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl100PlanPercent.Location = new System.Drawing.Point(185, 1);
            this.labelControl100PlanPercent.Margin = new System.Windows.Forms.Padding(2);
            this.labelControl100PlanPercent.Name = "labelControl100PlanPercent";
            this.labelControl100PlanPercent.Size = new System.Drawing.Size(127, 26);
            this.labelControl100PlanPercent.TabIndex = 34;
            this.labelControl100PlanPercent.Text = "Столбец, отражающий 100% плана:";
            // 
            // gridLookUpEdit100PlanPercent
            // 
            this.gridLookUpEdit100PlanPercent.Location = new System.Drawing.Point(185, 28);
            this.gridLookUpEdit100PlanPercent.Margin = new System.Windows.Forms.Padding(2);
            this.gridLookUpEdit100PlanPercent.Name = "gridLookUpEdit100PlanPercent";
            this.gridLookUpEdit100PlanPercent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gridLookUpEdit100PlanPercent.Properties.PopupFormSize = new System.Drawing.Size(130, 50);
            this.gridLookUpEdit100PlanPercent.Properties.View = this.gridView100PlanPercent;
            this.gridLookUpEdit100PlanPercent.Size = new System.Drawing.Size(98, 20);
            this.gridLookUpEdit100PlanPercent.TabIndex = 33;
            this.gridLookUpEdit100PlanPercent.EditValueChanged += new System.EventHandler(this.gridLookUpEdit100PlanPercent_EditValueChanged);
            // 
            // gridView100PlanPercent
            // 
            this.gridView100PlanPercent.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView100PlanPercent.Name = "gridView100PlanPercent";
            this.gridView100PlanPercent.OptionsBehavior.Editable = false;
            this.gridView100PlanPercent.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView100PlanPercent.OptionsView.ShowColumnHeaders = false;
            this.gridView100PlanPercent.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView100PlanPercent.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView100PlanPercent.OptionsView.ShowGroupPanel = false;
            // 
            // gridLookUpEditPlanParam
            // 
            this.gridLookUpEditPlanParam.Location = new System.Drawing.Point(6, 19);
            this.gridLookUpEditPlanParam.Margin = new System.Windows.Forms.Padding(2);
            this.gridLookUpEditPlanParam.Name = "gridLookUpEditPlanParam";
            this.gridLookUpEditPlanParam.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gridLookUpEditPlanParam.Properties.PopupFormSize = new System.Drawing.Size(223, 100);
            this.gridLookUpEditPlanParam.Properties.View = this.gridLookUpEdit2View;
            this.gridLookUpEditPlanParam.Size = new System.Drawing.Size(167, 20);
            this.gridLookUpEditPlanParam.TabIndex = 32;
            this.gridLookUpEditPlanParam.EditValueChanged += new System.EventHandler(this.gridLookUpEditPlanParam_EditValueChanged);
            // 
            // gridLookUpEdit2View
            // 
            this.gridLookUpEdit2View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridLookUpEdit2View.Name = "gridLookUpEdit2View";
            this.gridLookUpEdit2View.OptionsBehavior.Editable = false;
            this.gridLookUpEdit2View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridLookUpEdit2View.OptionsView.ShowColumnHeaders = false;
            this.gridLookUpEdit2View.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridLookUpEdit2View.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridLookUpEdit2View.OptionsView.ShowGroupPanel = false;
            // 
            // groupControlHelp
            // 
            this.groupControlHelp.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.groupControlHelp.CaptionImage = ((System.Drawing.Image)(resources.GetObject("groupControlHelp.CaptionImage")));
            this.groupControlHelp.Controls.Add(this.memoEditPlanParameterHelp);
            this.groupControlHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupControlHelp.Location = new System.Drawing.Point(499, 2);
            this.groupControlHelp.Margin = new System.Windows.Forms.Padding(2);
            this.groupControlHelp.Name = "groupControlHelp";
            this.groupControlHelp.Size = new System.Drawing.Size(308, 96);
            this.groupControlHelp.TabIndex = 30;
            this.groupControlHelp.Text = "Помощь";
            this.groupControlHelp.ToolTipController = this.defaultToolTipController1.DefaultController;
            // 
            // memoEditPlanParameterHelp
            // 
            this.memoEditPlanParameterHelp.CausesValidation = false;
            this.memoEditPlanParameterHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditPlanParameterHelp.EditValue = "";
            this.memoEditPlanParameterHelp.Location = new System.Drawing.Point(2, 23);
            this.memoEditPlanParameterHelp.Margin = new System.Windows.Forms.Padding(2);
            this.memoEditPlanParameterHelp.Name = "memoEditPlanParameterHelp";
            this.memoEditPlanParameterHelp.Properties.AcceptsReturn = false;
            this.memoEditPlanParameterHelp.Properties.AllowFocused = false;
            this.memoEditPlanParameterHelp.Properties.ReadOnly = true;
            this.memoEditPlanParameterHelp.Properties.UseReadOnlyAppearance = false;
            this.memoEditPlanParameterHelp.ShowToolTips = false;
            this.memoEditPlanParameterHelp.Size = new System.Drawing.Size(304, 71);
            this.memoEditPlanParameterHelp.TabIndex = 0;
            // 
            // simpleButtonCalcPlanSaleQty
            // 
            this.simpleButtonCalcPlanSaleQty.Location = new System.Drawing.Point(184, 18);
            this.simpleButtonCalcPlanSaleQty.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButtonCalcPlanSaleQty.Name = "simpleButtonCalcPlanSaleQty";
            this.simpleButtonCalcPlanSaleQty.Size = new System.Drawing.Size(73, 19);
            this.simpleButtonCalcPlanSaleQty.TabIndex = 2;
            this.simpleButtonCalcPlanSaleQty.Text = "Заполнить";
            this.simpleButtonCalcPlanSaleQty.Click += new System.EventHandler(this.tsbCalcPlanSaleQty_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 1);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(53, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Параметр:";
            // 
            // gridControl4PurchaseSumParam
            // 
            this.gridControl4PurchaseSumParam.DataSource = this.bindingSourceSumAndBonusPlanParameter;
            this.gridControl4PurchaseSumParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl4PurchaseSumParam.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl4PurchaseSumParam.Location = new System.Drawing.Point(0, 0);
            this.gridControl4PurchaseSumParam.MainView = this.gridView4PurchaseSumParam;
            this.gridControl4PurchaseSumParam.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl4PurchaseSumParam.Name = "gridControl4PurchaseSumParam";
            this.gridControl4PurchaseSumParam.Size = new System.Drawing.Size(809, 397);
            this.gridControl4PurchaseSumParam.TabIndex = 3;
            this.gridControl4PurchaseSumParam.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView4PurchaseSumParam});
            // 
            // bindingSourceSumAndBonusPlanParameter
            // 
            this.bindingSourceSumAndBonusPlanParameter.DataSource = typeof(ralraRex.Dictionary.Client.MarketContract.Plan.SumAndBonusPlanParameter);
            // 
            // gridView4PurchaseSumParam
            // 
            this.gridView4PurchaseSumParam.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMemberName,
            this.colSumm1,
            this.colBonus1,
            this.colSumm2,
            this.colBonus2,
            this.colSumm3,
            this.colBonus3});
            this.gridView4PurchaseSumParam.GridControl = this.gridControl4PurchaseSumParam;
            this.gridView4PurchaseSumParam.Name = "gridView4PurchaseSumParam";
            this.gridView4PurchaseSumParam.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4PurchaseSumParam.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4PurchaseSumParam.OptionsCustomization.AllowColumnMoving = false;
            this.gridView4PurchaseSumParam.OptionsCustomization.AllowGroup = false;
            this.gridView4PurchaseSumParam.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView4PurchaseSumParam.OptionsView.ShowGroupPanel = false;
            // 
            // colMemberName
            // 
            this.colMemberName.FieldName = "MemberName";
            this.colMemberName.Name = "colMemberName";
            this.colMemberName.OptionsColumn.AllowEdit = false;
            this.colMemberName.OptionsColumn.ReadOnly = true;
            this.colMemberName.Visible = true;
            this.colMemberName.VisibleIndex = 0;
            // 
            // colSumm1
            // 
            this.colSumm1.Caption = "Сумма 1";
            this.colSumm1.FieldName = "Summ1";
            this.colSumm1.Name = "colSumm1";
            this.colSumm1.Visible = true;
            this.colSumm1.VisibleIndex = 1;
            // 
            // colBonus1
            // 
            this.colBonus1.Caption = "Бонус 1";
            this.colBonus1.FieldName = "Bonus1";
            this.colBonus1.Name = "colBonus1";
            this.colBonus1.Visible = true;
            this.colBonus1.VisibleIndex = 2;
            // 
            // colSumm2
            // 
            this.colSumm2.FieldName = "Summ2";
            this.colSumm2.Name = "colSumm2";
            this.colSumm2.Visible = true;
            this.colSumm2.VisibleIndex = 3;
            // 
            // colBonus2
            // 
            this.colBonus2.FieldName = "Bonus2";
            this.colBonus2.Name = "colBonus2";
            this.colBonus2.Visible = true;
            this.colBonus2.VisibleIndex = 4;
            // 
            // colSumm3
            // 
            this.colSumm3.FieldName = "Summ3";
            this.colSumm3.Name = "colSumm3";
            this.colSumm3.Visible = true;
            this.colSumm3.VisibleIndex = 5;
            // 
            // colBonus3
            // 
            this.colBonus3.FieldName = "Bonus3";
            this.colBonus3.Name = "colBonus3";
            this.colBonus3.Visible = true;
            this.colBonus3.VisibleIndex = 6;
            // 
            // dgvPlan
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.dgvPlan, DevExpress.Utils.DefaultBoolean.Default);
            this.dgvPlan.AllowUserToAddRows = false;
            this.dgvPlan.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPlan.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPlan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPlan.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcGoodsBarCode,
            this.dgvcGoodsCode,
            this.dgvcGoodsName,
            this.dgvcGoodsProducer});
            this.dgvPlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPlan.EnableHeadersVisualStyles = false;
            this.dgvPlan.Location = new System.Drawing.Point(0, 0);
            this.dgvPlan.Name = "dgvPlan";
            this.dgvPlan.RowHeadersVisible = false;
            this.dgvPlan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvPlan.Size = new System.Drawing.Size(809, 397);
            this.dgvPlan.TabIndex = 1;
            this.dgvPlan.VirtualMode = true;
            this.dgvPlan.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvPlan_CellBeginEdit);
            this.dgvPlan.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPlan_CellEndEdit);
            this.dgvPlan.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvPlan_CellValueNeeded);
            this.dgvPlan.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvPlan_CellValuePushed);
            this.dgvPlan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvPlan_MouseDown);
            // 
            // dgvcGoodsBarCode
            // 
            this.dgvcGoodsBarCode.Frozen = true;
            this.dgvcGoodsBarCode.HeaderText = "ШК";
            this.dgvcGoodsBarCode.Name = "dgvcGoodsBarCode";
            this.dgvcGoodsBarCode.ReadOnly = true;
            // 
            // dgvcGoodsCode
            // 
            this.dgvcGoodsCode.Frozen = true;
            this.dgvcGoodsCode.HeaderText = "Код";
            this.dgvcGoodsCode.Name = "dgvcGoodsCode";
            this.dgvcGoodsCode.ReadOnly = true;
            // 
            // dgvcGoodsName
            // 
            this.dgvcGoodsName.Frozen = true;
            this.dgvcGoodsName.HeaderText = "Товар";
            this.dgvcGoodsName.Name = "dgvcGoodsName";
            this.dgvcGoodsName.ReadOnly = true;
            // 
            // dgvcGoodsProducer
            // 
            this.dgvcGoodsProducer.Frozen = true;
            this.dgvcGoodsProducer.HeaderText = "Производитель";
            this.dgvcGoodsProducer.Name = "dgvcGoodsProducer";
            this.dgvcGoodsProducer.ReadOnly = true;
            // 
            // gcPlanParameter
            // 
            this.gcPlanParameter.DataSource = this.bindingSourceSaleSumPlanParameter;
            this.gcPlanParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcPlanParameter.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gcPlanParameter.Location = new System.Drawing.Point(0, 0);
            this.gcPlanParameter.MainView = this.gvPlanParameter;
            this.gcPlanParameter.Margin = new System.Windows.Forms.Padding(2);
            this.gcPlanParameter.Name = "gcPlanParameter";
            this.gcPlanParameter.Size = new System.Drawing.Size(809, 397);
            this.gcPlanParameter.TabIndex = 4;
            this.gcPlanParameter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPlanParameter});
            // 
            // bindingSourceSaleSumPlanParameter
            // 
            this.bindingSourceSaleSumPlanParameter.DataSource = typeof(ralraRex.Dictionary.Client.MarketContract.Plan.SaleSumPlanParameter);
            // 
            // gvPlanParameter
            // 
            this.gvPlanParameter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSaleSumPlanMemberName,
            this.colSaleSumPlanSumm});
            this.gvPlanParameter.GridControl = this.gcPlanParameter;
            this.gvPlanParameter.Name = "gvPlanParameter";
            this.gvPlanParameter.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvPlanParameter.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvPlanParameter.OptionsCustomization.AllowColumnMoving = false;
            this.gvPlanParameter.OptionsCustomization.AllowGroup = false;
            this.gvPlanParameter.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvPlanParameter.OptionsView.ShowGroupPanel = false;
            // 
            // colSaleSumPlanMemberName
            // 
            this.colSaleSumPlanMemberName.FieldName = "MemberName";
            this.colSaleSumPlanMemberName.FieldNameSortGroup = "MemberName";
            this.colSaleSumPlanMemberName.Name = "colSaleSumPlanMemberName";
            this.colSaleSumPlanMemberName.OptionsColumn.AllowEdit = false;
            this.colSaleSumPlanMemberName.OptionsColumn.ReadOnly = true;
            this.colSaleSumPlanMemberName.Visible = true;
            this.colSaleSumPlanMemberName.VisibleIndex = 0;
            // 
            // colSaleSumPlanSumm
            // 
            this.colSaleSumPlanSumm.FieldName = "Summ";
            this.colSaleSumPlanSumm.FieldNameSortGroup = "Summ";
            this.colSaleSumPlanSumm.Name = "colSaleSumPlanSumm";
            this.colSaleSumPlanSumm.Visible = true;
            this.colSaleSumPlanSumm.VisibleIndex = 1;
            // 
            // tpSuppliers
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tpSuppliers, DevExpress.Utils.DefaultBoolean.Default);
            this.tpSuppliers.Controls.Add(this.tecSuppliers);
            this.tpSuppliers.Controls.Add(this.tbSupplier);
            this.tpSuppliers.Controls.Add(this.toolStrip3);
            this.tpSuppliers.Location = new System.Drawing.Point(4, 22);
            this.tpSuppliers.Name = "tpSuppliers";
            this.tpSuppliers.Size = new System.Drawing.Size(809, 502);
            this.tpSuppliers.TabIndex = 3;
            this.tpSuppliers.Text = "Рекомендуемые поставщики";
            this.tpSuppliers.UseVisualStyleBackColor = true;
            // 
            // tecSuppliers
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tecSuppliers, DevExpress.Utils.DefaultBoolean.Default);
            this.tecSuppliers.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecSuppliers.DataSource = null;
            this.tecSuppliers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecSuppliers.Location = new System.Drawing.Point(0, 47);
            this.tecSuppliers.Margin = new System.Windows.Forms.Padding(4);
            this.tecSuppliers.Mnemocode = "MARKET_CONTRACT_SUPPLIER";
            this.tecSuppliers.Name = "tecSuppliers";
            this.tecSuppliers.ObjectList = null;
            this.tecSuppliers.SearchingEnabled = true;
            this.tecSuppliers.Size = new System.Drawing.Size(809, 455);
            this.tecSuppliers.TabIndex = 5;
            // 
            // tbSupplier
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.tbSupplier, DevExpress.Utils.DefaultBoolean.Default);
            this.tbSupplier.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSupplier.Location = new System.Drawing.Point(0, 27);
            this.tbSupplier.Name = "tbSupplier";
            this.tbSupplier.Size = new System.Drawing.Size(809, 20);
            this.tbSupplier.TabIndex = 4;
            // 
            // toolStrip3
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.toolStrip3, DevExpress.Utils.DefaultBoolean.Default);
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddSupplier,
            this.tsbDelSupplier});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(809, 27);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // tsbAddSupplier
            // 
            this.tsbAddSupplier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddSupplier.Image = ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddSupplier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddSupplier.Name = "tsbAddSupplier";
            this.tsbAddSupplier.Size = new System.Drawing.Size(24, 24);
            this.tsbAddSupplier.Text = "Добавить";
            this.tsbAddSupplier.Click += new System.EventHandler(this.OnAddSupplier);
            // 
            // tsbDelSupplier
            // 
            this.tsbDelSupplier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelSupplier.Image = ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tsbDelSupplier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelSupplier.Name = "tsbDelSupplier";
            this.tsbDelSupplier.Size = new System.Drawing.Size(24, 24);
            this.tsbDelSupplier.Text = "Удалить";
            this.tsbDelSupplier.Click += new System.EventHandler(this.OnDelSupplier);
            // 
            // navBarGroupControlContainerContractorBonus
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.navBarGroupControlContainerContractorBonus, DevExpress.Utils.DefaultBoolean.Default);
            this.navBarGroupControlContainerContractorBonus.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.navBarGroupControlContainerContractorBonus.Appearance.Options.UseBackColor = true;
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.bContractorBonusRefresh);
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.buttonContractorBonusSettings);
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.label29);
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.ralraRexNumericBoxContractorBonus);
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.label28);
            this.navBarGroupControlContainerContractorBonus.Controls.Add(this.progressPanelContractorBous);
            this.navBarGroupControlContainerContractorBonus.Margin = new System.Windows.Forms.Padding(2);
            this.navBarGroupControlContainerContractorBonus.Name = "navBarGroupControlContainerContractorBonus";
            this.navBarGroupControlContainerContractorBonus.Size = new System.Drawing.Size(791, 30);
            this.navBarGroupControlContainerContractorBonus.TabIndex = 4;
            // 
            // bContractorBonusRefresh
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.bContractorBonusRefresh, DevExpress.Utils.DefaultBoolean.Default);
            this.bContractorBonusRefresh.Location = new System.Drawing.Point(722, 3);
            this.bContractorBonusRefresh.Name = "bContractorBonusRefresh";
            this.bContractorBonusRefresh.Size = new System.Drawing.Size(64, 23);
            this.bContractorBonusRefresh.TabIndex = 9;
            this.bContractorBonusRefresh.Text = "Обновить";
            this.bContractorBonusRefresh.UseVisualStyleBackColor = true;
            this.bContractorBonusRefresh.Click += new System.EventHandler(this.bContractorBonusRefresh_Click);
            // 
            // buttonContractorBonusSettings
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.buttonContractorBonusSettings, DevExpress.Utils.DefaultBoolean.Default);
            this.buttonContractorBonusSettings.Location = new System.Drawing.Point(223, 4);
            this.buttonContractorBonusSettings.Name = "buttonContractorBonusSettings";
            this.buttonContractorBonusSettings.Size = new System.Drawing.Size(110, 23);
            this.buttonContractorBonusSettings.TabIndex = 0;
            this.buttonContractorBonusSettings.Text = "Настройка бонуса";
            this.buttonContractorBonusSettings.UseVisualStyleBackColor = true;
            this.buttonContractorBonusSettings.Click += new System.EventHandler(this.buttonContractorBonusSettings_Click);
            // 
            // label29
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label29, DevExpress.Utils.DefaultBoolean.Default);
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(192, 9);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(15, 13);
            this.label29.TabIndex = 7;
            this.label29.Text = "%";
            // 
            // ralraRexNumericBoxContractorBonus
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.ralraRexNumericBoxContractorBonus, DevExpress.Utils.DefaultBoolean.Default);
            this.ralraRexNumericBoxContractorBonus.DecimalPlaces = 2;
            this.ralraRexNumericBoxContractorBonus.DecimalSeparator = ',';
            this.ralraRexNumericBoxContractorBonus.Location = new System.Drawing.Point(119, 6);
            this.ralraRexNumericBoxContractorBonus.MaxLength = 19;
            this.ralraRexNumericBoxContractorBonus.Name = "ralraRexNumericBoxContractorBonus";
            this.ralraRexNumericBoxContractorBonus.Nullable = false;
            this.ralraRexNumericBoxContractorBonus.Positive = true;
            this.ralraRexNumericBoxContractorBonus.ReadOnly = true;
            this.ralraRexNumericBoxContractorBonus.Size = new System.Drawing.Size(70, 20);
            this.ralraRexNumericBoxContractorBonus.TabIndex = 5;
            this.ralraRexNumericBoxContractorBonus.Text = "0,00";
            this.ralraRexNumericBoxContractorBonus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ralraRexNumericBoxContractorBonus.ThousandSeparator = ' ';
            this.ralraRexNumericBoxContractorBonus.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AlwaysEnabled;
            this.ralraRexNumericBoxContractorBonus.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label28
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.label28, DevExpress.Utils.DefaultBoolean.Default);
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(28, 9);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(87, 13);
            this.label28.TabIndex = 6;
            this.label28.Text = "Бонус для сети:";
            // 
            // progressPanelContractorBous
            // 
            this.progressPanelContractorBous.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelContractorBous.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelContractorBous.Appearance.Options.UseBackColor = true;
            this.progressPanelContractorBous.Appearance.Options.UseFont = true;
            this.progressPanelContractorBous.BarAnimationElementThickness = 2;
            this.progressPanelContractorBous.Caption = "Пожалуйста, подождите...";
            this.progressPanelContractorBous.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanelContractorBous.Description = "Загрузка ...";
            this.progressPanelContractorBous.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelContractorBous.Location = new System.Drawing.Point(0, 0);
            this.progressPanelContractorBous.Margin = new System.Windows.Forms.Padding(2);
            this.progressPanelContractorBous.Name = "progressPanelContractorBous";
            this.progressPanelContractorBous.ShowDescription = false;
            this.progressPanelContractorBous.Size = new System.Drawing.Size(791, 30);
            this.progressPanelContractorBous.TabIndex = 35;
            this.progressPanelContractorBous.Text = "progressPanel1";
            this.progressPanelContractorBous.Visible = false;
            // 
            // navBarControlStatistics
            // 
            this.navBarControlStatistics.ActiveGroup = this.navBarGroupPurchaseSum;
            this.navBarControlStatistics.AllowDrop = false;
            this.navBarControlStatistics.CausesValidation = false;
            this.navBarControlStatistics.Controls.Add(this.navBarGroupControlContainerPurchaseSum);
            this.navBarControlStatistics.Controls.Add(this.navBarGroupControlContainerSales);
            this.navBarControlStatistics.Controls.Add(this.navBarGroupControlContainerPurchaseBonus);
            this.navBarControlStatistics.Controls.Add(this.navBarGroupControlContainerSaleBonus);
            this.navBarControlStatistics.Controls.Add(this.navBarGroupControlContainerContractorBonus);
            this.navBarControlStatistics.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarControlStatistics.ExplorerBarShowGroupButtons = false;
            this.navBarControlStatistics.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupPurchaseSum,
            this.navBarGroupSaleSum,
            this.navBarGroupPurchaseBonus,
            this.navBarGroupSaleBonus,
            this.navBarGroupContractorBonus});
            this.navBarControlStatistics.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItem1,
            this.navBarItem2});
            this.navBarControlStatistics.Location = new System.Drawing.Point(6, 154);
            this.navBarControlStatistics.Margin = new System.Windows.Forms.Padding(2);
            this.navBarControlStatistics.Name = "navBarControlStatistics";
            this.navBarControlStatistics.OptionsNavPane.ExpandedWidth = 799;
            this.navBarControlStatistics.OptionsNavPane.ShowExpandButton = false;
            this.navBarControlStatistics.OptionsNavPane.ShowHeaderText = false;
            this.navBarControlStatistics.OptionsNavPane.ShowOverflowButton = false;
            this.navBarControlStatistics.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControlStatistics.OptionsNavPane.ShowSplitter = false;
            this.navBarControlStatistics.SelectLinkOnPress = false;
            this.navBarControlStatistics.ShowGroupHint = false;
            this.navBarControlStatistics.ShowLinkHint = false;
            this.navBarControlStatistics.Size = new System.Drawing.Size(799, 345);
            this.navBarControlStatistics.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this.navBarControlStatistics.TabIndex = 29;
            // 
            // navBarGroupPurchaseSum
            // 
            this.navBarGroupPurchaseSum.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.navBarGroupPurchaseSum.Appearance.Options.UseFont = true;
            this.navBarGroupPurchaseSum.Caption = "Сумма закупок";
            this.navBarGroupPurchaseSum.ControlContainer = this.navBarGroupControlContainerPurchaseSum;
            this.navBarGroupPurchaseSum.Expanded = true;
            this.navBarGroupPurchaseSum.GroupClientHeight = 39;
            this.navBarGroupPurchaseSum.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupPurchaseSum.Name = "navBarGroupPurchaseSum";
            // 
            // navBarGroupSaleSum
            // 
            this.navBarGroupSaleSum.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.navBarGroupSaleSum.Appearance.Options.UseFont = true;
            this.navBarGroupSaleSum.Caption = "Сумма продаж";
            this.navBarGroupSaleSum.ControlContainer = this.navBarGroupControlContainerSales;
            this.navBarGroupSaleSum.Expanded = true;
            this.navBarGroupSaleSum.GroupClientHeight = 40;
            this.navBarGroupSaleSum.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupSaleSum.Name = "navBarGroupSaleSum";
            // 
            // navBarGroupPurchaseBonus
            // 
            this.navBarGroupPurchaseBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.navBarGroupPurchaseBonus.Appearance.Options.UseFont = true;
            this.navBarGroupPurchaseBonus.Caption = "Бонус по закупкам";
            this.navBarGroupPurchaseBonus.ControlContainer = this.navBarGroupControlContainerPurchaseBonus;
            this.navBarGroupPurchaseBonus.Expanded = true;
            this.navBarGroupPurchaseBonus.GroupClientHeight = 40;
            this.navBarGroupPurchaseBonus.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupPurchaseBonus.Name = "navBarGroupPurchaseBonus";
            // 
            // navBarGroupSaleBonus
            // 
            this.navBarGroupSaleBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.navBarGroupSaleBonus.Appearance.Options.UseFont = true;
            this.navBarGroupSaleBonus.Caption = "Бонус по продажам";
            this.navBarGroupSaleBonus.ControlContainer = this.navBarGroupControlContainerSaleBonus;
            this.navBarGroupSaleBonus.Expanded = true;
            this.navBarGroupSaleBonus.GroupClientHeight = 36;
            this.navBarGroupSaleBonus.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupSaleBonus.Name = "navBarGroupSaleBonus";
            // 
            // navBarGroupContractorBonus
            // 
            this.navBarGroupContractorBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.navBarGroupContractorBonus.Appearance.Options.UseFont = true;
            this.navBarGroupContractorBonus.Caption = "Бонус для сети";
            this.navBarGroupContractorBonus.ControlContainer = this.navBarGroupControlContainerContractorBonus;
            this.navBarGroupContractorBonus.Expanded = true;
            this.navBarGroupContractorBonus.GroupClientHeight = 34;
            this.navBarGroupContractorBonus.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupContractorBonus.Name = "navBarGroupContractorBonus";
            // 
            // navBarItem1
            // 
            this.navBarItem1.Caption = "navBarItem1";
            this.navBarItem1.Name = "navBarItem1";
            // 
            // navBarItem2
            // 
            this.navBarItem2.Caption = "navBarItem2";
            this.navBarItem2.Name = "navBarItem2";
            // 
            // memoEditComment
            // 
            this.memoEditComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEditComment.Location = new System.Drawing.Point(88, 92);
            this.memoEditComment.Margin = new System.Windows.Forms.Padding(2);
            this.memoEditComment.Name = "memoEditComment";
            this.memoEditComment.Size = new System.Drawing.Size(714, 58);
            this.memoEditComment.TabIndex = 7;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "ШК";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Код";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.Frozen = true;
            this.dataGridViewTextBoxColumn3.HeaderText = "Товар";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.Frozen = true;
            this.dataGridViewTextBoxColumn4.HeaderText = "Производитель";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // MarketContractForm
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(817, 587);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(829, 414);
            this.Name = "MarketContractForm";
            this.Text = "MarketContractForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MarketContractForm_FormClosed);
            this.Load += new System.EventHandler(this.MarketContractForm_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.pBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageEessentialElements.ResumeLayout(false);
            this.tabPageEessentialElements.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlUnitSettings)).EndInit();
            this.popupContainerControlUnitSettings.ResumeLayout(false);
            this.popupContainerControlUnitSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditUnitSettings.Properties)).EndInit();
            this.navBarGroupControlContainerPurchaseSum.ResumeLayout(false);
            this.navBarGroupControlContainerPurchaseSum.PerformLayout();
            this.navBarGroupControlContainerSales.ResumeLayout(false);
            this.navBarGroupControlContainerSales.PerformLayout();
            this.navBarGroupControlContainerPurchaseBonus.ResumeLayout(false);
            this.navBarGroupControlContainerPurchaseBonus.PerformLayout();
            this.navBarGroupControlContainerSaleBonus.ResumeLayout(false);
            this.navBarGroupControlContainerSaleBonus.PerformLayout();
            this.tpMembers.ResumeLayout(false);
            this.tpMembers.PerformLayout();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.tpGoods.ResumeLayout(false);
            this.tpGoods.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpPlan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPlanParam)).EndInit();
            this.splitContainerControlPlanParam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlPlanParameters)).EndInit();
            this.panelControlPlanParameters.ResumeLayout(false);
            this.panelControlPlanParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit100PlanPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView100PlanPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditPlanParam.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit2View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHelp)).EndInit();
            this.groupControlHelp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditPlanParameterHelp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4PurchaseSumParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSumAndBonusPlanParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4PurchaseSumParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPlanParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSaleSumPlanParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPlanParameter)).EndInit();
            this.tpSuppliers.ResumeLayout(false);
            this.tpSuppliers.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.navBarGroupControlContainerContractorBonus.ResumeLayout(false);
            this.navBarGroupControlContainerContractorBonus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControlStatistics)).EndInit();
            this.navBarControlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditComment.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        // The controls' fields are declared once, in MarketContractForm.cs.
    }
}
