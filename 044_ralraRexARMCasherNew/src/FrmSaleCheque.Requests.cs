/*
 * Part of the sale cheque form that keeps the on-screen state in step with the cheque and raises
 * request events for a presenter. Most On…Request methods read the current row of
 * grdChequeItems.BindingSource, wrap it in event args and raise the matching event only when a
 * handler is attached. Public methods such as FillRelatedGoodsPanel, FormPostInit,
 * SetIsOnlineStatus and UpdateBonusCurrentUser are the route back, redrawing panels and labels
 * from data they are given. State shared across calls includes _isBlocking for the session block
 * dialog, _robotIsLoaded for one-time robot setup, and panelRelatedGoodsStock.Tag, which records
 * which cheque item the related goods panel currently shows. Several requests end by clearing
 * grdReplacement.DataSource so the replacement grid never outlives the action that filled it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Drivers.CustomerDisplay;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.RetailRecipe;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPrisma;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Discount2;
using ralraRex.Hosts;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.KKMWrapper;
using ralraRex.Loyalty;
using ralraRex.MetaData.Core;
using ralraRex.RecipeAPI.Common;
using ralraRex.RecipeAPI.Transport;
using ralraRex.SyvoVex.Interfaces;
using ralraRex.SyvoVexAPI.Common.Responses;
using ralraRex.Reporting.Core;
using ralraRex.StockRobot;
using KellermanSoftware.CompareNetObjects;
using Timer = System.Windows.Forms.Timer;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Форма чека
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        #region Private methods
        #region Bonus

        /// <summary>
        /// Refreshes the cashier's wallet label and, while the indicators link is shown, the
        /// indicators. The whole body is marshalled to the UI thread with a synchronous Invoke, so
        /// the caller waits for it to finish.
        /// </summary>
        public void UpdateBonusCurrentUser(bool isOnline)
        {
            Invoke(new Action(() =>
            {
                // With the IsGardeliaLic licence the wallet label is hidden and nothing else runs,
                // including the indicators refresh further down.
                if (AppConfigurator.IsGardeliaLic)
                {
                    labelCurrentUserBonus.Visible = false;
                    return;
                }

                // When offline, the method returns before both the wallet query and the indicators
                // refresh.
                if (!isOnline)
                    return;
                try
                {
                   // The wallet is the QUANTITY of entry 3, plus entry 4 when more than four
                   // entries come back. For example, 120.5 and 30 are shown as "Кошелёк: "
                   // followed by 150.5 passed through FormatDecimal(2).
                   var bonus = new BONUS_BL().GetBonusInfo(ArmSecurityManager.CurrentUserId);
                    labelCurrentUserBonus.Text = $"Кошелёк: {(bonus[3].QUANTITY + (bonus.Count > 4 ? bonus[4].QUANTITY : 0)).FormatDecimal(2)}";
                }
                catch (Exception e)
                {
                    // A failed wallet lookup is only logged and leaves the previous label text in
                    // place. Execution then continues, so the indicators refresh below still runs.
                    Logger.Error("Ошибка при обновлении кошелька.");
                    Logger.Error(e.ToString());
                }

                if (linkLabelIndicators.Visible)
                {
                    Reports.Indicators.IndicatorsHelper.Instance.GetFreshIndicators();
                }
            }));
        }
        #endregion

        /// <summary>
        /// CellFormatting handler for the cheque grid. It prefixes the goods name of defective
        /// items with "[БРАК] " and colours the cell pink.
        /// </summary>
        void WarnGoodsDefectCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dg = (DataGridView)sender;
            if (e == null) return;
            // Only cells of the GOODS_NAME column in data rows are touched. Header cells carry
            // negative indexes and are skipped.
            if (e.ColumnIndex >= 0 && dg.Columns[e.ColumnIndex].Name == "GOODS_NAME" && e.RowIndex >= 0)
            {
                    try
                    {
                        // If the bound row is not a CHEQUE_ITEM, item is null and the exception is
                        // swallowed by the empty catch. That cell keeps its default formatting.
                        CHEQUE_ITEM item = dg.Rows[e.RowIndex].DataBoundItem as CHEQUE_ITEM;
                        if (item.IsGoodsDefect)
                        {
                            // A null cell value becomes an empty string, so the cell still shows
                            // the prefix on its own.
                            e.Value = $"[БРАК] {(e.Value == null ? String.Empty: e.Value.ToString())}";
                            e.CellStyle.BackColor = Color.Pink;
                            // FormattingApplied tells the grid that e.Value is final and needs no
                            // further conversion.
                            e.FormattingApplied = true;
                        }
                    }
                    catch { ;}

            }
        }
        /// <summary>
        /// CellFormatting handler that colours the RECIPE_STATE_NAME cell by the item's retail
        /// recipe state. Indefinite and unselected are shown orange, selected green, and anything
        /// else white.
        /// </summary>
        void RetailRecipeStateCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dg = (DataGridView)sender;

            int column = e.ColumnIndex;
            int row = e.RowIndex;

            if (column >= 0 && row >= 0 && dg.Columns[column].Name == "RECIPE_STATE_NAME")
            {
                try
                {
                    CHEQUE_ITEM item = dg.Rows[row].DataBoundItem as CHEQUE_ITEM;
                    if (item != null)
                    {
                        ralraRex.ARMCommon.RetailRecipeState state = item.RecipeState;
                        Color backColor;
                        switch (state)
                        {
                            case RetailRecipeState.INDEFINITE:
                                backColor = Color.DarkOrange;
                                break;
                            case RetailRecipeState.UNSELECTED:
                                backColor = Color.DarkOrange;
                                break;
                            case RetailRecipeState.SELECTED:
                                backColor = Color.Green;
                                break;
                            default://NON_RECIPE
                                backColor = Color.White;
                                break;
                        }
                        e.CellStyle.BackColor = backColor;
                        // The selection colour is overridden only for coloured states. A selected
                        // non-recipe row therefore keeps the grid's normal selection highlight
                        // instead of turning white.
                        if (backColor != Color.White)
                        {
                            e.CellStyle.SelectionBackColor = backColor;
                        }
                    }
                }
                catch { ;}
            }
        }



        /// <summary>
        /// Событие загрузки формы
        /// </summary>
        private void FrmSaleCheque_Load(object sender, EventArgs e)
        {
            // LoadSettings returning false means no saved layout exists. The splitter then starts
            // at one fifth of the cheque panel height; for example, a height of 600 gives 120.
            if (!LoadSettings())
            {
                splitContainerControlChequeItems.SplitterPosition = tableLayoutPanelCheque.Height / 5;
            }

            var marginColumn = grdChequeItems.DataGridView.Columns["MARGIN"];
            if (marginColumn != null)
            {
                // These checks can only hide a margin column. A column the layout already hides
                // stays hidden whatever MarginCalculation is. MARGIN is kept only for
                // "MARGIN_ABC", and MARGIN_LOT only for "MARGIN_LOT".
                if (marginColumn.Visible)
                    marginColumn.Visible = AppConfigurator.MarginCalculation == "MARGIN_ABC";
            }
            var marginLotColumn = grdChequeItems.DataGridView.Columns["MARGIN_LOT"];
            if (marginLotColumn != null)
            {
                if (marginLotColumn.Visible)
                    marginLotColumn.Visible = AppConfigurator.MarginCalculation == "MARGIN_LOT";
            }
            var discountPriceColumn = grdChequeItems.DataGridView.Columns["LOT_PRICE_VAT_WITH_DISCOUNT"];
            if (discountPriceColumn != null)
            {
                // Under the IsGardeliaLic licence the discounted lot price column is removed from
                // the grid entirely, not only hidden.
                if (AppConfigurator.IsGardeliaLic)
                {
                    discountPriceColumn.Visible = false;
                    grdChequeItems.DataGridView.Columns.Remove("LOT_PRICE_VAT_WITH_DISCOUNT");
                }
                    
            }
            // The banner, then the promotion panel, then the replacement grid are set up only
            // after the grid columns have been adjusted.
            AddBannerGoodsDay(null, null);
            InitPromotion();
            InitGridReplacement();
        }

        private void InitGridReplacement()
        {
            // Outside the AptekaInProapteka mode, the promotion type column is removed from the
            // replacement grid, if it exists.
            if (!AppConfigurator.AptekaInProapteka)
                if(grdReplacement.DataGridView.Columns.Contains("PROMOTION_TYPE_NAME"))
                    grdReplacement.DataGridView.Columns.Remove("PROMOTION_TYPE_NAME");
        }

        /// <summary>
        /// Places UCPromotion in column 1 of the cheque layout and sets that column to an absolute
        /// width of 0. The panel is therefore present but takes no space. The promotion selection
        /// event is also routed to the control, and PromotionList starts empty.
        /// </summary>
        private void InitPromotion()
        {
            PromotionChequeItemSelectedEvent += UCPromotion.PromotionSelected;
            tableLayoutPanelCheque.Controls.Add(UCPromotion);
            tableLayoutPanelCheque.SetColumn(UCPromotion, 1);
            tableLayoutPanelCheque.ColumnStyles[1].SizeType = SizeType.Absolute;
            tableLayoutPanelCheque.ColumnStyles[1].Width = 0f;
            UCPromotion.Dock = DockStyle.Fill;
            PromotionList = new List<Promotion>();
        }

        /// <summary>
        /// Switches the robot indicator to the unloading state: the static icon is hidden, the
        /// throbber is shown, and the label reads "выгружается". When called from another thread,
        /// the method re-invokes itself on the UI thread first.
        /// </summary>
        public void SetRobotUnloadingInfo()
        {
            if (IsDisposed && InvokeRequired)
            {
                Invoke(new Action(SetRobotUnloadingInfo));
                return;
            }
            
            if (InvokeRequired)
            {
                Invoke(new Action(SetRobotUnloadingInfo));
                return;
            }

            pbUnloadRobot.Visible = false;
            animatedThrobber.Visible = true;
            lblRobotUnloadState.Text = @"выгружается";
        }

        /// <summary>
        /// Robot disconnect handler. Image 1 of imageList is the disconnected icon. If the label
        /// needs marshalling, the handler re-runs itself on the UI thread through the label's
        /// Invoke and returns.
        /// </summary>
        protected void DeviceDisconnected(object sender, EventArgs e)
        {
            pbRobotConnected.Image = imageList.Images[1];
            if (lblRobotState.InvokeRequired)
            {
                lblRobotState.Invoke(new DeviceDisconnectedDelegate(DeviceDisconnected), sender, e);
                return;
            }
            lblRobotState.Text = String.Format(@"Робот отключен");

        }

        /// <summary>
        /// Robot connect handler, the mirror of DeviceDisconnected, using image 0 and the connected
        /// text.
        /// </summary>
        protected void DeviceConnected(object sender, EventArgs e)
        {
            pbRobotConnected.Image = imageList.Images[0];
            if (lblRobotState.InvokeRequired)
            {
                lblRobotState.Invoke(new DeviceConnectedDelegate(DeviceConnected), sender, e);
                return;
            }
            lblRobotState.Text = String.Format(@"Робот подключен");
        }

        /// <summary>
        /// Shows or collapses the marketing side panel.
        /// </summary>
        private void SetRelatedGoodsVisibility()
        {
            // In inline mode, Panel2 is given the saved width by placing the splitter that far
            // from the right edge. For example, a 1200 px container with a saved width of 300
            // gives a distance of 900. Any later splitter move writes the new width back to
            // AppConfigManager.
            if (AppConfigurator.CategoricalGroupInlineMode)
            {
                splitContainer.SplitterDistance = splitContainer.Size.Width - AppConfigManager.PanelMarketingWidth;
                splitContainer.Panel2Collapsed = false;
                splitContainer.SplitterMoved += (o, e) =>
                {
                    AppConfigManager.PanelMarketingWidth = (splitContainer.Size.Width - splitContainer.SplitterDistance);
                };
            }
            else
            {
                splitContainer.Panel2Collapsed = true;
            }

            if (panelMarketing.Visible)
            {
                // While the related goods panel is visible, each change of the current cheque row
                // requests that item's categorical groups through OnAddCategoricalGroupRequest.
                // With no current item, the stock panel is emptied instead.
                grdChequeItems.BindingSource.CurrentChanged += (obj, e) =>
                {
                    if (panelRelatedGoods.Visible)
                    {
                        var chequeItem = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
                        if (chequeItem != null)
                            OnAddCategoricalGroupRequest(chequeItem);
                        else
                            panelRelatedGoodsStock.Controls.Clear();
                        
                    }
                };

            }
        }

        /// <summary>
        /// Adds a fourth "Бонус:" info box beside sum, received and change, and resizes all four to
        /// a quarter of the flow panel width. For example, 400 px gives 96 px each, at X, X+96,
        /// X+192 and X+288. Fonts and colours are copied from SumInfoLabel so the new box matches.
        /// </summary>
        private void AddBonusBox()
        {
            // No bonus box is added under the IsGardeliaLic licence, so txtBonus is not set by this
            // method.
            if (AppConfigurator.IsGardeliaLic)
                return;
            ARMInfoLabel lbl = new ARMInfoLabel();

            int width = flowLayoutPanel.Size.Width/4 - 4;
            int height = SumInfoLabel.Size.Height;
            SumInfoLabel.Size = new Size(width, height);
            ReciveInfoLabel.Size = new Size(width, height);
            ReciveInfoLabel.Location = new Point(SumInfoLabel.Location.X + width, SumInfoLabel.Location.Y);
            ChangeInfoLabel.Size = new Size(width, height);
            ChangeInfoLabel.Location = new Point(ReciveInfoLabel.Location.X + width, SumInfoLabel.Location.Y);
            lbl.LabelText = @"Бонус:";
            lbl.Font = SumInfoLabel.Font;
            lbl.Label.Font = SumInfoLabel.Label.Font;
            lbl.Label.ForeColor = SumInfoLabel.Label.ForeColor;
            lbl.Label.CharacterCasing = CharacterCasing.Upper;
            lbl.TextBox.ForeColor = (SumInfoLabel.TextBox.ForeColor);
            lbl.Margin = new Padding(2, 3, 2, 3);
            lbl.Padding = new Padding(0);
            lbl.Location = new Point(ChangeInfoLabel.Location.X + width, ChangeInfoLabel.Location.Y);
            lbl.Name = @"bonusInfoLabel";
            lbl.Size = new Size(width, height);
            lbl.TabIndex = 3;
            flowLayoutPanel.Controls.Add(lbl);
            // From here on, txtBonus refers to the text box inside the new label.
            this.txtBonus = lbl.TextBox;
        }


        /// <summary>
        /// Finds the grid position of a cheque item by deep comparison with comparer rather than by
        /// reference, returning the first equal row. With no match the last row index is returned,
        /// and an empty list gives -1.
        /// </summary>
        public int GetChequeGuiIndex(CHEQUE_ITEM chequeItem)
        {
            int i = grdChequeItems.BindingSource.List.Count - 1;
            for (int j = 0; j < grdChequeItems.BindingSource.List.Count; j++)
            {
                object chequeItemFromGUI = grdChequeItems.BindingSource.List[j];
                ComparisonResult cr = comparer.Compare(chequeItemFromGUI, chequeItem);
                if (cr.AreEqual)
                {
                    i = j;
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// True only when the related goods panel was last filled for an item equal to chequeItem.
        /// This lets callers skip reloading the same groups.
        /// </summary>
        public bool IsRelatedGoodsStockLoaded(CHEQUE_ITEM chequeItem)
        {
            return panelRelatedGoodsStock.Tag != null && panelRelatedGoodsStock.Tag.Equals(chequeItem);
        }

        /// <summary>
        /// Rebuilds the related goods panel for one cheque item from a cache keyed by ID_GOODS.
        /// Each cache entry is a group caption with its stock rows, and each becomes a GroupBox
        /// holding a read-only style table. The item must have an entry in the cache, since the
        /// lookup uses the indexer directly.
        /// </summary>
        public void FillRelatedGoodsPanel(Dictionary<long, IEnumerable<Tuple<string, IEnumerable<STOCK_DETAIL>>>> relatedGoodsCache, CHEQUE_ITEM chequeItem)
        {
            panelRelatedGoodsStock.SuspendLayout();
            panelRelatedGoodsStock.Controls.Clear();
            // Tag is cleared before the rebuild and set only after it finishes. While the rebuild
            // is running, IsRelatedGoodsStockLoaded reports false.
            panelRelatedGoodsStock.Tag = null;

            foreach (var categoricalGroup in relatedGoodsCache[chequeItem.ID_GOODS])
            {
                var gb = new GroupBox();
                gb.Dock = DockStyle.Top;
                gb.Text = categoricalGroup.Item1;

                var dg = new ARMTableEditorControl();
                dg.Dock = DockStyle.Fill;
                dg.Mnemocode = "RELATED_GOODS";

                dg.DataGridView.RowHeadersVisible = false;
                dg.ApplyMarginSortByDefault = false;
                dg.SearchingEnabled = false;

                dg.DataSource = categoricalGroup.Item2;
                dg.RemoveSort();

                // The box height is ScanDuration plus one row height more than the number of rows.
                // For example, 3 rows at 22 px give ScanDuration + 88.
                gb.Height = ScanDuration + (categoricalGroup.Item2.Count() + 1) * dg.DataGridView.RowTemplate.Height;

                gb.Controls.Add(dg);
                panelRelatedGoodsStock.Controls.Add(gb);

                gb.BringToFront();
            }

            panelRelatedGoodsStock.Tag = chequeItem;

            panelRelatedGoodsStock.ResumeLayout(true);
            ralraRex.ARMCommon.Log.ARMLogger.Debug("Загрузка данных КГ - завершено");
        }

        /// <summary>
        /// Процедура вызывает событие необходимости вызова формы поиска дисконтной карты 
        /// в окне регистрации продажи
        /// </summary>
        protected void OnShowDiscountCardsRequest() 
        {
            // The text typed in the search box is passed on, so the card search can start from it.
            if (ShowDiscountCardsRequest != null)
            {
                ShowDiscountCardsRequest(this, new ShowDiscountCardsRequestEventArgs(txtSearch.Text));
            }
        }

        /// <summary>
        /// Shows the modal session block dialog on the UI thread. An encashment chosen in the
        /// dialog is routed to OnCashOutRequest.
        /// </summary>
        private void ShowBlockForm(FrmARMSessionBlock form)
        {
            if (InvokeRequired)
            {
                this.Invoke((Action<FrmARMSessionBlock>)ShowBlockForm, form);
                return;
            }
            form.EncashmentEvent += FrmARMSessionBlockEncashmentEvent;
            // _isBlocking is reset only when the dialog returns OK.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _isBlocking = false;
            }
        }
        /// <summary>
        /// Passes a barcode from an external reader to the search box. When the search text starts
        /// with "zz" in any case and the barcode is 25 characters long, its first two characters
        /// are dropped, leaving 23.
        /// </summary>
        private void ExternalReaderBarcodeProcess(string barcode)
        {
            if (txtSearch.Text.ToLower().StartsWith("zz") && barcode.Length == 25)
                barcode = barcode.Remove(0, 2);

            txtSearch.OnBarcodeRecieved(barcode);
        }
        void FrmARMSessionBlockEncashmentEvent(object sender, EventArgs e)
        {
            OnCashOutRequest();
        }

        /// <summary>
        /// Handler for a cash session block. _isBlocking is set before the dialog opens, so further
        /// block events are ignored while it is shown. The form is disposed once ShowBlockForm
        /// returns.
        /// </summary>
        private void CashSessionManagerOnOnCashSessionBlock(object sender, EventArgs eventArgs)
        {
            if (_isBlocking)
                return;
            using (var form = new FrmARMSessionBlock())
            {
                _isBlocking = true;
                ShowBlockForm(form);
            }
        }

        /// <summary>
        /// Установка состояния "Подключен"/"Отключен" 
        /// </summary>
        public void SetIsOnlineStatus(bool isOnline, OnlineState onlineState)
        {
            // Online uses image 0. The first time the form goes online, the robot shortcuts are
            // added (when robots exist) and the robot is initialised. _robotIsLoaded keeps both
            // from happening again.
            if (isOnline)
            {
                pictureBox.Image = imageList.Images.Count > 0 ? imageList.Images[0] : null;
                lblOnlineState.ForeColor = VisualManager.ForeColor1;
                lblOnlineState.Text = @"Подключен";
                if (_robotIsLoaded == false)
                {
                    if (RobotManager.Instance.RobotsExists)
                    {
                        stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.A,
                            "Выгрузить всё из робота", Style));
                        stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.R,
                            "Выгрузить из робота", Style));
                    }
                    InitializeRobot();
                    _robotIsLoaded = true;
                }
                
            }
            else
            {
                // Offline uses image 2 for Disconnected and image 1 for any other state. When
                // imageList has too few images, the picture is cleared instead.
                if (onlineState == OnlineState.Disconnected)
                {
                    pictureBox.Image = imageList.Images.Count > 2 ? imageList.Images[2] : null;
                    lblOnlineState.ForeColor = Color.FromArgb(235, 25, 0);
                    lblOnlineState.Text = @"Отсоединен";
                }
                else
                {
                    pictureBox.Image = imageList.Images.Count > 1 ? imageList.Images[1] : null;
                    lblOnlineState.ForeColor = Color.FromArgb(235, 25, 0);
                    lblOnlineState.Text = @"Отключен";
                }
            }
        }
        #region Events processing by Presenter

        /// <summary>
        /// Процедура вызывает событие необходимости вызова формы установки количества товара в процессе регистрации продажи
        /// </summary>
        private void OnSetGoodsCountRequest()
        {
            if (SetGoodsCountRequest != null)
            {
                if (grdChequeItems.BindingSource == null)
                {
                    return;
                }

                var item = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;

                // Disassembled marked items that are not damaged and not in a robot store need
                // their marking chosen first. With several marks, the cashier picks one by
                // scanning. With exactly one, it is attached to the event args. With none, no
                // event is raised.
                if (item != null && item.IsRatioDisassemled && item.IS_KIZ && item.Kiz != null && !item.IS_DAMAGED && !RobotManager.Instance.IsStockRobot(item.ID_STORE))
                {
                    int countKiz = item.Kiz.Count;
                    if (countKiz > 1)
                    {
                        ShowFlyoutPanel(FlyoutPanelOperation.ChooseDisassemledKizByScanForSetQuantity);
                        return;
                    }
                    if (countKiz == 1)
                    {
                        var arg = new ChequeItemEventArgs(item) { Kiz = item.Kiz.First() };
                        SetGoodsCountRequest(this, arg);
                        return;
                    }
                }
                else
                {
                    // All other items, including a null current row, go straight to the handler.
                    SetGoodsCountRequest(this, new ChequeItemEventArgs(item));
                }
            }
        }
        /// <summary>
        /// Процедура вызывает событие необходимости вызова формы установки дополнительной информации по товару
        /// </summary>
        private void OnSetGoodsDescriptionRequest()
        {
            if (SetGoodsDescriptionRequest != null)
            {
                if (grdChequeItems.BindingSource == null)
                {
                    return;
                }

                var item = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
                SetGoodsDescriptionRequest(this, new ChequeItemEventArgs(item));
            }
        }
        /// <summary>
        /// Процедура вызывает событие необходимости вызова формы печати дополнительной информации по товару и возвратной накладной по товару
        /// </summary>
        private void OnPrintGoodsDescriptionRequest()
        { 
            if (PrintGoodsDescriptionRequest != null)
            {
                if (grdChequeItems.BindingSource == null)
                {
                    return;
                }

                var item = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
                PrintGoodsDescriptionRequest(this, new ChequeItemEventArgs(item));
            }
        }

        /// <summary>
        /// Процедура вызывает событие необходимости выделения выделенной позиции чека как позиции при возврате
        /// </summary>
        private void OnRefundRequest()
        {
            if (RefundRequest != null)
            {
                RefundRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Процедура вызывает событие необходимости выбора скидки
        /// </summary>
        private void OnSelectDiscountRequest()
        {
            if (SelectDiscountRequest != null)
            {
                SelectDiscountRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Процедура вызывает событие необходимости удаления позиции из таблицы регистрации продаж
        /// </summary>
        private void OnDeleteChequeItemRequest()
        {
            // The row to delete comes from the first selected cell, or row 0 when nothing is
            // selected. An index beyond the list falls back to item 0. For example, with 2 items
            // and selected row 5, item 0 is used.
            IList dgSource = grdChequeItems.BindingSource.DataSource as IList;

            if (dgSource == null || dgSource.Count == 0)
            {
                grdReplacement.DataSource = null;
                return;
            }

            int dgSourceCount = dgSource.Count;
            var row = grdChequeItems.DataGridView.SelectedCells.Count > 0 ? grdChequeItems.DataGridView.SelectedCells[0] : null;
            int rowIndex = row != null ? row.RowIndex : 0;
            var chequeItem = (rowIndex < dgSourceCount ? dgSource[rowIndex] : dgSource[0]) as CHEQUE_ITEM;

            if (chequeItem == null)
            {
                grdReplacement.DataSource = null;
                return;
            }

            // In a cheque of more than one item, a recipe item cannot be deleted here; the user is
            // sent to the recipe window instead. A recipe item that is the only item can still be
            // deleted.
            if (dgSourceCount > 1 && RetailRecipeManager.IsRecipe(chequeItem))
            {
                UtilsArm.ShowMessageExclamationOK(
                    "Нельзя редактировать позицию чека, относящуюся к рецепту за полную стоимость.\n" +
                    "Откройте, пожалуйста, окно рецепта для подбора партий (CTRL-E).", "Ошибка");
                return;
            }

            if (chequeItem.IS_KIZ && chequeItem.Kiz.Any())
            {
                bool hasDuplicateKiz = false;
                int countKiz = chequeItem.Kiz.Count;

                if (countKiz == 1)
                {
                    // hasDuplicateKiz becomes true when any other item in the cheque is also
                    // marked, whatever its marks are.
                    hasDuplicateKiz = dgSource.AsParallel().Cast<CHEQUE_ITEM>()
                        .Any(w => w.IS_KIZ && w.ID_CHEQUE_ITEM_GLOBAL != chequeItem.ID_CHEQUE_ITEM_GLOBAL);
                }

                // Such cases, and items carrying several marks, are deleted by scanning the mark
                // in the flyout panel rather than directly.
                if (hasDuplicateKiz || countKiz > 1)
                    ShowFlyoutPanel(FlyoutPanelOperation.DeleteKizByScan);
                else
                {
                    if (DeleteChequeItemRequest != null)
                    {
                        DeleteChequeItemRequest(this, new DeleteChequeItemRequestEventArgs(chequeItem, dgSource));
                    }
                    // The replacement grid is cleared once the last item has gone.
                    if (grdChequeItems.BindingSource.Count == 0) grdReplacement.DataSource = null;
                }
            }
            else
            {
                if (DeleteChequeItemRequest != null)
                {
                    DeleteChequeItemRequest(this, new DeleteChequeItemRequestEventArgs(chequeItem, dgSource));
                }
                if (grdChequeItems.BindingSource.Count == 0) grdReplacement.DataSource = null;
            }

            // Runs after every path that reaches the end, including the flyout case.
            OnShowGoodsLgotaRecipeRequestIfNeeded();
        }

        /// <summary>
        /// Sets the cheque's received amount to zero. Both the received and change boxes then show
        /// "0.00".
        /// </summary>
        public void ClearCashReciveAndChange(ChequeQueueInfo сurrentChequeInfo)
        {
            сurrentChequeInfo.Cheque.Recive = 0;
            txtRecive.Text = сurrentChequeInfo.Cheque.Recive.ToString("#0.00");
            txtChange.Text = сurrentChequeInfo.Cheque.Recive.ToString("#0.00");
        }

        /// <summary>
        /// Процедура вызывает событие необходимости печати ЧЕКА
        /// </summary>
        protected void OnPrintChequeRequest(bool askPrintCheque, bool printDepositCheque,
            bool isAcquiring = false, bool isRoundingDiscountApply = false)
        {
            if (PrintChequeRequest != null)
            {
                PrintChequeRequest(this,
                    new PrintChequeRequestEventArgs(askPrintCheque, printDepositCheque, isAcquiring,
                        isRoundingDiscountApply));
            }

            // The replacement grid is cleared even when no handler is attached.
            grdReplacement.DataSource = null;
        }

        /// <summary>
        /// Выполнение пост обработки после формирования чека
        /// </summary>
        public void FormPostInit(ChequeQueueInfo currentChequeInfo, FormPostInitParam aParam = FormPostInitParam.ClearArmReserve)
        {
            prevChangeValue.TextBox.Text = currentChequeInfo.Cheque.ChangeSum.ToString("#0.00");
            // Net sum = SUMM − (SUM_CREDIT + SUM_PREPAYMENT), with the credit left out for a lgota
            // recipe. For example, 1000 with credit 200 and prepayment 100 shows 700, or 900 for a
            // lgota recipe.
            prevChequeSumValue.TextBox.Text =
                (currentChequeInfo.Cheque.SUMM -
                 ((currentChequeInfo.Cheque.IsLgotaRecipe ? 0 : currentChequeInfo.Cheque.SUM_CREDIT) +
                  currentChequeInfo.Cheque.SUM_PREPAYMENT)).ToString("#0.00");
            prevReciveValue.TextBox.Text = currentChequeInfo.Cheque.Recive.ToString("#0.00");
            panelDiscountCardInfo.Visible = false;

            if (currentChequeInfo != null && currentChequeInfo.Cheque != null && currentChequeInfo.DiscountCardList != null)
            {
                currentChequeInfo.DiscountCardList.Clear();
            }
        } 

        /// <summary>
        /// True only for a PCXDiscount2Card policy whose CLIENT_ID_TYPE is one of the two
        /// LoyaltyType card values tested here.
        /// </summary>
        protected static bool EvtazoSberbankPredicate(DISCOUNT2_CARD_POLICY policy)
        {
            return policy is PCXDiscount2Card &&
                   ((policy as PCXDiscount2Card).CLIENT_ID_TYPE == (int)LoyaltyType.SpecialCardSberbank ||
                    (policy as PCXDiscount2Card).CLIENT_ID_TYPE == (int)LoyaltyType.InternalCardSberbank);
        }

        /// <summary>
        /// Процедура вызывает событие необходимости регистрации полученной суммы наличных от покупателя
        /// </summary>
        private void OnCashRecieveRequest()
        {
            if (CashRecieveRequest != null)
            {
                CashRecieveRequest(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Процедура вызывает событие необходимости регистрации предоплаты или выбранной суммы к зачислению на карту
        /// </summary>
        private void OnAddPaymentsRequest()
        {
            if (AddPaymentsRequest != null)
            {
                AddPaymentsRequest(this, EventArgs.Empty);
                // Unlike OnPrintChequeRequest, the replacement grid is cleared only when a handler
                // was raised.
                grdReplacement.DataSource = null;
            }
        }

        private void OnAddCategoricalGroupRequest(CHEQUE_ITEM chequeItem)
        {
            if (AddCategoricalGroupRequest != null)
            {
                // The third argument is always false on this path. IsClassicView is passed through
                // as it stands.
                AddCategoricalGroupRequest(this, new ShowLotoRequestEventArgs(chequeItem, IsClassicView, false));
            }
        }

        /// <summary>
        /// Процедура вызывает событие необходимости показа формы регистрации дисконтных карт
        /// и печати первичной информации для покупателя для Мгновенной накопительной карты и 
        /// Специального предложения
        /// </summary>
        private void OnShowLoyaltyRequest(EventArgs e = null)
        {
            if (ShowLoyaltyRequest != null)
            {
                // A null argument is replaced by EventArgs.Empty, so handlers never receive null.
                ShowLoyaltyRequest(this, e??EventArgs.Empty);
            }
        }

        protected void OnShowLoyaltyProgramMemberInfoUpdateRequest()
        {
            if (ShowLoyaltyProgramMemberInfoUpdateRequest != null)
            {
                ShowLoyaltyProgramMemberInfoUpdateRequest(this, EventArgs.Empty);
            }
        }

        private void OnRetailRecipeSaledCancel(EventArgs e = null)
        {
            if (RetailRecipeSaledCancelEvent != null)
            {
                RetailRecipeSaledCancelEvent(this, e ?? EventArgs.Empty);
            }
        }

        private void OnRetailRecipeConfirm()
        {
            if (RetailRecipeConfirmEvent != null)
            {
                // The current row may be null; it is passed through unchecked.
                var chequeItem = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
                RetailRecipeConfirmEvent(this, new ChequeItemEventArgs(chequeItem));
            }
        }

        /// <summary>
        /// Builds the lot search args, normalises scanned marking text and raises
        /// LotSearchingRequest. Focus moves to the cheque grid first.
        /// </summary>
        protected void OnLotSearchingRequest(bool isDiscountCard, bool setFocusOnAnalog = false, bool showEmpty = true, FilterLot filterLot = null, ScannerDataReceivedEventArgs scannerArgs = null)
        {
            Exception error = null;
            try
            {
                SetFocusedControl(grdChequeItems);

                if (LotSearchingRequest != null)
                {
                    var args = GetLotSearchingEventArgs(isDiscountCard, setFocusOnAnalog, showEmpty);
                    args.FilterLot = filterLot;

                    //Сюда попадает код после сканирования
                    var gs1Str = args.Text;
                    //Делаем отброс префикса
                    if (args.Text.StartsWith(@"\", StringComparison.Ordinal)) //for GS1 data format
                    {
                        ARMLogger.LogMessage($"КИЗ до отброса префикса - {gs1Str}");
                        gs1Str = gs1Str.Substring(1, gs1Str.Length - 1);
                        ARMLogger.LogMessage($"КИЗ после отброса префикса - {gs1Str}");
                    }

                    // The verifier's log output goes to ARMLogger only for the duration of
                    // ProcessKiz.
                    KizSpecialSymbolsVerifier.OnLogMessage += ARMLogger.LogMessage;
                    args.Text = KizSpecialSymbolsVerifier.ProcessKiz(gs1Str);
                    KizSpecialSymbolsVerifier.OnLogMessage -= ARMLogger.LogMessage;
                    // Raw scanner data, if any, travels with the args so handlers can use the
                    // original bytes as well as the text.
                    if (scannerArgs != null)
                    {
                        args.Base64 = scannerArgs.Base64;
                        args.Bytes = scannerArgs.Bytes;
                    }

                    LotSearchingRequest(this, args);
                }
            }
            catch (SyvoVexApiException e)
            {
                ARMLogger.ErrorException(e.Message, e);
                if (!string.IsNullOrWhiteSpace(e.ResponseBody))
                    ARMLogger.Error(e.ResponseBody);
                // A Evvavo API failure is logged with its response body and rethrown as a plain
                // exception with a readable message.
                throw new Exception(e.ToMessage());
            }
            catch (Exception ex)
            {
                error = ex;
                throw ex;
            }
            finally
            {
                // Whatever the outcome, keyboard scanner input is reset. After any failure, the
                // search box is also cleared before the exception propagates.
                KeyboardScannerInput = false;
                if (error != null)
                    ClearSearch();
            }
        }

        /// <summary>
        /// Runs a lot search for one goods id through the same LotSearchingRequest event. The
        /// handler fills args.StockDetailList synchronously, and that list is returned. With no
        /// handler attached, the result is null.
        /// </summary>
        protected IEnumerable<STOCK_DETAIL> OnLotSearchingGoodsDayRequest(long idGoods, bool isDiscountCard, bool setFocusOnAnalog = false, bool showEmpty = true)
        {
            IEnumerable<STOCK_DETAIL> stockDetail = null;

            if (LotSearchingRequest != null)
            {
                var args = GetLotSearchingGoodsDayEventArgs(idGoods, isDiscountCard, setFocusOnAnalog, showEmpty);
                LotSearchingRequest(this, args);
                stockDetail = args.StockDetailList;
            }

            return stockDetail;
        }
        #endregion
        #endregion
    }
}
