namespace ralraRex.ARMCasherNew.ScreenMultiManager
{
    partial class FormForSecondaryScreen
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
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.barCodeControl = new DevExpress.XtraEditors.BarCodeControl();
            this.labelAccessedBallMyHealth = new DevExpress.XtraEditors.LabelControl();
            this.labelTotalBallMyHealth = new DevExpress.XtraEditors.LabelControl();
            this.pbBallMyHealth = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gridCommonRecomendations = new DevExpress.XtraGrid.GridControl();
            this.gridViewCommonRecomendations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCommonRecomendationsGoodsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCommonRecomendationsPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPersonalSentence = new DevExpress.XtraGrid.GridControl();
            this.gridViewPersonalSentence = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPersonalSentenceGoodsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPersonalSentencePrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelFooter = new DevExpress.XtraEditors.PanelControl();
            this.labelControlChange = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTotalSum = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTotalSumTitle = new DevExpress.XtraEditors.LabelControl();
            this.labelControlChangeTitle = new DevExpress.XtraEditors.LabelControl();
            this.gridControlChequeInfo = new DevExpress.XtraGrid.GridControl();
            this.gridViewChequeInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGOODS_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQUANTITY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRICE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSUMM = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBallMyHealth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCommonRecomendations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCommonRecomendations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPersonalSentence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPersonalSentence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelFooter)).BeginInit();
            this.panelFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChequeInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChequeInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 450F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.barCodeControl, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelAccessedBallMyHealth, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.labelTotalBallMyHealth, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.pbBallMyHealth, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.pictureBox1, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.gridCommonRecomendations, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.gridPersonalSentence, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.panelFooter, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.gridControlChequeInfo, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1251, 570);
            this.tableLayoutPanel.TabIndex = 19;
            this.tableLayoutPanel.SizeChanged += new System.EventHandler(this.tableLayoutPanel_SizeChanged);
            // 
            // barCodeControl
            // 
            this.barCodeControl.AutoModule = true;
            this.barCodeControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.barCodeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barCodeControl.Location = new System.Drawing.Point(3, 118);
            this.barCodeControl.Name = "barCodeControl";
            this.barCodeControl.Padding = new System.Windows.Forms.Padding(10, 2, 10, 0);
            this.tableLayoutPanel.SetRowSpan(this.barCodeControl, 2);
            this.barCodeControl.ShowText = false;
            this.barCodeControl.Size = new System.Drawing.Size(137, 141);
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            qrCodeGenerator1.Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version4;
            this.barCodeControl.Symbology = qrCodeGenerator1;
            this.barCodeControl.TabIndex = 4;
            // 
            // labelAccessedBallMyHealth
            // 
            this.labelAccessedBallMyHealth.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelAccessedBallMyHealth.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelAccessedBallMyHealth.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelAccessedBallMyHealth.Appearance.Font = new System.Drawing.Font("Verdana", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAccessedBallMyHealth.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelAccessedBallMyHealth.Appearance.Options.UseBackColor = true;
            this.labelAccessedBallMyHealth.Appearance.Options.UseBorderColor = true;
            this.labelAccessedBallMyHealth.Appearance.Options.UseFont = true;
            this.labelAccessedBallMyHealth.Appearance.Options.UseForeColor = true;
            this.labelAccessedBallMyHealth.Appearance.Options.UseTextOptions = true;
            this.labelAccessedBallMyHealth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelAccessedBallMyHealth.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelAccessedBallMyHealth.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelAccessedBallMyHealth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelAccessedBallMyHealth.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelAccessedBallMyHealth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAccessedBallMyHealth.Location = new System.Drawing.Point(670, 201);
            this.labelAccessedBallMyHealth.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelAccessedBallMyHealth.Name = "labelAccessedBallMyHealth";
            this.labelAccessedBallMyHealth.Size = new System.Drawing.Size(578, 61);
            this.labelAccessedBallMyHealth.TabIndex = 33;
            this.labelAccessedBallMyHealth.Text = "Доступно для списания баллов: 0";
            // 
            // labelTotalBallMyHealth
            // 
            this.labelTotalBallMyHealth.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelTotalBallMyHealth.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelTotalBallMyHealth.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(82)))), ((int)(((byte)(205)))));
            this.labelTotalBallMyHealth.Appearance.Font = new System.Drawing.Font("Verdana", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTotalBallMyHealth.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelTotalBallMyHealth.Appearance.Options.UseBackColor = true;
            this.labelTotalBallMyHealth.Appearance.Options.UseBorderColor = true;
            this.labelTotalBallMyHealth.Appearance.Options.UseFont = true;
            this.labelTotalBallMyHealth.Appearance.Options.UseForeColor = true;
            this.labelTotalBallMyHealth.Appearance.Options.UseTextOptions = true;
            this.labelTotalBallMyHealth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelTotalBallMyHealth.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelTotalBallMyHealth.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelTotalBallMyHealth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelTotalBallMyHealth.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelTotalBallMyHealth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTotalBallMyHealth.Location = new System.Drawing.Point(220, 201);
            this.labelTotalBallMyHealth.Margin = new System.Windows.Forms.Padding(0);
            this.labelTotalBallMyHealth.Name = "labelTotalBallMyHealth";
            this.labelTotalBallMyHealth.Size = new System.Drawing.Size(450, 61);
            this.labelTotalBallMyHealth.TabIndex = 32;
            this.labelTotalBallMyHealth.Text = "Баллы \"Моё здоровье\": 10000";
            // 
            // pbBallMyHealth
            // 
            this.pbBallMyHealth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbBallMyHealth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbBallMyHealth.Image = global::ralraRex.ARMCasherNew.Properties.Resources.MyHealth;
            this.pbBallMyHealth.Location = new System.Drawing.Point(146, 201);
            this.pbBallMyHealth.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pbBallMyHealth.Name = "pbBallMyHealth";
            this.pbBallMyHealth.Size = new System.Drawing.Size(74, 61);
            this.pbBallMyHealth.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbBallMyHealth.TabIndex = 28;
            this.pbBallMyHealth.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tableLayoutPanel.SetColumnSpan(this.pictureBox1, 4);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(3, 427);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1245, 143);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // gridCommonRecomendations
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gridCommonRecomendations, 4);
            this.gridCommonRecomendations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCommonRecomendations.Location = new System.Drawing.Point(3, 346);
            this.gridCommonRecomendations.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.gridCommonRecomendations.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridCommonRecomendations.MainView = this.gridViewCommonRecomendations;
            this.gridCommonRecomendations.Name = "gridCommonRecomendations";
            this.gridCommonRecomendations.Size = new System.Drawing.Size(1245, 75);
            this.gridCommonRecomendations.TabIndex = 22;
            this.gridCommonRecomendations.TabStop = false;
            this.gridCommonRecomendations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCommonRecomendations});
            // 
            // gridViewCommonRecomendations
            // 
            this.gridViewCommonRecomendations.ActiveFilterEnabled = false;
            this.gridViewCommonRecomendations.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewCommonRecomendations.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridViewCommonRecomendations.Appearance.ColumnFilterButtonActive.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewCommonRecomendations.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            this.gridViewCommonRecomendations.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewCommonRecomendations.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewCommonRecomendations.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewCommonRecomendations.Appearance.FooterPanel.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Bold);
            this.gridViewCommonRecomendations.Appearance.FooterPanel.Options.UseFont = true;
            this.gridViewCommonRecomendations.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewCommonRecomendations.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewCommonRecomendations.Appearance.Row.Font = new System.Drawing.Font("Georgia", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewCommonRecomendations.Appearance.Row.Options.UseFont = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.BackColor = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.BackColor2 = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.BorderColor = System.Drawing.Color.White;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Font = new System.Drawing.Font("Tahoma", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewCommonRecomendations.Appearance.ViewCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Options.UseBackColor = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Options.UseBorderColor = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Options.UseFont = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Options.UseForeColor = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridViewCommonRecomendations.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridViewCommonRecomendations.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewCommonRecomendations.ColumnPanelRowHeight = 30;
            this.gridViewCommonRecomendations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCommonRecomendationsGoodsName,
            this.colCommonRecomendationsPrice});
            this.gridViewCommonRecomendations.GridControl = this.gridCommonRecomendations;
            this.gridViewCommonRecomendations.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewCommonRecomendations.Name = "gridViewCommonRecomendations";
            this.gridViewCommonRecomendations.OptionsBehavior.Editable = false;
            this.gridViewCommonRecomendations.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gridViewCommonRecomendations.OptionsBehavior.ReadOnly = true;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowFilter = false;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowGroup = false;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewCommonRecomendations.OptionsCustomization.AllowSort = false;
            this.gridViewCommonRecomendations.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewCommonRecomendations.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCommonRecomendations.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewCommonRecomendations.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewCommonRecomendations.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridViewCommonRecomendations.OptionsFind.AllowFindPanel = false;
            this.gridViewCommonRecomendations.OptionsHint.ShowCellHints = false;
            this.gridViewCommonRecomendations.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewCommonRecomendations.OptionsHint.ShowFooterHints = false;
            this.gridViewCommonRecomendations.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewCommonRecomendations.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewCommonRecomendations.OptionsMenu.EnableColumnMenu = false;
            this.gridViewCommonRecomendations.OptionsMenu.EnableFooterMenu = false;
            this.gridViewCommonRecomendations.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewCommonRecomendations.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewCommonRecomendations.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewCommonRecomendations.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewCommonRecomendations.OptionsMenu.ShowSplitItem = false;
            this.gridViewCommonRecomendations.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridViewCommonRecomendations.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCommonRecomendations.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewCommonRecomendations.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewCommonRecomendations.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewCommonRecomendations.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewCommonRecomendations.OptionsView.RowAutoHeight = true;
            this.gridViewCommonRecomendations.OptionsView.ShowDetailButtons = false;
            this.gridViewCommonRecomendations.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCommonRecomendations.OptionsView.ShowGroupPanel = false;
            this.gridViewCommonRecomendations.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCommonRecomendations.OptionsView.ShowIndicator = false;
            this.gridViewCommonRecomendations.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCommonRecomendations.OptionsView.ShowViewCaption = true;
            this.gridViewCommonRecomendations.PaintStyleName = "Web";
            this.gridViewCommonRecomendations.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridViewCommonRecomendations.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewCommonRecomendations.ViewCaption = "Общие рекомендации";
            // 
            // colCommonRecomendationsGoodsName
            // 
            this.colCommonRecomendationsGoodsName.AppearanceCell.Options.UseTextOptions = true;
            this.colCommonRecomendationsGoodsName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCommonRecomendationsGoodsName.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.colCommonRecomendationsGoodsName.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colCommonRecomendationsGoodsName.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Options.UseBackColor = true;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Options.UseBorderColor = true;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Options.UseFont = true;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Options.UseForeColor = true;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.Options.UseTextOptions = true;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCommonRecomendationsGoodsName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colCommonRecomendationsGoodsName.Caption = "Название";
            this.colCommonRecomendationsGoodsName.FieldName = "GOODS_NAME";
            this.colCommonRecomendationsGoodsName.Name = "colCommonRecomendationsGoodsName";
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowEdit = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowFocus = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowIncrementalSearch = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowMove = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowShowHide = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowSize = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsGoodsName.OptionsColumn.ShowInCustomizationForm = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.ShowInExpressionEditor = false;
            this.colCommonRecomendationsGoodsName.OptionsColumn.TabStop = false;
            this.colCommonRecomendationsGoodsName.OptionsFilter.AllowAutoFilter = false;
            this.colCommonRecomendationsGoodsName.OptionsFilter.AllowFilter = false;
            this.colCommonRecomendationsGoodsName.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colCommonRecomendationsGoodsName.Visible = true;
            this.colCommonRecomendationsGoodsName.VisibleIndex = 0;
            this.colCommonRecomendationsGoodsName.Width = 732;
            // 
            // colCommonRecomendationsPrice
            // 
            this.colCommonRecomendationsPrice.AppearanceCell.Options.UseTextOptions = true;
            this.colCommonRecomendationsPrice.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCommonRecomendationsPrice.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colCommonRecomendationsPrice.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colCommonRecomendationsPrice.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colCommonRecomendationsPrice.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colCommonRecomendationsPrice.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colCommonRecomendationsPrice.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colCommonRecomendationsPrice.AppearanceHeader.Options.UseBackColor = true;
            this.colCommonRecomendationsPrice.AppearanceHeader.Options.UseBorderColor = true;
            this.colCommonRecomendationsPrice.AppearanceHeader.Options.UseFont = true;
            this.colCommonRecomendationsPrice.AppearanceHeader.Options.UseForeColor = true;
            this.colCommonRecomendationsPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colCommonRecomendationsPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCommonRecomendationsPrice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colCommonRecomendationsPrice.Caption = "Цена";
            this.colCommonRecomendationsPrice.DisplayFormat.FormatString = "N2";
            this.colCommonRecomendationsPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colCommonRecomendationsPrice.FieldName = "LOT_PRICE_VAT";
            this.colCommonRecomendationsPrice.Name = "colCommonRecomendationsPrice";
            this.colCommonRecomendationsPrice.OptionsColumn.AllowEdit = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowFocus = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowIncrementalSearch = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowMove = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowShowHide = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowSize = false;
            this.colCommonRecomendationsPrice.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colCommonRecomendationsPrice.OptionsColumn.ShowInCustomizationForm = false;
            this.colCommonRecomendationsPrice.OptionsColumn.ShowInExpressionEditor = false;
            this.colCommonRecomendationsPrice.OptionsColumn.TabStop = false;
            this.colCommonRecomendationsPrice.OptionsFilter.AllowAutoFilter = false;
            this.colCommonRecomendationsPrice.OptionsFilter.AllowFilter = false;
            this.colCommonRecomendationsPrice.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colCommonRecomendationsPrice.Visible = true;
            this.colCommonRecomendationsPrice.VisibleIndex = 1;
            this.colCommonRecomendationsPrice.Width = 147;
            // 
            // gridPersonalSentence
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gridPersonalSentence, 4);
            this.gridPersonalSentence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPersonalSentence.Location = new System.Drawing.Point(3, 265);
            this.gridPersonalSentence.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.gridPersonalSentence.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridPersonalSentence.MainView = this.gridViewPersonalSentence;
            this.gridPersonalSentence.Name = "gridPersonalSentence";
            this.gridPersonalSentence.Size = new System.Drawing.Size(1245, 75);
            this.gridPersonalSentence.TabIndex = 21;
            this.gridPersonalSentence.TabStop = false;
            this.gridPersonalSentence.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPersonalSentence});
            // 
            // gridViewPersonalSentence
            // 
            this.gridViewPersonalSentence.ActiveFilterEnabled = false;
            this.gridViewPersonalSentence.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewPersonalSentence.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridViewPersonalSentence.Appearance.ColumnFilterButtonActive.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewPersonalSentence.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            this.gridViewPersonalSentence.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewPersonalSentence.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewPersonalSentence.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewPersonalSentence.Appearance.FooterPanel.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Bold);
            this.gridViewPersonalSentence.Appearance.FooterPanel.Options.UseFont = true;
            this.gridViewPersonalSentence.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewPersonalSentence.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewPersonalSentence.Appearance.Row.Font = new System.Drawing.Font("Georgia", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewPersonalSentence.Appearance.Row.Options.UseFont = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.BackColor = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.ViewCaption.BackColor2 = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.ViewCaption.BorderColor = System.Drawing.Color.White;
            this.gridViewPersonalSentence.Appearance.ViewCaption.Font = new System.Drawing.Font("Tahoma", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewPersonalSentence.Appearance.ViewCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridViewPersonalSentence.Appearance.ViewCaption.Options.UseBackColor = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.Options.UseBorderColor = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.Options.UseFont = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.Options.UseForeColor = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridViewPersonalSentence.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridViewPersonalSentence.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewPersonalSentence.ColumnPanelRowHeight = 30;
            this.gridViewPersonalSentence.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPersonalSentenceGoodsName,
            this.colPersonalSentencePrice});
            this.gridViewPersonalSentence.GridControl = this.gridPersonalSentence;
            this.gridViewPersonalSentence.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewPersonalSentence.Name = "gridViewPersonalSentence";
            this.gridViewPersonalSentence.OptionsBehavior.Editable = false;
            this.gridViewPersonalSentence.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gridViewPersonalSentence.OptionsBehavior.ReadOnly = true;
            this.gridViewPersonalSentence.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewPersonalSentence.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewPersonalSentence.OptionsCustomization.AllowFilter = false;
            this.gridViewPersonalSentence.OptionsCustomization.AllowGroup = false;
            this.gridViewPersonalSentence.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewPersonalSentence.OptionsCustomization.AllowSort = false;
            this.gridViewPersonalSentence.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewPersonalSentence.OptionsFilter.AllowFilterEditor = false;
            this.gridViewPersonalSentence.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewPersonalSentence.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewPersonalSentence.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridViewPersonalSentence.OptionsFind.AllowFindPanel = false;
            this.gridViewPersonalSentence.OptionsHint.ShowCellHints = false;
            this.gridViewPersonalSentence.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewPersonalSentence.OptionsHint.ShowFooterHints = false;
            this.gridViewPersonalSentence.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewPersonalSentence.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewPersonalSentence.OptionsMenu.EnableColumnMenu = false;
            this.gridViewPersonalSentence.OptionsMenu.EnableFooterMenu = false;
            this.gridViewPersonalSentence.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewPersonalSentence.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewPersonalSentence.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewPersonalSentence.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewPersonalSentence.OptionsMenu.ShowSplitItem = false;
            this.gridViewPersonalSentence.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridViewPersonalSentence.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewPersonalSentence.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewPersonalSentence.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewPersonalSentence.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewPersonalSentence.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewPersonalSentence.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPersonalSentence.OptionsView.RowAutoHeight = true;
            this.gridViewPersonalSentence.OptionsView.ShowDetailButtons = false;
            this.gridViewPersonalSentence.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewPersonalSentence.OptionsView.ShowGroupPanel = false;
            this.gridViewPersonalSentence.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewPersonalSentence.OptionsView.ShowIndicator = false;
            this.gridViewPersonalSentence.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewPersonalSentence.OptionsView.ShowViewCaption = true;
            this.gridViewPersonalSentence.PaintStyleName = "Web";
            this.gridViewPersonalSentence.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridViewPersonalSentence.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewPersonalSentence.ViewCaption = "Персональное предложение";
            // 
            // colPersonalSentenceGoodsName
            // 
            this.colPersonalSentenceGoodsName.AppearanceCell.Options.UseTextOptions = true;
            this.colPersonalSentenceGoodsName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colPersonalSentenceGoodsName.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.colPersonalSentenceGoodsName.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colPersonalSentenceGoodsName.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colPersonalSentenceGoodsName.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colPersonalSentenceGoodsName.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colPersonalSentenceGoodsName.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Options.UseBackColor = true;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Options.UseBorderColor = true;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Options.UseFont = true;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Options.UseForeColor = true;
            this.colPersonalSentenceGoodsName.AppearanceHeader.Options.UseTextOptions = true;
            this.colPersonalSentenceGoodsName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPersonalSentenceGoodsName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colPersonalSentenceGoodsName.Caption = "Название";
            this.colPersonalSentenceGoodsName.FieldName = "GOODS_NAME";
            this.colPersonalSentenceGoodsName.Name = "colPersonalSentenceGoodsName";
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowEdit = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowFocus = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowIncrementalSearch = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowMove = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowShowHide = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowSize = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentenceGoodsName.OptionsColumn.ShowInCustomizationForm = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.ShowInExpressionEditor = false;
            this.colPersonalSentenceGoodsName.OptionsColumn.TabStop = false;
            this.colPersonalSentenceGoodsName.OptionsFilter.AllowAutoFilter = false;
            this.colPersonalSentenceGoodsName.OptionsFilter.AllowFilter = false;
            this.colPersonalSentenceGoodsName.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colPersonalSentenceGoodsName.Visible = true;
            this.colPersonalSentenceGoodsName.VisibleIndex = 0;
            this.colPersonalSentenceGoodsName.Width = 732;
            // 
            // colPersonalSentencePrice
            // 
            this.colPersonalSentencePrice.AppearanceCell.Options.UseTextOptions = true;
            this.colPersonalSentencePrice.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPersonalSentencePrice.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colPersonalSentencePrice.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colPersonalSentencePrice.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colPersonalSentencePrice.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colPersonalSentencePrice.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colPersonalSentencePrice.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colPersonalSentencePrice.AppearanceHeader.Options.UseBackColor = true;
            this.colPersonalSentencePrice.AppearanceHeader.Options.UseBorderColor = true;
            this.colPersonalSentencePrice.AppearanceHeader.Options.UseFont = true;
            this.colPersonalSentencePrice.AppearanceHeader.Options.UseForeColor = true;
            this.colPersonalSentencePrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colPersonalSentencePrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPersonalSentencePrice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colPersonalSentencePrice.Caption = "Цена";
            this.colPersonalSentencePrice.DisplayFormat.FormatString = "N2";
            this.colPersonalSentencePrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPersonalSentencePrice.FieldName = "LOT_PRICE_VAT";
            this.colPersonalSentencePrice.Name = "colPersonalSentencePrice";
            this.colPersonalSentencePrice.OptionsColumn.AllowEdit = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowFocus = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentencePrice.OptionsColumn.AllowIncrementalSearch = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentencePrice.OptionsColumn.AllowMove = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowShowHide = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowSize = false;
            this.colPersonalSentencePrice.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colPersonalSentencePrice.OptionsColumn.ShowInCustomizationForm = false;
            this.colPersonalSentencePrice.OptionsColumn.ShowInExpressionEditor = false;
            this.colPersonalSentencePrice.OptionsColumn.TabStop = false;
            this.colPersonalSentencePrice.OptionsFilter.AllowAutoFilter = false;
            this.colPersonalSentencePrice.OptionsFilter.AllowFilter = false;
            this.colPersonalSentencePrice.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colPersonalSentencePrice.Visible = true;
            this.colPersonalSentencePrice.VisibleIndex = 1;
            this.colPersonalSentencePrice.Width = 147;
            // 
            // panelFooter
            // 
            this.panelFooter.Appearance.BackColor = System.Drawing.Color.White;
            this.panelFooter.Appearance.Options.UseBackColor = true;
            this.panelFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tableLayoutPanel.SetColumnSpan(this.panelFooter, 3);
            this.panelFooter.Controls.Add(this.labelControlChange);
            this.panelFooter.Controls.Add(this.labelControlTotalSum);
            this.panelFooter.Controls.Add(this.labelControlTotalSumTitle);
            this.panelFooter.Controls.Add(this.labelControlChangeTitle);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFooter.Location = new System.Drawing.Point(146, 118);
            this.panelFooter.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelFooter.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(1102, 80);
            this.panelFooter.TabIndex = 19;
            // 
            // labelControlChange
            // 
            this.labelControlChange.Appearance.Font = new System.Drawing.Font("Georgia", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlChange.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelControlChange.Appearance.Options.UseFont = true;
            this.labelControlChange.Appearance.Options.UseForeColor = true;
            this.labelControlChange.Location = new System.Drawing.Point(512, 42);
            this.labelControlChange.Name = "labelControlChange";
            this.labelControlChange.Size = new System.Drawing.Size(66, 31);
            this.labelControlChange.TabIndex = 3;
            this.labelControlChange.Text = "0,00";
            // 
            // labelControlTotalSum
            // 
            this.labelControlTotalSum.Appearance.Font = new System.Drawing.Font("Georgia", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlTotalSum.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelControlTotalSum.Appearance.Options.UseFont = true;
            this.labelControlTotalSum.Appearance.Options.UseForeColor = true;
            this.labelControlTotalSum.Location = new System.Drawing.Point(512, 4);
            this.labelControlTotalSum.Name = "labelControlTotalSum";
            this.labelControlTotalSum.Size = new System.Drawing.Size(70, 34);
            this.labelControlTotalSum.TabIndex = 2;
            this.labelControlTotalSum.Text = "0,00";
            // 
            // labelControlTotalSumTitle
            // 
            this.labelControlTotalSumTitle.Appearance.Font = new System.Drawing.Font("Georgia", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlTotalSumTitle.Appearance.Options.UseFont = true;
            this.labelControlTotalSumTitle.Location = new System.Drawing.Point(10, 4);
            this.labelControlTotalSumTitle.Name = "labelControlTotalSumTitle";
            this.labelControlTotalSumTitle.Size = new System.Drawing.Size(114, 34);
            this.labelControlTotalSumTitle.TabIndex = 0;
            this.labelControlTotalSumTitle.Text = "ИТОГО";
            // 
            // labelControlChangeTitle
            // 
            this.labelControlChangeTitle.Appearance.Font = new System.Drawing.Font("Georgia", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlChangeTitle.Appearance.Options.UseFont = true;
            this.labelControlChangeTitle.Location = new System.Drawing.Point(10, 42);
            this.labelControlChangeTitle.Name = "labelControlChangeTitle";
            this.labelControlChangeTitle.Size = new System.Drawing.Size(86, 31);
            this.labelControlChangeTitle.TabIndex = 1;
            this.labelControlChangeTitle.Text = "Сдача";
            // 
            // gridControlChequeInfo
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gridControlChequeInfo, 4);
            this.gridControlChequeInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlChequeInfo.Location = new System.Drawing.Point(3, 3);
            this.gridControlChequeInfo.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.gridControlChequeInfo.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControlChequeInfo.MainView = this.gridViewChequeInfo;
            this.gridControlChequeInfo.Name = "gridControlChequeInfo";
            this.gridControlChequeInfo.Size = new System.Drawing.Size(1245, 109);
            this.gridControlChequeInfo.TabIndex = 1;
            this.gridControlChequeInfo.TabStop = false;
            this.gridControlChequeInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewChequeInfo});
            // 
            // gridViewChequeInfo
            // 
            this.gridViewChequeInfo.ActiveFilterEnabled = false;
            this.gridViewChequeInfo.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewChequeInfo.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridViewChequeInfo.Appearance.ColumnFilterButtonActive.Font = new System.Drawing.Font("Tahoma", 22F);
            this.gridViewChequeInfo.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            this.gridViewChequeInfo.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewChequeInfo.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridViewChequeInfo.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewChequeInfo.Appearance.FooterPanel.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Bold);
            this.gridViewChequeInfo.Appearance.FooterPanel.Options.UseFont = true;
            this.gridViewChequeInfo.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewChequeInfo.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewChequeInfo.Appearance.Row.Font = new System.Drawing.Font("Georgia", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewChequeInfo.Appearance.Row.Options.UseFont = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.BackColor = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.ViewCaption.BackColor2 = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.ViewCaption.BorderColor = System.Drawing.Color.White;
            this.gridViewChequeInfo.Appearance.ViewCaption.Font = new System.Drawing.Font("Tahoma", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gridViewChequeInfo.Appearance.ViewCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridViewChequeInfo.Appearance.ViewCaption.Options.UseBackColor = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.Options.UseBorderColor = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.Options.UseFont = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.Options.UseForeColor = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridViewChequeInfo.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridViewChequeInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewChequeInfo.ColumnPanelRowHeight = 30;
            this.gridViewChequeInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGOODS_NAME,
            this.colQUANTITY,
            this.colPRICE,
            this.colSUMM});
            this.gridViewChequeInfo.GridControl = this.gridControlChequeInfo;
            this.gridViewChequeInfo.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewChequeInfo.Name = "gridViewChequeInfo";
            this.gridViewChequeInfo.OptionsBehavior.Editable = false;
            this.gridViewChequeInfo.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gridViewChequeInfo.OptionsBehavior.ReadOnly = true;
            this.gridViewChequeInfo.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewChequeInfo.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewChequeInfo.OptionsCustomization.AllowFilter = false;
            this.gridViewChequeInfo.OptionsCustomization.AllowGroup = false;
            this.gridViewChequeInfo.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewChequeInfo.OptionsCustomization.AllowSort = false;
            this.gridViewChequeInfo.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewChequeInfo.OptionsFilter.AllowFilterEditor = false;
            this.gridViewChequeInfo.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewChequeInfo.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewChequeInfo.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridViewChequeInfo.OptionsFind.AllowFindPanel = false;
            this.gridViewChequeInfo.OptionsHint.ShowCellHints = false;
            this.gridViewChequeInfo.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewChequeInfo.OptionsHint.ShowFooterHints = false;
            this.gridViewChequeInfo.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewChequeInfo.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewChequeInfo.OptionsMenu.EnableColumnMenu = false;
            this.gridViewChequeInfo.OptionsMenu.EnableFooterMenu = false;
            this.gridViewChequeInfo.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewChequeInfo.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewChequeInfo.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewChequeInfo.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewChequeInfo.OptionsMenu.ShowSplitItem = false;
            this.gridViewChequeInfo.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridViewChequeInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewChequeInfo.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewChequeInfo.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewChequeInfo.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewChequeInfo.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewChequeInfo.OptionsView.RowAutoHeight = true;
            this.gridViewChequeInfo.OptionsView.ShowDetailButtons = false;
            this.gridViewChequeInfo.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewChequeInfo.OptionsView.ShowGroupPanel = false;
            this.gridViewChequeInfo.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewChequeInfo.OptionsView.ShowIndicator = false;
            this.gridViewChequeInfo.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewChequeInfo.PaintStyleName = "Web";
            this.gridViewChequeInfo.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridViewChequeInfo.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewChequeInfo.ViewCaption = "Чек продажи";
            // 
            // colGOODS_NAME
            // 
            this.colGOODS_NAME.AppearanceCell.Options.UseTextOptions = true;
            this.colGOODS_NAME.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colGOODS_NAME.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.colGOODS_NAME.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colGOODS_NAME.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colGOODS_NAME.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colGOODS_NAME.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colGOODS_NAME.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colGOODS_NAME.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colGOODS_NAME.AppearanceHeader.Options.UseBackColor = true;
            this.colGOODS_NAME.AppearanceHeader.Options.UseBorderColor = true;
            this.colGOODS_NAME.AppearanceHeader.Options.UseFont = true;
            this.colGOODS_NAME.AppearanceHeader.Options.UseForeColor = true;
            this.colGOODS_NAME.AppearanceHeader.Options.UseTextOptions = true;
            this.colGOODS_NAME.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colGOODS_NAME.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colGOODS_NAME.Caption = "Название";
            this.colGOODS_NAME.FieldName = "GOODS_NAME";
            this.colGOODS_NAME.Name = "colGOODS_NAME";
            this.colGOODS_NAME.OptionsColumn.AllowEdit = false;
            this.colGOODS_NAME.OptionsColumn.AllowFocus = false;
            this.colGOODS_NAME.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colGOODS_NAME.OptionsColumn.AllowIncrementalSearch = false;
            this.colGOODS_NAME.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colGOODS_NAME.OptionsColumn.AllowMove = false;
            this.colGOODS_NAME.OptionsColumn.AllowShowHide = false;
            this.colGOODS_NAME.OptionsColumn.AllowSize = false;
            this.colGOODS_NAME.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colGOODS_NAME.OptionsColumn.ShowInCustomizationForm = false;
            this.colGOODS_NAME.OptionsColumn.ShowInExpressionEditor = false;
            this.colGOODS_NAME.OptionsColumn.TabStop = false;
            this.colGOODS_NAME.OptionsFilter.AllowAutoFilter = false;
            this.colGOODS_NAME.OptionsFilter.AllowFilter = false;
            this.colGOODS_NAME.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colGOODS_NAME.Visible = true;
            this.colGOODS_NAME.VisibleIndex = 0;
            this.colGOODS_NAME.Width = 732;
            // 
            // colQUANTITY
            // 
            this.colQUANTITY.AppearanceCell.Options.UseTextOptions = true;
            this.colQUANTITY.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colQUANTITY.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colQUANTITY.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colQUANTITY.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colQUANTITY.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colQUANTITY.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colQUANTITY.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colQUANTITY.AppearanceHeader.Options.UseBackColor = true;
            this.colQUANTITY.AppearanceHeader.Options.UseBorderColor = true;
            this.colQUANTITY.AppearanceHeader.Options.UseFont = true;
            this.colQUANTITY.AppearanceHeader.Options.UseForeColor = true;
            this.colQUANTITY.AppearanceHeader.Options.UseTextOptions = true;
            this.colQUANTITY.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colQUANTITY.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colQUANTITY.Caption = "Кол-во";
            this.colQUANTITY.DisplayFormat.FormatString = "N3";
            this.colQUANTITY.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colQUANTITY.FieldName = "QUANTITY";
            this.colQUANTITY.Name = "colQUANTITY";
            this.colQUANTITY.OptionsColumn.AllowEdit = false;
            this.colQUANTITY.OptionsColumn.AllowFocus = false;
            this.colQUANTITY.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colQUANTITY.OptionsColumn.AllowIncrementalSearch = false;
            this.colQUANTITY.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colQUANTITY.OptionsColumn.AllowMove = false;
            this.colQUANTITY.OptionsColumn.AllowShowHide = false;
            this.colQUANTITY.OptionsColumn.AllowSize = false;
            this.colQUANTITY.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colQUANTITY.OptionsColumn.ShowInCustomizationForm = false;
            this.colQUANTITY.OptionsColumn.ShowInExpressionEditor = false;
            this.colQUANTITY.OptionsColumn.TabStop = false;
            this.colQUANTITY.OptionsFilter.AllowAutoFilter = false;
            this.colQUANTITY.OptionsFilter.AllowFilter = false;
            this.colQUANTITY.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colQUANTITY.Visible = true;
            this.colQUANTITY.VisibleIndex = 1;
            this.colQUANTITY.Width = 158;
            // 
            // colPRICE
            // 
            this.colPRICE.AppearanceCell.Options.UseTextOptions = true;
            this.colPRICE.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPRICE.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colPRICE.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colPRICE.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colPRICE.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colPRICE.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colPRICE.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colPRICE.AppearanceHeader.Options.UseBackColor = true;
            this.colPRICE.AppearanceHeader.Options.UseBorderColor = true;
            this.colPRICE.AppearanceHeader.Options.UseFont = true;
            this.colPRICE.AppearanceHeader.Options.UseForeColor = true;
            this.colPRICE.AppearanceHeader.Options.UseTextOptions = true;
            this.colPRICE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPRICE.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colPRICE.Caption = "Цена";
            this.colPRICE.DisplayFormat.FormatString = "N2";
            this.colPRICE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPRICE.FieldName = "PRICE";
            this.colPRICE.Name = "colPRICE";
            this.colPRICE.OptionsColumn.AllowEdit = false;
            this.colPRICE.OptionsColumn.AllowFocus = false;
            this.colPRICE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPRICE.OptionsColumn.AllowIncrementalSearch = false;
            this.colPRICE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colPRICE.OptionsColumn.AllowMove = false;
            this.colPRICE.OptionsColumn.AllowShowHide = false;
            this.colPRICE.OptionsColumn.AllowSize = false;
            this.colPRICE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colPRICE.OptionsColumn.ShowInCustomizationForm = false;
            this.colPRICE.OptionsColumn.ShowInExpressionEditor = false;
            this.colPRICE.OptionsColumn.TabStop = false;
            this.colPRICE.OptionsFilter.AllowAutoFilter = false;
            this.colPRICE.OptionsFilter.AllowFilter = false;
            this.colPRICE.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colPRICE.Visible = true;
            this.colPRICE.VisibleIndex = 2;
            this.colPRICE.Width = 147;
            // 
            // colSUMM
            // 
            this.colSUMM.AppearanceCell.BorderColor = System.Drawing.Color.Transparent;
            this.colSUMM.AppearanceCell.Options.UseBorderColor = true;
            this.colSUMM.AppearanceCell.Options.UseTextOptions = true;
            this.colSUMM.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colSUMM.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.colSUMM.AppearanceHeader.BackColor = System.Drawing.Color.Silver;
            this.colSUMM.AppearanceHeader.BackColor2 = System.Drawing.Color.Silver;
            this.colSUMM.AppearanceHeader.BorderColor = System.Drawing.Color.Silver;
            this.colSUMM.AppearanceHeader.Font = new System.Drawing.Font("Georgia", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colSUMM.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.colSUMM.AppearanceHeader.Options.UseBackColor = true;
            this.colSUMM.AppearanceHeader.Options.UseBorderColor = true;
            this.colSUMM.AppearanceHeader.Options.UseFont = true;
            this.colSUMM.AppearanceHeader.Options.UseForeColor = true;
            this.colSUMM.AppearanceHeader.Options.UseTextOptions = true;
            this.colSUMM.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSUMM.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.colSUMM.Caption = "Сумма";
            this.colSUMM.DisplayFormat.FormatString = "N2";
            this.colSUMM.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colSUMM.FieldName = "SUMM";
            this.colSUMM.Name = "colSUMM";
            this.colSUMM.OptionsColumn.AllowEdit = false;
            this.colSUMM.OptionsColumn.AllowFocus = false;
            this.colSUMM.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colSUMM.OptionsColumn.AllowIncrementalSearch = false;
            this.colSUMM.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colSUMM.OptionsColumn.AllowMove = false;
            this.colSUMM.OptionsColumn.AllowShowHide = false;
            this.colSUMM.OptionsColumn.AllowSize = false;
            this.colSUMM.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colSUMM.OptionsColumn.ShowInCustomizationForm = false;
            this.colSUMM.OptionsColumn.ShowInExpressionEditor = false;
            this.colSUMM.OptionsColumn.TabStop = false;
            this.colSUMM.OptionsFilter.AllowAutoFilter = false;
            this.colSUMM.OptionsFilter.AllowFilter = false;
            this.colSUMM.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colSUMM.Visible = true;
            this.colSUMM.VisibleIndex = 3;
            this.colSUMM.Width = 194;
            // 
            // FormForSecondaryScreen
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(1251, 570);
            this.Controls.Add(this.tableLayoutPanel);
            this.DoubleBuffered = true;
            this.Name = "FormForSecondaryScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Информация";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormForSecondaryScreen_FormClosing);
            this.Load += new System.EventHandler(this.FormForSecondaryScreen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBallMyHealth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCommonRecomendations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCommonRecomendations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPersonalSentence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPersonalSentence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelFooter)).EndInit();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChequeInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChequeInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevExpress.XtraGrid.GridControl gridCommonRecomendations;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCommonRecomendations;
        private DevExpress.XtraGrid.Columns.GridColumn colCommonRecomendationsGoodsName;
        private DevExpress.XtraGrid.Columns.GridColumn colCommonRecomendationsPrice;
        private DevExpress.XtraGrid.GridControl gridPersonalSentence;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPersonalSentence;
        private DevExpress.XtraGrid.Columns.GridColumn colPersonalSentenceGoodsName;
        private DevExpress.XtraGrid.Columns.GridColumn colPersonalSentencePrice;
        private DevExpress.XtraEditors.PanelControl panelFooter;
        private DevExpress.XtraEditors.LabelControl labelControlChange;
        private DevExpress.XtraEditors.LabelControl labelControlTotalSum;
        private DevExpress.XtraEditors.LabelControl labelControlTotalSumTitle;
        private DevExpress.XtraEditors.LabelControl labelControlChangeTitle;
        private DevExpress.XtraGrid.GridControl gridControlChequeInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewChequeInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colGOODS_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn colQUANTITY;
        private DevExpress.XtraGrid.Columns.GridColumn colPRICE;
        private DevExpress.XtraGrid.Columns.GridColumn colSUMM;
        private System.Windows.Forms.PictureBox pbBallMyHealth;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl labelTotalBallMyHealth;
        private DevExpress.XtraEditors.LabelControl labelAccessedBallMyHealth;
        private DevExpress.XtraEditors.BarCodeControl barCodeControl;
    }
}
