/*
 * Hosts an XtraReport in a DevExpress document viewer window, where the user can preview, print,
 * export and edit the report template. Assigning Report drives the main path: any layout stored
 * for TypeName is loaded, parameter prompts are suppressed, the viewer is bound, and the document
 * is built. Template edits in the designer are saved through OnSave under TypeName and then
 * trigger a rebuild once the designer closes, while the reset button removes the stored layout.
 * The fields fReport, ps and changedByDesigner carry state between the property setter, the print
 * event handlers and the designer handler. TypeName must be set before Report is assigned, because
 * the setter already reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;
using ralraRex.Reporting.Core.Designer;
using ralraRex.Server.Core;
using DevExpress.XtraRichEdit;
using System.ComponentModel;

namespace ralraRex.Reporting
{
    public partial class XtraReportForm : Form, ralraRex.MetaData.Core.IReportForm
    {
        /// <summary>
        /// Extension of the intermediate file used by exportToDOC; for a target of C:\out\r.doc the
        /// intermediate file is C:\out\r.html.
        /// </summary>
        private const string tуmpFileExtensionForWordExport = "html";

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist first, then stores whether
        /// the Load handler should register the form with AppManager.
        /// </summary>
        public XtraReportForm(bool register) :this()
        {
            this.register = register;
        }
        /// <summary>
        /// Defaults to true, so a form built with the parameterless constructor always registers on
        /// Load.
        /// </summary>
        bool register = true;

        /// <summary>
        /// Key under which the report layout is loaded, saved and reset in the database. It must be
        /// set before Report is assigned, because the setter calls LoadLayoutFromDB with it.
        /// </summary>
        public string TypeName
        {
            get;set;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public XtraReportForm()
        {
            InitializeComponent();
        }

        MetaExternReport_BL bl = new MetaExternReport_BL();

        #region Методы формы
        

        /// <summary>
        /// Registration happens on Load rather than in the constructor, so a form that is created
        /// but never shown is not registered.
        /// </summary>
        private void XtraReportForm_Load(object sender, EventArgs e)
        {
            if (register)
            {
                AppManager.RegisterForm(this);
            }
            
        }
        #endregion

        /// <summary>
        /// The form owns the assigned report: the previous instance is disposed when it is
        /// replaced, and the current one is disposed on FormClosed. Reassigning the same instance
        /// does nothing. Assigning null disposes the old report and returns without rebinding the
        /// viewer.
        /// </summary>
        public XtraReport Report
        {
            get
            {
                return fReport;
            }
            set
            {
                if (fReport != value)
                {
                    if (fReport != null)
                        fReport.Dispose();
                    fReport = value;
                    if (fReport == null)
                        return;
                    // The stored layout is applied before the document is built so the preview
                    // reflects it. The bool result enables the reset button.
                    barButtonItemResetLayout.Enabled = LoadLayoutFromDB();
                    // Report parameters are not requested interactively, and the Parameters and
                    // SubmitParameters commands are hidden. The report is therefore built with
                    // whatever parameter values it already holds.
                    fReport.RequestParameters = false;
                    using (ReportPrintTool pt = new ReportPrintTool(fReport))
                    {
                        pt.AutoShowParametersPanel = false;
                        PrintingSystemBase pss = pt.PrintingSystem;
                        pss.SetCommandVisibility(PrintingSystemCommand.Parameters, CommandVisibility.None);
                        pss.SetCommandVisibility(PrintingSystemCommand.SubmitParameters, CommandVisibility.None);
                    }
                    // The Xlsx export reuses the sheet name set for Xls, so both formats name the
                    // worksheet the same.
                    fReport.ExportOptions.Xls.SheetName = "Лист";
                    fReport.ExportOptions.Xlsx.SheetName = fReport.ExportOptions.Xls.SheetName;
                    // The viewer is bound before CreateDocument, so pages appear in it as they are
                    // generated, with editable fields highlighted.
                    documentViewer.DocumentSource = fReport;
                    documentViewer.ExecCommand(PrintingSystemCommand.HighlightEditingFields, new object[] { true });
                    fReport.CreateDocument();
                }
            }
        }

        /// <summary>
        /// Backing field for Report, shared with the print, export and designer methods.
        /// </summary>
        private XtraReport fReport;
        /// <summary>
        /// Holds the settings passed to Print until PrintingSystem_StartPrint copies them onto the
        /// print document.
        /// </summary>
        PrinterSettings ps;
        /// <summary>
        /// Prints without the status dialog. The StartPrint handler applies the caller's printer
        /// settings, and the EndPrint handler detaches both handlers and disposes the generated
        /// document.
        /// </summary>
        public void Print(PrinterSettings ps)
        {
            this.ps = ps;
            using (ReportPrintTool pt = new ReportPrintTool(Report))
            {
                pt.PrintingSystem.ShowPrintStatusDialog = false;

                pt.PrintingSystem.StartPrint += new PrintDocumentEventHandler(PrintingSystem_StartPrint);
                pt.PrintingSystem.EndPrint += new EventHandler(PrintingSystem_EndPrint);
                pt.Print();
            }
        }

        private void PrintingSystem_StartPrint(object sender, PrintDocumentEventArgs e)
        {

            // Replaces the print document's settings with the ones the caller passed, so the
            // printer, copies and ranges come from them rather than from the defaults.
            e.PrintDocument.PrinterSettings = ps;
        }

        /// <summary>
        /// Unsubscribing here means a later Print call attaches exactly one pair of handlers again.
        /// </summary>
        private void PrintingSystem_EndPrint(object sender, EventArgs e)
        {
            var pss = (PrintingSystemBase)sender;
            pss.StartPrint -= PrintingSystem_StartPrint;
            pss.EndPrint -= PrintingSystem_EndPrint;
            pss.Document.Dispose();
        }

        /// <summary>
        /// Opens the designer modally on the current report. OnSave may fire several times while it
        /// is open, but the rebuild happens only once, after it closes, and only if at least one
        /// save occurred. Closing without saving leaves the preview unchanged.
        /// </summary>
        private void barButtonItemDesigner_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var tool = new ReportDesignToolEx(fReport, null))
            {
                tool.OnSave+=PrintingDesignService_OnSave;
                var designForm = (DevExpress.XtraReports.UserDesigner.XRDesignForm)tool.DesignForm;
                designForm.Text += " - " + this.Text;
                tool.ShowDesignerDialog();
            }
            if (changedByDesigner)
            {
                changedByDesigner = false;
                fReport.CreateDocument();
                // A saved layout now exists in the database, so resetting becomes possible.
                barButtonItemResetLayout.Enabled = true;
            }
        }

        private void barButtonItemResetLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The stored layout is removed; the report built from it stays open, and the next
            // opening of the report uses its built-in template.
            fReport.ResetLayoutInDb(TypeName);
            barButtonItemResetLayout.Enabled = false;
            MessageBox.Show("Первоначальный шаблон будет использован при следующем открытии отчета", Text);
        }

        /// <summary>
        /// Persists the edited layout under TypeName and flags the designer handler to rebuild the
        /// document.
        /// </summary>
        void PrintingDesignService_OnSave(object sender, EventArgs e)
        {
            fReport.SaveLayoutToDb( TypeName);
            changedByDesigner = true;
        }

        /// <summary>
        /// Set by PrintingDesignService_OnSave and cleared after the rebuild in
        /// barButtonItemDesigner_ItemClick.
        /// </summary>
        bool changedByDesigner=false;

        /// <summary>
        /// Its bool result becomes the Enabled state of the reset button in the Report setter.
        /// </summary>
        bool LoadLayoutFromDB()
        {
            return fReport.LoadLayoutFromDb( TypeName);
        }

        /// <summary>
        /// Matches the exact, case-sensitive format string. An unrecognised string writes nothing
        /// and raises no error. "Word" goes through an HTML conversion to the legacy .doc format,
        /// whereas "WORDOPENXML" uses the report's direct Docx export.
        /// </summary>
        public void Export(string exportType, string fileName)
        {		
            switch (exportType)
            {
                case "Excel":
                    Report.ExportToXls(fileName);
                    break;
                case "EXCELOPENXML":
                    Report.ExportToXlsx(fileName);
                    break;
                case "Word":
                    exportToDOC("doc", DevExpress.XtraRichEdit.DocumentFormat.Doc, fileName);
                    break;
                case "WORDOPENXML":
                    Report.ExportToDocx(fileName);
                    break;
                case "PDF":
                    Report.ExportToPdf(fileName);
                    break;
                case "CSV":
                    Report.ExportToCsv(fileName);
                    break;
            }
        }

        /// <summary>
        /// Exports the report to a self-contained HTML file beside the target, loads it into a
        /// RichEditDocumentServer, and saves it in the requested format. The intermediate file is
        /// then deleted.
        /// </summary>
        void exportToDOC(string extension, DevExpress.XtraRichEdit.DocumentFormat df, string fileName)
        {
            // The file keeps the target's folder and base name and takes the
            // tуmpFileExtensionForWordExport extension. For example, "r.doc" becomes "r.html" in
            // the same directory.
            string fileTUmp = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)),Path.ChangeExtension(Path.GetFileName(fileName), tуmpFileExtensionForWordExport));
          
            using (RichEditDocumentServer server = new RichEditDocumentServer())
            {
                // SingleFile mode with embedded images keeps everything in one HTML file, so
                // loading that single path brings in the pictures as well.
                Report.ExportToHtml(fileTUmp, new DevExpress.XtraPrinting.HtmlExportOptions { ExportMode=HtmlExportMode.SingleFile, EmbedImagesInHTML=true });
                server.LoadDocument(fileTUmp, DevExpress.XtraRichEdit.DocumentFormat.Html);
                server.SaveDocument(fileName, df);
            }

            File.Delete(fileTUmp);
        }

        /// <summary>
        /// Returns the report's Landscape flag boxed as object.
        /// </summary>
        public object GetDefaultPrintParams()
        {
            return Report.Landscape;
        }

        /// <summary>
        /// The IsDisposed check covers a report that has already been disposed elsewhere.
        /// </summary>
        private void XtraReportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(fReport != null && !fReport.IsDisposed)
                fReport.Dispose();
        }
        public bool AutoPrint { get; set; }

        /// <summary>
        /// Always reports that direct printing is available.
        /// </summary>
        public bool SupportsDirectPrinting
        {
            get { return true; }
        }

        #region Далее для совместимости со старым опросом

        /// <summary>
        /// Shows the wait cursor on the main form while REPORTS_BL fetches the data. The finally
        /// block restores the default cursor even when GetData throws, and when there is no main
        /// form the cursor handling is skipped.
        /// </summary>
        public DataSet LoadData(string procedureName, string xmlText)
        {
            Form mainForm = AppManager.ClientMainForm;
            try
            {
                if (mainForm != null)
                    mainForm.Cursor = Cursors.WaitCursor;
                REPORTS_BL bll = new REPORTS_BL();
                return bll.GetData(procedureName, xmlText);
            }
            finally
            {
                if (mainForm != null)
                    mainForm.Cursor = Cursors.Default;
            }
        }

        #endregion
         

        #region IReportForm Members

        /// <summary>
        /// Explicit interface implementation that forwards to Form.Show.
        /// </summary>
        void IReportForm.Show()
        {
            Show();
        }

        /// <summary>
        /// The caption comes from HeaderText only when the form has no text yet. With preview, the
        /// cleaned header text becomes the report's name and display name and the form is shown.
        /// Otherwise the print dialog opens with the number of copies preset, which defaults to 1.
        /// </summary>
        public void Print(IReportParams reportParams, short numberOfCopies = 1)
        {
            if (string.IsNullOrEmpty(Text))
                Text = reportParams.HeaderText;
            if (reportParams.IsShowPreview)
            {
                string fileName = ReportUtils.CleanUpReportExportFileName(reportParams.HeaderText);
                Report.DisplayName = fileName;
                Report.Name = fileName;
                Show();
                // Processes pending window messages so the newly shown form paints before control
                // returns to the caller.
                Application.DoEvents();
            }
            else
            {
                using (ReportPrintTool pt = new ReportPrintTool(Report))
                {
                    pt.PrinterSettings.Copies = numberOfCopies;
                    pt.PrintDialog();
                }
            }
        }


        #endregion

        /// <summary>
        /// Container for designer components, disposed together with the form in Dispose.
        /// </summary>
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraReportForm));
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem();
            this.documentViewer = new DevExpress.XtraPrinting.Preview.DocumentViewer();
            this.documentViewerBarManager = new DevExpress.XtraPrinting.Preview.DocumentViewerBarManager();
            this.previewBar = new DevExpress.XtraPrinting.Preview.PreviewBar();
            this.printPreviewBarItemDocMap = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemShowParamsPanel = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemThumbNails = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemFind = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemCustomize = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemPrint = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemQuickPrint = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemPageSetup = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemEditPageHF = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemScrollPageDown = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemHandTool = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemMagnifier = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemZoomOut = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.zoomBarEditItem = new DevExpress.XtraPrinting.Preview.ZoomBarEditItem();
            this.printPreviewRepositoryItemComboBox1 = new DevExpress.XtraPrinting.Preview.PrintPreviewRepositoryItemComboBox();
            this.printPreviewBarItemZoomIn = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemGoToFirstPage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemGoToPrevPage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemGoToNextPage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemGoToLastPage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemMultiplePages = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemExport = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItemSendViaEmail = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.barButtonItemDesigner = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetLayout = new DevExpress.XtraBars.BarButtonItem();
            this.previewBar2 = new DevExpress.XtraPrinting.Preview.PreviewBar();
            this.printPreviewStaticItem = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.progressBarEditItem = new DevExpress.XtraPrinting.Preview.ProgressBarEditItem();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.printPreviewBarItemStopPageBuilding = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewStaticItemScaleStatusBar = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
            this.zoomTrackBarEditItemStatusBar = new DevExpress.XtraPrinting.Preview.ZoomTrackBarEditItem();
            this.repositoryItemZoomTrackBarStatusBar = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.printPreviewBarItem24 = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItem27 = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewSubItem1 = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            this.printPreviewSubItem2 = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            this.printPreviewSubItem4 = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            this.printPreviewBarItem28 = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printPreviewBarItem29 = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.printPreviewSubItem3 = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            this.printPreviewBarCheckItemExportPDF = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportHTML = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportMHT = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportRTF = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportDOCX = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportXLS = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportXLSX = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportCSV = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportTXT = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemExportImage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendPDF = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendMHT = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendRTF = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendDOCX = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendXLS = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendXLSX = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendCSV = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendTXT = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            this.printPreviewBarCheckItemSendImage = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentViewerBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreviewRepositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBarStatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // documentViewer
            // 
            this.documentViewer.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.documentViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewer.DocumentSource = this.printingSystem;
            this.documentViewer.IsMetric = true;
            this.documentViewer.Location = new System.Drawing.Point(0, 31);
            this.documentViewer.Margin = new System.Windows.Forms.Padding(2);
            this.documentViewer.Name = "documentViewer";
            this.documentViewer.Size = new System.Drawing.Size(1008, 504);
            this.documentViewer.Status = "Этот документ не содержит страниц";
            this.documentViewer.TabIndex = 0;
            // 
            // documentViewerBarManager
            // 
            this.documentViewerBarManager.AllowMoveBarOnToolbar = false;
            this.documentViewerBarManager.AllowQuickCustomization = false;
            this.documentViewerBarManager.AllowShowToolbarsPopup = false;
            this.documentViewerBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.previewBar,
            this.previewBar2});
            this.documentViewerBarManager.DockControls.Add(this.barDockControlTop);
            this.documentViewerBarManager.DockControls.Add(this.barDockControlBottom);
            this.documentViewerBarManager.DockControls.Add(this.barDockControlLeft);
            this.documentViewerBarManager.DockControls.Add(this.barDockControlRight);
            this.documentViewerBarManager.DocumentViewer = this.documentViewer;
            this.documentViewerBarManager.Form = this;
            this.documentViewerBarManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("documentViewerBarManager.ImageStream")));
            this.documentViewerBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.printPreviewStaticItem,
            this.barStaticItem1,
            this.progressBarEditItem,
            this.printPreviewBarItemStopPageBuilding,
            this.printPreviewStaticItemScaleStatusBar,
            this.zoomTrackBarEditItemStatusBar,
            this.printPreviewBarItemDocMap,
            this.printPreviewBarItemShowParamsPanel,
            this.printPreviewBarItemThumbNails,
            this.printPreviewBarItemFind,
            this.printPreviewBarItemCustomize,
            this.printPreviewBarItemPrint,
            this.printPreviewBarItemQuickPrint,
            this.printPreviewBarItemPageSetup,
            this.printPreviewBarItemEditPageHF,
            this.printPreviewBarItemScrollPageDown,
            this.printPreviewBarItemHandTool,
            this.printPreviewBarItemMagnifier,
            this.printPreviewBarItemZoomOut,
            this.zoomBarEditItem,
            this.printPreviewBarItemZoomIn,
            this.printPreviewBarItemGoToFirstPage,
            this.printPreviewBarItemGoToPrevPage,
            this.printPreviewBarItemGoToNextPage,
            this.printPreviewBarItemGoToLastPage,
            this.printPreviewBarItemMultiplePages,
            this.printPreviewBarItem24,
            this.printPreviewBarItemExport,
            this.printPreviewBarItemSendViaEmail,
            this.printPreviewBarItem27,
            this.printPreviewSubItem1,
            this.printPreviewSubItem2,
            this.printPreviewSubItem3,
            this.printPreviewSubItem4,
            this.printPreviewBarItem28,
            this.printPreviewBarItem29,
            this.barToolbarsListItem1,
            this.printPreviewBarCheckItemExportPDF,
            this.printPreviewBarCheckItemExportHTML,
            this.printPreviewBarCheckItemExportMHT,
            this.printPreviewBarCheckItemExportRTF,
            this.printPreviewBarCheckItemExportDOCX,
            this.printPreviewBarCheckItemExportXLS,
            this.printPreviewBarCheckItemExportXLSX,
            this.printPreviewBarCheckItemExportCSV,
            this.printPreviewBarCheckItemExportTXT,
            this.printPreviewBarCheckItemExportImage,
            this.printPreviewBarCheckItemSendPDF,
            this.printPreviewBarCheckItemSendMHT,
            this.printPreviewBarCheckItemSendRTF,
            this.printPreviewBarCheckItemSendDOCX,
            this.printPreviewBarCheckItemSendXLS,
            this.printPreviewBarCheckItemSendXLSX,
            this.printPreviewBarCheckItemSendCSV,
            this.printPreviewBarCheckItemSendTXT,
            this.printPreviewBarCheckItemSendImage,
            this.barButtonItemDesigner,
            this.barButtonItemResetLayout});
            this.documentViewerBarManager.MaxItemId = 60;
            this.documentViewerBarManager.PreviewBar = this.previewBar;
            this.documentViewerBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemZoomTrackBarStatusBar,
            this.printPreviewRepositoryItemComboBox1});
            this.documentViewerBarManager.ShowFullMenus = true;
            this.documentViewerBarManager.StatusBar = this.previewBar2;
            this.documentViewerBarManager.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.False;
            // 
            // previewBar
            // 
            this.previewBar.BarName = "Toolbar";
            this.previewBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.previewBar.DockCol = 0;
            this.previewBar.DockRow = 0;
            this.previewBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.previewBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemDocMap),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemShowParamsPanel),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemThumbNails),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemFind),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemCustomize, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemQuickPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemPageSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemEditPageHF),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemScrollPageDown),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemHandTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemMagnifier),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemZoomOut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomBarEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemZoomIn),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemGoToFirstPage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemGoToPrevPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemGoToNextPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemGoToLastPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemMultiplePages, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemSendViaEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDesigner),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetLayout)});
            this.previewBar.OptionsBar.AllowQuickCustomization = false;
            this.previewBar.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.Menu;
            this.previewBar.OptionsBar.DisableClose = true;
            this.previewBar.OptionsBar.DisableCustomization = true;
            this.previewBar.OptionsBar.DrawDragBorder = false;
            this.previewBar.Text = "Верхняя панель";
            // 
            // printPreviewBarItemDocMap
            // 
            this.printPreviewBarItemDocMap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemDocMap.Caption = "Карта документа";
            this.printPreviewBarItemDocMap.Command = DevExpress.XtraPrinting.PrintingSystemCommand.DocumentMap;
            this.printPreviewBarItemDocMap.Enabled = false;
            this.printPreviewBarItemDocMap.Hint = "Карта документа";
            this.printPreviewBarItemDocMap.Id = 7;
            this.printPreviewBarItemDocMap.ImageOptions.ImageIndex = 19;
            this.printPreviewBarItemDocMap.Name = "printPreviewBarItemDocMap";
            // 
            // printPreviewBarItemShowParamsPanel
            // 
            this.printPreviewBarItemShowParamsPanel.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemShowParamsPanel.Caption = "Параметры";
            this.printPreviewBarItemShowParamsPanel.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Parameters;
            this.printPreviewBarItemShowParamsPanel.Enabled = false;
            this.printPreviewBarItemShowParamsPanel.Hint = "Параметры";
            this.printPreviewBarItemShowParamsPanel.Id = 8;
            this.printPreviewBarItemShowParamsPanel.ImageOptions.ImageIndex = 22;
            this.printPreviewBarItemShowParamsPanel.Name = "printPreviewBarItemShowParamsPanel";
            this.printPreviewBarItemShowParamsPanel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // printPreviewBarItemThumbNails
            // 
            this.printPreviewBarItemThumbNails.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemThumbNails.Caption = "Эскизы";
            this.printPreviewBarItemThumbNails.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Thumbnails;
            this.printPreviewBarItemThumbNails.Enabled = false;
            this.printPreviewBarItemThumbNails.Hint = "Эскизы";
            this.printPreviewBarItemThumbNails.Id = 9;
            this.printPreviewBarItemThumbNails.ImageOptions.ImageIndex = 23;
            this.printPreviewBarItemThumbNails.Name = "printPreviewBarItemThumbNails";
            // 
            // printPreviewBarItemFind
            // 
            this.printPreviewBarItemFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemFind.Caption = "Поиск";
            this.printPreviewBarItemFind.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Find;
            this.printPreviewBarItemFind.Enabled = false;
            this.printPreviewBarItemFind.Hint = "Поиск";
            this.printPreviewBarItemFind.Id = 10;
            this.printPreviewBarItemFind.ImageOptions.ImageIndex = 20;
            this.printPreviewBarItemFind.Name = "printPreviewBarItemFind";
            // 
            // printPreviewBarItemCustomize
            // 
            this.printPreviewBarItemCustomize.Caption = "Customize";
            this.printPreviewBarItemCustomize.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Customize;
            this.printPreviewBarItemCustomize.Enabled = false;
            this.printPreviewBarItemCustomize.Hint = "Customize";
            this.printPreviewBarItemCustomize.Id = 11;
            this.printPreviewBarItemCustomize.ImageOptions.ImageIndex = 14;
            this.printPreviewBarItemCustomize.Name = "printPreviewBarItemCustomize";
            // 
            // printPreviewBarItemPrint
            // 
            this.printPreviewBarItemPrint.Caption = "&Печать...";
            this.printPreviewBarItemPrint.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Print;
            this.printPreviewBarItemPrint.Enabled = false;
            this.printPreviewBarItemPrint.Hint = "Печать";
            this.printPreviewBarItemPrint.Id = 14;
            this.printPreviewBarItemPrint.ImageOptions.ImageIndex = 0;
            this.printPreviewBarItemPrint.Name = "printPreviewBarItemPrint";
            // 
            // printPreviewBarItemQuickPrint
            // 
            this.printPreviewBarItemQuickPrint.Caption = "Быстрая печать";
            this.printPreviewBarItemQuickPrint.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PrintDirect;
            this.printPreviewBarItemQuickPrint.Enabled = false;
            this.printPreviewBarItemQuickPrint.Hint = "Быстрая печать";
            this.printPreviewBarItemQuickPrint.Id = 15;
            this.printPreviewBarItemQuickPrint.ImageOptions.ImageIndex = 1;
            this.printPreviewBarItemQuickPrint.Name = "printPreviewBarItemQuickPrint";
            // 
            // printPreviewBarItemPageSetup
            // 
            this.printPreviewBarItemPageSetup.Caption = "Настройки печати...";
            this.printPreviewBarItemPageSetup.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageSetup;
            this.printPreviewBarItemPageSetup.Enabled = false;
            this.printPreviewBarItemPageSetup.Hint = "Настройки печати...";
            this.printPreviewBarItemPageSetup.Id = 16;
            this.printPreviewBarItemPageSetup.ImageOptions.ImageIndex = 2;
            this.printPreviewBarItemPageSetup.Name = "printPreviewBarItemPageSetup";
            // 
            // printPreviewBarItemEditPageHF
            // 
            this.printPreviewBarItemEditPageHF.Caption = "Верхний и нижник колонтитулы";
            this.printPreviewBarItemEditPageHF.Command = DevExpress.XtraPrinting.PrintingSystemCommand.EditPageHF;
            this.printPreviewBarItemEditPageHF.Enabled = false;
            this.printPreviewBarItemEditPageHF.Hint = "Верхний и нижник колонтитулы";
            this.printPreviewBarItemEditPageHF.Id = 17;
            this.printPreviewBarItemEditPageHF.ImageOptions.ImageIndex = 15;
            this.printPreviewBarItemEditPageHF.Name = "printPreviewBarItemEditPageHF";
            // 
            // printPreviewBarItemScrollPageDown
            // 
            this.printPreviewBarItemScrollPageDown.ActAsDropDown = true;
            this.printPreviewBarItemScrollPageDown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printPreviewBarItemScrollPageDown.Caption = "Масштабировать";
            this.printPreviewBarItemScrollPageDown.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Scale;
            this.printPreviewBarItemScrollPageDown.Enabled = false;
            this.printPreviewBarItemScrollPageDown.Hint = "Масштабировать";
            this.printPreviewBarItemScrollPageDown.Id = 18;
            this.printPreviewBarItemScrollPageDown.ImageOptions.ImageIndex = 26;
            this.printPreviewBarItemScrollPageDown.Name = "printPreviewBarItemScrollPageDown";
            // 
            // printPreviewBarItemHandTool
            // 
            this.printPreviewBarItemHandTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemHandTool.Caption = "Рука";
            this.printPreviewBarItemHandTool.Command = DevExpress.XtraPrinting.PrintingSystemCommand.HandTool;
            this.printPreviewBarItemHandTool.Enabled = false;
            this.printPreviewBarItemHandTool.Hint = "Рука";
            this.printPreviewBarItemHandTool.Id = 19;
            this.printPreviewBarItemHandTool.ImageOptions.ImageIndex = 16;
            this.printPreviewBarItemHandTool.Name = "printPreviewBarItemHandTool";
            // 
            // printPreviewBarItemMagnifier
            // 
            this.printPreviewBarItemMagnifier.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItemMagnifier.Caption = "Лупа";
            this.printPreviewBarItemMagnifier.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Magnifier;
            this.printPreviewBarItemMagnifier.Enabled = false;
            this.printPreviewBarItemMagnifier.Hint = "Лупа";
            this.printPreviewBarItemMagnifier.Id = 20;
            this.printPreviewBarItemMagnifier.ImageOptions.ImageIndex = 3;
            this.printPreviewBarItemMagnifier.Name = "printPreviewBarItemMagnifier";
            // 
            // printPreviewBarItemZoomOut
            // 
            this.printPreviewBarItemZoomOut.Caption = "Уменьшить масштаб";
            this.printPreviewBarItemZoomOut.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomOut;
            this.printPreviewBarItemZoomOut.Enabled = false;
            this.printPreviewBarItemZoomOut.Hint = "Уменьшить масштаб";
            this.printPreviewBarItemZoomOut.Id = 21;
            this.printPreviewBarItemZoomOut.ImageOptions.ImageIndex = 5;
            this.printPreviewBarItemZoomOut.Name = "printPreviewBarItemZoomOut";
            // 
            // zoomBarEditItem
            // 
            this.zoomBarEditItem.Caption = "Масштаб";
            this.zoomBarEditItem.Edit = this.printPreviewRepositoryItemComboBox1;
            this.zoomBarEditItem.EditValue = "100%";
            this.zoomBarEditItem.EditWidth = 70;
            this.zoomBarEditItem.Enabled = false;
            this.zoomBarEditItem.Hint = "Масштаб";
            this.zoomBarEditItem.Id = 22;
            this.zoomBarEditItem.Name = "zoomBarEditItem";
            // 
            // printPreviewRepositoryItemComboBox1
            // 
            this.printPreviewRepositoryItemComboBox1.AutoComplete = false;
            this.printPreviewRepositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.printPreviewRepositoryItemComboBox1.DropDownRows = 11;
            this.printPreviewRepositoryItemComboBox1.Name = "printPreviewRepositoryItemComboBox1";
            // 
            // printPreviewBarItemZoomIn
            // 
            this.printPreviewBarItemZoomIn.Caption = "Увеличить масштаб";
            this.printPreviewBarItemZoomIn.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomIn;
            this.printPreviewBarItemZoomIn.Enabled = false;
            this.printPreviewBarItemZoomIn.Hint = "Увеличить масштаб";
            this.printPreviewBarItemZoomIn.Id = 23;
            this.printPreviewBarItemZoomIn.ImageOptions.ImageIndex = 4;
            this.printPreviewBarItemZoomIn.Name = "printPreviewBarItemZoomIn";
            // 
            // printPreviewBarItemGoToFirstPage
            // 
            this.printPreviewBarItemGoToFirstPage.Caption = "Первая страница";
            this.printPreviewBarItemGoToFirstPage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowFirstPage;
            this.printPreviewBarItemGoToFirstPage.Enabled = false;
            this.printPreviewBarItemGoToFirstPage.Hint = "Первая страница";
            this.printPreviewBarItemGoToFirstPage.Id = 24;
            this.printPreviewBarItemGoToFirstPage.ImageOptions.ImageIndex = 7;
            this.printPreviewBarItemGoToFirstPage.Name = "printPreviewBarItemGoToFirstPage";
            // 
            // printPreviewBarItemGoToPrevPage
            // 
            this.printPreviewBarItemGoToPrevPage.Caption = "Предыдущая страница";
            this.printPreviewBarItemGoToPrevPage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowPrevPage;
            this.printPreviewBarItemGoToPrevPage.Enabled = false;
            this.printPreviewBarItemGoToPrevPage.Hint = "Предыдущая страница";
            this.printPreviewBarItemGoToPrevPage.Id = 25;
            this.printPreviewBarItemGoToPrevPage.ImageOptions.ImageIndex = 8;
            this.printPreviewBarItemGoToPrevPage.Name = "printPreviewBarItemGoToPrevPage";
            // 
            // printPreviewBarItemGoToNextPage
            // 
            this.printPreviewBarItemGoToNextPage.Caption = "Следующая страница";
            this.printPreviewBarItemGoToNextPage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowNextPage;
            this.printPreviewBarItemGoToNextPage.Enabled = false;
            this.printPreviewBarItemGoToNextPage.Hint = "Следующая страница";
            this.printPreviewBarItemGoToNextPage.Id = 26;
            this.printPreviewBarItemGoToNextPage.ImageOptions.ImageIndex = 9;
            this.printPreviewBarItemGoToNextPage.Name = "printPreviewBarItemGoToNextPage";
            // 
            // printPreviewBarItemGoToLastPage
            // 
            this.printPreviewBarItemGoToLastPage.Caption = "Последняя страница";
            this.printPreviewBarItemGoToLastPage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowLastPage;
            this.printPreviewBarItemGoToLastPage.Enabled = false;
            this.printPreviewBarItemGoToLastPage.Hint = "Последняя страница";
            this.printPreviewBarItemGoToLastPage.Id = 27;
            this.printPreviewBarItemGoToLastPage.ImageOptions.ImageIndex = 10;
            this.printPreviewBarItemGoToLastPage.Name = "printPreviewBarItemGoToLastPage";
            // 
            // printPreviewBarItemMultiplePages
            // 
            this.printPreviewBarItemMultiplePages.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printPreviewBarItemMultiplePages.Caption = "Несколько страниц";
            this.printPreviewBarItemMultiplePages.Command = DevExpress.XtraPrinting.PrintingSystemCommand.MultiplePages;
            this.printPreviewBarItemMultiplePages.Enabled = false;
            this.printPreviewBarItemMultiplePages.Hint = "Несколько страниц";
            this.printPreviewBarItemMultiplePages.Id = 28;
            this.printPreviewBarItemMultiplePages.ImageOptions.ImageIndex = 11;
            this.printPreviewBarItemMultiplePages.Name = "printPreviewBarItemMultiplePages";
            // 
            // printPreviewBarItemExport
            // 
            this.printPreviewBarItemExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printPreviewBarItemExport.Caption = "Экспорт документа...";
            this.printPreviewBarItemExport.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportFile;
            this.printPreviewBarItemExport.Enabled = false;
            this.printPreviewBarItemExport.Hint = "Экспорт документа...";
            this.printPreviewBarItemExport.Id = 31;
            this.printPreviewBarItemExport.ImageOptions.ImageIndex = 18;
            this.printPreviewBarItemExport.Name = "printPreviewBarItemExport";
            // 
            // printPreviewBarItemSendViaEmail
            // 
            this.printPreviewBarItemSendViaEmail.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printPreviewBarItemSendViaEmail.Caption = "Отправить по E-Mail...";
            this.printPreviewBarItemSendViaEmail.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendFile;
            this.printPreviewBarItemSendViaEmail.Enabled = false;
            this.printPreviewBarItemSendViaEmail.Hint = "Отправить по E-Mail...";
            this.printPreviewBarItemSendViaEmail.Id = 32;
            this.printPreviewBarItemSendViaEmail.ImageOptions.ImageIndex = 17;
            this.printPreviewBarItemSendViaEmail.Name = "printPreviewBarItemSendViaEmail";
            // 
            // barButtonItemDesigner
            // 
            this.barButtonItemDesigner.Caption = "Редактировать шаблон";
            this.barButtonItemDesigner.Hint = "Редактировать шаблон";
            this.barButtonItemDesigner.Id = 58;
            this.barButtonItemDesigner.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemDesigner.ImageOptions.Image")));
            this.barButtonItemDesigner.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemDesigner.ImageOptions.LargeImage")));
            this.barButtonItemDesigner.Name = "barButtonItemDesigner";
            this.barButtonItemDesigner.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDesigner_ItemClick);
            // 
            // barButtonItemResetLayout
            // 
            this.barButtonItemResetLayout.Caption = "Вернуть первоначальный шаблон";
            this.barButtonItemResetLayout.Description = "Вернуть первоначальный шаблон";
            this.barButtonItemResetLayout.Id = 59;
            this.barButtonItemResetLayout.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetLayout.ImageOptions.Image")));
            this.barButtonItemResetLayout.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetLayout.ImageOptions.LargeImage")));
            this.barButtonItemResetLayout.Name = "barButtonItemResetLayout";
            this.barButtonItemResetLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetLayout_ItemClick);
            // 
            // previewBar2
            // 
            this.previewBar2.BarName = "Status Bar";
            this.previewBar2.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.previewBar2.DockCol = 0;
            this.previewBar2.DockRow = 0;
            this.previewBar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.previewBar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.progressBarEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemStopPageBuilding),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewStaticItemScaleStatusBar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomTrackBarEditItemStatusBar)});
            this.previewBar2.OptionsBar.AllowQuickCustomization = false;
            this.previewBar2.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.Menu;
            this.previewBar2.OptionsBar.DrawDragBorder = false;
            this.previewBar2.OptionsBar.UseWholeRow = true;
            this.previewBar2.Text = "Панель статуса";
            // 
            // printPreviewStaticItem
            // 
            this.printPreviewStaticItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.printPreviewStaticItem.Caption = "Пусто";
            this.printPreviewStaticItem.Id = 0;
            this.printPreviewStaticItem.LeftIndent = 1;
            this.printPreviewStaticItem.Name = "printPreviewStaticItem";
            this.printPreviewStaticItem.RightIndent = 1;
            this.printPreviewStaticItem.Type = "PageOfPages";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem1.Id = 1;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
            // 
            // progressBarEditItem
            // 
            this.progressBarEditItem.Edit = this.repositoryItemProgressBar1;
            this.progressBarEditItem.EditHeight = 12;
            this.progressBarEditItem.EditWidth = 150;
            this.progressBarEditItem.Id = 2;
            this.progressBarEditItem.Name = "progressBarEditItem";
            this.progressBarEditItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // printPreviewBarItemStopPageBuilding
            // 
            this.printPreviewBarItemStopPageBuilding.Caption = "Остановить";
            this.printPreviewBarItemStopPageBuilding.Command = DevExpress.XtraPrinting.PrintingSystemCommand.StopPageBuilding;
            this.printPreviewBarItemStopPageBuilding.Enabled = false;
            this.printPreviewBarItemStopPageBuilding.Hint = "Stop";
            this.printPreviewBarItemStopPageBuilding.Id = 3;
            this.printPreviewBarItemStopPageBuilding.Name = "printPreviewBarItemStopPageBuilding";
            this.printPreviewBarItemStopPageBuilding.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // printPreviewStaticItemScaleStatusBar
            // 
            this.printPreviewStaticItemScaleStatusBar.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.printPreviewStaticItemScaleStatusBar.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.printPreviewStaticItemScaleStatusBar.Caption = "100%";
            this.printPreviewStaticItemScaleStatusBar.Id = 5;
            this.printPreviewStaticItemScaleStatusBar.Name = "printPreviewStaticItemScaleStatusBar";
            this.printPreviewStaticItemScaleStatusBar.TextAlignment = System.Drawing.StringAlignment.Far;
            this.printPreviewStaticItemScaleStatusBar.Type = "ZoomFactor";
            // 
            // zoomTrackBarEditItemStatusBar
            // 
            this.zoomTrackBarEditItemStatusBar.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.zoomTrackBarEditItemStatusBar.Edit = this.repositoryItemZoomTrackBarStatusBar;
            this.zoomTrackBarEditItemStatusBar.EditValue = 90;
            this.zoomTrackBarEditItemStatusBar.EditWidth = 140;
            this.zoomTrackBarEditItemStatusBar.Enabled = false;
            this.zoomTrackBarEditItemStatusBar.Id = 6;
            this.zoomTrackBarEditItemStatusBar.Name = "zoomTrackBarEditItemStatusBar";
            this.zoomTrackBarEditItemStatusBar.Range = new int[] {
        10,
        500};
            // 
            // repositoryItemZoomTrackBarStatusBar
            // 
            this.repositoryItemZoomTrackBarStatusBar.Alignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemZoomTrackBarStatusBar.AllowFocused = false;
            this.repositoryItemZoomTrackBarStatusBar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemZoomTrackBarStatusBar.Maximum = 180;
            this.repositoryItemZoomTrackBarStatusBar.Middle = 90;
            this.repositoryItemZoomTrackBarStatusBar.Name = "repositoryItemZoomTrackBarStatusBar";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.documentViewerBarManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlTop.Size = new System.Drawing.Size(1008, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 535);
            this.barDockControlBottom.Manager = this.documentViewerBarManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlBottom.Size = new System.Drawing.Size(1008, 26);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Manager = this.documentViewerBarManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 504);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1008, 31);
            this.barDockControlRight.Manager = this.documentViewerBarManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 504);
            // 
            // printPreviewBarItem24
            // 
            this.printPreviewBarItem24.Caption = "&Watermark...";
            this.printPreviewBarItem24.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Watermark;
            this.printPreviewBarItem24.Enabled = false;
            this.printPreviewBarItem24.Hint = "Watermark";
            this.printPreviewBarItem24.Id = 30;
            this.printPreviewBarItem24.ImageOptions.ImageIndex = 21;
            this.printPreviewBarItem24.Name = "printPreviewBarItem24";
            // 
            // printPreviewBarItem27
            // 
            this.printPreviewBarItem27.Caption = "E&xit";
            this.printPreviewBarItem27.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ClosePreview;
            this.printPreviewBarItem27.Enabled = false;
            this.printPreviewBarItem27.Hint = "Close Preview";
            this.printPreviewBarItem27.Id = 33;
            this.printPreviewBarItem27.ImageOptions.ImageIndex = 13;
            this.printPreviewBarItem27.Name = "printPreviewBarItem27";
            // 
            // printPreviewSubItem1
            // 
            this.printPreviewSubItem1.Caption = "&File";
            this.printPreviewSubItem1.Command = DevExpress.XtraPrinting.PrintingSystemCommand.File;
            this.printPreviewSubItem1.Id = 34;
            this.printPreviewSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemPageSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemQuickPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItemSendViaEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItem27, true)});
            this.printPreviewSubItem1.Name = "printPreviewSubItem1";
            // 
            // printPreviewSubItem2
            // 
            this.printPreviewSubItem2.Caption = "&View";
            this.printPreviewSubItem2.Command = DevExpress.XtraPrinting.PrintingSystemCommand.View;
            this.printPreviewSubItem2.Id = 35;
            this.printPreviewSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewSubItem4, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barToolbarsListItem1, true)});
            this.printPreviewSubItem2.Name = "printPreviewSubItem2";
            // 
            // printPreviewSubItem4
            // 
            this.printPreviewSubItem4.Caption = "&Page Layout";
            this.printPreviewSubItem4.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayout;
            this.printPreviewSubItem4.Id = 37;
            this.printPreviewSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItem28),
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItem29)});
            this.printPreviewSubItem4.Name = "printPreviewSubItem4";
            // 
            // printPreviewBarItem28
            // 
            this.printPreviewBarItem28.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItem28.Caption = "&Facing";
            this.printPreviewBarItem28.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayoutFacing;
            this.printPreviewBarItem28.Enabled = false;
            this.printPreviewBarItem28.GroupIndex = 100;
            this.printPreviewBarItem28.Id = 38;
            this.printPreviewBarItem28.Name = "printPreviewBarItem28";
            // 
            // printPreviewBarItem29
            // 
            this.printPreviewBarItem29.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printPreviewBarItem29.Caption = "&Continuous";
            this.printPreviewBarItem29.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayoutContinuous;
            this.printPreviewBarItem29.Enabled = false;
            this.printPreviewBarItem29.GroupIndex = 100;
            this.printPreviewBarItem29.Id = 39;
            this.printPreviewBarItem29.Name = "printPreviewBarItem29";
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Caption = "Bars";
            this.barToolbarsListItem1.Id = 40;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // printPreviewSubItem3
            // 
            this.printPreviewSubItem3.Caption = "&Background";
            this.printPreviewSubItem3.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Background;
            this.printPreviewSubItem3.Id = 36;
            this.printPreviewSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printPreviewBarItem24)});
            this.printPreviewSubItem3.Name = "printPreviewSubItem3";
            // 
            // printPreviewBarCheckItemExportPDF
            // 
            this.printPreviewBarCheckItemExportPDF.BindableChecked = true;
            this.printPreviewBarCheckItemExportPDF.Caption = "PDF";
            this.printPreviewBarCheckItemExportPDF.Checked = true;
            this.printPreviewBarCheckItemExportPDF.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportPdf;
            this.printPreviewBarCheckItemExportPDF.Enabled = false;
            this.printPreviewBarCheckItemExportPDF.GroupIndex = 2;
            this.printPreviewBarCheckItemExportPDF.Hint = "PDF";
            this.printPreviewBarCheckItemExportPDF.Id = 41;
            this.printPreviewBarCheckItemExportPDF.Name = "printPreviewBarCheckItemExportPDF";
            // 
            // printPreviewBarCheckItemExportHTML
            // 
            this.printPreviewBarCheckItemExportHTML.Caption = "HTML";
            this.printPreviewBarCheckItemExportHTML.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportHtm;
            this.printPreviewBarCheckItemExportHTML.Enabled = false;
            this.printPreviewBarCheckItemExportHTML.GroupIndex = 2;
            this.printPreviewBarCheckItemExportHTML.Hint = "HTML";
            this.printPreviewBarCheckItemExportHTML.Id = 42;
            this.printPreviewBarCheckItemExportHTML.Name = "printPreviewBarCheckItemExportHTML";
            // 
            // printPreviewBarCheckItemExportMHT
            // 
            this.printPreviewBarCheckItemExportMHT.Caption = "MHT";
            this.printPreviewBarCheckItemExportMHT.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportMht;
            this.printPreviewBarCheckItemExportMHT.Enabled = false;
            this.printPreviewBarCheckItemExportMHT.GroupIndex = 2;
            this.printPreviewBarCheckItemExportMHT.Hint = "MHT";
            this.printPreviewBarCheckItemExportMHT.Id = 43;
            this.printPreviewBarCheckItemExportMHT.Name = "printPreviewBarCheckItemExportMHT";
            // 
            // printPreviewBarCheckItemExportRTF
            // 
            this.printPreviewBarCheckItemExportRTF.Caption = "Word (RTF)";
            this.printPreviewBarCheckItemExportRTF.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportRtf;
            this.printPreviewBarCheckItemExportRTF.Enabled = false;
            this.printPreviewBarCheckItemExportRTF.GroupIndex = 2;
            this.printPreviewBarCheckItemExportRTF.Hint = "RTF";
            this.printPreviewBarCheckItemExportRTF.Id = 44;
            this.printPreviewBarCheckItemExportRTF.Name = "printPreviewBarCheckItemExportRTF";
            // 
            // printPreviewBarCheckItemExportDOCX
            // 
            this.printPreviewBarCheckItemExportDOCX.Caption = "Word (Docx)";
            this.printPreviewBarCheckItemExportDOCX.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportDocx;
            this.printPreviewBarCheckItemExportDOCX.Enabled = false;
            this.printPreviewBarCheckItemExportDOCX.GroupIndex = 2;
            this.printPreviewBarCheckItemExportDOCX.Hint = "DocX";
            this.printPreviewBarCheckItemExportDOCX.Id = 58;
            this.printPreviewBarCheckItemExportDOCX.Name = "printPreviewBarCheckItemExportDOCX";
            // 
            // printPreviewBarCheckItemExportXLS
            // 
            this.printPreviewBarCheckItemExportXLS.Caption = "Excel 97-2003";
            this.printPreviewBarCheckItemExportXLS.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportXls;
            this.printPreviewBarCheckItemExportXLS.Enabled = false;
            this.printPreviewBarCheckItemExportXLS.GroupIndex = 2;
            this.printPreviewBarCheckItemExportXLS.Hint = "XLS";
            this.printPreviewBarCheckItemExportXLS.Id = 45;
            this.printPreviewBarCheckItemExportXLS.Name = "printPreviewBarCheckItemExportXLS";
            // 
            // printPreviewBarCheckItemExportXLSX
            // 
            this.printPreviewBarCheckItemExportXLSX.Caption = "Excel";
            this.printPreviewBarCheckItemExportXLSX.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportXlsx;
            this.printPreviewBarCheckItemExportXLSX.Enabled = false;
            this.printPreviewBarCheckItemExportXLSX.GroupIndex = 2;
            this.printPreviewBarCheckItemExportXLSX.Hint = "XLSX";
            this.printPreviewBarCheckItemExportXLSX.Id = 46;
            this.printPreviewBarCheckItemExportXLSX.Name = "printPreviewBarCheckItemExportXLSX";
            // 
            // printPreviewBarCheckItemExportCSV
            // 
            this.printPreviewBarCheckItemExportCSV.Caption = "CSV";
            this.printPreviewBarCheckItemExportCSV.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportCsv;
            this.printPreviewBarCheckItemExportCSV.Enabled = false;
            this.printPreviewBarCheckItemExportCSV.GroupIndex = 2;
            this.printPreviewBarCheckItemExportCSV.Hint = "CSV";
            this.printPreviewBarCheckItemExportCSV.Id = 47;
            this.printPreviewBarCheckItemExportCSV.Name = "printPreviewBarCheckItemExportCSV";
            // 
            // printPreviewBarCheckItemExportTXT
            // 
            this.printPreviewBarCheckItemExportTXT.Caption = "TXT";
            this.printPreviewBarCheckItemExportTXT.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportTxt;
            this.printPreviewBarCheckItemExportTXT.Enabled = false;
            this.printPreviewBarCheckItemExportTXT.GroupIndex = 2;
            this.printPreviewBarCheckItemExportTXT.Hint = "TXT";
            this.printPreviewBarCheckItemExportTXT.Id = 48;
            this.printPreviewBarCheckItemExportTXT.Name = "printPreviewBarCheckItemExportTXT";
            // 
            // printPreviewBarCheckItemExportImage
            // 
            this.printPreviewBarCheckItemExportImage.Caption = "Изображение";
            this.printPreviewBarCheckItemExportImage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportGraphic;
            this.printPreviewBarCheckItemExportImage.Enabled = false;
            this.printPreviewBarCheckItemExportImage.GroupIndex = 2;
            this.printPreviewBarCheckItemExportImage.Hint = "Изображение";
            this.printPreviewBarCheckItemExportImage.Id = 49;
            this.printPreviewBarCheckItemExportImage.Name = "printPreviewBarCheckItemExportImage";
            // 
            // printPreviewBarCheckItemSendPDF
            // 
            this.printPreviewBarCheckItemSendPDF.BindableChecked = true;
            this.printPreviewBarCheckItemSendPDF.Caption = "PDF";
            this.printPreviewBarCheckItemSendPDF.Checked = true;
            this.printPreviewBarCheckItemSendPDF.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendPdf;
            this.printPreviewBarCheckItemSendPDF.Enabled = false;
            this.printPreviewBarCheckItemSendPDF.GroupIndex = 1;
            this.printPreviewBarCheckItemSendPDF.Hint = "PDF";
            this.printPreviewBarCheckItemSendPDF.Id = 50;
            this.printPreviewBarCheckItemSendPDF.Name = "printPreviewBarCheckItemSendPDF";
            // 
            // printPreviewBarCheckItemSendMHT
            // 
            this.printPreviewBarCheckItemSendMHT.Caption = "MHT";
            this.printPreviewBarCheckItemSendMHT.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendMht;
            this.printPreviewBarCheckItemSendMHT.Enabled = false;
            this.printPreviewBarCheckItemSendMHT.GroupIndex = 1;
            this.printPreviewBarCheckItemSendMHT.Hint = "MHT";
            this.printPreviewBarCheckItemSendMHT.Id = 51;
            this.printPreviewBarCheckItemSendMHT.Name = "printPreviewBarCheckItemSendMHT";
            // 
            // printPreviewBarCheckItemSendRTF
            // 
            this.printPreviewBarCheckItemSendRTF.Caption = "Word (RTF)";
            this.printPreviewBarCheckItemSendRTF.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendRtf;
            this.printPreviewBarCheckItemSendRTF.Enabled = false;
            this.printPreviewBarCheckItemSendRTF.GroupIndex = 1;
            this.printPreviewBarCheckItemSendRTF.Hint = "RTF";
            this.printPreviewBarCheckItemSendRTF.Id = 52;
            this.printPreviewBarCheckItemSendRTF.Name = "printPreviewBarCheckItemSendRTF";
            // 
            // printPreviewBarCheckItemSendDOCX
            // 
            this.printPreviewBarCheckItemSendDOCX.Caption = "Word (Docx)";
            this.printPreviewBarCheckItemSendDOCX.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendDocx;
            this.printPreviewBarCheckItemSendDOCX.Enabled = false;
            this.printPreviewBarCheckItemSendDOCX.GroupIndex = 1;
            this.printPreviewBarCheckItemSendDOCX.Hint = "DocX";
            this.printPreviewBarCheckItemSendDOCX.Id = 59;
            this.printPreviewBarCheckItemSendDOCX.Name = "printPreviewBarCheckItemSendDOCX";
            // 
            // printPreviewBarCheckItemSendXLS
            // 
            this.printPreviewBarCheckItemSendXLS.Caption = "Excel 97-2003";
            this.printPreviewBarCheckItemSendXLS.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendXls;
            this.printPreviewBarCheckItemSendXLS.Enabled = false;
            this.printPreviewBarCheckItemSendXLS.GroupIndex = 1;
            this.printPreviewBarCheckItemSendXLS.Hint = "XLS";
            this.printPreviewBarCheckItemSendXLS.Id = 53;
            this.printPreviewBarCheckItemSendXLS.Name = "printPreviewBarCheckItemSendXLS";
            // 
            // printPreviewBarCheckItemSendXLSX
            // 
            this.printPreviewBarCheckItemSendXLSX.Caption = "Excel";
            this.printPreviewBarCheckItemSendXLSX.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendXlsx;
            this.printPreviewBarCheckItemSendXLSX.Enabled = false;
            this.printPreviewBarCheckItemSendXLSX.GroupIndex = 1;
            this.printPreviewBarCheckItemSendXLSX.Hint = "XLSX";
            this.printPreviewBarCheckItemSendXLSX.Id = 54;
            this.printPreviewBarCheckItemSendXLSX.Name = "printPreviewBarCheckItemSendXLSX";
            // 
            // printPreviewBarCheckItemSendCSV
            // 
            this.printPreviewBarCheckItemSendCSV.Caption = "CSV";
            this.printPreviewBarCheckItemSendCSV.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendCsv;
            this.printPreviewBarCheckItemSendCSV.Enabled = false;
            this.printPreviewBarCheckItemSendCSV.GroupIndex = 1;
            this.printPreviewBarCheckItemSendCSV.Hint = "CSV";
            this.printPreviewBarCheckItemSendCSV.Id = 55;
            this.printPreviewBarCheckItemSendCSV.Name = "printPreviewBarCheckItemSendCSV";
            // 
            // printPreviewBarCheckItemSendTXT
            // 
            this.printPreviewBarCheckItemSendTXT.Caption = "TXT";
            this.printPreviewBarCheckItemSendTXT.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendTxt;
            this.printPreviewBarCheckItemSendTXT.Enabled = false;
            this.printPreviewBarCheckItemSendTXT.GroupIndex = 1;
            this.printPreviewBarCheckItemSendTXT.Hint = "TXT";
            this.printPreviewBarCheckItemSendTXT.Id = 56;
            this.printPreviewBarCheckItemSendTXT.Name = "printPreviewBarCheckItemSendTXT";
            // 
            // printPreviewBarCheckItemSendImage
            // 
            this.printPreviewBarCheckItemSendImage.Caption = "Изображение";
            this.printPreviewBarCheckItemSendImage.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendGraphic;
            this.printPreviewBarCheckItemSendImage.Enabled = false;
            this.printPreviewBarCheckItemSendImage.GroupIndex = 1;
            this.printPreviewBarCheckItemSendImage.Hint = "Изображение";
            this.printPreviewBarCheckItemSendImage.Id = 57;
            this.printPreviewBarCheckItemSendImage.Name = "printPreviewBarCheckItemSendImage";
            // 
            // XtraReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 561);
            this.Controls.Add(this.documentViewer);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "XtraReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.XtraReportForm_FormClosed);
            this.Load += new System.EventHandler(this.XtraReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentViewerBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreviewRepositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBarStatusBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Initial document source of the viewer, replaced when the Report setter binds a report.
        /// </summary>
        private DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraPrinting.Preview.DocumentViewer documentViewer;
        private DevExpress.XtraPrinting.Preview.DocumentViewerBarManager documentViewerBarManager;
        private DevExpress.XtraPrinting.Preview.PreviewBar previewBar;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemDocMap;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemShowParamsPanel;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemThumbNails;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemFind;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemCustomize;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemPrint;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemQuickPrint;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemPageSetup;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemEditPageHF;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemScrollPageDown;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemHandTool;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemMagnifier;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemZoomOut;
        private DevExpress.XtraPrinting.Preview.ZoomBarEditItem zoomBarEditItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewRepositoryItemComboBox printPreviewRepositoryItemComboBox1;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemZoomIn;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemGoToFirstPage;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemGoToPrevPage;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemGoToNextPage;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemGoToLastPage;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemMultiplePages;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItem24;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemExport;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemSendViaEmail;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItem27;
        private DevExpress.XtraPrinting.Preview.PreviewBar previewBar2;
        private DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem printPreviewStaticItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraPrinting.Preview.ProgressBarEditItem progressBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItemStopPageBuilding;
        private DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem printPreviewStaticItemScaleStatusBar;
        private DevExpress.XtraPrinting.Preview.ZoomTrackBarEditItem zoomTrackBarEditItemStatusBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar repositoryItemZoomTrackBarStatusBar;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem printPreviewSubItem1;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem printPreviewSubItem2;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem printPreviewSubItem4;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItem28;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printPreviewBarItem29;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem printPreviewSubItem3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportPDF;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportHTML;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportMHT;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportRTF;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportDOCX;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportXLS;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportXLSX;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportCSV;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportTXT;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemExportImage;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendPDF;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendMHT;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendRTF;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendDOCX;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendXLS;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendXLSX;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendCSV;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendTXT;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem printPreviewBarCheckItemSendImage;
        /// <summary>
        /// Together with barButtonItemResetLayout, the only toolbar items wired to handlers in this
        /// class; the others act through their printing-system commands.
        /// </summary>
        private BarButtonItem barButtonItemDesigner;
        private BarButtonItem barButtonItemResetLayout;
    }
}
