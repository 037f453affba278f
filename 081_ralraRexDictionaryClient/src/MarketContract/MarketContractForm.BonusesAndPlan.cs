/*
 * Handles the bonus, plan-parameter and contractor-bonus parts of the market contract editor.
 * Purchase and sale bonus totals are fetched from the controller on background tasks, and the
 * results are written back to numeric boxes through PerformSafely. The contractor bonus is taken
 * from the active tier with the highest threshold that the fact sum reaches. The contract-type and
 * contract-by combos decide which plan parameters the lookup offers, and a column context-menu
 * item fills a whole plan column with one value before the plan check label is recalculated. For a
 * contract not yet in the database, contractor bonus tiers wait in unsavedContractorBonus until
 * doSave writes them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData;
using ralraRex.MetaData.Extensions.UI;
using System;
using System.Drawing;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;
using ralraRex.MetaData.Extensions;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using System.Data.SqlClient;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Threading.Tasks;


namespace ralraRex.Dictionary.Client.MarketContract
{
    public partial class MarketContractForm : BaseForm, IBaseFormMethods
    {
        #region управление бонусом с покупки
        #region обновление бонуса с покупки

        /// <summary>
        /// загрузка общего бонуса покупки
        /// </summary>
        private void PurchaseBonusRefresh()
        {
            // When the form cannot modify, the refresh is skipped entirely and the progress panel
            // is never shown.
            if (!CanModify)
            {
                return;
            }
            // The panel is shown on the UI thread before the task starts; the task hides it later
            // through PerformSafely once the values are in place.
            progressPanelPurchasesBonus.Show();

            //проверка условий 100% выполнения
            checkContractByQuantity(enumComboBoxContractBy.GetSelectedItem<ContractBy>().Value, cbContractType.GetSelectedItem<ContractType>().Value);

            // The controller call runs on a thread-pool task so the form stays responsive, which
            // is why every control write inside goes through PerformSafely.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
           {
               var contract = EditObject as MarketContract;

               var mc = _controller as MarketContractController;
               // The purchase bonus always uses PurchaseQty as the plan parameter and rubles as
               // the unit, whatever is chosen in cbSaleBonusUnit. The contract's period, goods and
               // full member list are passed as arrays.
               var bonusStats = mc.RefreshMarketContractBonusStats(contract.DateFrom, contract.DateTo, contract.GoodsValue.ToArray(), contract.GetFullListOfMembers().ToArray(), PlanParameter.PurchaseQty, BonusUnit.Rub, contract);
               // The plan, fact and prog values of the stats object each go to the matching
               // purchase bonus box.
               nbPurchaseBonusPlan.PerformSafely(() => nbPurchaseBonusPlan.Value = bonusStats.BonusPlan);
               nbPurchaseBonusFact.PerformSafely(() => nbPurchaseBonusFact.Value = bonusStats.BonusFact);
               nbPurchaseBonusProg.PerformSafely(() => nbPurchaseBonusProg.Value = bonusStats.BonusProg);

               // Hiding is also marshalled, and it happens only after all three values have been
               // queued.
               progressPanelPurchasesBonus.PerformSafely(() => progressPanelPurchasesBonus.Hide());
           });
        }


        #endregion

        #region общий бонус с продажи
        /// <summary>
        /// загрузка общего бонуса продажи
        /// </summary>
        private void SaleBonusRefresh()
        {
            // Same guard as the purchase refresh: without modify rights nothing runs and the panel
            // stays hidden.
            if (!CanModify)
            {
                return;
            }
            progressPanelSalesBonus.Show();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var contract = EditObject as MarketContract;
                var mc = _controller as MarketContractController;

                // This differs from the purchase refresh in two arguments: it passes SaleQty, and
                // it uses the unit stored on the contract by cbSaleBonusUnit_SelectedIndexChanged.
                var bonusStats = mc.RefreshMarketContractBonusStats(contract.DateFrom, contract.DateTo, contract.GoodsValue.ToArray(), contract.GetFullListOfMembers().ToArray(), PlanParameter.SaleQty, contract.SaleBonusUnitValue, contract);
                nbSaleBonusPlan.PerformSafely(() => nbSaleBonusPlan.Value = bonusStats.BonusPlan);
                nbSaleBonusFact.PerformSafely(() => nbSaleBonusFact.Value = bonusStats.BonusFact);
                nbSaleBonusProg.PerformSafely(() => nbSaleBonusProg.Value = bonusStats.BonusProg);

                // The panel is hidden on the UI thread after the three sale values are queued.
                progressPanelSalesBonus.PerformSafely(() => progressPanelSalesBonus.Hide());
            });
        }


        private void bSaleBonusRefresh_Click(object sender, EventArgs e)
        {
            SaleBonusRefresh();
        }

        private void cbSaleBonusUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;
            // An empty selection stores the enum's zero value. No refresh is triggered here, so
            // the new unit shows only on the next SaleBonusRefresh.
            businessObject.SaleBonusUnitValue = (BonusUnit)(cbSaleBonusUnit.GetSelectedItem<BonusUnit>() ?? 0);
        }
        #endregion
        #endregion

        #region управление условием обрабботки контракта (по сумме- деньги или по кол-ву)
        private void enumComboBoxContractBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;
            // An empty selection falls back to the zero value. After storing, the plan-parameter
            // filter, the plan parameter UI and the control states are rebuilt, in that order.
            businessObject.ContractByValue = (ContractBy)(enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? 0);
            changePlanUI();
            InitPlanParameterUI();
            SetControlsState();
        }

        /// <summary>
        /// меняем возможность редактирований планируемой суммы
        /// </summary>
        private void change_nbPlanSumState(ContractBy contractBy, ContractType contractType)
        {
            // A true result makes both plan sums read-only. A Store contract, or any contract
            // counted by Sum, leaves them editable.
            bool state = checkContractByQuantity(contractBy, contractType);
            nbPlanPurchaseSum.ReadOnly = state;
            nbPlanSaleSum.ReadOnly = state;
        }
        /// <summary>
        /// Проверка условий 100% выполнения
        /// </summary>
        private bool checkContractByQuantity(ContractBy contractBy, ContractType contractType)
        {
            // Example: Mixed with Quantity gives true, Store with Quantity gives false, and
            // Purchase with Sum gives false.
            return (contractType == ContractType.Purchase || contractType == ContractType.Sale || contractType == ContractType.Mixed)
            && contractBy == ContractBy.Quantity;
        }




        #endregion

        #region график выполнения
        private void generateChart()
        {
        }

        private void refreshChartData()
        {
        }

        private void simpleButtonShowChart_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region событие загрузки формы
        private void MarketContractForm_Load(object sender, EventArgs e)
        {
            // Bringing the panels to the front lets them overlay the controls they cover whenever
            // they are shown.
            progressPanelPurchasesSum.BringToFront();
            progressPanelSalesSum.BringToFront();
            progressPanelPurchasesBonus.BringToFront();
            progressPanelSalesBonus.BringToFront();
            progressPanelContractorBous.BringToFront();

            // This runs synchronously and reads whatever the fact sum boxes hold at this point,
            // before RefreshFactPurchaseAndSaleSum is called.
            refreshContractorBonus();

            //пересчитываем общий бонус с покупок
            RefreshFactPurchaseAndSaleSum();
            // Both bonus refreshes start background tasks and return at once, so the load handler
            // does not wait for them.
            PurchaseBonusRefresh();
            //пересчитываем общий бонус с продаж
            SaleBonusRefresh();
        }
        #endregion

        #region Обновление бонуса покупателя

        private void buttonContractorBonusSettings_Click(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;

            using (ContractorBonusSettingsForm form = new ContractorBonusSettingsForm(businessObject.Name))
            {
                var controller = _controller as MarketContractController;

                // Existence is checked through the controller. For a saved contract the dialog
                // edits tiers loaded from the database; otherwise it edits the in-memory
                // unsavedContractorBonus list.
                var isMarketContractExists = controller.MarketContractExists(businessObject.IdMarketContract);

                var items = isMarketContractExists
                    ? controller.MarketContractContractorBonusLoad(businessObject.IdMarketContract)
                    : unsavedContractorBonus;

                form.bindingSource.DataSource = items;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // For a saved contract, only the changed items are written at once. For an
                    // unsaved one, the in-memory list is replaced by the changed items and written
                    // later by doSave.
                    var changed = form.GetChanged();
                    if (isMarketContractExists)
                    {
                        saveContractorBonusItems(changed);
                    }
                    else
                    {
                        unsavedContractorBonus.Clear();
                        unsavedContractorBonus.AddRange(changed);
                    }
                    // The displayed contractor bonus is recomputed from the updated tiers.
                    refreshContractorBonusAsync();
                }
            }
        }

        private void saveContractorBonusItems(List<MarketContractContractorBonus> changed)
        {
            // An empty list writes nothing.
            if (changed.Count > 0)
            {
                var businessObject = EditObject as MarketContract;

                foreach (var item in changed)
                {
                    // New tiers, which have an empty ID, are bound to the contract's current
                    // IdMarketContract before saving; existing tiers keep their own link.
                    if (item.ID == Guid.Empty)
                    {
                        item.ID_MARKET_CONTRACT = businessObject.IdMarketContract;
                    }
                    var controller = _controller as MarketContractController;
                    controller.MarketContractContractorBonusSaveOrUpdate(item);
                }
            }
        }

        #endregion

        private void enumComboBoxBackMargin_SelectedIndexChanged(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;
            // An empty selection stores the enum's zero value.
            businessObject.BackMarginCalcValue
                = (BackMarginCalcType)(enumComboBoxBackMargin.GetSelectedItem<BackMarginCalcType>() ?? 0);
        }

        private void nbPlanSaleSum_ValueChanged(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;
            // Keeps the business object's PlanSaleSum equal to the box on every change.
            businessObject.PlanSaleSum = nbPlanSaleSum.Value;
        }

        private void bContractorBonusRefresh_Click(object sender, EventArgs e)
        {
            refreshContractorBonusAsync();
        }

        private void refreshContractorBonusAsync()
        {
            if (!CanModify)
            {
                return;
            }
            // The task only posts refreshContractorBonus back to the UI thread. Its work,
            // including the controller load, still runs on the UI thread while the panel is
            // visible.
            progressPanelContractorBous.Show();
            // refreshContractorBonus reads and writes controls, so it is marshalled back to the UI
            // thread through PerformSafely.
            Task.Factory.StartNew(() => {  progressPanelContractorBous.PerformSafely(() => refreshContractorBonus()); });

        }

        private void refreshContractorBonus()
        {
            var businessObject = EditObject as MarketContract;
            // Only Purchase and Sale contracts get a computed bonus. For other types the box keeps
            // its previous value, but the panel is still hidden.
            if (businessObject.ContractTypeValue == ContractType.Purchase)
            {
                ralraRexNumericBoxContractorBonus.Value = ContractorBonusRefresh(businessObject, nbFactPurchaseSum.Value);
            }
            else if (businessObject.ContractTypeValue == ContractType.Sale)
            {
                ralraRexNumericBoxContractorBonus.Value = ContractorBonusRefresh(businessObject, nbFactSaleSum.Value);
            }
            progressPanelContractorBous.PerformSafely(() => progressPanelContractorBous.Hide());
        }

        private decimal ContractorBonusRefresh(MarketContract mc, decimal value)
        {
            // As a side effect the box is zeroed before the tiers are evaluated; the caller then
            // overwrites it with the result.
            ralraRexNumericBoxContractorBonus.Value = 0;
            var controller = _controller as MarketContractController;
            // Whether the contract is saved is judged here by a non-empty id, not by the database
            // check used in the settings dialog.
            var items = mc.IdMarketContract != Guid.Empty
                ? controller.MarketContractContractorBonusLoad(mc.IdMarketContract)
                : unsavedContractorBonus;
            decimal res = 0;

            if (items != null)
            {
                // Only tiers that are not deleted and whose SUM_FROM is at or below the fact value
                // qualify.
                var itemsWhere = items.Where(f => (value >= f.SUM_FROM) && (!f.DATE_DELETED.HasValue))
                    ;
                if (itemsWhere.Count() > 0)
                {
                    // Example: tiers with SUM_FROM 0, 100000 and 500000 paying 1, 2 and 3, and a
                    // fact of 250000. The first two qualify, the maximum is 100000, and the result
                    // is 2. A value below every threshold returns 0.
                    var maxSumFrom = itemsWhere.Max(m => m.SUM_FROM);

                    // When two active tiers share the highest threshold, the first one in list
                    // order wins.
                    MarketContractContractorBonus item = itemsWhere.FirstOrDefault(f => (f.SUM_FROM == maxSumFrom));
                    if (item != null)
                    {
                        res = item.BONUS;
                    }
                }
            }
            return res;
        }

        private void bRefreshFactSaleSum_Click(object sender, EventArgs e)
        {
            RefreshFactPurchaseAndSaleSum();
        }

        private void bSave_Click_1(object sender, System.EventArgs e)
        {
            doSave();
        }

        private void doSave()
        {
            // Pending tiers are written with whatever IdMarketContract the contract holds at this
            // moment. The list is then cleared so a second save does not submit them again.
            if (unsavedContractorBonus.Count > 0)
            {
                var businessObject = EditObject as MarketContract;
                saveContractorBonusItems(unsavedContractorBonus);
                unsavedContractorBonus.Clear();
            }
            // The sum and bonus plan grid and the goods sale plan grid are rebuilt after the tiers
            // are saved.
            InitSumAndBonusPlanGrid();
            //планирование товаров
            InitSaleSumPlanGrid();
        }

        private void MarketContractForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var businessObject = EditObject as MarketContract;

            // The contractor group collection of the edited contract is disposed when the form
            // closes.
            businessObject.ContractorsInGroups.Dispose();
        }

        private void initPlanParamsCombo()
        {
            // Keys are the PlanParameter values, and each display text comes from that member's
            // EnumDescriptionAttribute.
            var l = Enum.GetValues(typeof(PlanParameter)).Cast<PlanParameter>().ToDictionary(x => x, x => x.GetAttributeOfType<EnumDescriptionAttribute>().Value);

            gridLookUpEditPlanParam.Properties.DataSource = l;
            gridLookUpEditPlanParam.Properties.DisplayMember = "Value";
            // The lookup shows the description and stores the enum value as its EditValue.
            gridLookUpEditPlanParam.Properties.ValueMember = "Key";

            //Only need to do this if the view has (auto generated) columns:
            gridLookUpEditPlanParam.Properties.PopulateViewColumns();

            // The first generated column, the key, is hidden so only the description shows in the
            // dropdown.
            gridLookUpEditPlanParam.Properties.View.Columns[0].Visible = false;
        }

        private void initPlan100PercentColumnCombo()
        {
            Dictionary<string, string> l = new Dictionary<string, string>();

            //получаем перечень свойств 
            var properties = typeof(SumAndBonusPlanParameter).GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(DescriptionAttribute), true).Length > 0);

            foreach (var p in properties)
            {
                DisplayAttribute attrib = p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() as DisplayAttribute;
                if (attrib != null)
                {
                    // The key is the property name, which
                    // gridLookUpEdit100PlanPercent_EditValueChanged later stores in
                    // PlanControlColumn.
                    l.Add(p.Name, attrib.Name);
                }
            }
            // The lookup shows the Display name and stores the property name.
            gridLookUpEdit100PlanPercent.Properties.DataSource = l;
            gridLookUpEdit100PlanPercent.Properties.DisplayMember = "Value";
            gridLookUpEdit100PlanPercent.Properties.ValueMember = "Key";

            //Only need to do this if the view has (auto generated) columns:
            gridLookUpEdit100PlanPercent.Properties.PopulateViewColumns();

            gridLookUpEdit100PlanPercent.Properties.View.Columns[0].Visible = false;
        }

        /// <summary>
        /// смена конфигурации UI под условия договора
        /// </summary>
        private void changePlanUI()
        {
            // An empty contract-by selection falls back to the zero value, and an empty contract
            // type falls back to Mixed.
            var cb = enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? 0;

            var ct = (ContractType)(cbContractType.GetSelectedItem<ContractType>() ?? ContractType.Mixed);

            List<string> filterListStr = new List<string>();

            // The allowed plan parameters depend on the contract type and on counting by quantity
            // or sum. Example: Purchase with Sum gives PurchaseSum, PurchasePlan and
            // PurchaseStorePlace; Store with Sum gives only StoreStorePlace.
            switch (ct)
            {
                case ContractType.Mixed:
                    {
                        switch (cb)
                        {
                            case ContractBy.Quantity:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.StoreMinQty));
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseQty));
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchasePlan));
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleQty));
                                    break;
                                }
                            case ContractBy.Sum:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseSum));
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleSum));
                                    break;
                                }
                        }
                        // Mixed contracts always get these parameters on top of the quantity or
                        // sum ones chosen above.
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.StoreStorePlace));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseStorePlace));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SalePlan));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleBonus));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleProvisorBonus));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleStorePlace));

                        break;
                    }
                case ContractType.Purchase:
                    {
                        switch (cb)
                        {
                            case ContractBy.Quantity:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseQty));
                                    break;
                                }
                            case ContractBy.Sum:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseSum));
                                    break;
                                }
                        }

                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchasePlan));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.PurchaseStorePlace));
                        break;
                    }
                case ContractType.Sale:
                    {
                        switch (cb)
                        {
                            case ContractBy.Quantity:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleQty));
                                    break;
                                }
                            case ContractBy.Sum:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleSum));
                                    break;
                                }
                        }
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SalePlan));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleBonus));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleProvisorBonus));
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.SaleStorePlace));
                        break;
                    }
                case ContractType.Store:
                    {
                        switch (cb)
                        {
                            case ContractBy.Quantity:
                                {
                                    filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.StoreMinQty));
                                    break;
                                }
                            case ContractBy.Sum:
                                {
                                    break;
                                }
                        }
                        filterListStr.Add(addPlanParamComboFilterValue(PlanParameter.StoreStorePlace));
                        break;
                    }
            }
            // The current selection is cleared before the filter changes, so a parameter the new
            // filter hides is not kept.
            gridLookUpEditPlanParam.EditValue = null;
            if (filterListStr.Count > 0)
            {
                // Example filter: "[Key] = 'PurchaseSum' OR [Key] = 'PurchasePlan' OR [Key] =
                // 'PurchaseStorePlace'".
                gridLookUpEditPlanParam.Properties.View.ActiveFilterString = string.Join(" OR ", filterListStr);
            }
            else
            {
                // An empty list, which happens for a contract type with no case above, removes the
                // filter so every parameter is shown.
                gridLookUpEditPlanParam.Properties.View.ActiveFilterString = string.Empty;
            }
        }

        private string addPlanParamComboFilterValue(PlanParameter val)
        {
            // Matches rows on the enum member's name text, which is what the Key column holds when
            // displayed as a string.
            return string.Format("[Key] = '{0}'", val.ToString());
        }

        private void gridLookUpEditPlanParam_EditValueChanged(object sender, EventArgs e)
        {
            var businessObject = EditObject as MarketContract;
            // Contractors are reloaded from their groups before the plan parameter UI is rebuilt
            // for the newly chosen parameter.
            businessObject.LoadContractorsFromContractorsGroup();
            InitPlanParameterUI();
        }

        private void gridLookUpEdit100PlanPercent_EditValueChanged(object sender, EventArgs e)
        {
            //если изменили параметры расчета для 100% выполнения плана, то перерасчитаем план по закупкам
            var businessObject = EditObject as MarketContract;
            // Stores the selected property name. This requires a non-null EditValue, because
            // ToString is called on it directly.
            businessObject.PlanControlColumn = (gridLookUpEdit100PlanPercent.EditValue).ToString();


            calculatePurchasePlan();

        }

        private void simpleButtonRefreshPlanPercent_Click(object sender, EventArgs e)
        {
            calculatePurchasePlan();
        }

        private void labelControlPlanValue_VisibleChanged(object sender, EventArgs e)
        {
            // The plan check is recomputed each time the label becomes visible, so it reflects the
            // current data rather than a stale value.
            var lb = (LabelControl)sender;
            if (lb.Visible)
            {
                calculatePurchasePlan();
            }
        }

        private void calculatePurchasePlan()
        {
            var businessObject = EditObject as MarketContract;

            //получаем целевую сумму
            var value = businessObject.GetPlanParamFor100PercColumn().Select(s => s.Value).Sum();

            // The label shows the plan purchase sum against the sum of the parameter values for
            // the chosen 100% column, in "N" format. Example: 1000 against 1200 shows as "1,000.00
            // / 1,200.00" under an English culture.
            labelControlPlanValue.Text = string.Format("{0} / {1}", businessObject.PlanPurchaseSum.ToString("N"), value.ToString("N"));
            // The label is black only on exact equality; any difference, however small, turns it
            // red.
            if (businessObject.PlanPurchaseSum == value)
            {
                labelControlPlanValue.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                labelControlPlanValue.ForeColor = System.Drawing.Color.Red;
            }
        }

        private void gridView4PurchaseSumParam_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                var menu = e.Menu as DevExpress.XtraGrid.Menu.GridViewColumnMenu;
                // The fill item is offered only in column header menus, and only for columns that
                // are not read-only.
                if (menu.Column != null && !menu.Column.ReadOnly)
                {
                    bool hasSuppressExportItem = false;
                    // The existing items are scanned by caption so the fill item is added at most
                    // once to a given menu.
                    foreach (DXMenuItem item in (menu as DXSubMenuItem).Items)
                    {
                        if (string.Compare(item.Caption, fillMenuCaption) == 0)
                        {
                            hasSuppressExportItem = true;
                            break;
                        }
                    }
                    if (!hasSuppressExportItem)
                    {
                        (menu as DXSubMenuItem).Items.Add(CreateCheckItem(fillMenuCaption, menu.Column, null));
                    }
                }
            }
        }

        private DXMenuCheckItem CreateCheckItem(string caption, GridColumn column, Image image)
        {
            // The check state mirrors whether the column forbids moving. The click goes to
            // OnCanMovedItemClick, which opens the fill dialog.
            DXMenuCheckItem item = new DXMenuCheckItem(caption, !column.OptionsColumn.AllowMove, image, new EventHandler(OnCanMovedItemClick));
            // The tag carries the target column so the click handler knows which column to fill.
            item.Tag = new MenuColumnInfo(column);
            return item;
        }

        private NumericBehaviorSettings getNumericBehaviorSettingsForEditFormFromContextMenu()
        {
            var nbSettings = new NumericBehaviorSettings('.', (byte)0, ",", false, uint.MaxValue, false);

            return nbSettings;
        }

        private void OnCanMovedItemClick(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            MenuColumnInfo info = menuItem.Tag as MenuColumnInfo;
            // Menu items without a MenuColumnInfo tag are ignored.
            if (info == null)
            {
                return;
            }

            NumericBehaviorSettings nbSettings = getNumericBehaviorSettingsForEditFormFromContextMenu();

            decimal _value;

            using (var f = new MarketContractFillColumnForm(nbSettings))
            {
                f.Text = info.Column.Caption;
                // Cancelling the dialog leaves the grid untouched.
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                _value = f.Value;
            }

            var view = info.Column.View;
            BindingSource bs = view.DataSource as BindingSource;
            // The row type is read from the binding list, and the column's FieldName is looked up
            // as a public instance property of that type.
            var classType = ListBindingHelper.GetListItemType(bs.List);

            PropertyInfo prop
                = classType.GetProperty(info.Column.FieldName, BindingFlags.Public | BindingFlags.Instance);
            foreach (var item in bs.List)
            {
                // If the property is missing or read-only, no row changes. The property must
                // accept a boxed decimal, because the value is assigned through reflection.
                if (null != prop && prop.CanWrite)
                {
                    prop.SetValue(item, _value, null);
                }
            }
            // The view is refreshed to show the new values, and the plan check label is
            // recomputed, because the filled column may feed the target sum.
            info.Column.View.RefreshData();
            calculatePurchasePlan();
        }
    }
}
