namespace ralraRex.Auction.Controls
{
    partial class AuctionSpecificationControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewGoods = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID_AUCTION_SPECIFICATION_ITEM1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_GOODS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION_GOODS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION_GOODS_GLOBAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGOODS_TRADE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGOODS_CODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRODUCER_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGOODS_REGISTER_PRICE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAUCTION_GOODS_SUPPLIER_SUM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridBids = new DevExpress.XtraGrid.GridControl();
            this.auctionDataSetBindingSource = new System.Windows.Forms.BindingSource();
            this.auctionDataSet = new AuctionDataSet();
            this.gridViewSpecificationItem = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION_SPECIFICATION_ITEM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDATE_DELETED = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_SUBSTANCE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUNIT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQUANTITY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRICE_PLAN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRICE_CONTRACT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSHELF_LIFE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSUBSTANCE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_SUBSTANCE_GLOBAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPLAN_SUM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewBids = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID_AUCTION_BID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION_BID_GLOBAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_SUPPLIER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID_AUCTION_GOODS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSUPPLIER_PRICE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDATE_DELETED2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSUPPLIER_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFillGoods = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteGoods = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBids)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auctionDataSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auctionDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSpecificationItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBids)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridViewGoods
            // 
            this.gridViewGoods.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID_AUCTION_SPECIFICATION_ITEM1,
            this.colID_GOODS,
            this.colID_AUCTION_GOODS,
            this.colID_AUCTION_GOODS_GLOBAL,
            this.colGOODS_TRADE_NAME,
            this.colGOODS_CODE,
            this.colPRODUCER_NAME,
            this.colGOODS_REGISTER_PRICE,
            this.colAUCTION_GOODS_SUPPLIER_SUM});
            this.gridViewGoods.GridControl = this.gridBids;
            this.gridViewGoods.Name = "gridViewGoods";
            this.gridViewGoods.OptionsBehavior.Editable = false;
            this.gridViewGoods.OptionsBehavior.ReadOnly = true;
            this.gridViewGoods.OptionsDetail.ShowDetailTabs = false;
            this.gridViewGoods.OptionsDetail.SmartDetailExpand = false;
            this.gridViewGoods.OptionsMenu.EnableColumnMenu = false;
            this.gridViewGoods.OptionsMenu.EnableFooterMenu = false;
            this.gridViewGoods.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewGoods.OptionsView.ColumnAutoWidth = false;
            this.gridViewGoods.OptionsView.ShowGroupPanel = false;
            this.gridViewGoods.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridView_PopupMenuShowing);
            this.gridViewGoods.DoubleClick += new System.EventHandler(this.gridViewGoods_DoubleClick);
            // 
            // colID_AUCTION_SPECIFICATION_ITEM1
            // 
            this.colID_AUCTION_SPECIFICATION_ITEM1.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION_SPECIFICATION_ITEM1.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION_SPECIFICATION_ITEM1.FieldName = "ID_AUCTION_SPECIFICATION_ITEM";
            this.colID_AUCTION_SPECIFICATION_ITEM1.Name = "colID_AUCTION_SPECIFICATION_ITEM1";
            this.colID_AUCTION_SPECIFICATION_ITEM1.OptionsColumn.AllowShowHide = false;
            // 
            // colID_GOODS
            // 
            this.colID_GOODS.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_GOODS.AppearanceHeader.Options.UseFont = true;
            this.colID_GOODS.FieldName = "ID_GOODS";
            this.colID_GOODS.Name = "colID_GOODS";
            this.colID_GOODS.OptionsColumn.AllowShowHide = false;
            // 
            // colID_AUCTION_GOODS
            // 
            this.colID_AUCTION_GOODS.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION_GOODS.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION_GOODS.FieldName = "ID_AUCTION_GOODS";
            this.colID_AUCTION_GOODS.Name = "colID_AUCTION_GOODS";
            this.colID_AUCTION_GOODS.OptionsColumn.AllowShowHide = false;
            // 
            // colID_AUCTION_GOODS_GLOBAL
            // 
            this.colID_AUCTION_GOODS_GLOBAL.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION_GOODS_GLOBAL.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION_GOODS_GLOBAL.FieldName = "ID_AUCTION_GOODS_GLOBAL";
            this.colID_AUCTION_GOODS_GLOBAL.Name = "colID_AUCTION_GOODS_GLOBAL";
            this.colID_AUCTION_GOODS_GLOBAL.OptionsColumn.AllowShowHide = false;
            // 
            // colGOODS_TRADE_NAME
            // 
            this.colGOODS_TRADE_NAME.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colGOODS_TRADE_NAME.AppearanceHeader.Options.UseFont = true;
            this.colGOODS_TRADE_NAME.Caption = "Наименование";
            this.colGOODS_TRADE_NAME.FieldName = "GOODS_TRADE_NAME";
            this.colGOODS_TRADE_NAME.Name = "colGOODS_TRADE_NAME";
            this.colGOODS_TRADE_NAME.Visible = true;
            this.colGOODS_TRADE_NAME.VisibleIndex = 1;
            this.colGOODS_TRADE_NAME.Width = 193;
            // 
            // colGOODS_CODE
            // 
            this.colGOODS_CODE.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colGOODS_CODE.AppearanceHeader.Options.UseFont = true;
            this.colGOODS_CODE.Caption = "Код";
            this.colGOODS_CODE.FieldName = "GOODS_CODE";
            this.colGOODS_CODE.Name = "colGOODS_CODE";
            this.colGOODS_CODE.Visible = true;
            this.colGOODS_CODE.VisibleIndex = 0;
            // 
            // colPRODUCER_NAME
            // 
            this.colPRODUCER_NAME.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colPRODUCER_NAME.AppearanceHeader.Options.UseFont = true;
            this.colPRODUCER_NAME.Caption = "Производитель";
            this.colPRODUCER_NAME.FieldName = "PRODUCER_NAME";
            this.colPRODUCER_NAME.Name = "colPRODUCER_NAME";
            this.colPRODUCER_NAME.Visible = true;
            this.colPRODUCER_NAME.VisibleIndex = 2;
            this.colPRODUCER_NAME.Width = 241;
            // 
            // colGOODS_REGISTER_PRICE
            // 
            this.colGOODS_REGISTER_PRICE.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colGOODS_REGISTER_PRICE.AppearanceHeader.Options.UseFont = true;
            this.colGOODS_REGISTER_PRICE.Caption = "Реестровая цена без НДС";
            this.colGOODS_REGISTER_PRICE.DisplayFormat.FormatString = "### ### ##0.00";
            this.colGOODS_REGISTER_PRICE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colGOODS_REGISTER_PRICE.FieldName = "GOODS_REGISTER_PRICE";
            this.colGOODS_REGISTER_PRICE.Name = "colGOODS_REGISTER_PRICE";
            this.colGOODS_REGISTER_PRICE.Visible = true;
            this.colGOODS_REGISTER_PRICE.VisibleIndex = 3;
            this.colGOODS_REGISTER_PRICE.Width = 167;
            // 
            // colAUCTION_GOODS_SUPPLIER_SUM
            // 
            this.colAUCTION_GOODS_SUPPLIER_SUM.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAUCTION_GOODS_SUPPLIER_SUM.AppearanceHeader.Options.UseFont = true;
            this.colAUCTION_GOODS_SUPPLIER_SUM.Caption = "Сумма по поставщикам";
            this.colAUCTION_GOODS_SUPPLIER_SUM.DisplayFormat.FormatString = "### ### ##0.00";
            this.colAUCTION_GOODS_SUPPLIER_SUM.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colAUCTION_GOODS_SUPPLIER_SUM.FieldName = "SUPPLIER_SUM";
            this.colAUCTION_GOODS_SUPPLIER_SUM.Name = "colAUCTION_GOODS_SUPPLIER_SUM";
            this.colAUCTION_GOODS_SUPPLIER_SUM.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "SUPPLIER_SUM", "Сумма аукциона={0:0.##}")});
            // 
            // gridBids
            // 
            this.gridBids.DataMember = "AUCTION_SPECIFICATION_ITEM";
            this.gridBids.DataSource = this.auctionDataSetBindingSource;
            this.gridBids.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridViewGoods;
            gridLevelNode1.RelationName = "FK_AUCTION_GOODS$ID_AUCTION_SPECIFICATION_ITEM";
            this.gridBids.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridBids.Location = new System.Drawing.Point(0, 25);
            this.gridBids.MainView = this.gridViewSpecificationItem;
            this.gridBids.Name = "gridBids";
            this.gridBids.Size = new System.Drawing.Size(713, 313);
            this.gridBids.TabIndex = 2;
            this.gridBids.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSpecificationItem,
            this.gridViewBids,
            this.gridViewGoods});
            // 
            // auctionDataSetBindingSource
            // 
            this.auctionDataSetBindingSource.DataSource = this.auctionDataSet;
            this.auctionDataSetBindingSource.Position = 0;
            // 
            // auctionDataSet
            // 
            this.auctionDataSet.DataSetName = "AuctionDataSet";
            this.auctionDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridViewSpecificationItem
            // 
            this.gridViewSpecificationItem.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL,
            this.colID_AUCTION_SPECIFICATION_ITEM,
            this.colDATE_DELETED,
            this.colID_AUCTION,
            this.colID_SUBSTANCE,
            this.colDESCRIPTION,
            this.colUNIT,
            this.colQUANTITY,
            this.colPRICE_PLAN,
            this.colPRICE_CONTRACT,
            this.colSHELF_LIFE,
            this.colSUBSTANCE_NAME,
            this.colID_SUBSTANCE_GLOBAL,
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM,
            this.colPLAN_SUM});
            this.gridViewSpecificationItem.GridControl = this.gridBids;
            this.gridViewSpecificationItem.Name = "gridViewSpecificationItem";
            this.gridViewSpecificationItem.OptionsBehavior.Editable = false;
            this.gridViewSpecificationItem.OptionsBehavior.ReadOnly = true;
            this.gridViewSpecificationItem.OptionsCustomization.AllowGroup = false;
            this.gridViewSpecificationItem.OptionsDetail.AllowZoomDetail = false;
            this.gridViewSpecificationItem.OptionsDetail.ShowDetailTabs = false;
            this.gridViewSpecificationItem.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSpecificationItem.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSpecificationItem.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewSpecificationItem.OptionsView.ColumnAutoWidth = false;
            this.gridViewSpecificationItem.OptionsView.ShowFooter = true;
            this.gridViewSpecificationItem.OptionsView.ShowGroupPanel = false;
            this.gridViewSpecificationItem.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridView_PopupMenuShowing);
            // 
            // colID_AUCTION_SPECIFICATION_ITEM_GLOBAL
            // 
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL.FieldName = "ID_AUCTION_SPECIFICATION_ITEM_GLOBAL";
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL.Name = "colID_AUCTION_SPECIFICATION_ITEM_GLOBAL";
            this.colID_AUCTION_SPECIFICATION_ITEM_GLOBAL.OptionsColumn.AllowShowHide = false;
            // 
            // colID_AUCTION_SPECIFICATION_ITEM
            // 
            this.colID_AUCTION_SPECIFICATION_ITEM.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION_SPECIFICATION_ITEM.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION_SPECIFICATION_ITEM.FieldName = "ID_AUCTION_SPECIFICATION_ITEM";
            this.colID_AUCTION_SPECIFICATION_ITEM.Name = "colID_AUCTION_SPECIFICATION_ITEM";
            this.colID_AUCTION_SPECIFICATION_ITEM.OptionsColumn.AllowShowHide = false;
            // 
            // colDATE_DELETED
            // 
            this.colDATE_DELETED.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDATE_DELETED.AppearanceHeader.Options.UseFont = true;
            this.colDATE_DELETED.FieldName = "DATE_DELETED";
            this.colDATE_DELETED.Name = "colDATE_DELETED";
            this.colDATE_DELETED.OptionsColumn.AllowShowHide = false;
            // 
            // colID_AUCTION
            // 
            this.colID_AUCTION.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_AUCTION.AppearanceHeader.Options.UseFont = true;
            this.colID_AUCTION.FieldName = "ID_AUCTION";
            this.colID_AUCTION.Name = "colID_AUCTION";
            this.colID_AUCTION.OptionsColumn.AllowShowHide = false;
            // 
            // colID_SUBSTANCE
            // 
            this.colID_SUBSTANCE.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_SUBSTANCE.AppearanceHeader.Options.UseFont = true;
            this.colID_SUBSTANCE.FieldName = "ID_SUBSTANCE";
            this.colID_SUBSTANCE.Name = "colID_SUBSTANCE";
            this.colID_SUBSTANCE.OptionsColumn.AllowShowHide = false;
            // 
            // colDESCRIPTION
            // 
            this.colDESCRIPTION.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDESCRIPTION.AppearanceHeader.Options.UseFont = true;
            this.colDESCRIPTION.Caption = "Характеристики";
            this.colDESCRIPTION.FieldName = "DESCRIPTION";
            this.colDESCRIPTION.Name = "colDESCRIPTION";
            this.colDESCRIPTION.Visible = true;
            this.colDESCRIPTION.VisibleIndex = 1;
            this.colDESCRIPTION.Width = 245;
            // 
            // colUNIT
            // 
            this.colUNIT.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colUNIT.AppearanceHeader.Options.UseFont = true;
            this.colUNIT.Caption = "Ед. изм.";
            this.colUNIT.FieldName = "UNIT";
            this.colUNIT.Name = "colUNIT";
            this.colUNIT.Visible = true;
            this.colUNIT.VisibleIndex = 2;
            this.colUNIT.Width = 64;
            // 
            // colQUANTITY
            // 
            this.colQUANTITY.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colQUANTITY.AppearanceHeader.Options.UseFont = true;
            this.colQUANTITY.Caption = "Кол-во";
            this.colQUANTITY.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colQUANTITY.FieldName = "QUANTITY";
            this.colQUANTITY.Name = "colQUANTITY";
            this.colQUANTITY.Visible = true;
            this.colQUANTITY.VisibleIndex = 3;
            this.colQUANTITY.Width = 59;
            // 
            // colPRICE_PLAN
            // 
            this.colPRICE_PLAN.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colPRICE_PLAN.AppearanceHeader.Options.UseFont = true;
            this.colPRICE_PLAN.Caption = "Плановая цена";
            this.colPRICE_PLAN.DisplayFormat.FormatString = "### ### ##0.00";
            this.colPRICE_PLAN.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPRICE_PLAN.FieldName = "PRICE_PLAN";
            this.colPRICE_PLAN.Name = "colPRICE_PLAN";
            this.colPRICE_PLAN.Visible = true;
            this.colPRICE_PLAN.VisibleIndex = 4;
            this.colPRICE_PLAN.Width = 98;
            // 
            // colPRICE_CONTRACT
            // 
            this.colPRICE_CONTRACT.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colPRICE_CONTRACT.AppearanceHeader.Options.UseFont = true;
            this.colPRICE_CONTRACT.Caption = "Цена контракта";
            this.colPRICE_CONTRACT.DisplayFormat.FormatString = "### ### ##0.00";
            this.colPRICE_CONTRACT.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPRICE_CONTRACT.FieldName = "PRICE_CONTRACT";
            this.colPRICE_CONTRACT.Name = "colPRICE_CONTRACT";
            this.colPRICE_CONTRACT.Visible = true;
            this.colPRICE_CONTRACT.VisibleIndex = 5;
            this.colPRICE_CONTRACT.Width = 99;
            // 
            // colSHELF_LIFE
            // 
            this.colSHELF_LIFE.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colSHELF_LIFE.AppearanceHeader.Options.UseFont = true;
            this.colSHELF_LIFE.Caption = "ОСГ, мес";
            this.colSHELF_LIFE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSHELF_LIFE.FieldName = "SHELF_LIFE";
            this.colSHELF_LIFE.Name = "colSHELF_LIFE";
            this.colSHELF_LIFE.Visible = true;
            this.colSHELF_LIFE.VisibleIndex = 6;
            // 
            // colSUBSTANCE_NAME
            // 
            this.colSUBSTANCE_NAME.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colSUBSTANCE_NAME.AppearanceHeader.Options.UseFont = true;
            this.colSUBSTANCE_NAME.Caption = "МНН";
            this.colSUBSTANCE_NAME.FieldName = "SUBSTANCE_NAME";
            this.colSUBSTANCE_NAME.Name = "colSUBSTANCE_NAME";
            this.colSUBSTANCE_NAME.Visible = true;
            this.colSUBSTANCE_NAME.VisibleIndex = 0;
            this.colSUBSTANCE_NAME.Width = 198;
            // 
            // colID_SUBSTANCE_GLOBAL
            // 
            this.colID_SUBSTANCE_GLOBAL.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colID_SUBSTANCE_GLOBAL.AppearanceHeader.Options.UseFont = true;
            this.colID_SUBSTANCE_GLOBAL.FieldName = "ID_SUBSTANCE_GLOBAL";
            this.colID_SUBSTANCE_GLOBAL.Name = "colID_SUBSTANCE_GLOBAL";
            this.colID_SUBSTANCE_GLOBAL.OptionsColumn.AllowShowHide = false;
            // 
            // colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM
            // 
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.AppearanceHeader.Options.UseFont = true;
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.DisplayFormat.FormatString = "### ### ##0.00";
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.FieldName = "SUPPLIER_SUM";
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.Name = "colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM";
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "SUPPLIER_SUM", "{0:0.##}")});
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.Visible = true;
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.VisibleIndex = 7;
            this.colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM.Width = 126;
            // 
            // colPLAN_SUM
            // 
            this.colPLAN_SUM.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colPLAN_SUM.AppearanceHeader.Options.UseFont = true;
            this.colPLAN_SUM.DisplayFormat.FormatString = "### ### ##0.00";
            this.colPLAN_SUM.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPLAN_SUM.FieldName = "PLAN_SUM";
            this.colPLAN_SUM.Name = "colPLAN_SUM";
            this.colPLAN_SUM.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "PLAN_SUM", "{0:0.##}")});
            this.colPLAN_SUM.Visible = true;
            this.colPLAN_SUM.VisibleIndex = 8;
            // 
            // gridViewBids
            // 
            this.gridViewBids.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID_AUCTION_BID,
            this.colID_AUCTION_BID_GLOBAL,
            this.colID_SUPPLIER,
            this.colID_AUCTION_GOODS1,
            this.colSUPPLIER_PRICE,
            this.colDATE_DELETED2,
            this.colSUPPLIER_NAME});
            this.gridViewBids.GridControl = this.gridBids;
            this.gridViewBids.Name = "gridViewBids";
            this.gridViewBids.OptionsBehavior.Editable = false;
            this.gridViewBids.OptionsBehavior.ReadOnly = true;
            this.gridViewBids.OptionsDetail.ShowDetailTabs = false;
            this.gridViewBids.OptionsView.ShowGroupPanel = false;
            // 
            // colID_AUCTION_BID
            // 
            this.colID_AUCTION_BID.FieldName = "ID_AUCTION_BID";
            this.colID_AUCTION_BID.Name = "colID_AUCTION_BID";
            // 
            // colID_AUCTION_BID_GLOBAL
            // 
            this.colID_AUCTION_BID_GLOBAL.FieldName = "ID_AUCTION_BID_GLOBAL";
            this.colID_AUCTION_BID_GLOBAL.Name = "colID_AUCTION_BID_GLOBAL";
            // 
            // colID_SUPPLIER
            // 
            this.colID_SUPPLIER.FieldName = "ID_SUPPLIER";
            this.colID_SUPPLIER.Name = "colID_SUPPLIER";
            // 
            // colID_AUCTION_GOODS1
            // 
            this.colID_AUCTION_GOODS1.FieldName = "ID_AUCTION_GOODS";
            this.colID_AUCTION_GOODS1.Name = "colID_AUCTION_GOODS1";
            // 
            // colSUPPLIER_PRICE
            // 
            this.colSUPPLIER_PRICE.Caption = "Цена поставщика";
            this.colSUPPLIER_PRICE.FieldName = "SUPPLIER_PRICE";
            this.colSUPPLIER_PRICE.Name = "colSUPPLIER_PRICE";
            this.colSUPPLIER_PRICE.Visible = true;
            this.colSUPPLIER_PRICE.VisibleIndex = 0;
            // 
            // colDATE_DELETED2
            // 
            this.colDATE_DELETED2.FieldName = "DATE_DELETED";
            this.colDATE_DELETED2.Name = "colDATE_DELETED2";
            // 
            // colSUPPLIER_NAME
            // 
            this.colSUPPLIER_NAME.Caption = "Поставщик";
            this.colSUPPLIER_NAME.FieldName = "SUPPLIER_NAME";
            this.colSUPPLIER_NAME.Name = "colSUPPLIER_NAME";
            this.colSUPPLIER_NAME.Visible = true;
            this.colSUPPLIER_NAME.VisibleIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFillGoods,
            this.toolStripButtonDeleteGoods});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(713, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonFillGoods
            // 
            this.toolStripButtonFillGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFillGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFillGoods.Name = "toolStripButtonFillGoods";
            this.toolStripButtonFillGoods.Size = new System.Drawing.Size(89, 22);
            this.toolStripButtonFillGoods.Text = "Заполнить ТН";
            this.toolStripButtonFillGoods.Click += new System.EventHandler(this.toolStripButtonFillGoods_Click);
            // 
            // toolStripButtonDeleteGoods
            // 
            this.toolStripButtonDeleteGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDeleteGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteGoods.Name = "toolStripButtonDeleteGoods";
            this.toolStripButtonDeleteGoods.Size = new System.Drawing.Size(74, 22);
            this.toolStripButtonDeleteGoods.Text = "Удалить ТН";
            this.toolStripButtonDeleteGoods.Click += new System.EventHandler(this.toolStripButtonDeleteGoods_Click);
            // 
            // AuctionSpecificationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.gridBids);
            this.Controls.Add(this.toolStrip1);
            this.Name = "AuctionSpecificationControl";
            this.Size = new System.Drawing.Size(713, 338);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBids)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auctionDataSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auctionDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSpecificationItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBids)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private AuctionDataSet auctionDataSet;
        private System.Windows.Forms.BindingSource auctionDataSetBindingSource;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private DevExpress.XtraGrid.GridControl gridBids;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGoods;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_SPECIFICATION_ITEM1;
        private DevExpress.XtraGrid.Columns.GridColumn colID_GOODS;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_GOODS;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_GOODS_GLOBAL;
        private DevExpress.XtraGrid.Columns.GridColumn colGOODS_TRADE_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn colGOODS_CODE;
        private DevExpress.XtraGrid.Columns.GridColumn colPRODUCER_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn colGOODS_REGISTER_PRICE;
        private DevExpress.XtraGrid.Columns.GridColumn colAUCTION_GOODS_SUPPLIER_SUM;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSpecificationItem;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_SPECIFICATION_ITEM_GLOBAL;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_SPECIFICATION_ITEM;
        private DevExpress.XtraGrid.Columns.GridColumn colDATE_DELETED;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION;
        private DevExpress.XtraGrid.Columns.GridColumn colID_SUBSTANCE;
        private DevExpress.XtraGrid.Columns.GridColumn colDESCRIPTION;
        private DevExpress.XtraGrid.Columns.GridColumn colUNIT;
        private DevExpress.XtraGrid.Columns.GridColumn colQUANTITY;
        private DevExpress.XtraGrid.Columns.GridColumn colPRICE_PLAN;
        private DevExpress.XtraGrid.Columns.GridColumn colPRICE_CONTRACT;
        private DevExpress.XtraGrid.Columns.GridColumn colSHELF_LIFE;
        private DevExpress.XtraGrid.Columns.GridColumn colSUBSTANCE_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn colID_SUBSTANCE_GLOBAL;
        private DevExpress.XtraGrid.Columns.GridColumn colAUCTION_SPECIFICATION_ITEM_SUPPLIER_SUM;
        private DevExpress.XtraGrid.Columns.GridColumn colPLAN_SUM;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBids;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_BID;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_BID_GLOBAL;
        private DevExpress.XtraGrid.Columns.GridColumn colID_SUPPLIER;
        private DevExpress.XtraGrid.Columns.GridColumn colID_AUCTION_GOODS1;
        private DevExpress.XtraGrid.Columns.GridColumn colSUPPLIER_PRICE;
        private DevExpress.XtraGrid.Columns.GridColumn colDATE_DELETED2;
        private DevExpress.XtraGrid.Columns.GridColumn colSUPPLIER_NAME;
        private System.Windows.Forms.ToolStripButton toolStripButtonFillGoods;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteGoods;
    }
}
