using DevExpress.XtraGrid.Views.BandedGrid;

namespace ReplicationUI.Telemetry
{
	public partial class ReplicationSessionTelemetryForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.GridControl gridControlTelemetry;
		private DevExpress.XtraEditors.SimpleButton buttonRefreshGrid;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnCREATED_DATE;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnDIRECTION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnREPLICATION_MODEL;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnCONTRACTOR_FROM_NAME;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnCONTRACTOR_TO_NAME;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnSESSION_STATE;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnSESSION_NUMBER;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_CREATE_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_GET_DATA_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_DATA_2_FILE_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_FILE_SEND_2_GS_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_LOAD_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_LOAD_XML2TEMP_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_LOAD_PREIMPORT_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_LOAD_TEMP2DB_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_CLEAR_PATH_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_LOAD_COMPLETION_DURATION;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_CLEAR_PATH_START;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnRS_SET_STATUS_IMP_OK_START;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnDATE_MODIFIED;
		private BandedGridColumn gridColumnRS_EXPORT_DURATION;
		private BandedGridColumn gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN;
		private DevExpress.XtraEditors.SimpleButton ButtonExport2Excel;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.DateEdit dateEditTo;
		private DevExpress.XtraEditors.DateEdit dateEditFrom;
		private BandedGridColumn gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION;
		private BandedGridColumn gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION;
		private BandedGridColumn gridColumnRS_FILE_LOAD_FROM_GS_DURATION;
		private BandedGridColumn gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION;
		private GridBand gridBand2;
		private GridBand gridBand20;
		private GridBand gridBand18;
		private GridBand gridBand13;
		private GridBand gridBand6;
		private GridBand gridBand5;
		private GridBand gridBand12;
		private GridBand gridBand1;
		private GridBand gridBand10;
		private GridBand gridBand11;
		private GridBand gridBand7;
		private GridBand gridBand4;
		private GridBand gridBand16;
		private GridBand gridBand14;
		private GridBand gridBand15;
		private GridBand gridBand17;
		private GridBand gridBand3;
		private GridBand gridBand8;
		private GridBand gridBand9;
		private GridBand gridBand19;
		private DevExpress.XtraEditors.SimpleButton buttonRecalcTelemetry;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplicationSessionTelemetryForm));
			this.panelTop = new System.Windows.Forms.Panel();
			this.buttonRecalcTelemetry = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.dateEditTo = new DevExpress.XtraEditors.DateEdit();
			this.dateEditFrom = new DevExpress.XtraEditors.DateEdit();
			this.ButtonExport2Excel = new DevExpress.XtraEditors.SimpleButton();
			this.buttonRefreshGrid = new DevExpress.XtraEditors.SimpleButton();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControlTelemetry = new DevExpress.XtraGrid.GridControl();
			this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
			this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnCREATED_DATE = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnDIRECTION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnREPLICATION_MODEL = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnCONTRACTOR_FROM_NAME = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnCONTRACTOR_TO_NAME = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnSESSION_NUMBER = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnSESSION_STATE = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand20 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand18 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand13 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand6 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand5 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_CREATE_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand12 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand10 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_EXPORT_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand11 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_GET_DATA_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_DATA_2_FILE_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand7 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand16 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_FILE_SEND_2_GS_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand14 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand15 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand17 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridBand8 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_LOAD_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand9 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_LOAD_XML2TEMP_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_LOAD_PREIMPORT_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_LOAD_TEMP2DB_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_CLEAR_PATH_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_LOAD_COMPLETION_DURATION = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand19 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumnRS_CLEAR_PATH_START = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnRS_SET_STATUS_IMP_OK_START = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridColumnDATE_MODIFIED = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTelemetry)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.buttonRecalcTelemetry);
			this.panelTop.Controls.Add(this.labelControl2);
			this.panelTop.Controls.Add(this.labelControl1);
			this.panelTop.Controls.Add(this.dateEditTo);
			this.panelTop.Controls.Add(this.dateEditFrom);
			this.panelTop.Controls.Add(this.ButtonExport2Excel);
			this.panelTop.Controls.Add(this.buttonRefreshGrid);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(1318, 39);
			this.panelTop.TabIndex = 0;
			// 
			// buttonRecalcTelemetry
			// 
			this.buttonRecalcTelemetry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRecalcTelemetry.ImageOptions.Image = global::ReplicationUI.Properties.Resources.top_gear;
			this.buttonRecalcTelemetry.Location = new System.Drawing.Point(1214, 6);
			this.buttonRecalcTelemetry.Name = "buttonRecalcTelemetry";
			this.buttonRecalcTelemetry.Size = new System.Drawing.Size(97, 26);
			this.buttonRecalcTelemetry.TabIndex = 7;
			this.buttonRecalcTelemetry.Text = "Пересчитать";
			this.buttonRecalcTelemetry.Click += new System.EventHandler(this.buttonRecalcTelemetry_Click);
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(368, 13);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(4, 13);
			this.labelControl2.TabIndex = 6;
			this.labelControl2.Text = "]";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(115, 13);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(45, 13);
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Период [";
			// 
			// dateEditTo
			// 
			this.dateEditTo.EditValue = null;
			this.dateEditTo.Location = new System.Drawing.Point(266, 10);
			this.dateEditTo.Name = "dateEditTo";
			this.dateEditTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditTo.Size = new System.Drawing.Size(95, 20);
			this.dateEditTo.TabIndex = 4;
			// 
			// dateEditFrom
			// 
			this.dateEditFrom.EditValue = null;
			this.dateEditFrom.Location = new System.Drawing.Point(167, 10);
			this.dateEditFrom.Name = "dateEditFrom";
			this.dateEditFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditFrom.Size = new System.Drawing.Size(95, 20);
			this.dateEditFrom.TabIndex = 3;
			// 
			// ButtonExport2Excel
			// 
			this.ButtonExport2Excel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonExport2Excel.ImageOptions.Image = global::ReplicationUI.Properties.Resources.Excel_2;
			this.ButtonExport2Excel.Location = new System.Drawing.Point(1080, 6);
			this.ButtonExport2Excel.Name = "ButtonExport2Excel";
			this.ButtonExport2Excel.Size = new System.Drawing.Size(128, 26);
			this.ButtonExport2Excel.TabIndex = 2;
			this.ButtonExport2Excel.Text = "Экспорт в эксель";
			this.ButtonExport2Excel.Visible = false;
			this.ButtonExport2Excel.Click += new System.EventHandler(this.ButtonExport2Excel_Click);
			// 
			// buttonRefreshGrid
			// 
			this.buttonRefreshGrid.ImageOptions.Image = global::ReplicationUI.Properties.Resources.mn16_refresh;
			this.buttonRefreshGrid.Location = new System.Drawing.Point(7, 7);
			this.buttonRefreshGrid.Name = "buttonRefreshGrid";
			this.buttonRefreshGrid.Size = new System.Drawing.Size(97, 26);
			this.buttonRefreshGrid.TabIndex = 0;
			this.buttonRefreshGrid.Text = "Обновить";
			this.buttonRefreshGrid.Click += new System.EventHandler(this.buttonRefreshGrid_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Location = new System.Drawing.Point(0, 479);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(1318, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// panelBottom
			// 
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 429);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(1318, 50);
			this.panelBottom.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridControlTelemetry);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 39);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1318, 390);
			this.panel1.TabIndex = 3;
			// 
			// gridControlTelemetry
			// 
			this.gridControlTelemetry.Dock = System.Windows.Forms.DockStyle.Fill;
			gridLevelNode1.RelationName = "Level1";
			this.gridControlTelemetry.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
			this.gridControlTelemetry.Location = new System.Drawing.Point(0, 0);
			this.gridControlTelemetry.MainView = this.bandedGridView1;
			this.gridControlTelemetry.Name = "gridControlTelemetry";
			this.gridControlTelemetry.Size = new System.Drawing.Size(1318, 390);
			this.gridControlTelemetry.TabIndex = 0;
			this.gridControlTelemetry.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
			// 
			// bandedGridView1
			// 
			this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2,
            this.gridBand20,
            this.gridBand18,
            this.gridBand13,
            this.gridBand12,
            this.gridBand1,
            this.gridBand7,
            this.gridBand4,
            this.gridBand17,
            this.gridBand3,
            this.gridBand19});
			this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.gridColumnCREATED_DATE,
            this.gridColumnSESSION_STATE,
            this.gridColumnDIRECTION,
            this.gridColumnREPLICATION_MODEL,
            this.gridColumnCONTRACTOR_FROM_NAME,
            this.gridColumnCONTRACTOR_TO_NAME,
            this.gridColumnSESSION_NUMBER,
            this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN,
            this.gridColumnRS_CREATE_DURATION,
            this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN,
            this.gridColumnRS_EXPORT_DURATION,
            this.gridColumnRS_GET_DATA_DURATION,
            this.gridColumnRS_DATA_2_FILE_DURATION,
            this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION,
            this.gridColumnRS_FILE_SEND_2_GS_DURATION,
            this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION,
            this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION,
            this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION,
            this.gridColumnRS_LOAD_DURATION,
            this.gridColumnRS_LOAD_XML2TEMP_DURATION,
            this.gridColumnRS_LOAD_PREIMPORT_DURATION,
            this.gridColumnRS_LOAD_TEMP2DB_DURATION,
            this.gridColumnRS_CLEAR_PATH_START,
            this.gridColumnRS_CLEAR_PATH_DURATION,
            this.gridColumnRS_SET_STATUS_IMP_OK_START,
            this.gridColumnRS_LOAD_COMPLETION_DURATION,
            this.gridColumnDATE_MODIFIED});
			this.bandedGridView1.GridControl = this.gridControlTelemetry;
			this.bandedGridView1.IndicatorWidth = 10;
			this.bandedGridView1.Name = "bandedGridView1";
			this.bandedGridView1.OptionsCustomization.AllowBandMoving = false;
			this.bandedGridView1.OptionsCustomization.AllowColumnMoving = false;
			this.bandedGridView1.OptionsView.ColumnAutoWidth = false;
			this.bandedGridView1.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
			this.bandedGridView1.OptionsView.RowAutoHeight = true;
			this.bandedGridView1.OptionsView.ShowFooter = true;
			this.bandedGridView1.RowHeight = 48;
			this.bandedGridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			// 
			// gridBand2
			// 
			this.gridBand2.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand2.Caption = "Сессия репликации";
			this.gridBand2.Columns.Add(this.gridColumnCREATED_DATE);
			this.gridBand2.Columns.Add(this.gridColumnDIRECTION);
			this.gridBand2.Columns.Add(this.gridColumnREPLICATION_MODEL);
			this.gridBand2.Columns.Add(this.gridColumnCONTRACTOR_FROM_NAME);
			this.gridBand2.Columns.Add(this.gridColumnCONTRACTOR_TO_NAME);
			this.gridBand2.Columns.Add(this.gridColumnSESSION_NUMBER);
			this.gridBand2.Columns.Add(this.gridColumnSESSION_STATE);
			this.gridBand2.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.OptionsBand.FixedWidth = true;
			this.gridBand2.VisibleIndex = 0;
			this.gridBand2.Width = 359;
			// 
			// gridColumnCREATED_DATE
			// 
			this.gridColumnCREATED_DATE.AppearanceCell.BackColor = System.Drawing.Color.Beige;
			this.gridColumnCREATED_DATE.AppearanceCell.Options.UseBackColor = true;
			this.gridColumnCREATED_DATE.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnCREATED_DATE.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnCREATED_DATE.Caption = "Дата создания сессии / имя файла";
			this.gridColumnCREATED_DATE.FieldName = "CREATED_DATE";
			this.gridColumnCREATED_DATE.Name = "gridColumnCREATED_DATE";
			this.gridColumnCREATED_DATE.OptionsColumn.AllowEdit = false;
			this.gridColumnCREATED_DATE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumnCREATED_DATE.OptionsColumn.AllowMove = false;
			this.gridColumnCREATED_DATE.OptionsColumn.FixedWidth = true;
			this.gridColumnCREATED_DATE.OptionsColumn.ReadOnly = true;
			this.gridColumnCREATED_DATE.Visible = true;
			this.gridColumnCREATED_DATE.Width = 120;
			// 
			// gridColumnDIRECTION
			// 
			this.gridColumnDIRECTION.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDIRECTION.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnDIRECTION.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnDIRECTION.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnDIRECTION.Caption = "Направление локально / удаленно";
			this.gridColumnDIRECTION.FieldName = "DIRECTION";
			this.gridColumnDIRECTION.Name = "gridColumnDIRECTION";
			this.gridColumnDIRECTION.OptionsColumn.AllowEdit = false;
			this.gridColumnDIRECTION.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnDIRECTION.OptionsColumn.AllowMove = false;
			this.gridColumnDIRECTION.OptionsColumn.FixedWidth = true;
			this.gridColumnDIRECTION.OptionsColumn.ReadOnly = true;
			this.gridColumnDIRECTION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnDIRECTION.OptionsFilter.AllowFilter = false;
			this.gridColumnDIRECTION.Visible = true;
			this.gridColumnDIRECTION.Width = 35;
			// 
			// gridColumnREPLICATION_MODEL
			// 
			this.gridColumnREPLICATION_MODEL.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnREPLICATION_MODEL.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnREPLICATION_MODEL.Caption = "Модель";
			this.gridColumnREPLICATION_MODEL.FieldName = "REPLICATION_MODEL";
			this.gridColumnREPLICATION_MODEL.Name = "gridColumnREPLICATION_MODEL";
			this.gridColumnREPLICATION_MODEL.OptionsColumn.AllowEdit = false;
			this.gridColumnREPLICATION_MODEL.OptionsColumn.AllowMove = false;
			this.gridColumnREPLICATION_MODEL.OptionsColumn.FixedWidth = true;
			this.gridColumnREPLICATION_MODEL.OptionsColumn.ReadOnly = true;
			this.gridColumnREPLICATION_MODEL.Visible = true;
			this.gridColumnREPLICATION_MODEL.Width = 55;
			// 
			// gridColumnCONTRACTOR_FROM_NAME
			// 
			this.gridColumnCONTRACTOR_FROM_NAME.Caption = "Отправитель";
			this.gridColumnCONTRACTOR_FROM_NAME.FieldName = "CONTRACTOR_FROM_NAME";
			this.gridColumnCONTRACTOR_FROM_NAME.Name = "gridColumnCONTRACTOR_FROM_NAME";
			this.gridColumnCONTRACTOR_FROM_NAME.OptionsColumn.AllowEdit = false;
			this.gridColumnCONTRACTOR_FROM_NAME.OptionsColumn.AllowMove = false;
			this.gridColumnCONTRACTOR_FROM_NAME.OptionsColumn.ReadOnly = true;
			this.gridColumnCONTRACTOR_FROM_NAME.Visible = true;
			this.gridColumnCONTRACTOR_FROM_NAME.Width = 22;
			// 
			// gridColumnCONTRACTOR_TO_NAME
			// 
			this.gridColumnCONTRACTOR_TO_NAME.Caption = "Получатель";
			this.gridColumnCONTRACTOR_TO_NAME.FieldName = "CONTRACTOR_TO_NAME";
			this.gridColumnCONTRACTOR_TO_NAME.Name = "gridColumnCONTRACTOR_TO_NAME";
			this.gridColumnCONTRACTOR_TO_NAME.OptionsColumn.AllowEdit = false;
			this.gridColumnCONTRACTOR_TO_NAME.OptionsColumn.AllowMove = false;
			this.gridColumnCONTRACTOR_TO_NAME.OptionsColumn.ReadOnly = true;
			this.gridColumnCONTRACTOR_TO_NAME.Visible = true;
			this.gridColumnCONTRACTOR_TO_NAME.Width = 22;
			// 
			// gridColumnSESSION_NUMBER
			// 
			this.gridColumnSESSION_NUMBER.Caption = "Номер сессии";
			this.gridColumnSESSION_NUMBER.FieldName = "SESSION_NUMBER";
			this.gridColumnSESSION_NUMBER.Name = "gridColumnSESSION_NUMBER";
			this.gridColumnSESSION_NUMBER.OptionsColumn.AllowEdit = false;
			this.gridColumnSESSION_NUMBER.OptionsColumn.AllowMove = false;
			this.gridColumnSESSION_NUMBER.OptionsColumn.FixedWidth = true;
			this.gridColumnSESSION_NUMBER.OptionsColumn.ReadOnly = true;
			this.gridColumnSESSION_NUMBER.Visible = true;
			this.gridColumnSESSION_NUMBER.Width = 50;
			// 
			// gridColumnSESSION_STATE
			// 
			this.gridColumnSESSION_STATE.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnSESSION_STATE.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnSESSION_STATE.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnSESSION_STATE.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnSESSION_STATE.Caption = "Стату сессии локально / удаленно";
			this.gridColumnSESSION_STATE.FieldName = "SESSION_STATE";
			this.gridColumnSESSION_STATE.Name = "gridColumnSESSION_STATE";
			this.gridColumnSESSION_STATE.OptionsColumn.AllowEdit = false;
			this.gridColumnSESSION_STATE.OptionsColumn.AllowMove = false;
			this.gridColumnSESSION_STATE.OptionsColumn.FixedWidth = true;
			this.gridColumnSESSION_STATE.OptionsColumn.ReadOnly = true;
			this.gridColumnSESSION_STATE.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnSESSION_STATE.OptionsFilter.AllowFilter = false;
			this.gridColumnSESSION_STATE.Visible = true;
			this.gridColumnSESSION_STATE.Width = 55;
			// 
			// gridBand20
			// 
			this.gridBand20.Caption = "gridBand20";
			this.gridBand20.Name = "gridBand20";
			this.gridBand20.Visible = false;
			this.gridBand20.VisibleIndex = -1;
			this.gridBand20.Width = 359;
			// 
			// gridBand18
			// 
			this.gridBand18.Caption = "gridBand18";
			this.gridBand18.Name = "gridBand18";
			this.gridBand18.Visible = false;
			this.gridBand18.VisibleIndex = -1;
			this.gridBand18.Width = 55;
			// 
			// gridBand13
			// 
			this.gridBand13.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand13.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand13.Caption = "Создание сессии в БД (ядро репликации)";
			this.gridBand13.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand6,
            this.gridBand5});
			this.gridBand13.Name = "gridBand13";
			this.gridBand13.VisibleIndex = 1;
			this.gridBand13.Width = 230;
			// 
			// gridBand6
			// 
			this.gridBand6.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand6.Caption = "Дельта";
			this.gridBand6.Columns.Add(this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN);
			this.gridBand6.Name = "gridBand6";
			this.gridBand6.OptionsBand.FixedWidth = true;
			this.gridBand6.VisibleIndex = 0;
			this.gridBand6.Width = 115;
			// 
			// gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN
			// 
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.Caption = "Время между логированием и началом создание сессии";
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.FieldName = "DATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN";
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.Name = "gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN";
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsColumn.AllowEdit = false;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsColumn.AllowMove = false;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsColumn.AllowSize = false;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsColumn.FixedWidth = true;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsColumn.ReadOnly = true;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.OptionsFilter.AllowFilter = false;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.Visible = true;
			this.gridColumnDATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.Width = 115;
			// 
			// gridBand5
			// 
			this.gridBand5.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand5.Caption = "Дельта";
			this.gridBand5.Columns.Add(this.gridColumnRS_CREATE_DURATION);
			this.gridBand5.Name = "gridBand5";
			this.gridBand5.OptionsBand.FixedWidth = true;
			this.gridBand5.VisibleIndex = 1;
			this.gridBand5.Width = 115;
			// 
			// gridColumnRS_CREATE_DURATION
			// 
			this.gridColumnRS_CREATE_DURATION.Caption = "Время между началом и окончанием создания сессии";
			this.gridColumnRS_CREATE_DURATION.FieldName = "RS_CREATE_DURATION";
			this.gridColumnRS_CREATE_DURATION.MinWidth = 105;
			this.gridColumnRS_CREATE_DURATION.Name = "gridColumnRS_CREATE_DURATION";
			this.gridColumnRS_CREATE_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_CREATE_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_CREATE_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_CREATE_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_CREATE_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_CREATE_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_CREATE_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_CREATE_DURATION.Visible = true;
			this.gridColumnRS_CREATE_DURATION.Width = 115;
			// 
			// gridBand12
			// 
			this.gridBand12.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand12.Caption = "Между";
			this.gridBand12.Columns.Add(this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN);
			this.gridBand12.Name = "gridBand12";
			this.gridBand12.VisibleIndex = 2;
			this.gridBand12.Width = 115;
			// 
			// gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN
			// 
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.Caption = "Время между окончанием создания сессии и  началом создания файла";
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.FieldName = "RS_CREATE_END_8_RS_GET_DATA_BEGIN";
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.Name = "gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN";
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsColumn.AllowMove = false;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsColumn.AllowSize = false;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.Visible = true;
			this.gridColumnRS_CREATE_END_8_RS_GET_DATA_BEGIN.Width = 115;
			// 
			// gridBand1
			// 
			this.gridBand1.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand1.Caption = "Создание файла сессии (ядро репликации)";
			this.gridBand1.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand10,
            this.gridBand11});
			this.gridBand1.Name = "gridBand1";
			this.gridBand1.OptionsBand.FixedWidth = true;
			this.gridBand1.VisibleIndex = 3;
			this.gridBand1.Width = 345;
			// 
			// gridBand10
			// 
			this.gridBand10.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand10.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand10.Caption = "Дельта";
			this.gridBand10.Columns.Add(this.gridColumnRS_EXPORT_DURATION);
			this.gridBand10.Name = "gridBand10";
			this.gridBand10.VisibleIndex = 0;
			this.gridBand10.Width = 115;
			// 
			// gridColumnRS_EXPORT_DURATION
			// 
			this.gridColumnRS_EXPORT_DURATION.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnRS_EXPORT_DURATION.AppearanceCell.Options.UseBackColor = true;
			this.gridColumnRS_EXPORT_DURATION.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnRS_EXPORT_DURATION.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.gridColumnRS_EXPORT_DURATION.Caption = "Общее время создания файла сессии";
			this.gridColumnRS_EXPORT_DURATION.FieldName = "RS_EXPORT_DURATION";
			this.gridColumnRS_EXPORT_DURATION.Name = "gridColumnRS_EXPORT_DURATION";
			this.gridColumnRS_EXPORT_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_EXPORT_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_EXPORT_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_EXPORT_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_EXPORT_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_EXPORT_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_EXPORT_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_EXPORT_DURATION.Visible = true;
			this.gridColumnRS_EXPORT_DURATION.Width = 115;
			// 
			// gridBand11
			// 
			this.gridBand11.Caption = "Отправка состоит из:";
			this.gridBand11.Columns.Add(this.gridColumnRS_GET_DATA_DURATION);
			this.gridBand11.Columns.Add(this.gridColumnRS_DATA_2_FILE_DURATION);
			this.gridBand11.Name = "gridBand11";
			this.gridBand11.VisibleIndex = 1;
			this.gridBand11.Width = 230;
			// 
			// gridColumnRS_GET_DATA_DURATION
			// 
			this.gridColumnRS_GET_DATA_DURATION.Caption = "Время извлечения данных из бд";
			this.gridColumnRS_GET_DATA_DURATION.FieldName = "RS_GET_DATA_DURATION";
			this.gridColumnRS_GET_DATA_DURATION.Name = "gridColumnRS_GET_DATA_DURATION";
			this.gridColumnRS_GET_DATA_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_GET_DATA_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_GET_DATA_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_GET_DATA_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_GET_DATA_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_GET_DATA_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_GET_DATA_DURATION.Visible = true;
			this.gridColumnRS_GET_DATA_DURATION.Width = 115;
			// 
			// gridColumnRS_DATA_2_FILE_DURATION
			// 
			this.gridColumnRS_DATA_2_FILE_DURATION.Caption = "Время сохранения данных в файл";
			this.gridColumnRS_DATA_2_FILE_DURATION.FieldName = "RS_DATA_2_FILE_DURATION";
			this.gridColumnRS_DATA_2_FILE_DURATION.Name = "gridColumnRS_DATA_2_FILE_DURATION";
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_DATA_2_FILE_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_DATA_2_FILE_DURATION.Visible = true;
			this.gridColumnRS_DATA_2_FILE_DURATION.Width = 115;
			// 
			// gridBand7
			// 
			this.gridBand7.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand7.Caption = "Между";
			this.gridBand7.Columns.Add(this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION);
			this.gridBand7.Name = "gridBand7";
			this.gridBand7.OptionsBand.AllowSize = false;
			this.gridBand7.OptionsBand.FixedWidth = true;
			this.gridBand7.VisibleIndex = 4;
			this.gridBand7.Width = 115;
			// 
			// gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION
			// 
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.Caption = "Время между созданием файла сессии и началом его выкладывания на ГХ";
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.FieldName = "RS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION";
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.Name = "gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION";
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.Visible = true;
			this.gridColumnRS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.Width = 115;
			// 
			// gridBand4
			// 
			this.gridBand4.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand4.Caption = "Транспорт";
			this.gridBand4.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand16,
            this.gridBand14,
            this.gridBand15});
			this.gridBand4.Name = "gridBand4";
			this.gridBand4.VisibleIndex = 5;
			this.gridBand4.Width = 345;
			// 
			// gridBand16
			// 
			this.gridBand16.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand16.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand16.Caption = "Отправка";
			this.gridBand16.Columns.Add(this.gridColumnRS_FILE_SEND_2_GS_DURATION);
			this.gridBand16.Name = "gridBand16";
			this.gridBand16.VisibleIndex = 0;
			this.gridBand16.Width = 115;
			// 
			// gridColumnRS_FILE_SEND_2_GS_DURATION
			// 
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.Caption = "Время копирования файла сессии из ЛХ отправителя в ГХ";
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.FieldName = "RS_FILE_SEND_2_GS_DURATION";
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.Name = "gridColumnRS_FILE_SEND_2_GS_DURATION";
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.Visible = true;
			this.gridColumnRS_FILE_SEND_2_GS_DURATION.Width = 115;
			// 
			// gridBand14
			// 
			this.gridBand14.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand14.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand14.Caption = "Между";
			this.gridBand14.Columns.Add(this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION);
			this.gridBand14.Name = "gridBand14";
			this.gridBand14.VisibleIndex = 1;
			this.gridBand14.Width = 115;
			// 
			// gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION
			// 
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.Caption = "Время между окончаниеем отправки файла сессии в ГХ и его началом загрузки из ГХ";
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.FieldName = "RS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION";
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.Name = "gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION";
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.Visible = true;
			this.gridColumnRS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.Width = 115;
			// 
			// gridBand15
			// 
			this.gridBand15.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand15.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand15.Caption = "Получение";
			this.gridBand15.Columns.Add(this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION);
			this.gridBand15.Name = "gridBand15";
			this.gridBand15.VisibleIndex = 2;
			this.gridBand15.Width = 115;
			// 
			// gridColumnRS_FILE_LOAD_FROM_GS_DURATION
			// 
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.Caption = "Время загрузки сессии из ГХ в ЛХ получателя";
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.FieldName = "RS_FILE_LOAD_FROM_GS_DURATION";
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.Name = "gridColumnRS_FILE_LOAD_FROM_GS_DURATION";
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.Visible = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_DURATION.Width = 115;
			// 
			// gridBand17
			// 
			this.gridBand17.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand17.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand17.Caption = "Между";
			this.gridBand17.Columns.Add(this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION);
			this.gridBand17.Name = "gridBand17";
			this.gridBand17.VisibleIndex = 6;
			this.gridBand17.Width = 115;
			// 
			// gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION
			// 
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.Caption = "Время между окончанием  загрузки сессии из ГХ и началом загрузки сессии в БД.";
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.FieldName = "RS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION";
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.Name = "gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION";
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.Visible = true;
			this.gridColumnRS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.Width = 115;
			// 
			// gridBand3
			// 
			this.gridBand3.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand3.Caption = "Загрузка сессии (ядро репликации)";
			this.gridBand3.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand8,
            this.gridBand9});
			this.gridBand3.Name = "gridBand3";
			this.gridBand3.OptionsBand.FixedWidth = true;
			this.gridBand3.VisibleIndex = 7;
			this.gridBand3.Width = 655;
			// 
			// gridBand8
			// 
			this.gridBand8.AppearanceHeader.Options.UseTextOptions = true;
			this.gridBand8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridBand8.Caption = "Дельта";
			this.gridBand8.Columns.Add(this.gridColumnRS_LOAD_DURATION);
			this.gridBand8.Name = "gridBand8";
			this.gridBand8.VisibleIndex = 0;
			this.gridBand8.Width = 115;
			// 
			// gridColumnRS_LOAD_DURATION
			// 
			this.gridColumnRS_LOAD_DURATION.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnRS_LOAD_DURATION.AppearanceCell.Options.UseBackColor = true;
			this.gridColumnRS_LOAD_DURATION.Caption = "Общее время загрузки сессии";
			this.gridColumnRS_LOAD_DURATION.FieldName = "RS_LOAD_DURATION";
			this.gridColumnRS_LOAD_DURATION.Name = "gridColumnRS_LOAD_DURATION";
			this.gridColumnRS_LOAD_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_LOAD_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_LOAD_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_LOAD_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_LOAD_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_LOAD_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_LOAD_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_LOAD_DURATION.Visible = true;
			this.gridColumnRS_LOAD_DURATION.Width = 115;
			// 
			// gridBand9
			// 
			this.gridBand9.Caption = "Загрузка состоит из:";
			this.gridBand9.Columns.Add(this.gridColumnRS_LOAD_XML2TEMP_DURATION);
			this.gridBand9.Columns.Add(this.gridColumnRS_LOAD_PREIMPORT_DURATION);
			this.gridBand9.Columns.Add(this.gridColumnRS_LOAD_TEMP2DB_DURATION);
			this.gridBand9.Columns.Add(this.gridColumnRS_CLEAR_PATH_DURATION);
			this.gridBand9.Columns.Add(this.gridColumnRS_LOAD_COMPLETION_DURATION);
			this.gridBand9.Name = "gridBand9";
			this.gridBand9.VisibleIndex = 1;
			this.gridBand9.Width = 540;
			// 
			// gridColumnRS_LOAD_XML2TEMP_DURATION
			// 
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.Caption = "Время загрузки из ХМЛ в TEMP";
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.FieldName = "RS_LOAD_XML2TEMP_DURATION";
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.Name = "gridColumnRS_LOAD_XML2TEMP_DURATION";
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.Visible = true;
			this.gridColumnRS_LOAD_XML2TEMP_DURATION.Width = 115;
			// 
			// gridColumnRS_LOAD_PREIMPORT_DURATION
			// 
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.Caption = "Время подготовительныйх действий перед физической загрузкой";
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.FieldName = "RS_LOAD_PREIMPORT_DURATION";
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.Name = "gridColumnRS_LOAD_PREIMPORT_DURATION";
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.Visible = true;
			this.gridColumnRS_LOAD_PREIMPORT_DURATION.Width = 115;
			// 
			// gridColumnRS_LOAD_TEMP2DB_DURATION
			// 
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.Caption = "Время физической вставки данных из TEMP в Продакшен";
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.FieldName = "RS_LOAD_TEMP2DB_DURATION";
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.Name = "gridColumnRS_LOAD_TEMP2DB_DURATION";
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.Visible = true;
			this.gridColumnRS_LOAD_TEMP2DB_DURATION.Width = 115;
			// 
			// gridColumnRS_CLEAR_PATH_DURATION
			// 
			this.gridColumnRS_CLEAR_PATH_DURATION.Caption = "Время очистки служебных данных";
			this.gridColumnRS_CLEAR_PATH_DURATION.FieldName = "RS_CLEAR_PATH_DURATION";
			this.gridColumnRS_CLEAR_PATH_DURATION.Name = "gridColumnRS_CLEAR_PATH_DURATION";
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_CLEAR_PATH_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_CLEAR_PATH_DURATION.Visible = true;
			this.gridColumnRS_CLEAR_PATH_DURATION.Width = 80;
			// 
			// gridColumnRS_LOAD_COMPLETION_DURATION
			// 
			this.gridColumnRS_LOAD_COMPLETION_DURATION.AppearanceCell.BackColor = System.Drawing.Color.LightSteelBlue;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.AppearanceCell.Options.UseBackColor = true;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.Caption = "Время постзагрузочной обработки (свертка)";
			this.gridColumnRS_LOAD_COMPLETION_DURATION.FieldName = "RS_LOAD_COMPLETION_DURATION";
			this.gridColumnRS_LOAD_COMPLETION_DURATION.Name = "gridColumnRS_LOAD_COMPLETION_DURATION";
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsColumn.AllowMove = false;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsColumn.AllowSize = false;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.OptionsFilter.AllowFilter = false;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.Visible = true;
			this.gridColumnRS_LOAD_COMPLETION_DURATION.Width = 115;
			// 
			// gridBand19
			// 
			this.gridBand19.Caption = "gridBand19";
			this.gridBand19.Name = "gridBand19";
			this.gridBand19.Visible = false;
			this.gridBand19.VisibleIndex = -1;
			// 
			// gridColumnRS_CLEAR_PATH_START
			// 
			this.gridColumnRS_CLEAR_PATH_START.Caption = "Начало очистки служебных данных";
			this.gridColumnRS_CLEAR_PATH_START.FieldName = "RS_CLEAR_PATH_START";
			this.gridColumnRS_CLEAR_PATH_START.Name = "gridColumnRS_CLEAR_PATH_START";
			this.gridColumnRS_CLEAR_PATH_START.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_CLEAR_PATH_START.OptionsColumn.AllowMove = false;
			this.gridColumnRS_CLEAR_PATH_START.OptionsColumn.AllowSize = false;
			this.gridColumnRS_CLEAR_PATH_START.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_CLEAR_PATH_START.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_CLEAR_PATH_START.Visible = true;
			this.gridColumnRS_CLEAR_PATH_START.Width = 115;
			// 
			// gridColumnRS_SET_STATUS_IMP_OK_START
			// 
			this.gridColumnRS_SET_STATUS_IMP_OK_START.Caption = "Начало выставления статуса IMP_OK";
			this.gridColumnRS_SET_STATUS_IMP_OK_START.FieldName = "RS_SET_STATUS_IMP_OK_START";
			this.gridColumnRS_SET_STATUS_IMP_OK_START.Name = "gridColumnRS_SET_STATUS_IMP_OK_START";
			this.gridColumnRS_SET_STATUS_IMP_OK_START.OptionsColumn.AllowEdit = false;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.OptionsColumn.AllowMove = false;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.OptionsColumn.AllowSize = false;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.OptionsColumn.FixedWidth = true;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.OptionsColumn.ReadOnly = true;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.Visible = true;
			this.gridColumnRS_SET_STATUS_IMP_OK_START.Width = 115;
			// 
			// gridColumnDATE_MODIFIED
			// 
			this.gridColumnDATE_MODIFIED.Caption = "Дата модификации данных в строке";
			this.gridColumnDATE_MODIFIED.FieldName = "DATE_MODIFIED";
			this.gridColumnDATE_MODIFIED.Name = "gridColumnDATE_MODIFIED";
			this.gridColumnDATE_MODIFIED.OptionsColumn.AllowEdit = false;
			this.gridColumnDATE_MODIFIED.OptionsColumn.AllowMove = false;
			this.gridColumnDATE_MODIFIED.OptionsColumn.AllowSize = false;
			this.gridColumnDATE_MODIFIED.OptionsColumn.FixedWidth = true;
			this.gridColumnDATE_MODIFIED.OptionsColumn.ReadOnly = true;
			this.gridColumnDATE_MODIFIED.Visible = true;
			this.gridColumnDATE_MODIFIED.Width = 115;
			// 
			// ReplicationSessionTelemetryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1318, 501);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.panelTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "ReplicationSessionTelemetryForm";
			this.Text = "Телеметрия";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTelemetry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
