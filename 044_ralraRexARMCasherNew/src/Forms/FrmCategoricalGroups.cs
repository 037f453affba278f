/*
 * Shows categorical groups as tabs, one per group, each holding a header with the group
 * description and a grid of stock details. The grids are kept in a dictionary keyed by the group's
 * global ID, so data and navigation calls can reach the right grid. The form raises events for
 * group change, lock toggle, filter, description toggle, replacement choice and closing, and fills
 * itself through the Bind/Set methods. Keys are routed in ProcessCmdKey, and most of them go to
 * the callback passed to SetHotKeyHandler. A bottom panel lists replacements, and the whole view
 * implements ICategoricalGroupsView and IBaseView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using ralraRex.ARMCasherNew.Forms.GridPainter;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.MetaData.Core;
using ralraRex.NortaVel.UI;

namespace ralraRex.ARMCasherNew.Forms
{

    public class FrmCategoricalGroups : BaseFocusedForm, ICategoricalGroupsView, ralraRex.ARMCommon.IBaseView
    {
        private System.ComponentModel.IContainer components = null;
        private ARMBarcodeTextBox txtCatGroupsSearch;
        private ARMLabel armLabel1;
        private SplitContainer categoricalGroupssC;
        private TabControl tbContainer;
        private ARMLabel lblCaption;
        private ARMGroupBox grbView;
        private ARMCheckBox chkShowDescr;
        private ARMCheckBox chkShowSymonim;
        private ARMCheckBox chkShowAnalog;
        private ARMGoodsDescription lotDescription;
        private ARMLabel armLabel4;
        private PictureBox pictureBox1;
        private Panel panel2;
        private ARMTableEditorControl tecReplacements;
        private ARMLabel armLabel2;
        private Panel panelReplacements;
        private Splitter splitter1;

        /// <summary>
        /// Maps ID_CATEGORICAL_GROUPS_GLOBAL to the grid of its tab; if two groups share an ID, the
        /// later tab wins.
        /// </summary>
        private readonly Dictionary<Guid, ARMTableEditorControl> _bigData =
            new Dictionary<Guid, ARMTableEditorControl>();

        /// <summary>
        /// Raised to the outside; each raise checks for subscribers first.
        /// </summary>
        public event EventHandler<SelectedGroupArgs> SelectedGroupChanged;
        public event EventHandler<EventArgs> LockChanged;
        public event Action<string> FilterChanged;
        public event Action<CancelEventArgs> ViewClosing;
        public event Action<bool> ShowDescriptionChanged;
        public event Action<object> ReplacementSelected;

        /// <summary>
        /// Invoked without a null check in ProcessCmdKey, so SetHotKeyHandler must be called before
        /// the form receives keys.
        /// </summary>
        private Action<KeyEventArgs> HotKeyHandler { get; set; }

        /// <summary>
        /// When useLock is false, the lock icon, splitter and replacements panel start hidden;
        /// SetReplacements can show the panel and splitter again.
        /// </summary>
        public FrmCategoricalGroups(string frmCaption, bool useLock = true)
        {
            InitializeComponent();
            Text = frmCaption;
            armLabel4.Text = "";
            pictureBox1.Visible = useLock;
            splitter1.Visible = useLock;
            panelReplacements.Visible = useLock;
            _searchControl = txtCatGroupsSearch;
            // Saved settings are read only at run time, not in the designer.
            if (Utils.IsDesignMode(this)) return;
            InitFormParam();
        }

        public void SetHotKeyHandler(Action<KeyEventArgs> callback)
        {
            HotKeyHandler = callback;
        }

        private void InitFormParam()
        {
            GetFormSettings();
            LoadParamToObject();
        }

        /// <summary>
        /// The CheckedChanged handler is detached while restoring the saved value, so loading a
        /// setting does not raise ShowDescriptionChanged.
        /// </summary>
        private void LoadParamToObject()
        {
            if (FormSettings.ContainsKey("chkShowDescr"))
            {
                chkShowDescr.CheckedChanged -= chkShowDescr_CheckedChanged;
                chkShowDescr.Checked = Utils.GetBool(FormSettings["chkShowDescr"]);
                chkShowDescr.CheckedChanged += chkShowDescr_CheckedChanged;
            }
        }

	    /// <summary>
	    /// Builds one tab with a top panel holding the description label and a grid filling the
	    /// rest. The grid, panel and label names end in the page's index at the time it is added.
	    /// </summary>
	    private void AddTabPage(CATEGORICAL_GROUP_LINK group)
	    {
		    var tabPage = new TabPage(group.NAME) {Tag = @group};
		    tbContainer.TabPages.Add(tabPage);
		    tabPage.Tag = @group;
		    int id = tbContainer.TabPages.IndexOf(tabPage);
		    var panel1 = new Panel();
		    var armLabel1 = new ARMLabel();
		    var armTableEditorControl1 = new ARMTableEditorControl();
		    // Label width is this minus 5; with the designer tab width of 678 this gives 648.
		    int panellWidth = tbContainer.ClientSize.Width - 25;
		    armTableEditorControl1.Location = new Point(6, 61);
		    armTableEditorControl1.Mnemocode = "CATEGORICAL_GROUPS";
		    armTableEditorControl1.Name = "armTableEditorControl" + id;
		    armTableEditorControl1.ObjectList = null;
			armTableEditorControl1.Dock = DockStyle.Fill;
		    armTableEditorControl1.TabIndex = 1;
		    // Each grid reports itself as the focused control when it gets focus, so Return and F8
		    // act on it.
		    armTableEditorControl1.Enter += (sender, e) =>
		    {
			    SetFocusedControl(armTableEditorControl1);
		    };
		    armTableEditorControl1.DataGridView.MultiSelect = false;
		    armTableEditorControl1.Tag = new List<int>();
		    armTableEditorControl1.EnableColoring();
		    armTableEditorControl1.EnableInteractiveSorting = !AppConfigurator.PreventStockSortModeChange;
		    armTableEditorControl1.DataGridView.CellFormatting += GridCellFormatter.ProAptekaLotsSelectCellFormatting;
		    armTableEditorControl1.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
		    panel1.BorderStyle = BorderStyle.FixedSingle;
		    panel1.Name = "panel" + id;
		    panel1.Dock = DockStyle.Top;
		    panel1.Size = new Size(panel1.Size.Width, 50);
		    panel1.TabIndex = 0;
		    armLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		    armLabel1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
		    armLabel1.Location = new Point(4, 1);
		    armLabel1.Name = "armLabel" + id;
		    armLabel1.Size = new Size(panellWidth - 5, 44);
		    armLabel1.TabIndex = 0;
		    armLabel1.Text = group.DESCRIPTION;
		    armLabel1.TextAlign = ContentAlignment.MiddleCenter;
		    tabPage.Controls.Add(panel1);
		    tabPage.Controls.Add(armTableEditorControl1);
		    panel1.Controls.Add(armLabel1);
		    // Bringing the fill-docked grid to the front makes it dock after the top panel, so it
		    // takes only the space below the header.
		    armTableEditorControl1.BringToFront();
		    // Add-then-assign means a repeated group ID just replaces the stored grid.
		    if (!_bigData.Keys.Contains(group.ID_CATEGORICAL_GROUPS_GLOBAL))
			    _bigData.Add(group.ID_CATEGORICAL_GROUPS_GLOBAL, null);
		    _bigData[group.ID_CATEGORICAL_GROUPS_GLOBAL] = armTableEditorControl1;
	    }

        private void FrmCategoricalGroups_Load(object sender, EventArgs e)
        {
            ShowDescription();
        }

        /// <summary>
        /// Finds the grid by name built from the selected tab's TabIndex, tells subscribers the new
        /// group from the tab's Tag, then focuses and preselects the first row.
        /// </summary>
        private void tbContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            var editor =
                tbContainer.SelectedTab.Controls["armTableEditorControl" + tbContainer.SelectedTab.TabIndex];
            if (SelectedGroupChanged != null)
                SelectedGroupChanged(this,
                    new SelectedGroupArgs(tbContainer.SelectedTab.Tag as CATEGORICAL_GROUP_LINK));
            SetFocusedControl(editor);
            SelectFirstRow(tbContainer.SelectedTab.TabIndex);
        }

        /// <summary>
        /// F7 and F8 do not return early, so after their own action they also go to HotKeyHandler
        /// and the base. Tab is consumed after the handler. Return in the search box applies the
        /// filter and passes on. Elsewhere Return goes to HotKeyHandler, or raises
        /// ReplacementSelected when the replacements grid has focus, and is consumed. Escape
        /// outside the search box skips HotKeyHandler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F7)
            {
                SetFocusedControl(tecReplacements);
                tecReplacements.Focus();
            }
            if (keyData == Keys.F8 && tbContainer.SelectedTab != null)
            {
                SelectFirstRow(tbContainer.SelectedIndex);
                tbContainer.SelectedTab.Focus();
            }
            if (keyData == Keys.Tab)
            {
                HotKeyHandler(new KeyEventArgs(keyData));
                return true;
            }
            if (keyData == Keys.Return)
            {
                if (txtCatGroupsSearch.Focused)
                {
                    if (FilterChanged != null)
                        FilterChanged(txtCatGroupsSearch.Text);
                    if (tbContainer.SelectedTab != null)
                        tbContainer.SelectedTab.Focus();
                    txtCatGroupsSearch.SelectAll();
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                if (_focusedControl != tecReplacements)
                    HotKeyHandler(new KeyEventArgs(keyData));
                else
                    OnReplacementSelected();
                return true;
            }
            if (keyData == Keys.Escape && !txtCatGroupsSearch.Focused)
                return base.ProcessCmdKey(ref msg, keyData);
            HotKeyHandler(new KeyEventArgs(keyData));
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Collapses the description panel when the checkbox is off; called on Load after the saved
        /// value is restored.
        /// </summary>
        private void ShowDescription()
        {
            categoricalGroupssC.Panel2Collapsed = !chkShowDescr.Checked;
        }

        /// <summary>
        /// Only reports the change; the panel is collapsed by SetDescriptionState or
        /// ShowDescription, not here.
        /// </summary>
        private void chkShowDescr_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowDescriptionChanged != null)
                ShowDescriptionChanged(chkShowDescr.Checked);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (LockChanged != null)
                LockChanged(this, e);
        }

        public void SetLockState(bool state)
        {
            pictureBox1.Image = state ? Properties.Resources._lock : Properties.Resources.unlock;
        }

        /// <summary>
        /// Detaches the selection handler while clearing, so removing pages raises no
        /// SelectedGroupChanged; it is attached again before the new tabs are added.
        /// </summary>
        public void BindList(IEnumerable<CATEGORICAL_GROUP_LINK> bs)
        {
            tbContainer.SelectedIndexChanged -= tbContainer_SelectedIndexChanged;
            tbContainer.TabPages.Clear();
            tbContainer.SelectedIndexChanged += tbContainer_SelectedIndexChanged;
            foreach (var group in bs)
                AddTabPage(group);
        }

        /// <summary>
        /// Runs on the UI thread through Invoke when called from another thread. bs.DataSource must
        /// be an IEnumerable&lt;STOCK_DETAIL&gt;, and it is copied into a list for the group's
        /// grid. An ID not bound by BindList throws KeyNotFoundException.
        /// </summary>
        public void BindDetails(Guid idGroup, BindingSource bs)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Guid, BindingSource>(BindDetails), new object[] {idGroup, bs});
                return;
            }
            _bigData[idGroup].DataSource = ((IEnumerable<STOCK_DETAIL>) bs.DataSource).ToList();
        }

        public void RegHotKeys(IDictionary<Keys, string> keys)
        {
            foreach (var pair in keys)
            {
                AddKeyInfo(pair.Key, pair.Value);
            }
        }

        public void SetFilter(string filter)
        {
            txtCatGroupsSearch.Text = filter;
        }

        /// <summary>
        /// Wraps around: with 3 tabs and index 2, (2+1)%3 gives 0. The search text is cleared
        /// first.
        /// </summary>
        public void GoToNextGroup()
        {
            if (tbContainer.TabPages.Count > 0)
            {
                txtCatGroupsSearch.Text = string.Empty;
                tbContainer.SelectedIndex = (tbContainer.SelectedIndex + 1)%tbContainer.TabPages.Count;
            }
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged when the value differs, so ShowDescriptionChanged
        /// fires as well.
        /// </summary>
        public void SetDescriptionState(bool b)
        {
            chkShowDescr.Checked = b;
            categoricalGroupssC.Panel2Collapsed = !chkShowDescr.Checked;
        }

        public void SetGoodsName(string text)
        {
            // Appends to the current caption, so each call adds the suffix again.
            lblCaption.Text = string.Format("{0} для", lblCaption.Text);
            armLabel4.Text = text;
        }

        public void SetDescription(long idGoods)
        {
            lotDescription.GoodsId = idGoods;
        }

        /// <summary>
        /// Does nothing for a null group or a grid that is not placed on a tab page; an unknown ID
        /// throws.
        /// </summary>
        public void GotoGroup(CATEGORICAL_GROUP_LINK group)
        {
            if (group == null) return;
            var editor = _bigData[group.ID_CATEGORICAL_GROUPS_GLOBAL];
            var page = editor.Parent as TabPage;
            if (page == null) return;
            tbContainer.SelectTab(page);
            SetFocusedControl(editor);
        }

        private void txtCatGroupsSearch_Enter(object sender, EventArgs e)
        {
            _searchControl = txtCatGroupsSearch;
        }

        /// <summary>
        /// When groups exist, preselects the first replacement row and the first row of tab 0, then
        /// leaves focus on the first stored grid.
        /// </summary>
        private void FrmCategoricalGroups_Shown(object sender, EventArgs e)
        {
            if (_bigData.Values.Count > 0)
            {
                GotoFirstRow(tecReplacements);
                SelectFirstRow(0);
                SetFocusedControl(_bigData.Values.ToList()[0]);
            }
        }

        /// <summary>
        /// Searches only the currently selected tab for a grid named with pageIndex; if no control
        /// has that name, nothing happens.
        /// </summary>
        private void SelectFirstRow(int pageIndex)
        {
            if (tbContainer.TabPages.Count == 0) return;
            var tabControl = tbContainer.SelectedTab.Controls["armTableEditorControl" + pageIndex];
            if (tabControl == null) return;
            var editor = tabControl as ARMTableEditorControl;
            GotoFirstRow(editor);
        }

        private void GotoFirstRow(ARMTableEditorControl armTableEditorControl)
        {
            if (armTableEditorControl == null) return;

            SetFocusedControl(armTableEditorControl);

            // GetFirstRow returns -1 when no row is visible, which the index check below filters
            // out.
            var index = armTableEditorControl.DataGridView.Rows.GetFirstRow(DataGridViewElementStates.Visible);
            // Selects the first visible row only when nothing is selected yet, so an existing
            // selection is kept.
            if (armTableEditorControl.DataGridView.Rows.Count > 0 && index >= 0 &&
                armTableEditorControl.DataGridView.SelectedRows.Count == 0)
                armTableEditorControl.DataGridView.Rows[index].Selected = true;
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(message, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// An empty source hides the splitter and panel but is still bound. DataSource must be an
        /// IEnumerable&lt;STOCK_DETAIL&gt;.
        /// </summary>
        public void SetReplacements(BindingSource stockDetails, bool activate = false)
        {
            var bindToControls = stockDetails.Count != 0;
            splitter1.Visible = bindToControls;
            panelReplacements.Visible = bindToControls;

            tecReplacements.DataSource = ((IEnumerable<STOCK_DETAIL>) stockDetails.DataSource).ToList();
            if (activate)
                SetFocusedControl(tecReplacements);
        }

        /// <summary>
        /// Subscribers can set e.Cancel before the base closing logic runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (ViewClosing != null)
                ViewClosing(e);
            base.OnClosing(e);
        }

        /// <summary>
        /// Takes the current item of the replacements grid's BindingSource; with no source or no
        /// current item, nothing is raised.
        /// </summary>
        public void OnReplacementSelected()
        {
            if (ReplacementSelected != null)
            {
                var source = tecReplacements.DataGridView.DataSource as BindingSource;
                if (source == null || source.Current == null) return;
                ReplacementSelected(source.Current);
            }
        }

        private void tecReplacements_Enter(object sender, EventArgs e)
        {
            SetFocusedControl(tecReplacements);
        }

        /// <summary>
        /// Detaches the formatting and painting handlers that AddTabPage attached, from the first
        /// grid on each tab.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            for (int i = 0; i < tbContainer.TabPages.Count; i++)
            {
                var c = tbContainer.TabPages[i].Controls.OfType<ARMTableEditorControl>().FirstOrDefault();
                if (c != null)
                {
                    c.DataGridView.CellFormatting -= GridCellFormatter.ProAptekaLotsSelectCellFormatting;
                    c.DataGridView.CellPainting -= ProAptekaGridCellPainter.DataGridViewCellPainting;
                }
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// An unknown group ID gives a new empty BindingSource instead of throwing.
        /// </summary>
        public BindingSource GetBindingSource(Guid idGroupGlobal)
        {
            if (_bigData != null && _bigData.ContainsKey(idGroupGlobal))
                return _bigData[idGroupGlobal].BindingSource;
            return new BindingSource();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout; the SetChildIndex calls fix the docking order so the split container
        /// fills what the header, splitter and bottom panel leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtCatGroupsSearch = new ARMBarcodeTextBox();
            this.armLabel1 = new ARMLabel();
            this.categoricalGroupssC = new SplitContainer();
            this.tbContainer = new TabControl();
            this.lotDescription = new ARMGoodsDescription();
            this.armLabel4 = new ARMLabel();
            this.lblCaption = new ARMLabel();
            this.grbView = new ARMGroupBox();
            this.chkShowDescr = new ARMCheckBox();
            this.chkShowSymonim = new ARMCheckBox();
            this.chkShowAnalog = new ARMCheckBox();
            this.pictureBox1 = new PictureBox();
            this.panel2 = new Panel();
            this.tecReplacements = new ARMTableEditorControl();
            this.armLabel2 = new ARMLabel();
            this.panelReplacements = new Panel();
            this.splitter1 = new Splitter();
            ((ISupportInitialize) (this.categoricalGroupssC)).BeginInit();
            this.categoricalGroupssC.Panel1.SuspendLayout();
            this.categoricalGroupssC.Panel2.SuspendLayout();
            this.categoricalGroupssC.SuspendLayout();
            this.grbView.SuspendLayout();
            ((ISupportInitialize) (this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelReplacements.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtCatGroupsSearch
            // 
            this.txtCatGroupsSearch.AutoValidating = false;
            this.txtCatGroupsSearch.BarcodeType = BarcodeType.Ean13;
            this.txtCatGroupsSearch.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.txtCatGroupsSearch.Location = new Point(66, 6);
            this.txtCatGroupsSearch.Name = "txtCatGroupsSearch";
            this.txtCatGroupsSearch.SendDataRecivedOnEnter = true;
            this.txtCatGroupsSearch.Size = new Size(190, 22);
            this.txtCatGroupsSearch.TabIndex = 1;
            this.txtCatGroupsSearch.UseBarcodeValidation = false;
            this.txtCatGroupsSearch.Enter += new EventHandler(this.txtCatGroupsSearch_Enter);
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = CharacterCasing.Normal;
            this.armLabel1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.armLabel1.Location = new Point(9, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new Size(51, 16);
            this.armLabel1.TabIndex = 0;
            this.armLabel1.Text = "Поиск:";
            // 
            // categoricalGroupssC
            // 
            this.categoricalGroupssC.Dock = DockStyle.Fill;
            this.categoricalGroupssC.Location = new Point(0, 70);
            this.categoricalGroupssC.Name = "categoricalGroupssC";
            this.categoricalGroupssC.Panel1.Controls.Add(this.tbContainer);
            this.categoricalGroupssC.Panel1.Padding = new Padding(3);
            this.categoricalGroupssC.Panel2.Controls.Add(this.lotDescription);
            this.categoricalGroupssC.Size = new Size(905, 260);
            this.categoricalGroupssC.SplitterDistance = 684;
            this.categoricalGroupssC.TabIndex = 5;
            // 
            // tbContainer
            // 
            this.tbContainer.Dock = DockStyle.Fill;
            this.tbContainer.Location = new Point(3, 3);
            this.tbContainer.Name = "tbContainer";
            this.tbContainer.SelectedIndex = 0;
            this.tbContainer.Size = new Size(678, 254);
            this.tbContainer.TabIndex = 1;
            this.tbContainer.SelectedIndexChanged += new EventHandler(this.tbContainer_SelectedIndexChanged);
            // 
            // lotDescription
            // 
            this.lotDescription.Dock = DockStyle.Fill;
            this.lotDescription.Location = new Point(0, 0);
            this.lotDescription.Margin = new Padding(0);
            this.lotDescription.Name = "lotDescription";
            this.lotDescription.Size = new Size(217, 260);
            this.lotDescription.TabIndex = 0;
            // 
            // armLabel4
            // 
            this.armLabel4.AutoSize = true;
            this.armLabel4.CharacterCasing = CharacterCasing.Normal;
            this.armLabel4.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.armLabel4.ForeColor = SystemColors.HotTrack;
            this.armLabel4.Location = new Point(254, 33);
            this.armLabel4.MaximumSize = new Size(500, 0);
            this.armLabel4.Name = "armLabel4";
            this.armLabel4.Size = new Size(471, 36);
            this.armLabel4.TabIndex = 2;
            this.armLabel4.Text = "Название товара много много много много много много много много много много много много букв";
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.CharacterCasing = CharacterCasing.Normal;
            this.lblCaption.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.lblCaption.Location = new Point(9, 33);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(218, 16);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Список сопутствующих товаров";
            // 
            // grbView
            // 
            this.grbView.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.grbView.Controls.Add(this.chkShowDescr);
            this.grbView.Controls.Add(this.chkShowSymonim);
            this.grbView.Controls.Add(this.chkShowAnalog);
            this.grbView.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.grbView.Location = new Point(768, 5);
            this.grbView.Name = "grbView";
            this.grbView.Size = new Size(131, 41);
            this.grbView.TabIndex = 4;
            this.grbView.TabStop = false;
            this.grbView.Text = "Отображение";
            // 
            // chkShowDescr
            // 
            this.chkShowDescr.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkShowDescr.AutoSize = true;
            this.chkShowDescr.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.chkShowDescr.Location = new Point(5, 16);
            this.chkShowDescr.Name = "chkShowDescr";
            this.chkShowDescr.Size = new Size(119, 20);
            this.chkShowDescr.TabIndex = 0;
            this.chkShowDescr.Text = "Описание (F9)";
            this.chkShowDescr.UseVisualStyleBackColor = true;
            this.chkShowDescr.CheckedChanged += new EventHandler(this.chkShowDescr_CheckedChanged);
            // 
            // chkShowSymonim
            // 
            this.chkShowSymonim.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkShowSymonim.AutoSize = true;
            this.chkShowSymonim.Enabled = false;
            this.chkShowSymonim.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.chkShowSymonim.Location = new Point(-124, 16);
            this.chkShowSymonim.Name = "chkShowSymonim";
            this.chkShowSymonim.Size = new Size(123, 20);
            this.chkShowSymonim.TabIndex = 0;
            this.chkShowSymonim.Text = "Синонимы (F8)";
            this.chkShowSymonim.UseVisualStyleBackColor = true;
            this.chkShowSymonim.Visible = false;
            // 
            // chkShowAnalog
            // 
            this.chkShowAnalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkShowAnalog.AutoSize = true;
            this.chkShowAnalog.Enabled = false;
            this.chkShowAnalog.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.chkShowAnalog.Location = new Point(-238, 16);
            this.chkShowAnalog.Name = "chkShowAnalog";
            this.chkShowAnalog.Size = new Size(108, 20);
            this.chkShowAnalog.TabIndex = 0;
            this.chkShowAnalog.Text = "Аналоги (F7)";
            this.chkShowAnalog.UseVisualStyleBackColor = true;
            this.chkShowAnalog.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox1.Image = Properties.Resources._lock;
            this.pictureBox1.Location = new Point(728, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(23, 22);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.armLabel4);
            this.panel2.Controls.Add(this.txtCatGroupsSearch);
            this.panel2.Controls.Add(this.armLabel1);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.lblCaption);
            this.panel2.Controls.Add(this.grbView);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(905, 70);
            this.panel2.TabIndex = 8;
            // 
            // tecReplacements
            // 
            this.tecReplacements.ApplyMarginSortByDefault = false;
            this.tecReplacements.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.tecReplacements.DataSource = null;
            this.tecReplacements.Dock = DockStyle.Fill;
            this.tecReplacements.DoNotUseCustomRowHeader = true;
            this.tecReplacements.Location = new Point(3, 25);
            this.tecReplacements.Mnemocode = "CATEGORICAL_GROUPS";
            this.tecReplacements.Name = "tecReplacements";
            this.tecReplacements.ObjectList = null;
            this.tecReplacements.SearchingEnabled = false;
            this.tecReplacements.Size = new Size(899, 98);
            this.tecReplacements.SupportsSorting = true;
            this.tecReplacements.TabIndex = 1;
            this.tecReplacements.Enter += new EventHandler(this.tecReplacements_Enter);
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.CharacterCasing = CharacterCasing.Normal;
            this.armLabel2.Dock = DockStyle.Top;
            this.armLabel2.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            this.armLabel2.Location = new Point(3, 3);
            this.armLabel2.Margin = new Padding(3);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Padding = new Padding(3);
            this.armLabel2.Size = new Size(105, 22);
            this.armLabel2.TabIndex = 0;
            this.armLabel2.Text = "Список замен";
            // 
            // panelReplacements
            // 
            this.panelReplacements.Controls.Add(this.tecReplacements);
            this.panelReplacements.Controls.Add(this.armLabel2);
            this.panelReplacements.Dock = DockStyle.Bottom;
            this.panelReplacements.Location = new Point(0, 335);
            this.panelReplacements.Name = "panelReplacements";
            this.panelReplacements.Padding = new Padding(3);
            this.panelReplacements.Size = new Size(905, 126);
            this.panelReplacements.TabIndex = 9;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new Point(0, 330);
            this.splitter1.MinExtra = 5;
            this.splitter1.MinSize = 5;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(905, 5);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // FrmCategoricalGroups
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(905, 504);
            this.Controls.Add(this.categoricalGroupssC);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelReplacements);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(921, 543);
            this.Name = "FrmCategoricalGroups";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Категорийные группы";
            this.Load += new EventHandler(this.FrmCategoricalGroups_Load);
            this.Shown += new EventHandler(this.FrmCategoricalGroups_Shown);
            this.Controls.SetChildIndex(this.panelReplacements, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.categoricalGroupssC, 0);
            this.categoricalGroupssC.Panel1.ResumeLayout(false);
            this.categoricalGroupssC.Panel2.ResumeLayout(false);
            ((ISupportInitialize) (this.categoricalGroupssC)).EndInit();
            this.categoricalGroupssC.ResumeLayout(false);
            this.grbView.ResumeLayout(false);
            this.grbView.PerformLayout();
            ((ISupportInitialize) (this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelReplacements.ResumeLayout(false);
            this.panelReplacements.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region BaseView

        /// <summary>
        /// Explicit interface members forward to the Form's own modal ShowDialog and Close.
        /// </summary>
        DialogResult ralraRex.ARMCommon.IBaseView.ShowDialog()
        {
            return ShowDialog();
        }

        void ralraRex.ARMCommon.IBaseView.Close()
        {
            Close();
        }

        #endregion
    }
}
