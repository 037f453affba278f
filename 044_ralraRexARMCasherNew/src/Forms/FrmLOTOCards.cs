/*
 * Shows related goods as tabs, one per group that has stock rows, and lets the cashier pick one
 * item either by scanning an internal barcode or by pressing Enter on the current grid row. Init
 * must run before the form is shown, because it fills List. Load then turns each group into a tab
 * page holding a header panel and a grid, and stores the grid in the page's Tag. Enter resolves
 * the choice through a fresh search and checks that the result belongs to a loaded group; on
 * success it sets StockDetail and closes with OK. ProcessCmdKey handles row marking, Enter, Escape
 * and Tab, acting on the grid that _focusedControl tracks for the selected tab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogicEvents;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmLOTOCards : BaseFocusedForm
    {
        public FrmLOTOCards()
        {
            InitializeComponent();
            _searchControl = txtBarcode;

            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.Tab,
                "Переключение между вкладками", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem("Insert, Сtrl+Вверх/Вниз, Shift+Вверх/Вниз",
                "Выделение строки", ArmStyle.Old));
        }

        /// <summary>
        /// Set only by a successful Enter and null after any failed attempt, so callers should read
        /// it only when the dialog returns OK.
        /// </summary>
        public STOCK_DETAIL StockDetail { get; private set; }
       
        /// <summary>
        /// Filled by Init and iterated by both Load and ValidateSearch, so showing the form without
        /// calling Init first leaves them nothing to iterate.
        /// </summary>
        public IEnumerable<AP_CO_GROUP> List { get; private set; }

        public void Init(long idGoods)
        {
            STOCK_DETAIL_BL bl = new STOCK_DETAIL_BL();
            string goods_name;

            // The start event object is passed into the completion event so the two are paired
            // around the ListCardLOTOAP call; if that call throws, no completion event is raised.
            LotoSearchStartEvent evtLotoSearchStart = BusinessLogicEvents.Instance.OnLotoSearchStart(new LotoSearchStartEvent());
            List = bl.ListCardLOTOAP(idGoods, out goods_name);
            BusinessLogicEvents.Instance.OnLotoSearchComplete(new LotoSearchCompleteEvent(evtLotoSearchStart));

            // goods_name is the out value of ListCardLOTOAP, so the title names the goods the list
            // was built for.
            Text = String.Format("Список сопутствующих товаров для {0}", goods_name);
        }

        private void FrmLOTOCards_Load(object sender, EventArgs e)
        {
            foreach (AP_CO_GROUP acg in List)
            {
                // Groups with no rows get no tab, so tab positions need not match positions in
                // List.
                if (acg.StockDetailList.Count == 0) continue;

                TabPage tpPage = new TabPage(String.Format("{0} [{1:#0}]", acg.APCODE_NAME, acg.RATING));
                tbContainer.TabPages.Add(tpPage);

                // The position names the page's controls; Load and
                // tbContainer_SelectedIndexChanged look up "armTableEditorControl" +
                // SelectedIndex, so these names must follow page order.
                int index = tbContainer.TabPages.IndexOf(tpPage);

                Panel panel = new Panel();
                ARMLabel lblHeader = new ARMLabel();
                ARMTableEditorControl armTableEditorControl = new ARMTableEditorControl();

                tpPage.Controls.Add(panel);
                panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
                panel.BorderStyle = BorderStyle.FixedSingle;
                panel.Location = new Point(6, 6);
                panel.Name = "panel" + index;
                panel.Size = new Size(890, 49);
                panel.TabIndex = 0;
                panel.Controls.Add(lblHeader);

                armTableEditorControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
                armTableEditorControl.Location = new Point(6, 61);
                armTableEditorControl.Mnemocode = "AP_CARD_LOTO";
                armTableEditorControl.Name = "armTableEditorControl" + index;
                armTableEditorControl.ObjectList = null;
                armTableEditorControl.Size = new Size(890, 315);
                armTableEditorControl.TabIndex = 1;
                armTableEditorControl.DataSource = acg.StockDetailList;
                armTableEditorControl.DataGridView.MultiSelect = false;
                armTableEditorControl.DataGridView.CellFormatting += GridCellFormatter.FormLOTOCardsCellFormatting;

                // The list holds the indices of rows marked in ProcessCmdKey, which paints them
                // pink.
                armTableEditorControl.Tag = new List<int>();
                armTableEditorControl.EnableColoring();

                tpPage.Controls.Add(armTableEditorControl);
                // CurrentTableEditorControl reads the grid back from the page Tag.
                tpPage.Tag = armTableEditorControl;

                lblHeader.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
                lblHeader.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
                lblHeader.Location = new Point(4, 1);
                lblHeader.Name = "armLabel" + index;
                lblHeader.Size = new Size(875, 44);
                lblHeader.TabIndex = 0;
                // Row 0 exists here because groups with an empty StockDetailList were skipped
                // above.
                lblHeader.Text = acg.StockDetailList[0].REASON;
                lblHeader.TextAlign = ContentAlignment.MiddleCenter;
            }

            // The first selected page's grid becomes the focus target; with no pages
            // _focusedControl is left unchanged.
            if (tbContainer.TabPages.Count > 0)
                _focusedControl = tbContainer.TabPages[tbContainer.SelectedIndex].Controls["armTableEditorControl" + tbContainer.SelectedIndex];
        }

        private ARMTableEditorControl CurrentTableEditorControl
        {
            // Returns null when there are no tabs, which the null-conditional access in Enter
            // relies on.
            get { return tbContainer.TabPages.Count > 0 ? tbContainer.SelectedTab.Tag as ARMTableEditorControl : null; }
        }

        private void Enter()
        {
            // The box is read and cleared before searching, so it is empty afterwards whatever the
            // outcome.
            var barcode = txtBarcode.Text.Trim();
            txtBarcode.Clear();


            // Cleared up front so that a failed attempt leaves no earlier pick behind.
            StockDetail = null;

            StringTypeAp st = StringTypeDetectorAp.GetStringType(barcode);

            STOCK_DETAIL currentStockDetail = CurrentTableEditorControl?.BindingSource.Current as STOCK_DETAIL;
            // An empty box with no current row gives nothing to search by.
            if (st == StringTypeAp.Empty && currentStockDetail == null)
                return;

            // проверим строку поиска с условиями поиска магазина
            if (AppConfigurator.IsSearchByInternalBarcodeOnly && st != StringTypeAp.Gtin && new STOCK_DETAIL_BL().IfStoreSearchInternalBarcodeOnly(currentStockDetail))
            {
                UtilsArm.ShowMessageInformationOK("Подбор товара возможен только по внутреннему ШК");
                return;
            }

            IEnumerable<STOCK_DETAIL> armStockDetailList = null;
            STOCK_DETAIL_BL stockDetailBl = new STOCK_DETAIL_BL();
            switch (st)
            {
                    // поиск по имени товара
                case StringTypeAp.Empty:
                    // An empty box means "take the current row": the search runs by its goods
                    // name, and the match is narrowed by ID_GOODS below.
                    armStockDetailList = stockDetailBl.ListAP(currentStockDetail.GOODS_NAME, 0, null, null, (int) StringTypeAp.Name, false, false, false, true, null, null);
                    break;

                    // по внутреннему штрих-коду
                case StringTypeAp.Gtin:
                    // A barcode search returns the first match, and the user is told when there is
                    // none.
                    armStockDetailList = stockDetailBl.ListAP(null, 0, barcode, null, (int) StringTypeAp.Gtin, false, false, false, true, null, null);
                    if (armStockDetailList == null || !armStockDetailList.Any())
                        UtilsArm.ShowMessageInformationOK(String.Format("Товар с внутренним ШК {0} не найден", barcode));
                    break;

                default:
                    // Any other string type leaves armStockDetailList null, so nothing below runs.
                    UtilsArm.ShowMessageInformationOK("Подбор товара возможен только по внутреннему ШК");
                    break;
            }

            if (armStockDetailList != null && armStockDetailList.Any())
            {
                // Results of a name search can hold several goods, so the one with the current
                // row's ID_GOODS is chosen.
                var stockDetail = st == StringTypeAp.Empty ? armStockDetailList.First(sd => sd.ID_GOODS == currentStockDetail.ID_GOODS) : armStockDetailList.First();
                
                // The found item must also appear, matched by CODE, in one of the loaded groups.
                if (!ValidateSearch(stockDetail))
                {
                    UtilsArm.ShowMessageInformationOK(String.Format("Товар с внутренним ШК {0} отсутствует в выбранном списке ЛОТО", stockDetail.INTERNAL_BARCODE));
                    return;
                }

                // When this check returns true, the form stays open and nothing is selected.
                if (LotSelector.CheckOnlyView(stockDetail))
                {
                    return;
                }


                StockDetail = stockDetail;
                // Setting DialogResult closes the modal form and hands StockDetail to the caller.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Scans every group linearly and returns true on the first row whose CODE equals the
        /// candidate's.
        /// </summary>
        private bool ValidateSearch(STOCK_DETAIL sd)
        {
            foreach (AP_CO_GROUP acg in List)
            {
                foreach (STOCK_DETAIL s in acg.StockDetailList)
                {
                    if (s.CODE == sd.CODE) return true;
                }
            }

            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Modifiers are stripped here so that Shift+Down and Ctrl+Down still match Down.
            Keys keyCode = keyData & Keys.KeyCode;

            // With no tabs _focusedControl is never set by Load, so the row handling below is
            // skipped and only the form keys apply.
            var editor = _focusedControl as ARMTableEditorControl;
            var dgv = editor != null ? editor.DataGridView : null;
            if (dgv != null && dgv.CurrentRow != null)
            {
                if (keyCode == Keys.Up || keyCode == Keys.Down || keyCode == Keys.Insert)
                {
                    var ck = _focusedControl.Tag as List<int>;
                    int nextRowIndex;
                    // For example, Down on row 3 gives 4, while Up on row 0 gives -1, which the
                    // bounds check below swallows.
                    int currentRowIndex = dgv.Rows.IndexOf(dgv.CurrentRow);
                    if (keyCode == Keys.Down || keyCode == Keys.Insert)
                        nextRowIndex = currentRowIndex + 1;
                    else
                        nextRowIndex = currentRowIndex - 1;

                    // At either edge the key is consumed and nothing is toggled, so Insert on the
                    // last row does not mark it.
                    if (nextRowIndex < 0 || nextRowIndex >= dgv.Rows.Count)
                        return true;

                    // Plain Up or Down only moves the cursor; Shift or Ctrl with Up or Down, or
                    // Insert, toggles the mark on the row being left before moving.
                    if (((keyCode == Keys.Down || keyCode == Keys.Up) && (keyData & Keys.Shift) != 0) || 
                        ((keyCode == Keys.Down || keyCode == Keys.Up) && (keyData & Keys.Control) != 0) || keyCode == Keys.Insert)
                    {
                        if (ck.Contains(currentRowIndex))
                            ck.Remove(currentRowIndex);
                        else
                            ck.Add(currentRowIndex);
                    }

                    // The move lands on column 0 of the target row.
                    dgv.CurrentCell = dgv.Rows[nextRowIndex].Cells[0];

                    // Every row is repainted: marked rows turn pink, and the others get the grid's
                    // default back colour.
                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        if (!ck.Contains(row.Index))
                            row.DefaultCellStyle.BackColor = dgv.DefaultCellStyle.BackColor;
                        else
                            row.DefaultCellStyle.BackColor = Color.Pink;
                    }

                    return true;
                }
            }

            // This switch tests the full keyData, so Enter, Escape or Tab pressed with a modifier
            // falls through to the base handler.
            switch (keyData)
            {
                case Keys.Enter:
                    Enter();
                    return true;

                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    return true;

                case Keys.Tab:
                    // Tab wraps around: with 3 tabs, (2 + 1) % 3 moves from the last tab to the
                    // first.
                    if (tbContainer.TabPages.Count > 0)
                        tbContainer.SelectedIndex = (tbContainer.SelectedIndex + 1) % tbContainer.TabPages.Count;
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tbContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-points _focusedControl at the new page's grid by name, which keeps row keys
            // acting on the visible tab.
            _focusedControl = tbContainer.TabPages[tbContainer.SelectedIndex].Controls["armTableEditorControl" + tbContainer.SelectedIndex];
        }

        protected override void OnClosed(EventArgs e)
        {
            // Removes from each page's grid the cell formatting handler that Load attached.
            for (int i = 0; i < tbContainer.TabPages.Count; i++)
            {
                var armTableEditorControl = tbContainer.TabPages[i].Controls.OfType<ARMTableEditorControl>().FirstOrDefault();

                if (armTableEditorControl != null)
                    armTableEditorControl.DataGridView.CellFormatting -= GridCellFormatter.FormLOTOCardsCellFormatting;
            }

            base.OnClosed(e);
        }
    }
}
