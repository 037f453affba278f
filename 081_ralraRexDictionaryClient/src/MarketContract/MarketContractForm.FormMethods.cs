/*
 * Copies a market contract between its edit object and the form's controls, and rebuilds the plan
 * editing area when the contract type or plan parameter changes. Object2Control fills the controls
 * and wires grid events. Control2Object reads the controls back, using a default wherever an enum
 * combo has no selection, and then trims the contract's plan parameters and goods to fit its type.
 * SetControlsState sets enablement and shows navigation groups by contract type and by the IsNet
 * and IsCenter flags. InitPlanParameterUI shows one of three plan editors. It adds a row for each
 * member to the per-contractor plan lists and rebuilds the per-member columns of dgvPlan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public partial class MarketContractForm : BaseForm, IBaseFormMethods
    {
        #region методы

        #region Доступные для перегрузки

        /// <summary>
        /// Перенос информации из объекта в контролы
        /// </summary>
        /// <param name="editObject">объект в режиме редактирования</param>
        public void Object2Control(IBusinessObject editObject)
        {
            // The cast throws InvalidCastException when the object is not a MarketContract.
            var mc = (MarketContract)editObject;

            dtpDateFrom.Value = mc.DateFrom;
            dtpDateTo.Value = mc.DateTo;
            cbContractType.SelectedItem = mc.ContractTypeValue;
            enumComboBoxContractBy.SelectedItem = mc.ContractByValue;
            enumComboBoxBackMargin.SelectedItem = mc.BackMarginCalcValue;
            cbBonusUnitForPurchase.SelectedItem = mc.BonusUnitForPurchaseValue;
            tbNumber.Text = mc.Number;
            dtpDate.Value = mc.Date;
            tbName.Text = mc.Name;
            // The handler is detached while the stored type is applied. Otherwise
            // cbOrganizerType_SelectedIndexChanged could run during loading, zero IdOrganizer and
            // reinitialise the organizer selector before the stored id is set.
            cbOrganizerType.SelectedIndexChanged -= cbOrganizerType_SelectedIndexChanged;
            cbOrganizerType.SelectedItem = mc.OrganizerTypeValue;
            cbOrganizerType.SelectedIndexChanged += cbOrganizerType_SelectedIndexChanged;
            // InitOrganizer runs after the organizer type is set and before the id is assigned.
            // The change handler uses the same order.
            InitOrganizer();
            mpsOrganizer.Id = mc.IdOrganizer;
            nbPriority.Value = mc.Priority;
            memoEditComment.Text = mc.Comment;
            cbProvisorBonusUnit.SelectedItem = mc.ProvisorBonusUnitValue;
            tecGoods.DataSource = mc.GoodsValue;
            tecMembers.DataSource = mc.MembersForGrid;
            tecSuppliers.DataSource = mc.SuppliersValue;

            nbPlanPurchaseSum.Value = mc.PlanPurchaseSum;
            nbPlanSaleSum.Value = mc.PlanSaleSum;
            cbSaleBonusUnit.SelectedItem = mc.SaleBonusUnitValue;
            bindingSourceSumAndBonusPlanParameter.DataSource = mc.PlanByContractorValue;
            gridView4PurchaseSumParam.PopupMenuShowing += gridView4PurchaseSumParam_PopupMenuShowing;
            dcDateFrom.Value = mc.PlanSaleSumDateFrom;
            dcDateTo.Value = mc.PlanSaleSumDateTo;
            bindingSourceSaleSumPlanParameter.DataSource = mc.PlanSaleSumByContractorValue;

            tecGoods.DataGridView.ColumnAdded += DataGridView_ColumnAdded;
            tecGoods.DataGridView.ColumnStateChanged += DataGridView_ColumnStateChanged;

            // initPlan100PercentColumnCombo fills the lookup first, so that row 0 exists when no
            // plan control column is stored.
            initPlan100PercentColumnCombo();
            if (string.IsNullOrEmpty(mc.PlanControlColumn))
            {
                // With no stored column, the key of the lookup's first row becomes the default
                // selection.
                gridLookUpEdit100PlanPercent.EditValue = gridLookUpEdit100PlanPercent.Properties.GetKeyValue(0);
            }
            else
            {
                gridLookUpEdit100PlanPercent.EditValue = mc.PlanControlColumn;
            }
        }

        /// <summary>
        /// Регулирование доступности контролов
        /// </summary>
        /// <param name="canModify">редактируемый объект</param>
        public void SetControlsState(bool canModify)
        {
            // Reads the form's EditObject rather than taking an object as a parameter, so it must
            // be called after the edit object is set.
            var mc = (MarketContract)EditObject;

            dtpDateFrom.Enabled = canModify;
            dtpDateTo.Enabled = canModify;
            cbContractType.Enabled = canModify;
            enumComboBoxContractBy.Enabled = canModify;
            enumComboBoxBackMargin.Enabled = canModify;
            cbBonusUnitForPurchase.Enabled = canModify;
            tbNumber.Enabled = canModify;
            dtpDate.Enabled = canModify;
            cbOrganizerType.Enabled = canModify;
            mpsOrganizer.Enabled = canModify;
            nbPriority.Enabled = canModify;
            memoEditComment.Enabled = canModify;
            cbProvisorBonusUnit.Enabled = canModify;
            dcDateTo.Enabled = canModify;
            dcDateFrom.Enabled = canModify;
            tbName.Enabled = canModify;
            tbMembers.Enabled = canModify;
            tbGoods.Enabled = canModify;
            tbSupplier.Enabled = canModify;

            // Purchase groups show for Mixed or Purchase contracts that are not network contracts
            // or are central. For example, a Purchase contract with IsNet true and IsCenter false
            // hides them, while the same contract with IsNet false shows them.
            navBarGroupPurchaseSum.Visible = ((mc.ContractTypeValue == ContractType.Mixed) || (mc.ContractTypeValue == ContractType.Purchase))
                    && ((!mc.IsNet) || mc.IsCenter);
            nbPlanPurchaseSum.Enabled = canModify;
            bRefreshFactPurchaseSum.Enabled = canModify;

            navBarGroupPurchaseBonus.Visible = ((mc.ContractTypeValue == ContractType.Mixed) || (mc.ContractTypeValue == ContractType.Purchase))
                && ((!mc.IsNet) || mc.IsCenter);
            bPurchaseBonusRefresh.Enabled = canModify;

            navBarGroupSaleBonus.Visible = ((mc.ContractTypeValue == ContractType.Mixed) || (mc.ContractTypeValue == ContractType.Sale))
                && ((!mc.IsNet) || mc.IsCenter);
            // The contractor bonus group shows for every type except Mixed and Store, such as
            // Purchase or Sale. The net flags do not affect it.
            navBarGroupContractorBonus.Visible = (mc.ContractTypeValue != ContractType.Mixed)
                && (mc.ContractTypeValue != ContractType.Store);
            // The sale sum group depends only on the contract type.
            navBarGroupSaleSum.Visible = (mc.ContractTypeValue == ContractType.Mixed)
                                        || (mc.ContractTypeValue == ContractType.Sale);
            cbSaleBonusUnit.Enabled = canModify;
            bSaleBonusRefresh.Enabled = canModify;

            // With nothing selected in the contract-by combo, Sum is assumed when adjusting the
            // plan sum controls.
            change_nbPlanSumState(enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? ContractBy.Sum, mc.ContractTypeValue);

            SetContextMenuState();
        }

        /// <summary>
        /// Перенос информации из контролов в объект
        /// </summary>
        /// <param name="editObject">объект в режиме редактирования</param>
        public void Control2Object(IBusinessObject editObject)
        {
            var mc = (MarketContract)editObject;

            // GetSelectedItem yields a nullable value. Each empty combo falls back to a fixed
            // default, so the object never receives a null enum.
            mc.ContractTypeValue = cbContractType.GetSelectedItem<ContractType>() ?? ContractType.Mixed;
            mc.ContractByValue = enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? ContractBy.Sum;
            mc.BackMarginCalcValue = enumComboBoxBackMargin.GetSelectedItem<BackMarginCalcType>() ?? BackMarginCalcType.PercFromFixedSipPrice;
            mc.BonusUnitForPurchaseValue = cbBonusUnitForPurchase.GetSelectedItem<BonusUnitForPurchase>() ?? BonusUnitForPurchase.PercFromSipPrice;
            mc.DateFrom = dtpDateFrom.Value;
            mc.DateTo = dtpDateTo.Value;
            mc.Date = dtpDate.Value;
            mc.Name = tbName.Text;
            mc.OrganizerTypeValue = cbOrganizerType.GetSelectedItem<OrganizerType>() ?? OrganizerType.Producer;
            mc.IdOrganizer = mpsOrganizer.Id;
            // The numeric editor's value is cast to int for the integer Priority field.
            mc.Priority = (int)nbPriority.Value;
            mc.Comment = memoEditComment.Text;
            mc.ProvisorBonusUnitValue = cbProvisorBonusUnit.GetSelectedItem<ProvisorBonusUnit>() ?? ProvisorBonusUnit.Pct;
            mc.PlanPurchaseSum = nbPlanPurchaseSum.Value;
            mc.SaleBonusUnitValue = cbSaleBonusUnit.GetSelectedItem<BonusUnit>() ?? BonusUnit.Rub;
            mc.PlanSaleSum = nbPlanSaleSum.Value;
            mc.PlanSaleSumDateFrom = dcDateFrom.Value;
            mc.PlanSaleSumDateTo = dcDateTo.Value;

            // This must follow the writes of ContractTypeValue and ContractByValue, because the
            // correction switches on both.
            CorrectMarketContractByType(mc);
        }

        /// <summary>
        /// Limits the contract's plan parameters to those allowed for its type and contract-by
        /// mode. For example, Purchase by Quantity keeps PurchasePlan, PurchaseStorePlace and
        /// PurchaseQty. Mixed, and any type or mode without a case, skips the plan correction.
        /// </summary>
        private void CorrectMarketContractByType(MarketContract mc)
        {
            switch (mc.ContractTypeValue)
            {
                case ContractType.Store:
                {
                    if (mc.ContractByValue == ContractBy.Sum)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.StoreStorePlace });
                    }
                    else if (mc.ContractByValue == ContractBy.Quantity)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.StoreStorePlace, PlanParameter.StoreMinQty });
                    }
                }
                    break;
                case ContractType.Purchase:
                {
                    if (mc.ContractByValue == ContractBy.Sum)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.PurchasePlan, PlanParameter.PurchaseStorePlace, PlanParameter.PurchaseSum });
                    }
                    else if (mc.ContractByValue == ContractBy.Quantity)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.PurchasePlan, PlanParameter.PurchaseStorePlace, PlanParameter.PurchaseQty });
                    }
                }
                    break;
                case ContractType.Sale:
                {
                    if (mc.ContractByValue == ContractBy.Sum)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.SalePlan, PlanParameter.SaleBonus, PlanParameter.SaleProvisorBonus, PlanParameter.SaleStorePlace, PlanParameter.SaleSum });
                    }
                    else if (mc.ContractByValue == ContractBy.Quantity)
                    {
                        mc.CorrectPlanValue(new List<PlanParameter> { PlanParameter.SalePlan, PlanParameter.SaleBonus, PlanParameter.SaleProvisorBonus, PlanParameter.SaleStorePlace, PlanParameter.SaleQty });
                    }
                }
                    break;
            }

            // Goods are corrected for every contract type, including those skipped by the switch.
            mc.CorrectGoods();
        }

        /// <summary>
        /// Проверка валидности объекта
        /// </summary>
        /// <param name="editObject">проверяемый объект</param>
        /// <returns>признак прохождения проверки</returns>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is delegated to the controller. _controller must be a
            // MarketContractController, or the cast throws.
            return ((MarketContractController)_controller).ValidateObject(editObject);
        }

        /// <summary>
        /// Тип документа
        /// </summary>
        public string DocumentType
        {
            // A fixed display name for the document type.
            get { return "Маркетинговые договоры"; }
        }

        #endregion

        /// <summary>
        /// Acts only when the selected type differs from the stored one. The organizer id is reset
        /// to 0 so that an organizer of the old type is not kept, and the selector is reinitialised
        /// for the new type. An empty selection is stored as Producer.
        /// </summary>
        void cbOrganizerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var mc = (MarketContract)EditObject;
            var organizerType = cbOrganizerType.GetSelectedItem<OrganizerType>();
            if (organizerType != mc.OrganizerTypeValue)
            {
                mc.OrganizerTypeValue = organizerType ?? OrganizerType.Producer;
                mc.IdOrganizer = 0;
                InitOrganizer();
                mpsOrganizer.Id = mc.IdOrganizer;
            }
        }

        /// <summary>
        /// The new type is written to the edit object first, because the plan UI and state methods
        /// below read it from there.
        /// </summary>
        private void cbContractType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var mc = (MarketContract)EditObject;
            mc.ContractTypeValue = cbContractType.GetSelectedItem<ContractType>() ?? ContractType.Mixed;

            //Заполнение UI для расчёта Бонуса в %
            changePlanUI();
            InitPlanParameterUI();

            SetControlsState();
        }

        private void InitPlanParameterUI()
        {
            var mc = (MarketContract)EditObject;

            // The as-conversion yields null when EditValue is empty or not a PlanParameter.
            PlanParameter? planParameter = gridLookUpEditPlanParam.EditValue as PlanParameter?;

            // The flags choose one editor. PurchaseSum shows the sum-and-bonus grid, SaleSum shows
            // the sale sum grid with its date range, and any other value or null shows dgvPlan.
            // For example, PurchaseSum gives true, false and false.
            bool ISCalcUIVisible = false;
            bool ISGridSumUIVisible = true;
            bool ISGridSumVisible = false;
            if (planParameter != null)
            {
                var sb = new StringBuilder();

                switch (planParameter)
                {
                    case PlanParameter.PurchaseQty:
                        groupControlHelp.Visible = true;
                        sb.AppendLine(purchaseQtyHelpString);
                        // The bonus help text uses the unit currently shown in the purchase bonus
                        // unit combo. PurchaseSum uses a fixed unit string instead.
                        sb.AppendLine(string.Format(planBonusHelpString, cbBonusUnitForPurchase.Text));
                        memoEditPlanParameterHelp.Text = sb.ToString();
                        break;
                    case PlanParameter.PurchaseSum:
                        groupControlHelp.Visible = true;
                        sb.AppendLine(purchaseSumHelpString);
                        sb.AppendLine(string.Format(planBonusHelpString, planBonusUnitForBySummString));
                        memoEditPlanParameterHelp.Text = sb.ToString();
                        ISCalcUIVisible = true;
                        ISGridSumUIVisible = false;
                        break;
                    case PlanParameter.SaleSum:
                        groupControlHelp.Visible = false;
                        ISGridSumVisible = true;
                        ISGridSumUIVisible = false;
                        break;
                    default:
                        groupControlHelp.Visible = false;
                        break;
                }
            }
            else
            {
                groupControlHelp.Visible = false;
            }

            gridControl4PurchaseSumParam.Visible = ISCalcUIVisible;
            labelControl100PlanPercent.Visible = ISCalcUIVisible;
            gridLookUpEdit100PlanPercent.Visible = ISCalcUIVisible;
            labelControlPlanValue.Visible = ISCalcUIVisible;
            simpleButtonRefreshPlanPercent.Visible = ISCalcUIVisible;
            labelControlPlanPerc.Visible = ISCalcUIVisible;
            labelControlPlanValue.Visible = ISCalcUIVisible;

            gcPlanParameter.Visible = ISGridSumVisible;
            lbDateFrom.Visible = ISGridSumVisible;
            lbDateTo.Visible = ISGridSumVisible;
            dcDateFrom.Visible = ISGridSumVisible;
            dcDateTo.Visible = ISGridSumVisible;
            gcPlanParameter.Visible = ISGridSumVisible;

            // dgvPlan gets one row per goods item and has its plan columns rebuilt only while it
            // is visible.
            dgvPlan.Visible = ISGridSumUIVisible;
            if (dgvPlan.Visible)
            {
                dgvPlan.RowCount = mc.GoodsValue.Count;
                InitColumns(planParameter);
            }

            // The per-contractor lists are synchronised with the members only for the grid being
            // shown.
            if (gridControl4PurchaseSumParam.Visible)
            {
                InitSumAndBonusPlanGrid();
            }

            if (gcPlanParameter.Visible)
            {
                InitSaleSumPlanGrid();
            }

            // The SaleQty calculation button requires both edit rights and SaleQty as the selected
            // parameter.
            simpleButtonCalcPlanSaleQty.Visible = CanModify && planParameter != null && planParameter.Value == PlanParameter.SaleQty;
        }

        /// <summary>
        /// Ensures that PlanSaleSumByContractorValue holds one entry per member, matched on id and
        /// group flag. Existing entries keep their values and get the current member name. Entries
        /// whose member is gone are left in the list.
        /// </summary>
        private void InitSaleSumPlanGrid()
        {
            var mc = (MarketContract)EditObject;

            if (mc.MembersForGrid.Count > 0)
            {
                foreach (var member in mc.MembersForGrid)
                {
                    bool isGroup = member.IsGroup;
                    // A group member must have IdContractorGroupGlobal set, because .Value throws
                    // on null.
                    Guid id = isGroup ? member.IdContractorGroupGlobal.Value : member.IdContractorGlobal;

                    // Matching on IsGroup as well as Id keeps a contractor and a group with the
                    // same Guid in separate entries.
                    SaleSumPlanParameter sspp = mc.PlanSaleSumByContractorValue.FirstOrDefault(f => f.Id == id && f.IsGroup == isGroup);
                    if (sspp == null)
                    {
                        sspp = new SaleSumPlanParameter() { Id = id, IsGroup = isGroup };
                        mc.PlanSaleSumByContractorValue.Add(sspp);
                    }

                    sspp.MemberName = member.Name;
                }
            }

            // Refreshes the view so that added rows and updated names appear.
            gvPlanParameter.RefreshData();
        }

        /// <summary>
        /// Same synchronisation as InitSaleSumPlanGrid, applied to PlanByContractorValue and the
        /// purchase sum grid.
        /// </summary>
        private void InitSumAndBonusPlanGrid()
        {
            var mc = (MarketContract)EditObject;

            if (mc.MembersForGrid.Count > 0)
            {
                foreach (var member in mc.MembersForGrid)
                {
                    bool isGroup = member.IsGroup;
                    Guid id = isGroup ? member.IdContractorGroupGlobal.Value : member.IdContractorGlobal;

                    SumAndBonusPlanParameter sbpp = mc.PlanByContractorValue.FirstOrDefault(f => f.Id == id && f.IsGroup == isGroup);
                    if (sbpp == null)
                    {
                        sbpp = new SumAndBonusPlanParameter() { Id = id, IsGroup = isGroup };
                        mc.PlanByContractorValue.Add(sbpp);
                    }

                    sbpp.MemberName = member.Name;
                }
            }

            gridView4PurchaseSumParam.RefreshData();
        }

        private void InitColumns(PlanParameter? pp)
        {
            // Plan columns are collected first and removed afterwards, because removing from
            // Columns while enumerating it would break the enumeration. Columns of other kinds
            // stay.
            List<DataGridViewColumn> list = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn dataGridViewColumn in dgvPlan.Columns)
            {
                if (dataGridViewColumn is PlanParameterColumn)
                {
                    list.Add(dataGridViewColumn);
                }
            }

            foreach (DataGridViewColumn dataGridViewColumn in list)
            {
                dgvPlan.Columns.Remove(dataGridViewColumn);
            }

            // With no parameter selected, the grid keeps only its non-plan columns.
            if (pp == null) return;
            
            // SaleQty gets a leading total column with Guid.Empty and a null group id.
            if (pp == PlanParameter.SaleQty)
            {
                var nextColumn = new PlanParameterColumn(pp.Value, Guid.Empty, null);
                nextColumn.HeaderText = EnumDescriptionAttribute.GetEnumDescription(pp.Value);
                dgvPlan.Columns.Add(nextColumn);
            }

            if (pp == PlanParameter.PurchaseQty)
            {
                var nextColumn = new PlanParameterColumn(pp.Value, Guid.Empty, null);
                // The PurchaseQty total column is frozen, so it stays visible while the member
                // columns scroll.
                nextColumn.HeaderText = EnumDescriptionAttribute.GetEnumDescription(pp.Value) + Environment.NewLine + "Общий / Суммарный";
                nextColumn.Frozen = true;
                dgvPlan.Columns.Add(nextColumn);
            }

            var mc = (MarketContract)EditObject;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle { BackColor = Color.White };
            // Each member adds one column, or two for PurchaseQty. For example, three members
            // under PurchaseQty give 1 + 6 = 7 plan columns, under SaleQty 1 + 3 = 4, and under
            // other parameters 3.
            foreach (MarketContractMemberTableItemUniversal memberTableItemUniversal in mc.MembersForGrid)
            {
                var nextColumn = new PlanParameterColumn(pp.Value, memberTableItemUniversal.IdContractorGlobal, memberTableItemUniversal.IdContractorGroupGlobal);
                nextColumn.HeaderCell.Style = cellStyle;
                // The header is prefixed with AC for groups and APT for single contractors.
                nextColumn.HeaderText = (memberTableItemUniversal.IsGroup ? AC : APT) + memberTableItemUniversal.Name;
                dgvPlan.Columns.Add(nextColumn);

                if (pp == PlanParameter.PurchaseQty)
                {
                    nextColumn.HeaderText = nextColumn.HeaderText + " - Объём";
                    var bonusColumn = new PlanParameterColumn(pp.Value, memberTableItemUniversal.IdContractorGlobal, memberTableItemUniversal.IdContractorGroupGlobal);
                    bonusColumn.HeaderText = (memberTableItemUniversal.IsGroup ? AC : APT) + memberTableItemUniversal.Name + " - Бонус";
                    bonusColumn.HeaderCell.Style = cellStyle;
                    // Tag 1 marks the bonus column of a member's volume and bonus pair.
                    bonusColumn.Tag = 1;

                    // The volume column binds to the parameter's name, such as PurchaseQty, and
                    // the bonus column binds to PurchaseBonus.
                    nextColumn.DataPropertyName = pp.ToString();
                    bonusColumn.DataPropertyName = "PurchaseBonus";
                    dgvPlan.Columns.Add(bonusColumn);
                }
            }
        }

        #endregion //методы
    }
}
