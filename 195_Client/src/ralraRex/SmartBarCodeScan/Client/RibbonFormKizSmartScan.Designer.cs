namespace ralraRex.SmartBarCodeScan.Client
{
    partial class RibbonFormKizSmartScan
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonFormKizSmartScan));
            this.ribbon = new ralraRex.MetaData.Client.Controls.RibbonWithoutHotKeys();
            this.barToggleSwitchItemScanMode = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barToggleSwitchItemScanModeDel = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItemExpandDetails = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCollapseDetails = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItemLabelPrintSettings = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemLookUpEditLabelPrintScenario = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barEditItemPallets = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemRadioGroupBoxNumbers = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.barToggleSwitchItemPrintLabel = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItemExpandGroups = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCollapseGroups = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSaveAndClose = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSearch = new DevExpress.XtraBars.BarButtonItem();
            this.barToggleSwitchItemExpandChilds = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItemLabelPrinting = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEditSeries = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageMain = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupAddByScan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupDeleteByScan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupExpandKiz = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupGoodsGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupBoxNumbers = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupSaveAndCLose = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupFind = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupPrintLabels = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupSeries = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageSettings = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupLabelPrintSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupBehavior = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.alertControl = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.imageCollectionForAlert = new DevExpress.Utils.ImageCollection(this.components);
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.xMG = new ralraRex.SmartBarCodeScan.Client.XtraUserControlMainGrid();
            this.listBoxControlLog = new DevExpress.XtraEditors.ListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonCopyLogToClipBoard = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditLabelPrintScenario)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroupBoxNumbers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionForAlert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.AllowKeyTips = false;
            this.ribbon.AllowMdiChildButtons = false;
            this.ribbon.AllowMinimizeRibbon = false;
            this.ribbon.AllowTrimPageText = false;
            this.ribbon.CausesValidation = false;
            this.ribbon.DrawGroupCaptions = DevExpress.Utils.DefaultBoolean.True;
            this.ribbon.DrawGroupsBorderMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // 
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.barToggleSwitchItemScanMode,
            this.barToggleSwitchItemScanModeDel,
            this.barButtonItemExpandDetails,
            this.barButtonItemCollapseDetails,
            this.barEditItemLabelPrintSettings,
            this.barEditItemPallets,
            this.barToggleSwitchItemPrintLabel,
            this.barButtonItemExpandGroups,
            this.barButtonItemCollapseGroups,
            this.barButtonItemSaveAndClose,
            this.barButtonItemSearch,
            this.barToggleSwitchItemExpandChilds,
            this.barButtonItemLabelPrinting,
            this.barButtonItemEditSeries});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 23;
            this.ribbon.Name = "ribbon";
            this.ribbon.OptionsTouch.TouchUI = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageMain,
            this.ribbonPageSettings});
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditLabelPrintScenario,
            this.repositoryItemRadioGroupBoxNumbers});
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.ShowOnMultiplePages;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(1014, 143);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.False;
            // 
            // barToggleSwitchItemScanMode
            // 
            this.barToggleSwitchItemScanMode.BindableChecked = true;
            this.barToggleSwitchItemScanMode.Caption = "Сканировать";
            this.barToggleSwitchItemScanMode.Checked = true;
            this.barToggleSwitchItemScanMode.Id = 1;
            this.barToggleSwitchItemScanMode.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barToggleSwitchItemScanMode.ImageOptions.Image")));
            this.barToggleSwitchItemScanMode.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barToggleSwitchItemScanMode.ImageOptions.LargeImage")));
            this.barToggleSwitchItemScanMode.Name = "barToggleSwitchItemScanMode";
            this.barToggleSwitchItemScanMode.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barToggleSwitchItemScanMode.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barToggleSwitchItemScanMode_CheckedChanged);
            // 
            // barToggleSwitchItemScanModeDel
            // 
            this.barToggleSwitchItemScanModeDel.Caption = "Удалить";
            this.barToggleSwitchItemScanModeDel.Id = 3;
            this.barToggleSwitchItemScanModeDel.Name = "barToggleSwitchItemScanModeDel";
            this.barToggleSwitchItemScanModeDel.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barToggleSwitchItemScanModeDel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barToggleSwitchItemScanModeDel_CheckedChanged);
            // 
            // barButtonItemExpandDetails
            // 
            this.barButtonItemExpandDetails.Caption = "Развернуть кизы";
            this.barButtonItemExpandDetails.Id = 5;
            this.barButtonItemExpandDetails.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpandDetails.ImageOptions.Image")));
            this.barButtonItemExpandDetails.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpandDetails.ImageOptions.LargeImage")));
            this.barButtonItemExpandDetails.Name = "barButtonItemExpandDetails";
            this.barButtonItemExpandDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExpandDetails_ItemClick);
            // 
            // barButtonItemCollapseDetails
            // 
            this.barButtonItemCollapseDetails.Caption = "Свернуть кизы";
            this.barButtonItemCollapseDetails.Id = 6;
            this.barButtonItemCollapseDetails.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapseDetails.ImageOptions.Image")));
            this.barButtonItemCollapseDetails.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapseDetails.ImageOptions.LargeImage")));
            this.barButtonItemCollapseDetails.Name = "barButtonItemCollapseDetails";
            this.barButtonItemCollapseDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollapseDetails_ItemClick);
            // 
            // barEditItemLabelPrintSettings
            // 
            this.barEditItemLabelPrintSettings.Caption = "Сценарий печати:";
            this.barEditItemLabelPrintSettings.Edit = this.repositoryItemLookUpEditLabelPrintScenario;
            this.barEditItemLabelPrintSettings.EditWidth = 200;
            this.barEditItemLabelPrintSettings.Id = 11;
            this.barEditItemLabelPrintSettings.Name = "barEditItemLabelPrintSettings";
            // 
            // repositoryItemLookUpEditLabelPrintScenario
            // 
            this.repositoryItemLookUpEditLabelPrintScenario.AutoHeight = false;
            this.repositoryItemLookUpEditLabelPrintScenario.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditLabelPrintScenario.Name = "repositoryItemLookUpEditLabelPrintScenario";
            this.repositoryItemLookUpEditLabelPrintScenario.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemLookUpEditLabelPrintScenario_QueryPopUp);
            // 
            // barEditItemPallets
            // 
            this.barEditItemPallets.AutoFillWidthInMenu = DevExpress.Utils.DefaultBoolean.False;
            this.barEditItemPallets.AutoHideEdit = false;
            this.barEditItemPallets.Edit = this.repositoryItemRadioGroupBoxNumbers;
            this.barEditItemPallets.EditHeight = 70;
            this.barEditItemPallets.EditWidth = 200;
            this.barEditItemPallets.Id = 13;
            this.barEditItemPallets.ItemClickFireMode = DevExpress.XtraBars.BarItemEventFireMode.Immediate;
            this.barEditItemPallets.Name = "barEditItemPallets";
            this.barEditItemPallets.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.False;
            this.barEditItemPallets.UseEditorPadding = false;
            this.barEditItemPallets.EditValueChanged += new System.EventHandler(this.barEditItemPallets_EditValueChanged);
            // 
            // repositoryItemRadioGroupBoxNumbers
            // 
            this.repositoryItemRadioGroupBoxNumbers.AllowAsyncSelection = false;
            this.repositoryItemRadioGroupBoxNumbers.AllowFocused = false;
            this.repositoryItemRadioGroupBoxNumbers.AllowMouseWheel = false;
            this.repositoryItemRadioGroupBoxNumbers.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Все")});
            this.repositoryItemRadioGroupBoxNumbers.Name = "repositoryItemRadioGroupBoxNumbers";
            // 
            // barToggleSwitchItemPrintLabel
            // 
            this.barToggleSwitchItemPrintLabel.BindableChecked = true;
            this.barToggleSwitchItemPrintLabel.Caption = "Печатать этикетки";
            this.barToggleSwitchItemPrintLabel.Checked = true;
            this.barToggleSwitchItemPrintLabel.Id = 14;
            this.barToggleSwitchItemPrintLabel.Name = "barToggleSwitchItemPrintLabel";
            this.barToggleSwitchItemPrintLabel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barToggleSwitchItem_CheckedChanged);
            // 
            // barButtonItemExpandGroups
            // 
            this.barButtonItemExpandGroups.Caption = "Развернуть группы";
            this.barButtonItemExpandGroups.Id = 16;
            this.barButtonItemExpandGroups.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpandGroups.ImageOptions.Image")));
            this.barButtonItemExpandGroups.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpandGroups.ImageOptions.LargeImage")));
            this.barButtonItemExpandGroups.Name = "barButtonItemExpandGroups";
            this.barButtonItemExpandGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExpandGroups_ItemClick);
            // 
            // barButtonItemCollapseGroups
            // 
            this.barButtonItemCollapseGroups.Caption = "Свернуть группы";
            this.barButtonItemCollapseGroups.Id = 17;
            this.barButtonItemCollapseGroups.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapseGroups.ImageOptions.Image")));
            this.barButtonItemCollapseGroups.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapseGroups.ImageOptions.LargeImage")));
            this.barButtonItemCollapseGroups.Name = "barButtonItemCollapseGroups";
            this.barButtonItemCollapseGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollapseGroups_ItemClick);
            // 
            // barButtonItemSaveAndClose
            // 
            this.barButtonItemSaveAndClose.Caption = "Сохранить и закрыть";
            this.barButtonItemSaveAndClose.Id = 18;
            this.barButtonItemSaveAndClose.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemSaveAndClose.ImageOptions.LargeImage")));
            this.barButtonItemSaveAndClose.Name = "barButtonItemSaveAndClose";
            this.barButtonItemSaveAndClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveAndClose_ItemClick);
            // 
            // barButtonItemSearch
            // 
            this.barButtonItemSearch.Caption = "Поиск";
            this.barButtonItemSearch.Id = 19;
            this.barButtonItemSearch.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemSearch.ImageOptions.Image")));
            this.barButtonItemSearch.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemSearch.ImageOptions.LargeImage")));
            this.barButtonItemSearch.Name = "barButtonItemSearch";
            this.barButtonItemSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSearch_ItemClick);
            // 
            // barToggleSwitchItemExpandChilds
            // 
            this.barToggleSwitchItemExpandChilds.Caption = "Разворачивать строки при сканировании";
            this.barToggleSwitchItemExpandChilds.Id = 20;
            this.barToggleSwitchItemExpandChilds.Name = "barToggleSwitchItemExpandChilds";
            this.barToggleSwitchItemExpandChilds.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barToggleSwitchItem_CheckedChanged);
            // 
            // barButtonItemLabelPrinting
            // 
            this.barButtonItemLabelPrinting.Caption = "Расширенная печать ценников и этикеток";
            this.barButtonItemLabelPrinting.Id = 21;
            this.barButtonItemLabelPrinting.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemLabelPrinting.ImageOptions.Image")));
            this.barButtonItemLabelPrinting.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemLabelPrinting.ImageOptions.LargeImage")));
            this.barButtonItemLabelPrinting.Name = "barButtonItemLabelPrinting";
            this.barButtonItemLabelPrinting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLabelPrinting_ItemClick);
            // 
            // barButtonItemEditSeries
            // 
            this.barButtonItemEditSeries.Caption = "Редактировать серию и срок годности";
            this.barButtonItemEditSeries.Id = 22;
            this.barButtonItemEditSeries.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemEditSeries.ImageOptions.Image")));
            this.barButtonItemEditSeries.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemEditSeries.ImageOptions.LargeImage")));
            this.barButtonItemEditSeries.Name = "barButtonItemEditSeries";
            this.barButtonItemEditSeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEditSeries_ItemClick);
            // 
            // ribbonPageMain
            // 
            this.ribbonPageMain.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupAddByScan,
            this.ribbonPageGroupDeleteByScan,
            this.ribbonPageGroupExpandKiz,
            this.ribbonPageGroupGoodsGroup,
            this.ribbonPageGroupBoxNumbers,
            this.ribbonPageGroupSaveAndCLose,
            this.ribbonPageGroupFind,
            this.ribbonPageGroupPrintLabels,
            this.ribbonPageGroupSeries});
            this.ribbonPageMain.Name = "ribbonPageMain";
            this.ribbonPageMain.Text = "Главная";
            // 
            // ribbonPageGroupAddByScan
            // 
            this.ribbonPageGroupAddByScan.ItemLinks.Add(this.barToggleSwitchItemScanMode);
            this.ribbonPageGroupAddByScan.Name = "ribbonPageGroupAddByScan";
            this.ribbonPageGroupAddByScan.ShowCaptionButton = false;
            this.ribbonPageGroupAddByScan.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupAddByScan.Text = "CTRL + F2";
            // 
            // ribbonPageGroupDeleteByScan
            // 
            this.ribbonPageGroupDeleteByScan.ItemLinks.Add(this.barToggleSwitchItemScanModeDel);
            this.ribbonPageGroupDeleteByScan.Name = "ribbonPageGroupDeleteByScan";
            this.ribbonPageGroupDeleteByScan.ShowCaptionButton = false;
            this.ribbonPageGroupDeleteByScan.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupDeleteByScan.Text = "CTRL + F8";
            // 
            // ribbonPageGroupExpandKiz
            // 
            this.ribbonPageGroupExpandKiz.ItemLinks.Add(this.barButtonItemExpandDetails);
            this.ribbonPageGroupExpandKiz.ItemLinks.Add(this.barButtonItemCollapseDetails);
            this.ribbonPageGroupExpandKiz.Name = "ribbonPageGroupExpandKiz";
            this.ribbonPageGroupExpandKiz.ShowCaptionButton = false;
            this.ribbonPageGroupExpandKiz.Text = "Строки с КИЗ";
            // 
            // ribbonPageGroupGoodsGroup
            // 
            this.ribbonPageGroupGoodsGroup.ItemLinks.Add(this.barButtonItemExpandGroups);
            this.ribbonPageGroupGoodsGroup.ItemLinks.Add(this.barButtonItemCollapseGroups);
            this.ribbonPageGroupGoodsGroup.Name = "ribbonPageGroupGoodsGroup";
            this.ribbonPageGroupGoodsGroup.ShowCaptionButton = false;
            this.ribbonPageGroupGoodsGroup.Text = "Группы товара";
            // 
            // ribbonPageGroupBoxNumbers
            // 
            this.ribbonPageGroupBoxNumbers.ItemLinks.Add(this.barEditItemPallets, false, "", "", true);
            this.ribbonPageGroupBoxNumbers.Name = "ribbonPageGroupBoxNumbers";
            this.ribbonPageGroupBoxNumbers.ShowCaptionButton = false;
            this.ribbonPageGroupBoxNumbers.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupBoxNumbers.Text = "Коробы";
            // 
            // ribbonPageGroupSaveAndCLose
            // 
            this.ribbonPageGroupSaveAndCLose.AllowTextClipping = false;
            this.ribbonPageGroupSaveAndCLose.ItemLinks.Add(this.barButtonItemSaveAndClose);
            this.ribbonPageGroupSaveAndCLose.Name = "ribbonPageGroupSaveAndCLose";
            this.ribbonPageGroupSaveAndCLose.ShowCaptionButton = false;
            this.ribbonPageGroupSaveAndCLose.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupSaveAndCLose.Text = "CTRL + F6";
            // 
            // ribbonPageGroupFind
            // 
            this.ribbonPageGroupFind.AllowTextClipping = false;
            this.ribbonPageGroupFind.ItemLinks.Add(this.barButtonItemSearch);
            this.ribbonPageGroupFind.Name = "ribbonPageGroupFind";
            this.ribbonPageGroupFind.ShowCaptionButton = false;
            this.ribbonPageGroupFind.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupFind.Text = "CTRL + F";
            // 
            // ribbonPageGroupPrintLabels
            // 
            this.ribbonPageGroupPrintLabels.ItemLinks.Add(this.barButtonItemLabelPrinting);
            this.ribbonPageGroupPrintLabels.Name = "ribbonPageGroupPrintLabels";
            this.ribbonPageGroupPrintLabels.ShowCaptionButton = false;
            this.ribbonPageGroupPrintLabels.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupPrintLabels.Text = "CTRL + P";
            // 
            // ribbonPageGroupSeries
            // 
            this.ribbonPageGroupSeries.ItemLinks.Add(this.barButtonItemEditSeries);
            this.ribbonPageGroupSeries.Name = "ribbonPageGroupSeries";
            this.ribbonPageGroupSeries.ShowCaptionButton = false;
            this.ribbonPageGroupSeries.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroupSeries.Text = "CTRL + B";
            // 
            // ribbonPageSettings
            // 
            this.ribbonPageSettings.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupLabelPrintSettings,
            this.ribbonPageGroupBehavior});
            this.ribbonPageSettings.Name = "ribbonPageSettings";
            this.ribbonPageSettings.Text = "Настройки";
            // 
            // ribbonPageGroupLabelPrintSettings
            // 
            this.ribbonPageGroupLabelPrintSettings.ItemLinks.Add(this.barEditItemLabelPrintSettings);
            this.ribbonPageGroupLabelPrintSettings.ItemLinks.Add(this.barToggleSwitchItemPrintLabel);
            this.ribbonPageGroupLabelPrintSettings.Name = "ribbonPageGroupLabelPrintSettings";
            this.ribbonPageGroupLabelPrintSettings.ShowCaptionButton = false;
            this.ribbonPageGroupLabelPrintSettings.Text = "Печать этикеток";
            // 
            // ribbonPageGroupBehavior
            // 
            this.ribbonPageGroupBehavior.ItemLinks.Add(this.barToggleSwitchItemExpandChilds);
            this.ribbonPageGroupBehavior.Name = "ribbonPageGroupBehavior";
            this.ribbonPageGroupBehavior.ShowCaptionButton = false;
            this.ribbonPageGroupBehavior.Text = "Общие";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 541);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1014, 31);
            // 
            // alertControl
            // 
            this.alertControl.AllowHotTrack = false;
            this.alertControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.alertControl.AppearanceCaption.Options.UseFont = true;
            this.alertControl.AppearanceCaption.Options.UseTextOptions = true;
            this.alertControl.AppearanceCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.alertControl.AppearanceCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.alertControl.AppearanceCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.alertControl.AppearanceHotTrackedText.Font = new System.Drawing.Font("Tahoma", 12F);
            this.alertControl.AppearanceHotTrackedText.Options.UseFont = true;
            this.alertControl.AppearanceHotTrackedText.Options.UseTextOptions = true;
            this.alertControl.AppearanceHotTrackedText.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.alertControl.AppearanceHotTrackedText.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.alertControl.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.alertControl.AppearanceText.Options.UseFont = true;
            this.alertControl.AppearanceText.Options.UseTextOptions = true;
            this.alertControl.AppearanceText.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.alertControl.AppearanceText.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.alertControl.AutoHeight = true;
            this.alertControl.Images = this.imageCollectionForAlert;
            this.alertControl.ShowPinButton = false;
            this.alertControl.ShowToolTips = false;
            this.alertControl.BeforeFormShow += new DevExpress.XtraBars.Alerter.AlertFormEventHandler(this.alertControl_BeforeFormShow);
            this.alertControl.GetDesiredAlertFormWidth += new DevExpress.XtraBars.Alerter.GetDesiredFormWidthEventHandler(this.alertControl_GetDesiredAlertFormWidth);
            // 
            // imageCollectionForAlert
            // 
            this.imageCollectionForAlert.ImageSize = new System.Drawing.Size(32, 32);
            this.imageCollectionForAlert.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionForAlert.ImageStream")));
            this.imageCollectionForAlert.Images.SetKeyName(0, "icons8-qr-code-32.png");
            this.imageCollectionForAlert.Images.SetKeyName(1, "barcode2_32x32.png");
            this.imageCollectionForAlert.Images.SetKeyName(2, "warning_32x32.png");
            this.imageCollectionForAlert.Images.SetKeyName(3, "apply_32x32.png");
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.CaptionLocation = DevExpress.Utils.Locations.Right;
            this.splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl.FireScrollEventOnMouseWheel = true;
            this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 143);
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.xMG);
            this.splitContainerControl.Panel1.Text = "Panel1";
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.CaptionLocation = DevExpress.Utils.Locations.Right;
            this.splitContainerControl.Panel2.Controls.Add(this.listBoxControlLog);
            this.splitContainerControl.Panel2.Controls.Add(this.panelControl1);
            this.splitContainerControl.Panel2.ShowCaption = true;
            this.splitContainerControl.Panel2.Text = "Panel2";
            this.splitContainerControl.Size = new System.Drawing.Size(1014, 398);
            this.splitContainerControl.SplitterPosition = 85;
            this.splitContainerControl.TabIndex = 6;
            this.splitContainerControl.SplitGroupPanelCollapsed += new DevExpress.XtraEditors.SplitGroupPanelCollapsedEventHandler(this.splitContainerControl_SplitGroupPanelCollapsed);
            // 
            // xMG
            // 
            this.xMG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xMG.Location = new System.Drawing.Point(0, 0);
            this.xMG.Name = "xMG";
            this.xMG.Size = new System.Drawing.Size(1014, 308);
            this.xMG.TabIndex = 0;
            // 
            // listBoxControlLog
            // 
            this.listBoxControlLog.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listBoxControlLog.Appearance.Options.UseFont = true;
            this.listBoxControlLog.CausesValidation = false;
            this.listBoxControlLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxControlLog.Location = new System.Drawing.Point(30, 0);
            this.listBoxControlLog.Name = "listBoxControlLog";
            this.listBoxControlLog.ShowFocusRect = false;
            this.listBoxControlLog.Size = new System.Drawing.Size(984, 85);
            this.listBoxControlLog.TabIndex = 6;
            this.listBoxControlLog.TabStop = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButtonCopyLogToClipBoard);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(30, 85);
            this.panelControl1.TabIndex = 7;
            // 
            // simpleButtonCopyLogToClipBoard
            // 
            this.simpleButtonCopyLogToClipBoard.Dock = System.Windows.Forms.DockStyle.Top;
            this.simpleButtonCopyLogToClipBoard.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCopyLogToClipBoard.ImageOptions.Image")));
            this.simpleButtonCopyLogToClipBoard.Location = new System.Drawing.Point(2, 2);
            this.simpleButtonCopyLogToClipBoard.Name = "simpleButtonCopyLogToClipBoard";
            this.simpleButtonCopyLogToClipBoard.Size = new System.Drawing.Size(26, 23);
            this.simpleButtonCopyLogToClipBoard.TabIndex = 0;
            this.simpleButtonCopyLogToClipBoard.TabStop = false;
            this.simpleButtonCopyLogToClipBoard.Text = "Копировать в буффер";
            this.simpleButtonCopyLogToClipBoard.ToolTip = "Копировать в буффер";
            this.simpleButtonCopyLogToClipBoard.Click += new System.EventHandler(this.simpleButtonCopyLogToClipBoard_Click);
            // 
            // RibbonFormKizSmartScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 572);
            this.Controls.Add(this.splitContainerControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.KeyPreview = true;
            this.Name = "RibbonFormKizSmartScan";
            this.Ribbon = this.ribbon;
            this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Visible;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "Сканирование";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RibbonFormKizSmartScan_FormClosing);
            this.Load += new System.EventHandler(this.RibbonFormKizSmartScan_Load);
            this.Shown += new System.EventHandler(this.RibbonFormKizSmartScan_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditLabelPrintScenario)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroupBoxNumbers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionForAlert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MetaData.Client.Controls.RibbonWithoutHotKeys ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageMain;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupAddByScan;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItemScanMode;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItemScanModeDel;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupDeleteByScan;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupGoodsGroup;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExpandDetails;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCollapseDetails;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupExpandKiz;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl;
        private DevExpress.Utils.ImageCollection imageCollectionForAlert;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraEditors.ListBoxControl listBoxControlLog;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCopyLogToClipBoard;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupLabelPrintSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupBoxNumbers;
        private DevExpress.XtraBars.BarEditItem barEditItemLabelPrintSettings;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditLabelPrintScenario;
        private DevExpress.XtraBars.BarEditItem barEditItemPallets;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroupBoxNumbers;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItemPrintLabel;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExpandGroups;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCollapseGroups;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupSaveAndCLose;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSaveAndClose;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSearch;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupFind;
        private XtraUserControlMainGrid xMG;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupBehavior;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItemExpandChilds;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLabelPrinting;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupPrintLabels;
        private DevExpress.XtraBars.BarButtonItem barButtonItemEditSeries;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupSeries;
    }
}
