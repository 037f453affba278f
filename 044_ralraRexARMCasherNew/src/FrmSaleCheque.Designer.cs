namespace ralraRex.ARMCasherNew
{
    partial class FrmSaleCheque
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSaleCheque));
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.armStatusBar1 = new ARMCasherNew.Controls.ARMStatusBar();
            this.tslPaymentType = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslPayment = new System.Windows.Forms.ToolStripStatusLabel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.InternetOrderIndication = new ARMCasherNew.Controls.UCInternetOrderIndication();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tecMarketContract = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panelDiscountCardInfo = new System.Windows.Forms.Panel();
            this.lstDiscount = new ralraRex.ARMCasherNew.Controls.ArmListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSummary = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblGoodsNameCountValue = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblSumDiscountValue = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblSumDiscount = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblUnitCountValue = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblUnitCount = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblGoodsNameCount = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panelPrevChequeInfo = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.prevChequeSumValue = new ARMCasherNew.Controls.ARMInfoLabel();
            this.prevReciveValue = new ARMCasherNew.Controls.ARMInfoLabel();
            this.prevChangeValue = new ARMCasherNew.Controls.ARMInfoLabel();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelChequeItems = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCheque = new System.Windows.Forms.TableLayoutPanel();
            this.scChequeItemsGrids = new System.Windows.Forms.SplitContainer();
            this.tableLayoutChequeItem = new System.Windows.Forms.TableLayoutPanel();
            this.armTableRecommendations = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.splitContainerControlChequeItems = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdChequeItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.ucKizGrid = new ralraRex.ARMCasherNew.Controls.UCKizGrid();
            this.richTextBoxMessages = new System.Windows.Forms.RichTextBox();
            this.grdReplacement = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.flowLayoutPanelGoodsDay = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDisplayMessage = new System.Windows.Forms.Panel();
            this.btnCloseMessage = new System.Windows.Forms.Button();
            this.lblDisplayMessage = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panelMarketingSummary = new System.Windows.Forms.Panel();
            this.panelError = new System.Windows.Forms.Panel();
            this.lblErrorText = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.armLabelInternetOrdersStateStatistic = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.linkLabelIndicators = new System.Windows.Forms.LinkLabel();
            this.pictureBoxSecondMonitor = new System.Windows.Forms.PictureBox();
            this.lblSecondMonitor = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panelLogo = new System.Windows.Forms.Panel();
            this.panelLogoInside = new System.Windows.Forms.Panel();
            this.pictureBoxLogoProapteka = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogoMyHealth = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogoCoin = new System.Windows.Forms.PictureBox();
            this.lblRobotUnloadState = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.pbRobotConnected = new System.Windows.Forms.PictureBox();
            this.lblRobotState = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.animatedThrobber = new ralraRex.CommonEx.Controls.AnimatedThrobber();
            this.pbUnloadRobot = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SumInfoLabel = new ARMCasherNew.Controls.ARMInfoLabel();
            this.ReciveInfoLabel = new ARMCasherNew.Controls.ARMInfoLabel();
            this.ChangeInfoLabel = new ARMCasherNew.Controls.ARMInfoLabel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.labelSearch = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblOnlineState = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.labelCurrentUserBonus = new System.Windows.Forms.LinkLabel();
            this.labelCurrentUser = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.labelOFDStatus = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.panelMarketing = new System.Windows.Forms.Panel();
            this.panelRelatedGoods = new System.Windows.Forms.Panel();
            this.panelRelatedGoodsStock = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelItemDay = new System.Windows.Forms.Panel();
            this.labelGoodsDayCaption = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelDiscount2MarketActions = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.flpDiscount2MarketActions = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.flyoutPanel = new ralraRex.ARMCasherNew.Controls.FlyoutPanelEx();
            this.simpleButtonCloseFlyoutPanel = new DevExpress.XtraEditors.SimpleButton();
            this.progressPanelFlyout = new DevExpress.XtraWaitForm.ProgressPanel();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelDiscountCardInfo.SuspendLayout();
            this.panelPrevChequeInfo.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelChequeItems.SuspendLayout();
            this.tableLayoutPanelCheque.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scChequeItemsGrids)).BeginInit();
            this.scChequeItemsGrids.Panel1.SuspendLayout();
            this.scChequeItemsGrids.Panel2.SuspendLayout();
            this.scChequeItemsGrids.SuspendLayout();
            this.tableLayoutChequeItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlChequeItems)).BeginInit();
            this.splitContainerControlChequeItems.SuspendLayout();
            this.panelDisplayMessage.SuspendLayout();
            this.panelError.SuspendLayout();
            this.panelSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSecondMonitor)).BeginInit();
            this.panelLogo.SuspendLayout();
            this.panelLogoInside.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoProapteka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoMyHealth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoCoin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRobotConnected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panelMarketing.SuspendLayout();
            this.panelRelatedGoods.SuspendLayout();
            this.panelItemDay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelDiscount2MarketActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).BeginInit();
            this.flyoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // armStatusBar1
            // 
            this.armStatusBar1.Location = new System.Drawing.Point(10, 594);
            this.armStatusBar1.Name = "armStatusBar1";
            this.armStatusBar1.Size = new System.Drawing.Size(1244, 24);
            this.armStatusBar1.TabIndex = 14;
            // 
            // tslPaymentType
            // 
            this.tslPaymentType.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tslPaymentType.Name = "tslPaymentType";
            this.tslPaymentType.Size = new System.Drawing.Size(113, 17);
            this.tslPaymentType.Text = "toolStripStatusLabel1";
            // 
            // tslPayment
            // 
            this.tslPayment.Name = "tslPayment";
            this.tslPayment.Size = new System.Drawing.Size(109, 17);
            this.tslPayment.Text = "toolStripStatusLabel1";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "подключен.png");
            this.imageList.Images.SetKeyName(1, "не подключен.png");
            this.imageList.Images.SetKeyName(2, "отсоединен.png");
            this.imageList.Images.SetKeyName(3, "локальное_подключение.png");
            this.imageList.Images.SetKeyName(4, "кнопка акций.png");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InternetOrderIndication);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 374);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1149, 132);
            this.panel1.TabIndex = 22;
            // 
            // InternetOrderIndication
            // 
            this.InternetOrderIndication.Dock = System.Windows.Forms.DockStyle.Right;
            this.InternetOrderIndication.Location = new System.Drawing.Point(1071, 0);
            this.InternetOrderIndication.Name = "InternetOrderIndication";
            this.InternetOrderIndication.Size = new System.Drawing.Size(78, 132);
            this.InternetOrderIndication.TabIndex = 20;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tecMarketContract);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(618, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(531, 132);
            this.panel5.TabIndex = 19;
            this.panel5.Visible = false;
            // 
            // tecMarketContract
            // 
            this.tecMarketContract.ApplyMarginSortByDefault = false;
            this.tecMarketContract.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tecMarketContract.DataSource = null;
            this.tecMarketContract.Disabled = false;
            this.tecMarketContract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecMarketContract.DoNotUseCustomRowHeader = true;
            this.tecMarketContract.Location = new System.Drawing.Point(0, 0);
            this.tecMarketContract.Margin = new System.Windows.Forms.Padding(0);
            this.tecMarketContract.Mnemocode = "MARKET_CONTRACT_SALE_PLAN";
            this.tecMarketContract.Name = "tecMarketContract";
            this.tecMarketContract.ObjectList = null;
            this.tecMarketContract.Padding = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tecMarketContract.SearchingEnabled = true;
            this.tecMarketContract.Size = new System.Drawing.Size(531, 132);
            this.tecMarketContract.SupportsSorting = true;
            this.tecMarketContract.TabIndex = 17;
            this.tecMarketContract.Load += new System.EventHandler(this.tecMarketContract_Load);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panelDiscountCardInfo);
            this.panel4.Controls.Add(this.lblSummary);
            this.panel4.Controls.Add(this.lblGoodsNameCountValue);
            this.panel4.Controls.Add(this.lblSumDiscountValue);
            this.panel4.Controls.Add(this.lblSumDiscount);
            this.panel4.Controls.Add(this.lblUnitCountValue);
            this.panel4.Controls.Add(this.lblUnitCount);
            this.panel4.Controls.Add(this.lblGoodsNameCount);
            this.panel4.Controls.Add(this.panelPrevChequeInfo);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(618, 132);
            this.panel4.TabIndex = 18;
            // 
            // panelDiscountCardInfo
            // 
            this.panelDiscountCardInfo.Controls.Add(this.lstDiscount);
            this.panelDiscountCardInfo.Controls.Add(this.label2);
            this.panelDiscountCardInfo.Location = new System.Drawing.Point(0, 38);
            this.panelDiscountCardInfo.Name = "panelDiscountCardInfo";
            this.panelDiscountCardInfo.Size = new System.Drawing.Size(613, 90);
            this.panelDiscountCardInfo.TabIndex = 20;
            // 
            // lstDiscount
            // 
            this.lstDiscount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstDiscount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstDiscount.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstDiscount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstDiscount.FormattingEnabled = true;
            this.lstDiscount.HorizontalScrollbar = true;
            this.lstDiscount.ItemHeight = 16;
            this.lstDiscount.Location = new System.Drawing.Point(0, 18);
            this.lstDiscount.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lstDiscount.Name = "lstDiscount";
            this.lstDiscount.Size = new System.Drawing.Size(613, 72);
            this.lstDiscount.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.label2.Size = new System.Drawing.Size(613, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "ИНФОРМАЦИЯ О СКИДКАХ";
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblSummary.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblSummary.Location = new System.Drawing.Point(467, 9);
            this.lblSummary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(108, 16);
            this.lblSummary.TabIndex = 13;
            this.lblSummary.Text = "Итого по чеку:";
            this.lblSummary.Visible = false;
            // 
            // lblGoodsNameCountValue
            // 
            this.lblGoodsNameCountValue.AutoSize = true;
            this.lblGoodsNameCountValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblGoodsNameCountValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGoodsNameCountValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblGoodsNameCountValue.Location = new System.Drawing.Point(97, 9);
            this.lblGoodsNameCountValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGoodsNameCountValue.Name = "lblGoodsNameCountValue";
            this.lblGoodsNameCountValue.Size = new System.Drawing.Size(16, 16);
            this.lblGoodsNameCountValue.TabIndex = 15;
            this.lblGoodsNameCountValue.Text = "0";
            // 
            // lblSumDiscountValue
            // 
            this.lblSumDiscountValue.AutoSize = true;
            this.lblSumDiscountValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblSumDiscountValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSumDiscountValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblSumDiscountValue.Location = new System.Drawing.Point(411, 9);
            this.lblSumDiscountValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSumDiscountValue.Name = "lblSumDiscountValue";
            this.lblSumDiscountValue.Size = new System.Drawing.Size(36, 16);
            this.lblSumDiscountValue.TabIndex = 11;
            this.lblSumDiscountValue.Text = "0,00";
            this.lblSumDiscountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSumDiscount
            // 
            this.lblSumDiscount.AutoSize = true;
            this.lblSumDiscount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblSumDiscount.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSumDiscount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblSumDiscount.Location = new System.Drawing.Point(279, 9);
            this.lblSumDiscount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSumDiscount.Name = "lblSumDiscount";
            this.lblSumDiscount.Size = new System.Drawing.Size(128, 16);
            this.lblSumDiscount.TabIndex = 11;
            this.lblSumDiscount.Text = "СУММА СКИДКИ:";
            // 
            // lblUnitCountValue
            // 
            this.lblUnitCountValue.AutoSize = true;
            this.lblUnitCountValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblUnitCountValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUnitCountValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblUnitCountValue.Location = new System.Drawing.Point(228, 9);
            this.lblUnitCountValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUnitCountValue.Name = "lblUnitCountValue";
            this.lblUnitCountValue.Size = new System.Drawing.Size(16, 16);
            this.lblUnitCountValue.TabIndex = 16;
            this.lblUnitCountValue.Text = "0";
            // 
            // lblUnitCount
            // 
            this.lblUnitCount.AutoSize = true;
            this.lblUnitCount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblUnitCount.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUnitCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblUnitCount.Location = new System.Drawing.Point(153, 9);
            this.lblUnitCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUnitCount.Name = "lblUnitCount";
            this.lblUnitCount.Size = new System.Drawing.Size(71, 16);
            this.lblUnitCount.TabIndex = 12;
            this.lblUnitCount.Text = "ЕДИНИЦ:";
            // 
            // lblGoodsNameCount
            // 
            this.lblGoodsNameCount.AutoSize = true;
            this.lblGoodsNameCount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblGoodsNameCount.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGoodsNameCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblGoodsNameCount.Location = new System.Drawing.Point(11, 9);
            this.lblGoodsNameCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGoodsNameCount.Name = "lblGoodsNameCount";
            this.lblGoodsNameCount.Size = new System.Drawing.Size(82, 16);
            this.lblGoodsNameCount.TabIndex = 14;
            this.lblGoodsNameCount.Text = "ПОЗИЦИЙ:";
            // 
            // panelPrevChequeInfo
            // 
            this.panelPrevChequeInfo.Controls.Add(this.flowLayoutPanel1);
            this.panelPrevChequeInfo.Controls.Add(this.armLabel1);
            this.panelPrevChequeInfo.Location = new System.Drawing.Point(0, 38);
            this.panelPrevChequeInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelPrevChequeInfo.Name = "panelPrevChequeInfo";
            this.panelPrevChequeInfo.Size = new System.Drawing.Size(613, 90);
            this.panelPrevChequeInfo.TabIndex = 21;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.prevChequeSumValue);
            this.flowLayoutPanel1.Controls.Add(this.prevReciveValue);
            this.flowLayoutPanel1.Controls.Add(this.prevChangeValue);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 18);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(613, 72);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // prevChequeSumValue
            // 
            this.prevChequeSumValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.prevChequeSumValue.LabelText = "СУММА К ОПЛАТЕ";
            this.prevChequeSumValue.Location = new System.Drawing.Point(0, 3);
            this.prevChequeSumValue.Margin = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.prevChequeSumValue.Name = "prevChequeSumValue";
            this.prevChequeSumValue.Size = new System.Drawing.Size(200, 70);
            this.prevChequeSumValue.TabIndex = 0;
            this.prevChequeSumValue.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            // 
            // prevReciveValue
            // 
            this.prevReciveValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.prevReciveValue.LabelText = "ПОЛУЧЕНО";
            this.prevReciveValue.Location = new System.Drawing.Point(204, 3);
            this.prevReciveValue.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.prevReciveValue.Name = "prevReciveValue";
            this.prevReciveValue.Size = new System.Drawing.Size(200, 70);
            this.prevReciveValue.TabIndex = 2;
            this.prevReciveValue.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            // 
            // prevChangeValue
            // 
            this.prevChangeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.prevChangeValue.LabelText = "СДАЧА";
            this.prevChangeValue.Location = new System.Drawing.Point(408, 3);
            this.prevChangeValue.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.prevChangeValue.Name = "prevChangeValue";
            this.prevChangeValue.Size = new System.Drawing.Size(200, 70);
            this.prevChangeValue.TabIndex = 1;
            this.prevChangeValue.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // armLabel1
            // 
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.armLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.armLabel1.Location = new System.Drawing.Point(0, 0);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.armLabel1.Size = new System.Drawing.Size(613, 18);
            this.armLabel1.TabIndex = 0;
            this.armLabel1.Text = "ИНФОРМАЦИЯ ПО ПРЕДЫДУЩЕМУ ЧЕКУ";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelChequeItems);
            this.panel2.Controls.Add(this.panelDisplayMessage);
            this.panel2.Controls.Add(this.panelMarketingSummary);
            this.panel2.Controls.Add(this.panelError);
            this.panel2.Controls.Add(this.panelSearch);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1149, 374);
            this.panel2.TabIndex = 23;
            // 
            // panelChequeItems
            // 
            this.panelChequeItems.Controls.Add(this.tableLayoutPanelCheque);
            this.panelChequeItems.Controls.Add(this.flowLayoutPanelGoodsDay);
            this.panelChequeItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChequeItems.Location = new System.Drawing.Point(0, 177);
            this.panelChequeItems.Name = "panelChequeItems";
            this.panelChequeItems.Size = new System.Drawing.Size(1149, 197);
            this.panelChequeItems.TabIndex = 31;
            // 
            // tableLayoutPanelCheque
            // 
            this.tableLayoutPanelCheque.ColumnCount = 2;
            this.tableLayoutPanelCheque.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCheque.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCheque.Controls.Add(this.scChequeItemsGrids, 0, 0);
            this.tableLayoutPanelCheque.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCheque.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCheque.Name = "tableLayoutPanelCheque";
            this.tableLayoutPanelCheque.RowCount = 1;
            this.tableLayoutPanelCheque.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCheque.Size = new System.Drawing.Size(1149, 197);
            this.tableLayoutPanelCheque.TabIndex = 14;
            // 
            // scChequeItemsGrids
            // 
            this.scChequeItemsGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scChequeItemsGrids.Location = new System.Drawing.Point(3, 3);
            this.scChequeItemsGrids.Name = "scChequeItemsGrids";
            this.scChequeItemsGrids.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scChequeItemsGrids.Panel1
            // 
            this.scChequeItemsGrids.Panel1.Controls.Add(this.tableLayoutChequeItem);
            // 
            // scChequeItemsGrids.Panel2
            // 
            this.scChequeItemsGrids.Panel2.Controls.Add(this.grdReplacement);
            this.scChequeItemsGrids.Panel2.Controls.Add(this.armLabel2);
            this.scChequeItemsGrids.Size = new System.Drawing.Size(1123, 191);
            this.scChequeItemsGrids.SplitterDistance = 114;
            this.scChequeItemsGrids.TabIndex = 0;
            // 
            // tableLayoutChequeItem
            // 
            this.tableLayoutChequeItem.ColumnCount = 1;
            this.tableLayoutChequeItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutChequeItem.Controls.Add(this.armTableRecommendations, 0, 2);
            this.tableLayoutChequeItem.Controls.Add(this.splitContainerControlChequeItems, 0, 0);
            this.tableLayoutChequeItem.Controls.Add(this.richTextBoxMessages, 0, 1);
            this.tableLayoutChequeItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutChequeItem.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutChequeItem.Name = "tableLayoutChequeItem";
            this.tableLayoutChequeItem.RowCount = 3;
            this.tableLayoutChequeItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutChequeItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutChequeItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutChequeItem.Size = new System.Drawing.Size(1123, 114);
            this.tableLayoutChequeItem.TabIndex = 14;
            // 
            // armTableRecommendations
            // 
            this.armTableRecommendations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.armTableRecommendations.ApplyMarginSortByDefault = false;
            this.armTableRecommendations.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.armTableRecommendations.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armTableRecommendations.DataSource = null;
            this.armTableRecommendations.Disabled = false;
            this.armTableRecommendations.DoNotUseCustomRowHeader = true;
            this.armTableRecommendations.Location = new System.Drawing.Point(3, 117);
            this.armTableRecommendations.Mnemocode = "RECOMMENDATIONS";
            this.armTableRecommendations.Name = "armTableRecommendations";
            this.armTableRecommendations.ObjectList = null;
            this.armTableRecommendations.SearchingEnabled = false;
            this.armTableRecommendations.Size = new System.Drawing.Size(1117, 1);
            this.armTableRecommendations.SupportsSorting = true;
            this.armTableRecommendations.TabIndex = 16;
            // 
            // splitContainerControlChequeItems
            // 
            this.splitContainerControlChequeItems.Collapsed = true;
            this.splitContainerControlChequeItems.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControlChequeItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControlChequeItems.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControlChequeItems.Horizontal = false;
            this.splitContainerControlChequeItems.Location = new System.Drawing.Point(3, 3);
            this.splitContainerControlChequeItems.Name = "splitContainerControlChequeItems";
            // 
            // splitContainerControlChequeItems.Panel1
            // 
            this.splitContainerControlChequeItems.Panel1.Controls.Add(this.grdChequeItems);
            this.splitContainerControlChequeItems.Panel1.MinSize = 200;
            // 
            // splitContainerControlChequeItems.Panel2
            // 
            this.splitContainerControlChequeItems.Panel2.Controls.Add(this.ucKizGrid);
            this.splitContainerControlChequeItems.Panel2.MinSize = 100;
            this.splitContainerControlChequeItems.Size = new System.Drawing.Size(1117, 108);
            this.splitContainerControlChequeItems.SplitterPosition = 75;
            this.splitContainerControlChequeItems.TabIndex = 38;
            // 
            // grdChequeItems
            // 
            this.grdChequeItems.ApplyMarginSortByDefault = false;
            this.grdChequeItems.BackColor = System.Drawing.SystemColors.Window;
            this.grdChequeItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.grdChequeItems.DataSource = null;
            this.grdChequeItems.Disabled = false;
            this.grdChequeItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdChequeItems.DoNotUseCustomRowHeader = true;
            this.grdChequeItems.Location = new System.Drawing.Point(0, 0);
            this.grdChequeItems.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grdChequeItems.Mnemocode = "CHEQUE_ITEM_SALE_CHEQUE";
            this.grdChequeItems.Name = "grdChequeItems";
            this.grdChequeItems.ObjectList = null;
            this.grdChequeItems.SearchingEnabled = false;
            this.grdChequeItems.Size = new System.Drawing.Size(1117, 103);
            this.grdChequeItems.SupportsSorting = true;
            this.grdChequeItems.TabIndex = 14;
            this.grdChequeItems.TabStop = false;
            // 
            // ucKizGrid
            // 
            this.ucKizGrid.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ucKizGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKizGrid.Location = new System.Drawing.Point(0, 0);
            this.ucKizGrid.Name = "ucKizGrid";
            this.ucKizGrid.Size = new System.Drawing.Size(0, 0);
            this.ucKizGrid.TabIndex = 0;
            // 
            // richTextBoxMessages
            // 
            this.richTextBoxMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.richTextBoxMessages.Location = new System.Drawing.Point(3, 117);
            this.richTextBoxMessages.Name = "richTextBoxMessages";
            this.richTextBoxMessages.Size = new System.Drawing.Size(1117, 1);
            this.richTextBoxMessages.TabIndex = 15;
            this.richTextBoxMessages.Text = "";
            // 
            // grdReplacement
            // 
            this.grdReplacement.ApplyMarginSortByDefault = false;
            this.grdReplacement.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdReplacement.DataSource = null;
            this.grdReplacement.Disabled = false;
            this.grdReplacement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReplacement.DoNotUseCustomRowHeader = true;
            this.grdReplacement.Location = new System.Drawing.Point(0, 16);
            this.grdReplacement.Mnemocode = "CATEGORICAL_GROUPS";
            this.grdReplacement.Name = "grdReplacement";
            this.grdReplacement.ObjectList = null;
            this.grdReplacement.SearchingEnabled = false;
            this.grdReplacement.Size = new System.Drawing.Size(1123, 57);
            this.grdReplacement.SupportsSorting = true;
            this.grdReplacement.TabIndex = 32;
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new System.Drawing.Point(0, 0);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new System.Drawing.Size(103, 16);
            this.armLabel2.TabIndex = 31;
            this.armLabel2.Text = "Список замен:";
            // 
            // flowLayoutPanelGoodsDay
            // 
            this.flowLayoutPanelGoodsDay.AutoScroll = true;
            this.flowLayoutPanelGoodsDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelGoodsDay.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelGoodsDay.Name = "flowLayoutPanelGoodsDay";
            this.flowLayoutPanelGoodsDay.Size = new System.Drawing.Size(1149, 197);
            this.flowLayoutPanelGoodsDay.TabIndex = 12;
            this.flowLayoutPanelGoodsDay.Visible = false;
            // 
            // panelDisplayMessage
            // 
            this.panelDisplayMessage.Controls.Add(this.btnCloseMessage);
            this.panelDisplayMessage.Controls.Add(this.lblDisplayMessage);
            this.panelDisplayMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDisplayMessage.Location = new System.Drawing.Point(0, 160);
            this.panelDisplayMessage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelDisplayMessage.Name = "panelDisplayMessage";
            this.panelDisplayMessage.Size = new System.Drawing.Size(1149, 17);
            this.panelDisplayMessage.TabIndex = 23;
            this.panelDisplayMessage.Visible = false;
            // 
            // btnCloseMessage
            // 
            this.btnCloseMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.btnCloseMessage.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCloseMessage.FlatAppearance.BorderSize = 0;
            this.btnCloseMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseMessage.Image = global::ralraRex.ARMCasherNew.Properties.Resources.close_button;
            this.btnCloseMessage.Location = new System.Drawing.Point(1132, 0);
            this.btnCloseMessage.Margin = new System.Windows.Forms.Padding(0);
            this.btnCloseMessage.Name = "btnCloseMessage";
            this.btnCloseMessage.Size = new System.Drawing.Size(17, 17);
            this.btnCloseMessage.TabIndex = 21;
            this.btnCloseMessage.UseVisualStyleBackColor = false;
            this.btnCloseMessage.Click += new System.EventHandler(this.btnCloseMessage_Click);
            // 
            // lblDisplayMessage
            // 
            this.lblDisplayMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblDisplayMessage.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblDisplayMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDisplayMessage.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDisplayMessage.ForeColor = System.Drawing.Color.White;
            this.lblDisplayMessage.Location = new System.Drawing.Point(0, 0);
            this.lblDisplayMessage.Margin = new System.Windows.Forms.Padding(2);
            this.lblDisplayMessage.Name = "lblDisplayMessage";
            this.lblDisplayMessage.Size = new System.Drawing.Size(1149, 17);
            this.lblDisplayMessage.TabIndex = 20;
            this.lblDisplayMessage.Text = "ОПОВЕЩЕНИЕ";
            this.lblDisplayMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDisplayMessage.Click += new System.EventHandler(this.lblDisplayMessage_Click);
            // 
            // panelMarketingSummary
            // 
            this.panelMarketingSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMarketingSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMarketingSummary.Location = new System.Drawing.Point(0, 160);
            this.panelMarketingSummary.Name = "panelMarketingSummary";
            this.panelMarketingSummary.Size = new System.Drawing.Size(1149, 214);
            this.panelMarketingSummary.TabIndex = 23;
            // 
            // panelError
            // 
            this.panelError.Controls.Add(this.lblErrorText);
            this.panelError.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelError.Location = new System.Drawing.Point(0, 143);
            this.panelError.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelError.Name = "panelError";
            this.panelError.Size = new System.Drawing.Size(1149, 17);
            this.panelError.TabIndex = 22;
            // 
            // lblErrorText
            // 
            this.lblErrorText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(25)))), ((int)(((byte)(0)))));
            this.lblErrorText.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblErrorText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblErrorText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblErrorText.ForeColor = System.Drawing.Color.White;
            this.lblErrorText.Location = new System.Drawing.Point(0, 0);
            this.lblErrorText.Margin = new System.Windows.Forms.Padding(2);
            this.lblErrorText.Name = "lblErrorText";
            this.lblErrorText.Size = new System.Drawing.Size(1149, 17);
            this.lblErrorText.TabIndex = 20;
            this.lblErrorText.Text = "ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА ОШИБКА";
            this.lblErrorText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.armLabelInternetOrdersStateStatistic);
            this.panelSearch.Controls.Add(this.linkLabelIndicators);
            this.panelSearch.Controls.Add(this.pictureBoxSecondMonitor);
            this.panelSearch.Controls.Add(this.lblSecondMonitor);
            this.panelSearch.Controls.Add(this.panelLogo);
            this.panelSearch.Controls.Add(this.lblRobotUnloadState);
            this.panelSearch.Controls.Add(this.pbRobotConnected);
            this.panelSearch.Controls.Add(this.lblRobotState);
            this.panelSearch.Controls.Add(this.animatedThrobber);
            this.panelSearch.Controls.Add(this.pbUnloadRobot);
            this.panelSearch.Controls.Add(this.flowLayoutPanel);
            this.panelSearch.Controls.Add(this.pictureBox);
            this.panelSearch.Controls.Add(this.txtSearch);
            this.panelSearch.Controls.Add(this.labelSearch);
            this.panelSearch.Controls.Add(this.lblOnlineState);
            this.panelSearch.Controls.Add(this.labelCurrentUserBonus);
            this.panelSearch.Controls.Add(this.labelCurrentUser);
            this.panelSearch.Controls.Add(this.labelOFDStatus);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(124)))), ((int)(((byte)(185)))));
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(1149, 143);
            this.panelSearch.TabIndex = 21;
            // 
            // armLabelInternetOrdersStateStatistic
            // 
            this.armLabelInternetOrdersStateStatistic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.armLabelInternetOrdersStateStatistic.AutoSize = true;
            this.armLabelInternetOrdersStateStatistic.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabelInternetOrdersStateStatistic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabelInternetOrdersStateStatistic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(186)))), ((int)(((byte)(11)))));
            this.armLabelInternetOrdersStateStatistic.Location = new System.Drawing.Point(988, 91);
            this.armLabelInternetOrdersStateStatistic.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.armLabelInternetOrdersStateStatistic.Name = "armLabelInternetOrdersStateStatistic";
            this.armLabelInternetOrdersStateStatistic.Size = new System.Drawing.Size(131, 16);
            this.armLabelInternetOrdersStateStatistic.TabIndex = 37;
            this.armLabelInternetOrdersStateStatistic.Text = "Интернет-заказы:";
            // 
            // linkLabelIndicators
            // 
            this.linkLabelIndicators.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelIndicators.AutoEllipsis = true;
            this.linkLabelIndicators.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabelIndicators.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(186)))), ((int)(((byte)(11)))));
            this.linkLabelIndicators.Location = new System.Drawing.Point(977, 64);
            this.linkLabelIndicators.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabelIndicators.Name = "linkLabelIndicators";
            this.linkLabelIndicators.Size = new System.Drawing.Size(172, 23);
            superToolTip1.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipTitleItem1.Text = "Показатели аптеки";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.MaxWidth = ((int)(1000));
            this.toolTipController.SetSuperTip(this.linkLabelIndicators, superToolTip1);
            this.linkLabelIndicators.TabIndex = 30;
            this.linkLabelIndicators.TabStop = true;
            this.linkLabelIndicators.Text = "Показатели аптеки";
            this.linkLabelIndicators.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelIndicators.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelIndicators_LinkClicked);
            // 
            // pictureBoxSecondMonitor
            // 
            this.pictureBoxSecondMonitor.Location = new System.Drawing.Point(632, 33);
            this.pictureBoxSecondMonitor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBoxSecondMonitor.Name = "pictureBoxSecondMonitor";
            this.pictureBoxSecondMonitor.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxSecondMonitor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxSecondMonitor.TabIndex = 35;
            this.pictureBoxSecondMonitor.TabStop = false;
            this.pictureBoxSecondMonitor.Click += new System.EventHandler(this.pictureBoxSecondMonitor_Click);
            // 
            // lblSecondMonitor
            // 
            this.lblSecondMonitor.AutoSize = true;
            this.lblSecondMonitor.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblSecondMonitor.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSecondMonitor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(186)))), ((int)(((byte)(11)))));
            this.lblSecondMonitor.Location = new System.Drawing.Point(652, 33);
            this.lblSecondMonitor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecondMonitor.Name = "lblSecondMonitor";
            this.lblSecondMonitor.Size = new System.Drawing.Size(246, 16);
            this.lblSecondMonitor.TabIndex = 36;
            this.lblSecondMonitor.Text = "СКРЫТЫЙ ПОКАЗ НА 2-М ЭКРАНЕ";
            this.lblSecondMonitor.Click += new System.EventHandler(this.lblSecondMonitor_Click);
            // 
            // panelLogo
            // 
            this.panelLogo.Controls.Add(this.panelLogoInside);
            this.panelLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLogo.Location = new System.Drawing.Point(1001, 58);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new System.Drawing.Size(148, 85);
            this.panelLogo.TabIndex = 34;
            // 
            // panelLogoInside
            // 
            this.panelLogoInside.Controls.Add(this.pictureBoxLogoProapteka);
            this.panelLogoInside.Controls.Add(this.pictureBoxLogoMyHealth);
            this.panelLogoInside.Controls.Add(this.pictureBoxLogoCoin);
            this.panelLogoInside.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLogoInside.Location = new System.Drawing.Point(0, 51);
            this.panelLogoInside.Name = "panelLogoInside";
            this.panelLogoInside.Size = new System.Drawing.Size(148, 34);
            this.panelLogoInside.TabIndex = 37;
            // 
            // pictureBoxLogoProapteka
            // 
            this.pictureBoxLogoProapteka.BackgroundImage = global::ralraRex.ARMCasherNew.Properties.Resources.LogoProaptekaBlue32;
            this.pictureBoxLogoProapteka.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogoProapteka.Location = new System.Drawing.Point(12, -1);
            this.pictureBoxLogoProapteka.Name = "pictureBoxLogoProapteka";
            this.pictureBoxLogoProapteka.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxLogoProapteka.TabIndex = 39;
            this.pictureBoxLogoProapteka.TabStop = false;
            // 
            // pictureBoxLogoMyHealth
            // 
            this.pictureBoxLogoMyHealth.BackgroundImage = global::ralraRex.ARMCasherNew.Properties.Resources.LogoMyHealth32;
            this.pictureBoxLogoMyHealth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogoMyHealth.Location = new System.Drawing.Point(64, 1);
            this.pictureBoxLogoMyHealth.Name = "pictureBoxLogoMyHealth";
            this.pictureBoxLogoMyHealth.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxLogoMyHealth.TabIndex = 38;
            this.pictureBoxLogoMyHealth.TabStop = false;
            // 
            // pictureBoxLogoCoin
            // 
            this.pictureBoxLogoCoin.BackgroundImage = global::ralraRex.ARMCasherNew.Properties.Resources.LogoCoin32;
            this.pictureBoxLogoCoin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogoCoin.Location = new System.Drawing.Point(115, 0);
            this.pictureBoxLogoCoin.Name = "pictureBoxLogoCoin";
            this.pictureBoxLogoCoin.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxLogoCoin.TabIndex = 37;
            this.pictureBoxLogoCoin.TabStop = false;
            // 
            // lblRobotUnloadState
            // 
            this.lblRobotUnloadState.AutoSize = true;
            this.lblRobotUnloadState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblRobotUnloadState.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblRobotUnloadState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblRobotUnloadState.Location = new System.Drawing.Point(836, 64);
            this.lblRobotUnloadState.Name = "lblRobotUnloadState";
            this.lblRobotUnloadState.Size = new System.Drawing.Size(29, 16);
            this.lblRobotUnloadState.TabIndex = 25;
            this.lblRobotUnloadState.Text = "OK";
            this.lblRobotUnloadState.Visible = false;
            // 
            // pbRobotConnected
            // 
            this.pbRobotConnected.Location = new System.Drawing.Point(632, 58);
            this.pbRobotConnected.Name = "pbRobotConnected";
            this.pbRobotConnected.Size = new System.Drawing.Size(16, 16);
            this.pbRobotConnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbRobotConnected.TabIndex = 29;
            this.pbRobotConnected.TabStop = false;
            this.pbRobotConnected.Visible = false;
            // 
            // lblRobotState
            // 
            this.lblRobotState.AutoSize = true;
            this.lblRobotState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblRobotState.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblRobotState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.lblRobotState.Location = new System.Drawing.Point(652, 58);
            this.lblRobotState.Name = "lblRobotState";
            this.lblRobotState.Size = new System.Drawing.Size(157, 16);
            this.lblRobotState.TabIndex = 30;
            this.lblRobotState.Text = "РОБОТ НЕДОСТУПЕН";
            this.lblRobotState.Visible = false;
            // 
            // animatedThrobber
            // 
            this.animatedThrobber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.animatedThrobber.InnerCircleRadius = 6;
            this.animatedThrobber.Location = new System.Drawing.Point(810, 62);
            this.animatedThrobber.Name = "animatedThrobber";
            this.animatedThrobber.NumberOfSpoke = 10;
            this.animatedThrobber.OuterCircleRadius = 8;
            this.animatedThrobber.Size = new System.Drawing.Size(20, 20);
            this.animatedThrobber.SpokeThickness = 3;
            this.animatedThrobber.TabIndex = 26;
            this.animatedThrobber.TabStop = true;
            this.animatedThrobber.Visible = false;
            // 
            // pbUnloadRobot
            // 
            this.pbUnloadRobot.Location = new System.Drawing.Point(810, 62);
            this.pbUnloadRobot.Name = "pbUnloadRobot";
            this.pbUnloadRobot.Size = new System.Drawing.Size(20, 20);
            this.pbUnloadRobot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbUnloadRobot.TabIndex = 24;
            this.pbUnloadRobot.TabStop = false;
            this.pbUnloadRobot.Visible = false;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.SumInfoLabel);
            this.flowLayoutPanel.Controls.Add(this.ReciveInfoLabel);
            this.flowLayoutPanel.Controls.Add(this.ChangeInfoLabel);
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 35);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(613, 79);
            this.flowLayoutPanel.TabIndex = 24;
            // 
            // SumInfoLabel
            // 
            this.SumInfoLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.SumInfoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.SumInfoLabel.LabelText = "СУММА К ОПЛАТЕ";
            this.SumInfoLabel.Location = new System.Drawing.Point(0, 3);
            this.SumInfoLabel.Margin = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.SumInfoLabel.Name = "SumInfoLabel";
            this.SumInfoLabel.Size = new System.Drawing.Size(200, 78);
            this.SumInfoLabel.TabIndex = 0;
            this.SumInfoLabel.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            // 
            // ReciveInfoLabel
            // 
            this.ReciveInfoLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.ReciveInfoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.ReciveInfoLabel.LabelText = "ПОЛУЧЕНО";
            this.ReciveInfoLabel.Location = new System.Drawing.Point(204, 3);
            this.ReciveInfoLabel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ReciveInfoLabel.Name = "ReciveInfoLabel";
            this.ReciveInfoLabel.Size = new System.Drawing.Size(200, 78);
            this.ReciveInfoLabel.TabIndex = 1;
            this.ReciveInfoLabel.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            // 
            // ChangeInfoLabel
            // 
            this.ChangeInfoLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.ChangeInfoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.ChangeInfoLabel.LabelText = "СДАЧА";
            this.ChangeInfoLabel.Location = new System.Drawing.Point(408, 3);
            this.ChangeInfoLabel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ChangeInfoLabel.Name = "ChangeInfoLabel";
            this.ChangeInfoLabel.Size = new System.Drawing.Size(200, 78);
            this.ChangeInfoLabel.TabIndex = 2;
            this.ChangeInfoLabel.TextBoxForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(632, 9);
            this.pictureBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(16, 16);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 17;
            this.pictureBox.TabStop = false;
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.EAN;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(0, 3);
            this.txtSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(608, 26);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.labelSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(124)))), ((int)(((byte)(185)))));
            this.labelSearch.Location = new System.Drawing.Point(2, 10);
            this.labelSearch.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(57, 16);
            this.labelSearch.TabIndex = 16;
            this.labelSearch.Text = "ПОИСК:";
            this.labelSearch.Visible = false;
            // 
            // lblOnlineState
            // 
            this.lblOnlineState.AutoSize = true;
            this.lblOnlineState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.lblOnlineState.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOnlineState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(186)))), ((int)(((byte)(11)))));
            this.lblOnlineState.Location = new System.Drawing.Point(652, 9);
            this.lblOnlineState.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOnlineState.Name = "lblOnlineState";
            this.lblOnlineState.Size = new System.Drawing.Size(106, 16);
            this.lblOnlineState.TabIndex = 18;
            this.lblOnlineState.Text = "ОТСОЕДИНЕН";
            // 
            // labelCurrentUserBonus
            // 
            this.labelCurrentUserBonus.AutoEllipsis = true;
            this.labelCurrentUserBonus.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCurrentUserBonus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCurrentUserBonus.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(186)))), ((int)(((byte)(11)))));
            this.labelCurrentUserBonus.Location = new System.Drawing.Point(0, 35);
            this.labelCurrentUserBonus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentUserBonus.Name = "labelCurrentUserBonus";
            this.labelCurrentUserBonus.Size = new System.Drawing.Size(1149, 23);
            this.labelCurrentUserBonus.TabIndex = 23;
            this.labelCurrentUserBonus.TabStop = true;
            this.labelCurrentUserBonus.Text = "КОШЕЛЕК: 0.00";
            this.labelCurrentUserBonus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.labelCurrentUserBonus, "Бонусы за текущий месяц.\r\nДля получения подробной информации нажмите на ссылку или" +
        " используйте сочетание клавиш Alt + L.");
            this.labelCurrentUserBonus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelCurrentUserBonus_LinkClicked);
            // 
            // labelCurrentUser
            // 
            this.labelCurrentUser.AutoEllipsis = true;
            this.labelCurrentUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.labelCurrentUser.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCurrentUser.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCurrentUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.labelCurrentUser.Location = new System.Drawing.Point(0, 0);
            this.labelCurrentUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentUser.Name = "labelCurrentUser";
            this.labelCurrentUser.Size = new System.Drawing.Size(1149, 35);
            this.labelCurrentUser.TabIndex = 16;
            this.labelCurrentUser.Text = "АДМИНИСТРАТОР";
            this.labelCurrentUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelOFDStatus
            // 
            this.labelOFDStatus.AutoSize = true;
            this.labelOFDStatus.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.labelOFDStatus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOFDStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.labelOFDStatus.Location = new System.Drawing.Point(629, 78);
            this.labelOFDStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelOFDStatus.Name = "labelOFDStatus";
            this.labelOFDStatus.Size = new System.Drawing.Size(40, 16);
            this.labelOFDStatus.TabIndex = 18;
            this.labelOFDStatus.Text = "ОФД";
            // 
            // panelMarketing
            // 
            this.panelMarketing.Controls.Add(this.panelRelatedGoods);
            this.panelMarketing.Controls.Add(this.panelItemDay);
            this.panelMarketing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMarketing.Location = new System.Drawing.Point(0, 0);
            this.panelMarketing.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelMarketing.Name = "panelMarketing";
            this.panelMarketing.Size = new System.Drawing.Size(90, 506);
            this.panelMarketing.TabIndex = 24;
            // 
            // panelRelatedGoods
            // 
            this.panelRelatedGoods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRelatedGoods.Controls.Add(this.panelRelatedGoodsStock);
            this.panelRelatedGoods.Controls.Add(this.label1);
            this.panelRelatedGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRelatedGoods.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelRelatedGoods.Location = new System.Drawing.Point(0, 100);
            this.panelRelatedGoods.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelRelatedGoods.Name = "panelRelatedGoods";
            this.panelRelatedGoods.Size = new System.Drawing.Size(90, 406);
            this.panelRelatedGoods.TabIndex = 2;
            // 
            // panelRelatedGoodsStock
            // 
            this.panelRelatedGoodsStock.BackColor = System.Drawing.Color.AliceBlue;
            this.panelRelatedGoodsStock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRelatedGoodsStock.Location = new System.Drawing.Point(0, 20);
            this.panelRelatedGoodsStock.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelRelatedGoodsStock.Name = "panelRelatedGoodsStock";
            this.panelRelatedGoodsStock.Size = new System.Drawing.Size(88, 384);
            this.panelRelatedGoodsStock.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "СОПУТСТВУЮЩИЕ ТОВАРЫ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelItemDay
            // 
            this.panelItemDay.BackColor = System.Drawing.SystemColors.Info;
            this.panelItemDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelItemDay.Controls.Add(this.labelGoodsDayCaption);
            this.panelItemDay.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItemDay.Location = new System.Drawing.Point(0, 0);
            this.panelItemDay.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelItemDay.Name = "panelItemDay";
            this.panelItemDay.Size = new System.Drawing.Size(90, 100);
            this.panelItemDay.TabIndex = 1;
            // 
            // labelGoodsDayCaption
            // 
            this.labelGoodsDayCaption.AutoEllipsis = true;
            this.labelGoodsDayCaption.BackColor = System.Drawing.Color.Silver;
            this.labelGoodsDayCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelGoodsDayCaption.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGoodsDayCaption.Location = new System.Drawing.Point(0, 0);
            this.labelGoodsDayCaption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelGoodsDayCaption.Name = "labelGoodsDayCaption";
            this.labelGoodsDayCaption.Size = new System.Drawing.Size(88, 20);
            this.labelGoodsDayCaption.TabIndex = 0;
            this.labelGoodsDayCaption.Text = "ТОВАР ДНЯ";
            this.labelGoodsDayCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(10, 10);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panel2);
            this.splitContainer.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelMarketing);
            this.splitContainer.Size = new System.Drawing.Size(1244, 506);
            this.splitContainer.SplitterDistance = 1149;
            this.splitContainer.SplitterWidth = 5;
            this.splitContainer.TabIndex = 26;
            // 
            // panelDiscount2MarketActions
            // 
            this.panelDiscount2MarketActions.Controls.Add(this.panel6);
            this.panelDiscount2MarketActions.Controls.Add(this.flpDiscount2MarketActions);
            this.panelDiscount2MarketActions.Controls.Add(this.label3);
            this.panelDiscount2MarketActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDiscount2MarketActions.Location = new System.Drawing.Point(10, 524);
            this.panelDiscount2MarketActions.Name = "panelDiscount2MarketActions";
            this.panelDiscount2MarketActions.Size = new System.Drawing.Size(1244, 70);
            this.panelDiscount2MarketActions.TabIndex = 28;
            this.panelDiscount2MarketActions.Visible = false;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 62);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1244, 8);
            this.panel6.TabIndex = 3;
            // 
            // flpDiscount2MarketActions
            // 
            this.flpDiscount2MarketActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpDiscount2MarketActions.Location = new System.Drawing.Point(0, 17);
            this.flpDiscount2MarketActions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.flpDiscount2MarketActions.MinimumSize = new System.Drawing.Size(0, 40);
            this.flpDiscount2MarketActions.Name = "flpDiscount2MarketActions";
            this.flpDiscount2MarketActions.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.flpDiscount2MarketActions.Size = new System.Drawing.Size(1244, 53);
            this.flpDiscount2MarketActions.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.label3.Size = new System.Drawing.Size(1244, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "АКЦИИ";
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(10, 516);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1244, 8);
            this.panel3.TabIndex = 2;
            // 
            // flyoutPanel
            // 
            this.flyoutPanel.Controls.Add(this.simpleButtonCloseFlyoutPanel);
            this.flyoutPanel.Controls.Add(this.progressPanelFlyout);
            this.flyoutPanel.Location = new System.Drawing.Point(382, 171);
            this.flyoutPanel.Name = "flyoutPanel";
            this.flyoutPanel.Operation = ralraRex.ARMCasherNew.Controls.FlyoutPanelOperation.None;
            this.flyoutPanel.OptionsBeakPanel.CloseOnOuterClick = false;
            this.flyoutPanel.OptionsButtonPanel.ButtonPanelHeight = 20;
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            toolTipItem2.Text = "Exit";
            superToolTip2.Items.Add(toolTipItem2);
            this.flyoutPanel.OptionsButtonPanel.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.Utils.PeekFormButton("Button", false, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Exit", -1, true, superToolTip2, true, false, true, "Exit", -1, false)});
            this.flyoutPanel.OptionsButtonPanel.ShowButtonPanel = true;
            this.flyoutPanel.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.flyoutPanel.ParentForm = this;
            this.flyoutPanel.Size = new System.Drawing.Size(500, 215);
            this.flyoutPanel.TabIndex = 29;
            this.flyoutPanel.TabStop = false;
            this.flyoutPanel.ButtonClick += new DevExpress.Utils.FlyoutPanelButtonClickEventHandler(this.flyoutPanel_ButtonClick);
            // 
            // simpleButtonCloseFlyoutPanel
            // 
            this.simpleButtonCloseFlyoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonCloseFlyoutPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.simpleButtonCloseFlyoutPanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCloseFlyoutPanel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCloseFlyoutPanel.ImageOptions.Image")));
            this.simpleButtonCloseFlyoutPanel.Location = new System.Drawing.Point(200, 177);
            this.simpleButtonCloseFlyoutPanel.Name = "simpleButtonCloseFlyoutPanel";
            this.simpleButtonCloseFlyoutPanel.Size = new System.Drawing.Size(100, 23);
            this.simpleButtonCloseFlyoutPanel.TabIndex = 4;
            this.simpleButtonCloseFlyoutPanel.TabStop = false;
            this.simpleButtonCloseFlyoutPanel.Text = "Закрыть";
            this.simpleButtonCloseFlyoutPanel.Click += new System.EventHandler(this.simpleButtonCloseFlyoutPanel_Click);
            // 
            // progressPanelFlyout
            // 
            this.progressPanelFlyout.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelFlyout.Appearance.Options.UseBackColor = true;
            this.progressPanelFlyout.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelFlyout.AppearanceCaption.Options.UseFont = true;
            this.progressPanelFlyout.AppearanceCaption.Options.UseTextOptions = true;
            this.progressPanelFlyout.AppearanceCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.progressPanelFlyout.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressPanelFlyout.AppearanceDescription.Options.UseFont = true;
            this.progressPanelFlyout.AppearanceDescription.Options.UseTextOptions = true;
            this.progressPanelFlyout.AppearanceDescription.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.progressPanelFlyout.BarAnimationElementThickness = 2;
            this.progressPanelFlyout.Caption = "";
            this.progressPanelFlyout.CaptionToDescriptionDistance = 10;
            this.progressPanelFlyout.Description = "";
            this.progressPanelFlyout.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressPanelFlyout.Location = new System.Drawing.Point(0, 20);
            this.progressPanelFlyout.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.progressPanelFlyout.Name = "progressPanelFlyout";
            this.progressPanelFlyout.Padding = new System.Windows.Forms.Padding(20);
            this.progressPanelFlyout.RingAnimationDiameter = ScanDuration;
            this.progressPanelFlyout.ShowToolTips = false;
            this.progressPanelFlyout.Size = new System.Drawing.Size(500, 154);
            this.progressPanelFlyout.TabIndex = 3;
            this.progressPanelFlyout.TabStop = false;
            this.progressPanelFlyout.Text = "123";
            this.progressPanelFlyout.UseWaitCursor = true;
            this.progressPanelFlyout.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // toolTipController
            // 
            this.toolTipController.AllowHtmlText = true;
            this.toolTipController.Appearance.Font = new System.Drawing.Font("Tahoma", 16.5F);
            this.toolTipController.Appearance.Options.UseFont = true;
            this.toolTipController.AppearanceTitle.Font = new System.Drawing.Font("Tahoma", 16.5F);
            this.toolTipController.AppearanceTitle.Options.UseFont = true;
            this.toolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.toolTipController_BeforeShow);
            // 
            // FrmSaleCheque
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(1264, 661);
            this.Controls.Add(this.flyoutPanel);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panelDiscount2MarketActions);
            this.Controls.Add(this.armStatusBar1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MinimumSize = new System.Drawing.Size(800, 599);
            this.Name = "FrmSaleCheque";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Продажа товара";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSaleCheque_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSaleCheque_FormClosed);
            this.Load += new System.EventHandler(this.FrmSellCheque_Load);
            this.Shown += new System.EventHandler(this.FrmSaleCheque_Shown);
            this.LocationChanged += new System.EventHandler(this.FrmSaleCheque_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.FrmSaleCheque_SizeChanged);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmSaleCheque_KeyPress);
            this.Controls.SetChildIndex(this.armStatusBar1, 0);
            this.Controls.SetChildIndex(this.panelDiscount2MarketActions, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.Controls.SetChildIndex(this.flyoutPanel, 0);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelDiscountCardInfo.ResumeLayout(false);
            this.panelPrevChequeInfo.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelChequeItems.ResumeLayout(false);
            this.tableLayoutPanelCheque.ResumeLayout(false);
            this.scChequeItemsGrids.Panel1.ResumeLayout(false);
            this.scChequeItemsGrids.Panel2.ResumeLayout(false);
            this.scChequeItemsGrids.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scChequeItemsGrids)).EndInit();
            this.scChequeItemsGrids.ResumeLayout(false);
            this.tableLayoutChequeItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlChequeItems)).EndInit();
            this.splitContainerControlChequeItems.ResumeLayout(false);
            this.panelDisplayMessage.ResumeLayout(false);
            this.panelError.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSecondMonitor)).EndInit();
            this.panelLogo.ResumeLayout(false);
            this.panelLogoInside.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoProapteka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoMyHealth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoCoin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRobotConnected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panelMarketing.ResumeLayout(false);
            this.panelRelatedGoods.ResumeLayout(false);
            this.panelItemDay.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelDiscount2MarketActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).EndInit();
            this.flyoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
