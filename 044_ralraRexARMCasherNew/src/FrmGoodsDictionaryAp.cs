/*
 * Runs a lookup dialog over the expanded goods list. The three search boxes are read on the UI
 * thread, the list is fetched on a FrmWaitProgress worker and bound to grdMain, and each change of
 * grdMain's current row fetches analog and synonym stock rows into grdAnalog and grdSynS. The two
 * tree views show the text fields of the current main and detail rows; SetDescription fills them,
 * and Ctrl or Shift with F1–F5 expands or collapses their nodes. ProcessCmdKey routes Enter,
 * Escape and the function keys, and the applyFilter flag decides whether Enter re-runs the search
 * or closes the dialog. CurrentStockDetail exposes the row chosen on the active tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew
{
    public partial class FrmGoodsDictionaryAp : BaseFocusedForm
    {
        #region Поля
        private IMPORT_EXPANDED_GOODS_BL expandedGoodsBl;
        private STOCK_DETAIL_BL stockDetailBl;
        /// <summary>
        /// True when the search text has changed since the last Refresh. Only txtSearch edits set
        /// it, so changes to the indication boxes alone do not make Enter search again.
        /// </summary>
        private Boolean applyFilter;
        private FrmSaleChequeAp parentForm;
        #endregion

        #region Конструкторы
        public FrmGoodsDictionaryAp()
            : base()
        {
            InitializeComponent();
            // The business-logic objects exist only at run time; in the designer both stay null,
            // so nothing that loads data may run there.
            if (!Utils.IsDesignMode(this))
            {
                expandedGoodsBl = new IMPORT_EXPANDED_GOODS_BL();
                stockDetailBl = new STOCK_DETAIL_BL();
            }
            #region ARMShotcutTooltipPanelItem
            // Adds an F4 hint to the base-class panel stpMain, matching the "Неуд. спрос" group
            // box drawn at the bottom of the form.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F4, "Неуд. спрос", ArmStyle.Old));
            #endregion

        }
        #endregion

        #region Свойства
        public FrmSaleChequeAp ParentForm
        {
            get { return parentForm; }
            set { parentForm = value; }
        }

        /// <summary>
        /// Setting Mask raises txtSearch.TextChanged, which sets applyFilter, so a new mask counts
        /// as unsearched until Refresh runs.
        /// </summary>
        public String Mask
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        #endregion

        #region Методы
        /// <summary>
        /// Called for Enter from ProcessCmdKey. A pending filter takes priority: the first Enter
        /// after typing only reloads the list, and a second Enter is needed to accept a row.
        /// </summary>
        private void Enter()
        {
            if (applyFilter)
            {
                Refresh();
            }
            else
            {
                // Accepts when either detail grid has a bound, positioned, non-null current row,
                // whatever tab is selected; CurrentStockDetail, by contrast, reads only the
                // selected tab's grid.
                if (((grdAnalog.BindingSource.DataSource != null) && (grdAnalog.BindingSource.Position != -1) && (grdAnalog.BindingSource.Current != null))
                    || ((grdSynS.BindingSource.DataSource != null) && (grdSynS.BindingSource.Position != -1) && (grdSynS.BindingSource.Current != null)))
                {
                    this.DialogResult = DialogResult.OK;
                }
            }

        }

        private void ShowHideNode(TreeNode node)
        {
            if (node.IsExpanded)
            {
                node.Collapse();
            }
            else
            {
                node.Expand();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Masking with KeyCode strips the modifier bits. For Ctrl+F3, keyData is F3|Control,
            // key becomes F3, the Control bit is set, and trvMain.Nodes[2] (contraindications) is
            // toggled.
            Keys key = keyData & Keys.KeyCode;

            // Ctrl is tested before Shift, so Ctrl+Shift+F1 toggles the main tree. The node
            // indexes rely on the designer's order: name, indication, contraindication, side
            // effect, dose.
            if ((key == Keys.F1) && ((keyData & Keys.Control) != Keys.None))
            {
                ShowHideNode(trvMain.Nodes[0]);
            }
            else
                if ((key == Keys.F2) && ((keyData & Keys.Control) != Keys.None))
                {
                    ShowHideNode(trvMain.Nodes[1]);
                }
                else
                    if ((key == Keys.F3) && ((keyData & Keys.Control) != Keys.None))
                    {
                        ShowHideNode(trvMain.Nodes[2]);
                    }
                    else
                        if ((key == Keys.F4) && ((keyData & Keys.Control) != Keys.None))
                        {
                            ShowHideNode(trvMain.Nodes[3]);
                        }
                        else
                            if ((key == Keys.F5) && ((keyData & Keys.Control) != Keys.None))
                            {
                                ShowHideNode(trvMain.Nodes[4]);
                            }
                            else
                                if ((key == Keys.F1) && ((keyData & Keys.Shift) != Keys.None))
                                {
                                    ShowHideNode(trvDetail.Nodes[0]);
                                }
                                else
                                    if ((key == Keys.F2) && ((keyData & Keys.Shift) != Keys.None))
                                    {
                                        ShowHideNode(trvDetail.Nodes[1]);
                                    }
                                    else
                                        if ((key == Keys.F3) && ((keyData & Keys.Shift) != Keys.None))
                                        {
                                            ShowHideNode(trvDetail.Nodes[2]);
                                        }
                                        else
                                            if ((key == Keys.F4) && ((keyData & Keys.Shift) != Keys.None))
                                            {
                                                ShowHideNode(trvDetail.Nodes[3]);
                                            }
                                            else
                                                if ((key == Keys.F5) && ((keyData & Keys.Shift) != Keys.None))
                                                {
                                                    ShowHideNode(trvDetail.Nodes[4]);
                                                }
                                                else
                                                    switch (keyData)
                                                    {
                                                        case Keys.Escape:
                                                            // Escape sets Cancel but falls through to the base
                                                            // handler as well.
                                                            DialogResult = DialogResult.Cancel;
                                                            break;
                                                        // Трактуем Enter как нажатие кнопки ОК
                                                        case Keys.Enter:
                                                            Enter();
                                                            return true;
                                                        case Keys.F5:
                                                            // Plain F5 reloads, while Ctrl+F5 and Shift+F5
                                                            // toggle the dose nodes above.
                                                            Refresh();
                                                            break;
                                                        case Keys.F4:
                                                            F4();
                                                            return true;
                                                        case Keys.F3:
                                                            F3();
                                                            return true;
                                                        case Keys.F6:
                                                            // F6, F7 and F8 only change _focusedControl, a
                                                            // base-class field; F7 and F8 first switch the tab
                                                            // so the grid to focus is on the visible page.
                                                            _focusedControl = grdMain;
                                                            break;
                                                        case Keys.F7:
                                                            tcSynAnalog.SelectedIndex = 0;
                                                            _focusedControl = grdAnalog;
                                                            break;
                                                        case Keys.F8:
                                                            tcSynAnalog.SelectedIndex = 1;
                                                            _focusedControl = grdSynS;
                                                            break;
                                                    }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void F3()
        {
            // Flipping Checked raises CheckedChanged, which collapses or expands both description
            // panes.
            chkShowDescription.Checked = !chkShowDescription.Checked; // chkShowDescription_CheckedChanged вызовется  
        }

        void F4()
        {
            // The goods card opens modally and is disposed on return. It is prefilled from the
            // current main row or, when no row is current, from the raw search text.
            using (FrmGoodsCard Form = new FrmGoodsCard())
            {
                if (grdMain.BindingSource.Current != null)
                {
                    Form.Item.GOODS_NAME = ((IMPORT_EXPANDED_GOODS)grdMain.BindingSource.Current).NAME;
                    Form.Item.PRODUCER_NAME = ((IMPORT_EXPANDED_GOODS)grdMain.BindingSource.Current).PRODUCER;
                }
                else
                {
                    Form.Item.GOODS_NAME = txtSearch.Text;
                }
                Form.ShowDialog();
            }
        }

        public STOCK_DETAIL CurrentStockDetail
        {
            get
            {
                // The selected tab decides which grid is read. The cast uses as, so a current row
                // of another type also yields null, the same as having no selection.
                if ((tcSynAnalog.SelectedIndex == 0) && (grdAnalog.BindingSource.DataSource != null) && (grdAnalog.BindingSource.Position != -1) && (grdAnalog.BindingSource.Current != null))
                {
                    return grdAnalog.BindingSource.Current as STOCK_DETAIL;
                }
                else
                    if ((tcSynAnalog.SelectedIndex == 1) && (grdSynS.BindingSource.DataSource != null) && (grdSynS.BindingSource.Position != -1) && (grdSynS.BindingSource.Current != null))
                    {
                        return grdSynS.BindingSource.Current as STOCK_DETAIL;
                    }
                    else
                    {
                        return null;
                    }
            }
        }

        #endregion

        #region Оверрайды
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Обработчики событий

        private void CommandRefreshForm()
        {
            // The box texts are read here, on the UI thread, before the worker starts; the DoWork
            // lambda then uses only these locals and the business object.
            String mask = txtSearch.Text.Trim();
            String indication = txtIndication.Text.Trim();
            String contraIndication = txtContraIndication.Text.Trim();
            List<IMPORT_EXPANDED_GOODS> goods = null;
            #region FrmWaitProgress
            using (FrmWaitProgress wp = new FrmWaitProgress())
            {
                wp.BackgroundWorker.DoWork += (o, v) =>
                {
                    // The lambda assigns the captured local goods. If List throws before
                    // assigning, goods stays null and the grid is bound to null.
                    goods = expandedGoodsBl.List(mask, indication, contraIndication);
                };
                wp.ShowDialog();
            }
            #endregion
            grdMain.DataSource = goods;
        }

        private void FrmLotsSelectAp_Load(object sender, EventArgs e)
        {
            // Starts with focus on the goods grid and the caret after any text a caller placed in
            // the search box.
            SetFocusedControl(grdMain);
            txtSearch.SelectionStart = txtSearch.Text.Length;
            // Click handlers on the inner grids keep _focusedControl in step with mouse selection,
            // as F6–F8 do for the keyboard.
            grdMain.DataGridView.Click += new EventHandler(grdMain_Click);
            grdAnalog.DataGridView.Click += new EventHandler(grdAnalog_Click);
            grdSynS.DataGridView.Click += new EventHandler(grdDetail_Click);
            grdMain.BindingSource.CurrentItemChanged += new EventHandler(BindingSourceMain_CurrentItemChanged);
            // Both detail grids share one handler, which works out from sender which binding
            // source changed.
            grdAnalog.BindingSource.CurrentItemChanged += new EventHandler(BindingSourceDetail_CurrentItemChanged);
            grdSynS.BindingSource.CurrentItemChanged += new EventHandler(BindingSourceDetail_CurrentItemChanged);
            // Both description panes start collapsed, matching the unchecked chkShowDescription.
            scLot.Panel2Collapsed = scAnalog.Panel2Collapsed = true;

            // Loads only if nothing is bound yet, so a list loaded earlier through SetFilter is
            // kept. This calls CommandRefreshForm directly and leaves applyFilter as it is: a Mask
            // set without SetFilter keeps it true, so the first Enter searches again.
            if ((grdMain.DataSource == null) || (grdMain.BindingSource.Count == 0))
            {
                CommandRefreshForm();
            }
        }

        private void grdMain_Click(object sender, EventArgs e)
        {
            _focusedControl = grdMain;
        }

        private void grdAnalog_Click(object sender, EventArgs e)
        {
            _focusedControl = grdAnalog;
        }

        private void grdDetail_Click(object sender, EventArgs e)
        {
            _focusedControl = grdSynS;
        }

        private void BindingSourceDetail_CurrentItemChanged(object sender, EventArgs e)
        {
            // Current is read with as IMPORT_EXPANDED_GOODS; a row of another type gives null,
            // which SetDescription treats as no selection and clears the tree.
            SetDescription(trvDetail, ((BindingSource)sender).Current as IMPORT_EXPANDED_GOODS);
        }

        private void BindingSourceMain_CurrentItemChanged(object sender, EventArgs e)
        {
            SetDescription(trvMain, grdMain.BindingSource.Current as IMPORT_EXPANDED_GOODS);
            if (grdMain.BindingSource.Current != null)
            {
                #region FrmWaitProgress
                List<STOCK_DETAIL> analogList = null;
                List<STOCK_DETAIL> synList = null;
                using (FrmWaitProgress wp = new FrmWaitProgress())
                {
                    wp.MessageText = "Поиск аналогов...";
                    wp.BackgroundWorker.DoWork += (o, v) =>
                    {
                        // Analogs and synonyms are looked up by the current row's
                        // ID_BROADENED_DIRECTORY_GLOBAL and come back through two out lists, bound
                        // after the wait dialog closes.
                        stockDetailBl.FindSynAnalog(((IMPORT_EXPANDED_GOODS)grdMain.BindingSource.Current).ID_BROADENED_DIRECTORY_GLOBAL, out analogList, out synList);
                    };
                    wp.ShowDialog();
                }
                #endregion
                grdAnalog.DataSource = analogList;
                grdSynS.DataSource = synList;
                // Fills the detail tree from the new analog grid's current row, even when the
                // synonym tab is the one shown.
                SetDescription(trvDetail, grdAnalog.BindingSource.Current as IMPORT_EXPANDED_GOODS);
            }
            else
                if ((grdAnalog.DataSource != null) || (grdSynS.DataSource != null))
                {
                    grdAnalog.DataSource = null;
                    grdSynS.DataSource = null;
                    SetDescription(trvDetail, null);
                }

        }

        /// <summary>
        /// Each tree needs a node with every Value name below; Find with searchAll true searches
        /// the child nodes, and indexing [0] throws if a name is missing. A null field shows
        /// "&lt;пусто&gt;", while a null goods blanks all five nodes.
        /// </summary>
        private static void SetDescription(TreeView trv, IMPORT_EXPANDED_GOODS goods)
        {
            if (goods != null)
            {
                trv.Nodes.Find("nNameValue", true)[0].Text = (goods.NAME == null ? "<пусто>" : goods.NAME);
                trv.Nodes.Find("nIndicationValue", true)[0].Text = (goods.INDICATION == null ? "<пусто>" : goods.INDICATION);
                trv.Nodes.Find("nContraIndicationValue", true)[0].Text = (goods.CONTRA_INDICATION == null ? "<пусто>" : goods.CONTRA_INDICATION);
                trv.Nodes.Find("nSideEffectValue", true)[0].Text = (goods.SIDE_EFFECT == null ? "<пусто>" : goods.SIDE_EFFECT);
                trv.Nodes.Find("nDoseValue", true)[0].Text = (goods.DOSE == null ? "<пусто>" : goods.DOSE);
            }
            else
            {
                trv.Nodes.Find("nNameValue", true)[0].Text = String.Empty;
                trv.Nodes.Find("nIndicationValue", true)[0].Text = String.Empty;
                trv.Nodes.Find("nContraIndicationValue", true)[0].Text = String.Empty;
                trv.Nodes.Find("nSideEffectValue", true)[0].Text = String.Empty;
                trv.Nodes.Find("nDoseValue", true)[0].Text = String.Empty;
            }
        }

        /// <summary>
        /// Declared without override, this hides Control.Refresh. Calls through a Control reference
        /// run the base repaint, not this reload. The flag is cleared after the reload, so the text
        /// just searched counts as applied.
        /// </summary>
        public void Refresh()
        {
            CommandRefreshForm();
            applyFilter = false;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            Refresh();

        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            applyFilter = true;
        }

        public void SetFilter(String filter)
        {
            // Setting Mask sets applyFilter through TextChanged, and Refresh clears it again, so
            // SetFilter leaves no pending search.
            Mask = filter;
            Refresh();
        }

        private void txtProducer_ValueChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void chkShowDescription_CheckedChanged(object sender, EventArgs e)
        {
            scLot.Panel2Collapsed = scAnalog.Panel2Collapsed = !chkShowDescription.Checked;
        }

        private void tcSynAnalog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab switch moves focus between the two detail grids only when one of them already
            // holds it; if grdMain is focused it stays so.
            if ((_focusedControl == grdAnalog) || (_focusedControl == grdSynS))
            {
                switch (tcSynAnalog.SelectedIndex)
                {
                    case 0:
                        _focusedControl = grdAnalog;
                        break;
                    case 1:
                        _focusedControl = grdSynS;
                        break;
                }
            }
        }

        private void txtSearch_KeyPress(Object sender, KeyPressEventArgs e)
        {
            KeyboardScannerProcessor.SupressCapsLock(e);
        }
        #endregion
    }
}
