/*
 * Builds a Windows Forms window for comparing local and remote document checksums for one
 * contractor and for starting exchanges based on the result. Init turns the period, the diff flag,
 * the contractor and the chosen document types into an XML filter and passes it to bl.Load. It
 * keeps the result in docs, rebuilds the tabs, then ApplyFilter binds each tab's grid to a subset
 * of docs held in memory. The buttons recalculate checksums, import or export them as XML, or send
 * request and export sessions to a contractor through CRC_EXCHANGE_BL. Where code sets the
 * contractor or the radio buttons itself, it detaches their handlers for the moment so ApplyFilter
 * does not run. The contractor and the show-all choice are saved to the registry on close and
 * restored on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ReplicationShared;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
    public class DocChecksumForm : Form
    {
        /// <summary>
        /// The list that Init last loaded. Every grid shows a filtered view of it, and Init keeps
        /// the old list when bl.Load returns null.
        /// </summary>
        private List<DOC_CHECKSUM_DOC> docs = new List<DOC_CHECKSUM_DOC>();
        /// <summary>
        /// Document types chosen with buttonSelectDocType. Init sends them as ROW nodes, and
        /// bRecalc needs exactly one. When the list is empty, Init adds no ROW nodes.
        /// </summary>
        private List<DOC_CHECKSUM_DOC_TYPE> docTypeListFilter = new List<DOC_CHECKSUM_DOC_TYPE>();

        /// <summary>
        /// Business layer used for loading, recalculating, importing and exporting. It also
        /// converts contractor ids between the selector's long id and the id used for exchange,
        /// through ContractorLocal and ContractorGlobal.
        /// </summary>
        private DOC_CHECKSUM_BL bl;

        // Окно для сравнения контрольных сумм
        private CompareChecksumData form;

        private IContainer components;
        private Button bRecalc;
        private GroupBox groupBoxDiffOrAll;
        private RadioButton rbDiff;
        private RadioButton rbAll;
        private TabControl tcMaster;
        private Label label2;
        private ucContractorSelect ucContractor;
        private Button bRequestChecksum;
        private Button bRequestDocs;
        private Button bCompare;
        private Button bGoto;
        private Button bExportDocs;
        private Button buttonRefreshDocList;
        private UCSmartPeriod ucSelectPeriod;
        private Button buttonSelectDocType;
        private Label labelPeriod;
        private Panel panel1;

        /// <summary>
        /// The getter is true when rbAll is checked and rbDiff is not, and also when neither is
        /// checked. The setter detaches both handlers while it sets the pair, so the caller has to
        /// call ApplyFilter itself, as DocChecksumForm_Load does.
        /// </summary>
        public bool ShowAllDocuments
        {
            get { return rbAll.Checked && !rbDiff.Checked || (!rbAll.Checked && !rbDiff.Checked); }
            set
            {

                rbAll.CheckedChanged -= rbAll_CheckedChanged;
                rbAll.Checked = value;
                rbAll.CheckedChanged += rbAll_CheckedChanged; 
                rbDiff.CheckedChanged -= rbDiff_CheckedChanged;
                rbDiff.Checked = !value;
                rbDiff.CheckedChanged += rbDiff_CheckedChanged; 
            }
        }
        /// <summary>
        /// Only builds the controls and the business layer. No data appears until Init is called.
        /// </summary>
        public DocChecksumForm()
        {
            InitializeComponent();

            bl = new DOC_CHECKSUM_BL();
        }

        /// <summary>
        /// Builds XML/FILTER with the period, DIFF_ONLY (the inverse of ShowAllDocuments), the
        /// contractor and a DOC_TYPE node, then reloads docs from bl.
        /// </summary>
        public void Init()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDoc, "XML");
            XmlNode xmlFilterRoot = Utils.AddNode(xmlRoot, "FILTER");
            Utils.AddNode(xmlFilterRoot, "DATE_FROM", ucSelectPeriod.DateFrom);
            Utils.AddNode(xmlFilterRoot, "DATE_TO", ucSelectPeriod.DateTo);
            Utils.AddNode(xmlFilterRoot, "DIFF_ONLY", ! ShowAllDocuments);
            Utils.AddNode(xmlFilterRoot, "ID_CONTRACTOR", ucContractor.IdContractor);

            XmlNode xmlDocTypeRoot = Utils.AddNode(xmlFilterRoot, "DOC_TYPE");
            foreach (DOC_CHECKSUM_DOC_TYPE dt in docTypeListFilter)
            {
                Utils.AddNode(xmlDocTypeRoot, "ROW", dt.DOC_TYPE);
            }
            // A null result leaves the previous docs in place, so the grids keep showing the old
            // list.
            List<DOC_CHECKSUM_DOC> loadedDocs = bl.Load(xmlDoc);
            if (loadedDocs != null)
            {
                docs = loadedDocs;
            }
            // Tabs must be rebuilt first, because ApplyFilter binds only the tabs that already
            // exist.
            Object2Control();
            ApplyFilter();
        }

        /// <summary>
        /// Filters in memory only, with no reload. Each tab gets the documents of its DOC_TYPE, and
        /// the all-documents tab's empty type matches every type. Only documents of the selected
        /// contractor are kept, and the radio choice selects PassAll or DiffAll. ResetBindings
        /// makes the grid redraw from the new list.
        /// </summary>
        private void ApplyFilter()
        {
            foreach (TabPage tp in tcMaster.TabPages)
            {
                if (tp is GridTabPage)
                {
                    GridTabPage gtp = (GridTabPage)tp;
                    List<DOC_CHECKSUM_DOC> filtered = GetFiltered(gtp.DOC_TYPE, ucContractor.IdContractor,
                                                                  ShowAllDocuments ? FltrChecksum.PassAll : FltrChecksum.DiffAll, false);
                    gtp.Grid.DataSource = filtered;
                    gtp.Grid.BindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// An empty docType matches every type, and allContractors ignores idContractor; otherwise
        /// a document must have that ID_CONTRACTOR_LOCAL. Example with local "AB" and remote null:
        /// DiffAll gives true, DiffNotEmpty false, DiffEmptyLocal false and DiffEmptyRemote true.
        /// PassAll falls to default and keeps every document.
        /// </summary>
        private List<DOC_CHECKSUM_DOC> GetFiltered(string docType, long idContractor, FltrChecksum fltr, bool allContractors)
        {
            return docs.FindAll(delegate(DOC_CHECKSUM_DOC doc)
                                    {
                                        if (doc.DOC_TYPE == docType || string.IsNullOrEmpty(docType))
                                        {
                                            if (allContractors || idContractor == doc.ID_CONTRACTOR_LOCAL)
                                            {
                                                switch (fltr)
                                                {
                                                    case FltrChecksum.DiffAll:
                                                        // Any difference counts here, including a checksum
                                                        // that exists on only one side.
                                                        return doc.CHECKSUM_HEX != doc.CHECKSUM_REMOTE_HEX;
                                                    case FltrChecksum.DiffNotEmpty:
                                                        return !string.IsNullOrEmpty(doc.CHECKSUM_HEX) &&
                                                               !string.IsNullOrEmpty(doc.CHECKSUM_REMOTE_HEX) &&
                                                               (doc.CHECKSUM_HEX != doc.CHECKSUM_REMOTE_HEX);
                                                    case FltrChecksum.DiffEmptyLocal:
                                                        // Needs a remote checksum, while the local one may
                                                        // be missing. bRequestDocs offers this set.
                                                        return !string.IsNullOrEmpty(doc.CHECKSUM_REMOTE_HEX) &&
                                                               (doc.CHECKSUM_HEX != doc.CHECKSUM_REMOTE_HEX);
                                                    case FltrChecksum.DiffEmptyRemote:
                                                        // Needs a local checksum, while the remote one may
                                                        // be missing. bExportDocs offers this set.
                                                        return !string.IsNullOrEmpty(doc.CHECKSUM_HEX) &&
                                                                  (doc.CHECKSUM_HEX != doc.CHECKSUM_REMOTE_HEX);
                                                    default:
                                                        return true;
                                                }
                                            }
                                        }
                                        return false;
                                    });
        }

        /// <summary>
        /// Clears the tabs and rebuilds them: first the all-documents tab with an empty type, then
        /// one tab per distinct DOC_TYPE in docs. Tabs follow the order of first appearance and
        /// take their caption from the first document of that type. Every tab forwards
        /// CurrentChanged to OnCurrentChanged.
        /// </summary>
        private void Object2Control()
        {
            tcMaster.TabPages.Clear();
            // Пользовательская закладка на все документы
            GridTabPageView gtp0 = new GridTabPageView(string.Empty);
            gtp0.Init("DOC_CHECKSUM_DOC");
            gtp0.Text = "Все документы";
            gtp0.CurrentChanged += OnCurrentChanged;
            tcMaster.TabPages.Add(gtp0);


            // Keeps the first document of each distinct type, which supplies both the tab's type
            // and its caption.
            List<DOC_CHECKSUM_DOC> ts = new List<DOC_CHECKSUM_DOC>();
            foreach (DOC_CHECKSUM_DOC doc in docs)
            {
                if (!ts.Exists(dt => dt.DOC_TYPE == doc.DOC_TYPE))
                {
                    ts.Add(doc);
                }
            }
            foreach (DOC_CHECKSUM_DOC doc in ts)
            {
                bool found = false;
                // Skips a type that a tab already present carries.
                foreach (TabPage tp in tcMaster.TabPages)
                {
                    if (tp is GridTabPage && (((GridTabPage)tp).DOC_TYPE == doc.DOC_TYPE))
                    {
                        found = true;
                        break;
                    }
                }
                if (! found)
                {
                    GridTabPageView gtp = new GridTabPageView(doc.DOC_TYPE);
                    gtp.Init("DOC_CHECKSUM_DOC");
                    gtp.Text = doc.DOC_TYPE_NAME;
                    gtp.CurrentChanged += OnCurrentChanged;
                    tcMaster.TabPages.Add(gtp);
                }
            }
        }

        /// <summary>
        /// Switching the radio pair raises CheckedChanged on both buttons, and each handler only
        /// re-filters the loaded list.
        /// </summary>
        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void rbDiff_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Only re-filters and does not call Init, so the list is not reloaded from bl for the new
        /// contractor.
        /// </summary>
        private void ucContractor_OnValueChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Needs exactly one document type and, for a period over 30 days, the user's consent.
        /// After bl.Recalc, Init reloads the list to show the new sums.
        /// </summary>
        private void bRecalc_Click(object sender, EventArgs e)
        {
            if (docTypeListFilter.Count > 1)
            {
                MessageBox.Show("Выбрано более одного типа документа! Выберите один из них.", "Пересчет сумм");
                return;
            }
            if (docTypeListFilter.Count == 0)
            {
                MessageBox.Show("Не выбран тип документа! Выберите один тип.", "Пересчет сумм");
                return;
            }
            if (!CheckSelectedPeriodLength("Пересчет может занять большое время"))
            {
                return;
            }
            bl.Recalc(docTypeListFilter, ucContractor.IdContractor, ucSelectPeriod.DateFrom, ucSelectPeriod.DateTo);

            Init();
        }

        /// <summary>
        /// Asks for the types and the contractor, then for a file, and returns without a message on
        /// cancel, on a missing contractor or on no types. The default name strips characters not
        /// allowed in file names, so "A/B" with every type chosen becomes CRC_AB_full.xml.
        /// </summary>
        private void bExport_Click(object sender, EventArgs e)
        {
            List<DOC_CHECKSUM_DOC_TYPE> dts;
            CONTRACTOR contr;
            bool allSelected;
            using (DocTypeSelectForm frm = new DocTypeSelectForm())
            {
                frm.Text = "Параметры экспорта контрольных сумм документов";
                frm.Init(ucContractor.IdContractor);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                dts = frm.SelectedDocTypes;
                contr = frm.Contractor;
                allSelected = frm.AllSelected;
            }
            if (contr == null || contr.ID_CONTRACTOR == 0 || dts == null || dts.Count == 0)
            {
                return;
            }
            string fileName;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "XML файлы(*.xml)|*.xml";
                sfd.AddExtension = true;
                string rfn = contr.NAME;
                foreach (char ch in Path.GetInvalidFileNameChars())
                {
                    rfn = rfn.Replace(ch.ToString(), string.Empty);
                }
                sfd.FileName = string.Format("CRC_{0}_{1}.xml", rfn, allSelected ? "full" : "part");
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fileName = sfd.FileName;
            }
            
            // The export is made for the contractor's global id, not the local one the dialog
            // returned.
            List<DOC_CHECKSUM_DOC> toExport = bl.Export(dts, bl.ContractorGlobal(contr.ID_CONTRACTOR));
            bl.SaveExport(toExport, fileName);
        }

        /// <summary>
        /// Reads a checksum file, stores its rows through bl, switches the selector to the
        /// contractor of the first imported row, and reloads.
        /// </summary>
        private void bImport_Click(object sender, EventArgs e)
        {
            string fileName;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = ofd.Filter = "XML файлы(*.xml)|*.xml";
                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fileName = ofd.FileName;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, nothing the file refers to outside itself is fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileName);
            List<DOC_CHECKSUM_DOC> imp = bl.GetImported(xmlDoc);
            bl.Import(imp);
            if (imp.Count > 0)
            {
                // The first row decides the contractor. A result of zero or less leaves the
                // current selection as it is.
                long idContractor = bl.ContractorLocal(imp[0].ID_CONTRACTOR);
                if (idContractor > 0)
                {
                    ucContractor.OnValueChanged -= ucContractor_OnValueChanged;
                    ucContractor.IdContractor = idContractor;
                    ucContractor.OnValueChanged += ucContractor_OnValueChanged; 
                }
            }
            // Init runs after the silent contractor change, so the grids are reloaded once.
            Init();
        }

        /// <summary>
        /// Sets the selector without raising its change event. Init or ApplyFilter must follow for
        /// the grids to show the new contractor.
        /// </summary>
        public void LoadContractorSelf()
        {
            ucContractor.OnValueChanged -= ucContractor_OnValueChanged;
            ucContractor.LoadContractorSelf();
            ucContractor.OnValueChanged += ucContractor_OnValueChanged; 
        }

        /// <summary>
        /// Maps the given id to a local one through bl, then behaves like the long overload.
        /// </summary>
        public void LoadContractor(Guid id_contractor)
        {
            long unit = bl.ContractorLocal(id_contractor);
            LoadContractor(unit);
        }

        /// <summary>
        /// Like LoadContractorSelf, this does not refresh the grids.
        /// </summary>
        public void LoadContractor(long id_contractor)
        {
            ucContractor.OnValueChanged -= ucContractor_OnValueChanged;
            ucContractor.IdContractor = id_contractor;
            ucContractor.OnValueChanged += ucContractor_OnValueChanged; 
        }

        #region Form Events

        /// <summary>
        /// Restores the saved contractor and radio choice, and ignores missing or unreadable
        /// values. ApplyFilter runs only if something was restored. It does not call Init, so docs
        /// may still be empty.
        /// </summary>
        private void DocChecksumForm_Load(object sender, EventArgs e)
        {
            bool lastFound = false;
            string lastFilter = Utils.RegistryLoad("DbRevisionLastContractorId", null);
            long lastContractor;
            if (!string.IsNullOrEmpty(lastFilter) && 
                long.TryParse(lastFilter, out lastContractor))
            {
                ucContractor.OnValueChanged -= ucContractor_OnValueChanged;
                ucContractor.IdContractor = lastContractor;
                ucContractor.OnValueChanged += ucContractor_OnValueChanged; 
                lastFound = true;
            }
            string lastFilterDocAll = Utils.RegistryLoad("DbRevisionShowAllDocuments", null);
            bool lastValue;
            if (!string.IsNullOrEmpty(lastFilterDocAll) &&
                bool.TryParse(lastFilterDocAll, out lastValue))
            {
                ShowAllDocuments = lastValue;
                lastFound = true;
            }
            if (lastFound)
            {
                ApplyFilter();
            }
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", which bool.TryParse in DocChecksumForm_Load
        /// reads back.
        /// </summary>
        private void DocChecksumForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Utils.RegistrySave("DbRevisionLastContractorId", ucContractor.IdContractor.ToString());
            Utils.RegistrySave("DbRevisionShowAllDocuments", ShowAllDocuments.ToString());
        }
        #endregion // Form Events

        /// <summary>
        /// Sends a checksum request session for the selected period, with one
        /// ChecksumListRequestParam per chosen type. It returns without a message when there are no
        /// types, no contractor, a reversed period, or when the contractor is the local one.
        /// </summary>
        private void bRequestChecksum_Click(object sender, EventArgs e)
        {
            long idcontractor;
            List<DOC_CHECKSUM_DOC_TYPE> dts;
            using (DocTypeSelectForm frm = new DocTypeSelectForm())
            {
                frm.Init(ucContractor.IdContractor);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                dts = frm.SelectedDocTypes; 
                idcontractor = frm.Contractor == null ? 0 : frm.Contractor.ID_CONTRACTOR;
            }
            if (dts.Count == 0)
            {
                return;
            }
            if (idcontractor == 0)
            {
                return;
            }
            if (ucSelectPeriod.DateFrom > ucSelectPeriod.DateTo)
            {
                return;
            }
            if (bl.IsContractorSelf(idcontractor))
            {
                return;
            }
            CrcExchangeSession rs = new CrcExchangeSession(CrcExchangeSessionType.Session4CheckSum, ucSelectPeriod.DateFrom, ucSelectPeriod.DateTo);
            foreach (DOC_CHECKSUM_DOC_TYPE dt in dts)
            {
                ChecksumListRequestParam par = (ChecksumListRequestParam)rs.ParamCollection.NewItem();
                par.DOC_TYPE = dt.DOC_TYPE;
                rs.ParamCollection.AddItem(par);
            }
            SaveAndSendSession(rs, idcontractor);
        }

        /// <summary>
        /// Only the session's ParamCollection and the contractor's global id are passed on to
        /// ExportSession.
        /// </summary>
        private void SaveAndSendSession(CrcExchangeSession rs, long id_contractor)
        {
            new CRC_EXCHANGE_BL().ExportSession(rs.ParamCollection, bl.ContractorGlobal(id_contractor));
        }

        /// <summary>
        /// Forwards the click to the selected tab, which opens the document of its current row.
        /// </summary>
        private void bGoto_Click(object sender, EventArgs e)
        {
            ((GridTabPageView)tcMaster.SelectedTab).OnGotoDoc(sender, e);
        }

        private void bCompare_Click(object sender, EventArgs e)
        {
            ShowCompareData(true);
        }

        /// <summary>
        /// With createForm true, opens the compare window if none is alive. With false, only
        /// refreshes a window that is already open. The current row of the selected tab's grid is
        /// passed on, and the cast gives null when the current item is not a DOC_CHECKSUM_DOC. The
        /// window is shown owned by this form.
        /// </summary>
        private void ShowCompareData(bool createForm)
        {
            if (createForm)
            {
                if (form == null || form.IsDisposed)
                {
                    form = new CompareChecksumData();
                }
            }
            if (form == null || form.IsDisposed)
            {
                return;
            }
            DOC_CHECKSUM_DOC doc = ((GridTabPage) tcMaster.SelectedTab).Grid.BindingSource.Current as DOC_CHECKSUM_DOC;
            form.Init(doc);
            if (!form.Visible)
            {
                 form.Show(this);
            }
        }

        /// <summary>
        /// The grid's event decides through CreateForm whether a closed compare window should be
        /// opened.
        /// </summary>
        private void OnCurrentChanged(object sender, ShowFormEventArgs e)
        {
            ShowCompareData(e.CreateForm);
        }

        /// <summary>
        /// Switching tabs moves an open compare window to the new tab's current row but never opens
        /// one.
        /// </summary>
        private void tcMaster_Selected(object sender, TabControlEventArgs e)
        {
            ShowCompareData(false);
        }

        /// <summary>
        /// Offers documents of every type and contractor whose remote checksum exists and differs
        /// from the local one. The user picks the documents and the contractor, and each one
        /// becomes a DOC_ID/DOC_TYPE parameter of a Session4Doc session. The local docs hides the
        /// field of the same name.
        /// </summary>
        private void bRequestDocs_Click(object sender, EventArgs e)
        {
            CrcExchangeSession rs = new CrcExchangeSession(CrcExchangeSessionType.Session4Doc);
            long idContractor = ucContractor.IdContractor;
            List<DOC_CHECKSUM_DOC> docs;
            using (SelectDocuments4Request frm = new SelectDocuments4Request())
            {
                frm.Init(GetFiltered(string.Empty, 0, FltrChecksum.DiffEmptyLocal, true), idContractor);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                idContractor = frm.IdContractor;
                docs = frm.SelectedDocs; 
            }
            if (docs.Count == 0)
            {
                return;
            }
            if (idContractor == 0)
            {
                return;
            }
            if (bl.IsContractorSelf(idContractor))
            {
                return;
            }
            foreach (DOC_CHECKSUM_DOC doc in docs)
            {
                DocListRequestParam par = (DocListRequestParam)rs.ParamCollection.NewItem();
                par.DOC_ID = doc.ID_DOCUMENT;
                par.DOC_TYPE = doc.DOC_TYPE;
                rs.ParamCollection.AddItem(par);
                // Clears the selection mark on each document that was sent.
                doc.SELECTED = false;
            }
            SaveAndSendSession(rs, idContractor);
        }

        /// <summary>
        /// Counterpart of bRequestDocs: offers documents that have a local checksum differing from
        /// the remote one, and sends them in a SessionExport session.
        /// </summary>
        private void bExportDocs_Click(object sender, EventArgs e)
        {
            CrcExchangeSession rs = new CrcExchangeSession(CrcExchangeSessionType.SessionExport);
            long idContractor = ucContractor.IdContractor;
            List<DOC_CHECKSUM_DOC> docs;
            using (SelectDocuments4Request frm = new SelectDocuments4Request())
            {
                frm.Init(GetFiltered(string.Empty, 0, FltrChecksum.DiffEmptyRemote, true), idContractor);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                idContractor = frm.IdContractor;
                docs = frm.SelectedDocs;
            }
            if (docs.Count == 0)
            {
                return;
            }
            if (idContractor == 0)
            {
                return;
            }
            if (bl.IsContractorSelf(idContractor))
            {
                return;
            }
            foreach (DOC_CHECKSUM_DOC doc in docs)
            {
                ExportDocListRequestParam par = (ExportDocListRequestParam)rs.ParamCollection.NewItem();
                par.DOC_ID = doc.ID_DOCUMENT;
                par.DOC_TYPE = doc.DOC_TYPE;
                rs.ParamCollection.AddItem(par);
                doc.SELECTED = false;
            }
            SaveAndSendSession(rs, idContractor);
        }

        /// <summary>
        /// Runs the date-free Recalc overload on the progress dialog's worker. RecalcNotifier
        /// relays bl's messages as progress only while that call lasts.
        /// </summary>
        private void RecalcWithNotify(List<DOC_CHECKSUM_DOC_TYPE> dt, long idContractor)
        {
            using (ProgressDialog pd = new ProgressDialog())
            {
                pd.Init("Пересчет контрольных сумм", true, true, new object[0]);
                pd.DoWork += (s, dwea) =>
                {
                    using (new RecalcNotifier(bl, (BackgroundWorker) s))
                    {
                        bl.Recalc(dt, idContractor);
                    }
                };
                pd.ShowDialog();
            }
        }

        private void buttonRefreshDocList_Click(object sender, EventArgs e)
        {
            if (!CheckSelectedPeriodLength("Список может обновляться долго"))
            {
                return;
            }
            Init();
        }

        /// <summary>
        /// Returns true without asking when the period is 30 days or less. A 31-day span shows a
        /// Yes/No question, and only Yes returns true.
        /// </summary>
        private bool CheckSelectedPeriodLength(string msgText)
        {
            const double limitDays = 30d;
            if ((ucSelectPeriod.DateTo - ucSelectPeriod.DateFrom).TotalDays > limitDays)
            {
                string msg = string.Format( "Выбран период больше месяца!\r\n{0}.\r\nПродолжить?", msgText);
                return MessageBox.Show(msg, "Контрольные суммы", MessageBoxButtons.YesNo) == DialogResult.Yes;
            }
            return true;
        }

        /// <summary>
        /// Opens the type picker with the current list preselected and replaces the list on OK.
        /// Nothing is reloaded until Refresh or Recalc is used.
        /// </summary>
        private void buttonSelectDocType_Click(object sender, EventArgs e)
        {
            using (DocTypeSelectForm frm = new DocTypeSelectForm())
            {
                frm.Init(ucContractor.IdContractor);
                frm.SelectedDocTypes = docTypeListFilter;
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                docTypeListFilter = frm.SelectedDocTypes;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbAll starts checked, so ShowAllDocuments is true by default. The handlers wired here
        /// are the ones the other methods detach for the moment.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bRecalc = new Button();
            this.groupBoxDiffOrAll = new GroupBox();
            this.rbDiff = new RadioButton();
            this.rbAll = new RadioButton();
            this.tcMaster = new TabControl();
            this.label2 = new Label();
            this.ucContractor = new ucContractorSelect();
            this.bRequestChecksum = new Button();
            this.bRequestDocs = new Button();
            this.bCompare = new Button();
            this.bGoto = new Button();
            this.bExportDocs = new Button();
            this.buttonRefreshDocList = new Button();
            this.ucSelectPeriod = new UCSmartPeriod();
            this.buttonSelectDocType = new Button();
            this.labelPeriod = new Label();
            this.panel1 = new Panel();
            this.groupBoxDiffOrAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bRecalc
            // 
            this.bRecalc.Location = new Point(595, 37);
            this.bRecalc.Name = "bRecalc";
            this.bRecalc.Size = new Size(122, 36);
            this.bRecalc.TabIndex = 0;
            this.bRecalc.Text = "Пересчитать контрольные суммы";
            this.bRecalc.UseVisualStyleBackColor = true;
            this.bRecalc.Click += new EventHandler(this.bRecalc_Click);
            // 
            // groupBoxDiffOrAll
            // 
            this.groupBoxDiffOrAll.Controls.Add(this.rbDiff);
            this.groupBoxDiffOrAll.Controls.Add(this.rbAll);
            this.groupBoxDiffOrAll.Location = new Point(6, 35);
            this.groupBoxDiffOrAll.Name = "groupBoxDiffOrAll";
            this.groupBoxDiffOrAll.Size = new Size(139, 43);
            this.groupBoxDiffOrAll.TabIndex = 3;
            this.groupBoxDiffOrAll.TabStop = false;
            this.groupBoxDiffOrAll.Text = "Контрольная сумма";
            // 
            // rbDiff
            // 
            this.rbDiff.AutoSize = true;
            this.rbDiff.Location = new Point(56, 19);
            this.rbDiff.Name = "rbDiff";
            this.rbDiff.Size = new Size(73, 17);
            this.rbDiff.TabIndex = 1;
            this.rbDiff.Text = "Различия";
            this.rbDiff.UseVisualStyleBackColor = true;
            this.rbDiff.CheckedChanged += new EventHandler(this.rbDiff_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new Point(6, 19);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new Size(44, 17);
            this.rbAll.TabIndex = 0;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "Все";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new EventHandler(this.rbAll_CheckedChanged);
            // 
            // tcMaster
            // 
            this.tcMaster.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcMaster.Location = new Point(12, 144);
            this.tcMaster.Name = "tcMaster";
            this.tcMaster.SelectedIndex = 0;
            this.tcMaster.Size = new Size(883, 553);
            this.tcMaster.TabIndex = 4;
            this.tcMaster.Selected += new TabControlEventHandler(this.tcMaster_Selected);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 14);
            this.label2.Name = "label2";
            this.label2.Size = new Size(68, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Контрагент:";
            // 
            // ucContractor
            // 
            this.ucContractor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucContractor.ContractorName = "";
            this.ucContractor.ELikeTextOption = ELikeTextOption.None;
            this.ucContractor.IdContractor = 0L;
            this.ucContractor.Location = new Point(77, 11);
            this.ucContractor.Name = "ucContractor";
            this.ucContractor.Size = new Size(796, 20);
            this.ucContractor.TabIndex = 7;
            this.ucContractor.UseEnterToOpenPlugin = true;
            this.ucContractor.UseSpaceToOpenPlugin = true;
            this.ucContractor.OnValueChanged += new EventHandler(this.ucContractor_OnValueChanged);
            // 
            // bRequestChecksum
            // 
            this.bRequestChecksum.Location = new Point(176, 11);
            this.bRequestChecksum.Name = "bRequestChecksum";
            this.bRequestChecksum.Size = new Size(150, 36);
            this.bRequestChecksum.TabIndex = 8;
            this.bRequestChecksum.Text = "Запросить контрольные суммы документов";
            this.bRequestChecksum.UseVisualStyleBackColor = true;
            this.bRequestChecksum.Click += new EventHandler(this.bRequestChecksum_Click);
            // 
            // bRequestDocs
            // 
            this.bRequestDocs.Location = new Point(332, 11);
            this.bRequestDocs.Name = "bRequestDocs";
            this.bRequestDocs.Size = new Size(198, 36);
            this.bRequestDocs.TabIndex = 9;
            this.bRequestDocs.Text = "Запросить документы, у которых контрольные суммы не совпадают";
            this.bRequestDocs.UseVisualStyleBackColor = true;
            this.bRequestDocs.Click += new EventHandler(this.bRequestDocs_Click);
            // 
            // bCompare
            // 
            this.bCompare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bCompare.Location = new Point(798, 37);
            this.bCompare.Name = "bCompare";
            this.bCompare.Size = new Size(74, 36);
            this.bCompare.TabIndex = 10;
            this.bCompare.Text = "Показать различия";
            this.bCompare.UseVisualStyleBackColor = true;
            this.bCompare.Click += new EventHandler(this.bCompare_Click);
            // 
            // bGoto
            // 
            this.bGoto.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bGoto.Location = new Point(723, 37);
            this.bGoto.Name = "bGoto";
            this.bGoto.Size = new Size(69, 36);
            this.bGoto.TabIndex = 11;
            this.bGoto.Text = "Перейти к документу";
            this.bGoto.UseVisualStyleBackColor = true;
            this.bGoto.Click += new EventHandler(this.bGoto_Click);
            // 
            // bExportDocs
            // 
            this.bExportDocs.Location = new Point(536, 11);
            this.bExportDocs.Name = "bExportDocs";
            this.bExportDocs.Size = new Size(198, 36);
            this.bExportDocs.TabIndex = 12;
            this.bExportDocs.Text = "Отправить документы, у которых контрольные суммы не совпадают";
            this.bExportDocs.UseVisualStyleBackColor = true;
            this.bExportDocs.Click += new EventHandler(this.bExportDocs_Click);
            // 
            // buttonRefreshDocList
            // 
            this.buttonRefreshDocList.Location = new Point(474, 37);
            this.buttonRefreshDocList.Name = "buttonRefreshDocList";
            this.buttonRefreshDocList.Size = new Size(115, 36);
            this.buttonRefreshDocList.TabIndex = 13;
            this.buttonRefreshDocList.Text = "Обновить список документов";
            this.buttonRefreshDocList.UseVisualStyleBackColor = true;
            this.buttonRefreshDocList.Click += new EventHandler(this.buttonRefreshDocList_Click);
            // 
            // ucSelectPeriod
            // 
            this.ucSelectPeriod.Location = new Point(152, 52);
            this.ucSelectPeriod.Name = "ucSelectPeriod";
            this.ucSelectPeriod.Size = new Size(222, 21);
            this.ucSelectPeriod.TabIndex = 14;
            // 
            // buttonSelectDocType
            // 
            this.buttonSelectDocType.Location = new Point(380, 37);
            this.buttonSelectDocType.Name = "buttonSelectDocType";
            this.buttonSelectDocType.Size = new Size(87, 36);
            this.buttonSelectDocType.TabIndex = 15;
            this.buttonSelectDocType.Text = "По типу документа";
            this.buttonSelectDocType.UseVisualStyleBackColor = true;
            this.buttonSelectDocType.Click += new EventHandler(this.buttonSelectDocType_Click);
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new Point(151, 35);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new Size(59, 13);
            this.labelPeriod.TabIndex = 16;
            this.labelPeriod.Text = "За период";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelPeriod);
            this.panel1.Controls.Add(this.buttonSelectDocType);
            this.panel1.Controls.Add(this.ucSelectPeriod);
            this.panel1.Controls.Add(this.bCompare);
            this.panel1.Controls.Add(this.buttonRefreshDocList);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.bRecalc);
            this.panel1.Controls.Add(this.bGoto);
            this.panel1.Controls.Add(this.ucContractor);
            this.panel1.Controls.Add(this.groupBoxDiffOrAll);
            this.panel1.Location = new Point(12, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(882, 85);
            this.panel1.TabIndex = 17;
            // 
            // DocChecksumForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(907, 709);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bExportDocs);
            this.Controls.Add(this.bRequestDocs);
            this.Controls.Add(this.bRequestChecksum);
            this.Controls.Add(this.tcMaster);
            this.Name = "DocChecksumForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Сверка документов";
            this.Load += new EventHandler(this.DocChecksumForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.DocChecksumForm_FormClosed);
            this.groupBoxDiffOrAll.ResumeLayout(false);
            this.groupBoxDiffOrAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to the notifier's messages on construction and unsubscribes in Dispose, so a
        /// using block limits the relaying to the call inside it.
        /// </summary>
        private class RecalcNotifier : IDisposable
        {
            private readonly BackgroundWorker _worker;
            private readonly IMessageNotifier _notifier;

            public RecalcNotifier(IMessageNotifier notifier, BackgroundWorker worker)
            {
                _notifier = notifier;
                _worker = worker;
                _notifier.NotifyMessage += Notify;
            }

            private void Notify(object sender, MessageEventArgs e)
            {
                // State is unboxed to int, so a non-null State must hold a boxed int or the cast
                // throws. A null State reports 0, and the message goes along as the progress user
                // state.
                _worker.ReportProgress(
                    e.State == null ? 0 : (int)e.State,
                    e.Message);
            }

            public void Dispose()
            {
                _notifier.NotifyMessage -= Notify;
            }
        }
    }
}
