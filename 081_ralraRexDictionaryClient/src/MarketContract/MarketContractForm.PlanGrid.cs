/*
 * Drives the plan tab of the market contract form. dgvPlan gets each cell on demand in
 * CellValueNeeded, from the contract's GoodsValue row and from its indexer keyed by goods,
 * contractor and plan parameter. CellValuePushed writes edits back through the same indexer, and a
 * value typed into a group column is copied or split across the group's members. Edit, date and
 * dialog handlers invalidate the grid, so every visible cell is fetched again. Goods column
 * visibility comes from the shared hiddenGoodsColumns list. Fact sums are computed on a background
 * task, and the results reach the controls through PerformSafely.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using DevExpress.XtraEditors;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using System.Xml.Serialization;
using DevExpress.XtraEditors.Repository;
using System.Threading.Tasks;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.MarketContract {
    // ReSharper disable once InconsistentNaming
    public partial class MarketContractForm : BaseForm, IBaseFormMethods {
        /// <summary>
        /// Grid row i is shown from contract.GoodsValue[i], and the column decides which value is
        /// read. The four fixed goods columns read goods fields directly. A PlanParameterColumn
        /// reads a total, a contractor's value, or a value gathered over a contractor group.
        /// </summary>
        private void dgvPlan_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            if (e.RowIndex < 0)
                return;
            if (e.RowIndex >= dgvPlan.RowCount)
                return;
            var contract = (MarketContract)EditObject;
            // The row index goes straight into GoodsValue, so the grid's row count must match the
            // number of goods in the contract.
            var marketContractGoods = contract.GoodsValue[e.RowIndex];
            if (e.ColumnIndex < 0)
                return;
            if (e.ColumnIndex >= dgvPlan.ColumnCount)
                return;

            var gridView = dgvPlan.Columns[e.ColumnIndex];
            // Fixed columns are found by comparing references with the designer column fields, not
            // by comparing names.
            if (gridView == dgvcGoodsBarCode) {
                e.Value = marketContractGoods.Barcode;
                return;
            }
            if (gridView == dgvcGoodsCode) {
                e.Value = marketContractGoods.Code;
                return;
            }
            if (gridView == dgvcGoodsName) {
                e.Value = marketContractGoods.Name;
                return;
            }
            if (gridView == dgvcGoodsProducer) {
                e.Value = marketContractGoods.Producer;
                return;
            }

            // A column of any other type gets no value, so its cell stays empty.
            var planParameterColumn = gridView as PlanParameterColumn;
            if (planParameterColumn == null)
                return;

            // A total PurchaseQty column has no contractor and no group. It shows the goods' own
            // purchase quantity next to the sum of all per-contractor plan quantities for that
            // goods. Example: PurchaseQty 100 with plans of 40 and 50 shows "100 / 90" in red.
            if (planParameterColumn.IdContractorGlobal == Guid.Empty && !planParameterColumn.IsGroup && planParameterColumn.PlanParameter == Enums.PlanParameter.PurchaseQty) {
                List<KeyValuePair<Guid, PlanParameterValue>> planParams = contract.GetPlanParamsByTypeForGoods(planParameterColumn.PlanParameter);

                // Each entry whose key matches this goods id is cast to
                // PlanParameterValue<QuantityBonusDual>, and its Quantity is summed. An entry
                // holding another value type makes the cast throw.
                decimal lPlanTotal = planParams.Where(w => w.Key == marketContractGoods.IdGoodsGlobal).Select(s => (QuantityBonusDual)((PlanParameterValue<QuantityBonusDual>)s.Value).Value).Select(ss => ss.Quantity).Sum();

                // Both sides are rounded to whole numbers by Convert.ToInt64 before the
                // comparison. Example: 99.6 and 100 then count as equal and the text stays black.
                var purchaseQty = Convert.ToInt64(marketContractGoods.PurchaseQty);
                var planTotal = Convert.ToInt64(lPlanTotal);
                e.Value = string.Format("{0} / {1}", purchaseQty, planTotal);
                // The colour is set on the cell's own style while its value is being supplied.
                // Both branches assign it, so a cell that later matches turns black again.
                var dgv = (DataGridView)sender;
                var cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (purchaseQty != planTotal) {
                    cell.Style.ForeColor = Color.Red;
                } else {
                    cell.Style.ForeColor = Color.Black;
                }
                return;
            }
            // The total SaleQty column shows the goods' SaleQty unchanged, with no plan sum beside
            // it.
            if (planParameterColumn.IdContractorGlobal == Guid.Empty && !planParameterColumn.IsGroup && planParameterColumn.PlanParameter == Enums.PlanParameter.SaleQty) {
                e.Value = marketContractGoods.SaleQty;
                return;
            }


            // Total columns for every other parameter stay empty. CellBeginEdit and
            // CellValuePushed skip them too.
            if (planParameterColumn.IdContractorGlobal == Guid.Empty && !planParameterColumn.IsGroup) return;


            switch (planParameterColumn.PlanParameter) {
                case Enums.PlanParameter.PurchaseQty:
                    decimal lPlan = 0;
                    decimal lBonus = 0;
                    // For a group, the bonus is taken from the first member only, and the
                    // quantities of all members are added up. Example: three members with quantity
                    // 10 and bonus 2 show a plan of 30 and a bonus of 2. CellValuePushed is the
                    // inverse: it splits the quantity and copies the bonus.
                    if (planParameterColumn.IsGroup) {
                        // The group key is the string form of the group Guid. Value throws if the
                        // column has no group id.
                        string key = planParameterColumn.IdContractorGroupGlobal.Value.ToString();
                        if (contract.ContractorsInGroups.Contains(key)) {
                            List<MarketContractMember> member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                            if (member != null) {
                                // First() throws on an empty member list.
                                MarketContractMember first = member.First();
                                QuantityBonusDual val1 = contract[marketContractGoods.IdGoodsGlobal, first.IdContractorGlobal, planParameterColumn.PlanParameter] as QuantityBonusDual;
                                if (val1 != null) {
                                    lBonus = val1.Bonus;
                                }
                                foreach (var contractor in member) {
                                    var val = contract[marketContractGoods.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] as QuantityBonusDual;
                                    if (val != null) {
                                        lPlan += val.Quantity;
                                    }
                                }
                            }
                        }
                    } else {
                        var val = contract[marketContractGoods.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] as QuantityBonusDual;
                        if (val != null) {
                            lBonus = val.Bonus;
                            lPlan = val.Quantity;
                        }
                    }
                    var returnValPurch = new PlanParameterWithOutFact();
                    // A Tag that converts to 1 marks the bonus column of a quantity/bonus pair.
                    // Any other Tag, or none, shows the quantity.
                    if (planParameterColumn.Tag != null && System.Convert.ToInt32(planParameterColumn.Tag) == 1) {
                        returnValPurch.Value = lBonus;
                    } else {
                        returnValPurch.Value = lPlan;
                    }
                    e.Value = returnValPurch;
                    break;
                // Plan and fact are returned together in a PlanParameterWithFact. The fact comes
                // from the controller's CalcFact over the contract's DateFrom..DateTo. It is
                // worked out again for every cell fetch, which is why the date handlers invalidate
                // the grid.
                case Enums.PlanParameter.StoreMinQty:
                case Enums.PlanParameter.SaleQty:
                    decimal lPlanValue = 0;
                    decimal lFact = 0;
                    if (planParameterColumn.IsGroup) {
                        string key = planParameterColumn.IdContractorGroupGlobal.Value.ToString();
                        if (contract.ContractorsInGroups.Contains(key)) {
                            var member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                            if (member != null) {
                                foreach (var contractor in member) {
                                    lFact += ((MarketContractController)_controller).CalcFact(contract.DateFrom, contract.DateTo, contract, planParameterColumn.PlanParameter, marketContractGoods.IdGoodsGlobal, contractor.IdContractorGlobal);
                                    // For a group, both plan and fact are sums over its members.
                                    // The indexer's result is unboxed as decimal.
                                    lPlanValue += (decimal)contract[marketContractGoods.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter];
                                }
                            }
                        }
                    } else {
                        lPlanValue = (decimal)contract[marketContractGoods.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter];
                        lFact = ((MarketContractController)_controller).CalcFact(contract.DateFrom, contract.DateTo, contract, planParameterColumn.PlanParameter, marketContractGoods.IdGoodsGlobal, planParameterColumn.IdContractorGlobal);
                    }

                    var returnVal = new PlanParameterWithFact(lFact);
                    returnVal.PlanValue = lPlanValue;
                    e.Value = returnVal;
                    break;
                case ralraRex.Dictionary.Client.MarketContract.Enums.PlanParameter.StoreStorePlace:
                case Enums.PlanParameter.PurchasePlan:
                case Enums.PlanParameter.PurchaseStorePlace:
                case Enums.PlanParameter.SalePlan:
                case Enums.PlanParameter.SaleBonus:
                case Enums.PlanParameter.SaleProvisorBonus:
                case Enums.PlanParameter.SaleStorePlace:
                    // A group cell shows the value stored for its first member. For SalePlan,
                    // PurchasePlan, SaleBonus and SaleProvisorBonus, CellValuePushed stores an
                    // equal share per member, so the cell shows one share. When the lookup yields
                    // null the cell shows 0. An empty member list leaves the value unset.
                    if (planParameterColumn.IsGroup) {
                        List<MarketContractMember> y = (List<MarketContractMember>)contract.ContractorsInGroups[planParameterColumn.IdContractorGroupGlobal.Value.ToString()];
                        if (y != null) {
                            var x = y.FirstOrDefault();
                            if (x != null) {
                                e.Value = contract[marketContractGoods.IdGoodsGlobal, x.IdContractorGlobal, planParameterColumn.PlanParameter];
                            }
                        } else {
                            e.Value = 0;
                        }
                    } else {
                        e.Value = contract[marketContractGoods.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter];
                    }
                    break;
                default:
                    // Any parameter not listed above throws, so a new PlanParameter member needs a
                    // case here.
                    throw new ArgumentOutOfRangeException();


            }
        }


        /// <summary>
        /// Applies an edited cell value to the contract through its goods/contractor/parameter
        /// indexer. Total columns are ignored. Group columns write to every member, either
        /// splitting the value evenly or copying it, depending on the parameter.
        /// </summary>
        private void dgvPlan_CellValuePushed(object sender, DataGridViewCellValueEventArgs e) {
            if (e.RowIndex < 0) return;
            if (e.RowIndex >= dgvPlan.RowCount) return;
            var contract = (MarketContract)EditObject;
            var lDict = contract.GoodsValue[e.RowIndex];
            if (e.ColumnIndex < 0)
                return;
            if (e.ColumnIndex >= dgvPlan.ColumnCount)
                return;

            var gridView = dgvPlan.Columns[e.ColumnIndex];

            var planParameterColumn = gridView as PlanParameterColumn;
            if (planParameterColumn == null)
                return;

            if (planParameterColumn.IdContractorGlobal == Guid.Empty && !planParameterColumn.IsGroup) return;

            // This branch handles SaleQty and the enum's zero value. It expects the
            // PlanParameterWithFact supplied by CellValueNeeded and ignores any other value type.
            if (planParameterColumn.PlanParameter == Enums.PlanParameter.SaleQty || planParameterColumn.PlanParameter == 0) {
                var returnVal = e.Value as PlanParameterWithFact;
                if (returnVal == null) return;
                if (planParameterColumn.IsGroup) {
                    // For a Guid? that has a value, ToString() gives the same key string as the
                    // .Value.ToString() used when reading.
                    string key = planParameterColumn.IdContractorGroupGlobal.ToString();
                    if (contract.ContractorsInGroups.Contains(key)) {
                        var member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                        // The plan is split evenly. Example: 90 across 3 members stores 30 each.
                        // An empty member list makes the decimal division throw.
                        var lPlanBool = returnVal.PlanValue / Convert.ToDecimal(member.Count);
                        foreach (var contractor in member) {
                            contract[lDict.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] = lPlanBool;
                        }
                    }
                } else {
                    contract[lDict.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] = returnVal.PlanValue;
                }
            } else
                if (planParameterColumn.PlanParameter == Enums.PlanParameter.PurchaseQty) {
                // PurchaseQty keeps quantity and bonus in one QuantityBonusDual per goods and
                // contractor. Only the half chosen by the column's Tag is changed.
                var returnVal = e.Value as PlanParameterWithOutFact;
                if (returnVal == null) return;
                if (planParameterColumn.IsGroup) {
                    string key = planParameterColumn.IdContractorGroupGlobal.ToString();
                    if (contract.ContractorsInGroups.Contains(key)) {
                        var needBonus = planParameterColumn.Tag != null && System.Convert.ToInt32(planParameterColumn.Tag) == 1;
                        var member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                        // A bonus is copied unchanged to every member, while a quantity is divided
                        // among them. Example: quantity 90 for 3 members stores 30 each, and bonus
                        // 5 stores 5 each.
                        var count = needBonus ? returnVal.Value : returnVal.Value / Convert.ToDecimal(member.Count);
                        foreach (var contractor in member) {
                            var val = contract[lDict.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] as QuantityBonusDual;
                            // When no entry exists yet, a new QuantityBonusDual is created. The
                            // half that is not edited keeps its default.
                            if (val == null) {
                                val = new QuantityBonusDual();
                            }
                            if (needBonus) {
                                val.Bonus = count;
                            } else {
                                val.Quantity = count;
                            }
                            // The value is written back through the indexer, which is needed at
                            // least for newly created objects.
                            contract[lDict.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] = val;
                        }
                    }
                } else {
                    var val = contract[lDict.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] as QuantityBonusDual;
                    if (val == null) {
                        val = new QuantityBonusDual();
                    }
                    if (planParameterColumn.Tag != null && System.Convert.ToInt32(planParameterColumn.Tag) == 1) {
                        val.Bonus = returnVal.Value;
                    } else {
                        val.Quantity = returnVal.Value;
                    }
                    contract[lDict.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] = val;
                }

            } else
                    if (planParameterColumn.PlanParameter == Enums.PlanParameter.SalePlan || planParameterColumn.PlanParameter == Enums.PlanParameter.PurchasePlan || planParameterColumn.PlanParameter == Enums.PlanParameter.SaleBonus || planParameterColumn.PlanParameter == Enums.PlanParameter.SaleProvisorBonus) {
                if (planParameterColumn.IsGroup) {
                    string key = planParameterColumn.IdContractorGroupGlobal.ToString();
                    if (contract.ContractorsInGroups.Contains(key)) {
                        var member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                        var count = System.Convert.ToDecimal(e.Value) / Convert.ToDecimal(member.Count);
                        foreach (var contractor in member) {
                            contract[lDict.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] = count;
                        }
                    }
                } else {
                    contract[lDict.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] = e.Value;
                }
            } else {
                // All remaining parameters, such as store places and StoreMinQty, are copied
                // unchanged to every member of a group.
                if (planParameterColumn.IsGroup) {
                    string key = planParameterColumn.IdContractorGroupGlobal.ToString();
                    if (contract.ContractorsInGroups.Contains(key)) {
                        var member = (List<MarketContractMember>)contract.ContractorsInGroups[key];
                        foreach (var contractor in member) {
                            contract[lDict.IdGoodsGlobal, contractor.IdContractorGlobal, planParameterColumn.PlanParameter] = e.Value;
                        }
                    }
                } else {
                    contract[lDict.IdGoodsGlobal, planParameterColumn.IdContractorGlobal, planParameterColumn.PlanParameter] = e.Value;
                }
            }
        }

        /// <summary>
        /// Cancels editing when the form cannot modify the contract, when the column is not a plan
        /// parameter column, or when it is a total column. Only contractor and group plan cells can
        /// be edited.
        /// </summary>
        private void dgvPlan_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            if (!CanModify) {
                e.Cancel = true;
                return;
            }
            if (e.ColumnIndex < 0)
                return;
            if (e.ColumnIndex >= dgvPlan.ColumnCount)
                return;

            var gridView = dgvPlan.Columns[e.ColumnIndex];
            var planParameterColumn = gridView as PlanParameterColumn;
            if (planParameterColumn == null) {
                e.Cancel = true;
                return;
            }
            if (planParameterColumn.IdContractorGlobal == Guid.Empty && !planParameterColumn.IsGroup) e.Cancel = true;
        }

        private void dgvPlan_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // Redraws the grid so that totals, group sums and mismatch colours are fetched again
            // after an edit.
            dgvPlan.Invalidate();
        }


        private void tabControl1_Selected(object sender, TabControlEventArgs e) {
            // Opening the plan tab rebuilds the plan parameter UI and both sum grids. Opening the
            // goods tab reapplies the column visibility rules.
            if (e.Action == TabControlAction.Selected && e.TabPage == tpPlan) {
                InitPlanParameterUI();
                InitSumAndBonusPlanGrid();
                InitSaleSumPlanGrid();
                return;
            } else
                if (e.Action == TabControlAction.Selected && e.TabPage == tpGoods) {
                    refreshGoodsDataGrid();
                }
        }

        /// <summary>
        /// Rebuilds hiddenGoodsColumns from the contract type and the contract-by choice. With
        /// nothing selected it assumes Sale and Sum. A Sale contract hides nothing. A Purchase
        /// contract hides the sale columns, and also PurchaseQty when it runs by sum. Columns are
        /// matched by Name against the enum member names.
        /// </summary>
        private void refreshGoodsDataGrid() {
            hiddenGoodsColumns.Clear();
            var lContractor = enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? ContractBy.Sum;
            var lType = cbContractType.GetSelectedItem<ContractType>() ?? ContractType.Sale;

            switch (lType) {
                case ContractType.Sale:
                    break;
                case ContractType.Purchase:
                    hiddenGoodsColumns.Add(GoodsHidebleColumnsEnum.SaleBonus.ToString());
                    hiddenGoodsColumns.Add(GoodsHidebleColumnsEnum.SaleBonusByContractor.ToString());
                    hiddenGoodsColumns.Add(GoodsHidebleColumnsEnum.SaleQty.ToString());
                    if (lContractor == ContractBy.Sum) {
                        hiddenGoodsColumns.Add(GoodsHidebleColumnsEnum.PurchaseQty.ToString());
                    }
                    break;
            }
            // Columns that already exist are updated here. Columns added or changed later get the
            // same rule from the two handlers below.
            if (tecGoods.DataGridView.ColumnCount > 0) {
                foreach (DataGridViewColumn column in tecGoods.DataGridView.Columns) {
                    column.Visible = !hiddenGoodsColumns.Contains(column.Name);
                }
            }
        }

        private void DataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e) {
            // Keeps a newly added goods column hidden if its name is in the current hidden list.
            e.Column.Visible = !hiddenGoodsColumns.Contains(e.Column.Name);
        }

        private void DataGridView_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e) {
            // Reapplies the hidden list whenever a column's state changes, so other code cannot
            // show a hidden column.
            e.Column.Visible = !hiddenGoodsColumns.Contains(e.Column.Name);
        }

        /// <summary>
        /// The contract period is the range used by CalcFact, so the grid is redrawn to fetch new
        /// facts.
        /// </summary>
        private void dtpDateFrom_ValueChanged(object sender, EventArgs e) {
            var contract = (MarketContract)EditObject;
            contract.DateFrom = dtpDateFrom.Value;
            dgvPlan.Invalidate();
        }

        private void dtpDateTo_ValueChanged(object sender, EventArgs e) {
            var contract = (MarketContract)EditObject;
            contract.DateTo = dtpDateTo.Value;
            dgvPlan.Invalidate();
        }

        /// <summary>
        /// The sale-sum plan dates are only stored on the contract. The grid does not depend on
        /// them, so it is not redrawn.
        /// </summary>
        private void dcDateFrom_ValueChanged(object sender, EventArgs e) {
            var contract = (MarketContract)EditObject;
            contract.PlanSaleSumDateFrom = dcDateFrom.Value;
        }

        private void dcDateTo_ValueChanged(object sender, EventArgs e) {
            var contract = (MarketContract)EditObject;
            contract.PlanSaleSumDateTo = dcDateTo.Value;
        }

        private void bRefreshFactPurchaseSum_Click(object sender, EventArgs e) {
            RefreshFactPurchaseAndSaleSum();
        }

        /// <summary>
        /// Reads the selections on the UI thread, then runs the calculation on a background task.
        /// Value throws when either combo box has no selection. The progress panels are hidden once
        /// the calculation returns.
        /// </summary>
        private void RefreshFactPurchaseAndSaleSum() {
            if (!CanModify) return;

            progressPanelPurchasesSum.Show();
            progressPanelSalesSum.Show();

            // checkContractByQuantity is negated here, so lBySumm is true when the contract is by
            // sum.
            var lBySumm = !checkContractByQuantity(enumComboBoxContractBy.GetSelectedItem<ContractBy>().Value, cbContractType.GetSelectedItem<ContractType>().Value);

            Task.Factory.StartNew(() => {
                calculateFactPurchaseAndSaleSum(lBySumm);
                progressPanelPurchasesSum.PerformSafely(() => progressPanelPurchasesSum.Hide());
                progressPanelSalesSum.PerformSafely(() => progressPanelSalesSum.Hide());

            });
        }

        /// <summary>
        /// Chooses the plan sums, asks the controller for the facts and percentages, and posts
        /// every result to its control through PerformSafely. By sum, it uses the stored
        /// PlanPurchaseSum and PlanSaleSum. By quantity, each sum is quantity times SipPrice over
        /// all goods. Example: purchase quantities 10 at 2.5 and 4 at 5 give 45.
        /// </summary>
        private void calculateFactPurchaseAndSaleSum(bool bySumm) {
            var contract = (MarketContract)EditObject;
            decimal lPlanSaleSum = 0;
            decimal lPlanPurchaseSum = 0;
            if (bySumm) {
                lPlanPurchaseSum = contract.PlanPurchaseSum;
                lPlanSaleSum = contract.PlanSaleSum;
            } else {
                foreach (MarketContractGoods marketContractGoods in contract.GoodsValue) {
                    lPlanPurchaseSum += marketContractGoods.PurchaseQty * marketContractGoods.SipPrice;
                    lPlanSaleSum += marketContractGoods.SaleQty * marketContractGoods.SipPrice;
                }
                // The computed plan is pushed into a box only when it differs from the value
                // already shown.
                if (nbPlanPurchaseSum.Value != lPlanPurchaseSum) {
                    nbPlanPurchaseSum.PerformSafely(() => nbPlanPurchaseSum.Value = lPlanPurchaseSum);
                }
                if (nbPlanSaleSum.Value != lPlanSaleSum) {
                    nbPlanSaleSum.PerformSafely(() => nbPlanSaleSum.Value = lPlanSaleSum);
                }
            }
            var controller = (MarketContractController)_controller;
            var st = controller.RefreshFactPurchaseSum(contract, lPlanPurchaseSum, lPlanSaleSum);

            nbFactPurchaseSum.PerformSafely(() => nbFactPurchaseSum.Value = st.FactPurchaseSum);
            nbPctPurchaseSum.PerformSafely(() => nbPctPurchaseSum.Value = st.PctPurchaseSum);
            nbPctPrePurchaseSum.PerformSafely(() => nbPctPrePurchaseSum.Value = st.PctPrePurchaseSum);

            nbFactSaleSum.PerformSafely(() => nbFactSaleSum.Value = st.FactSaleSum);
            nbPctSaleSum.PerformSafely(() => nbPctSaleSum.Value = st.PctSaleSum);
            nbPctPreSaleSum.PerformSafely(() => nbPctPreSaleSum.Value = st.PctPreSaleSum);
        }

        /// <summary>
        /// The entered sum is stored only when checkContractByQuantity returns false, which is the
        /// by-sum case in RefreshFactPurchaseAndSaleSum. When the contract is by quantity, a
        /// computed value written to this box is not stored back.
        /// </summary>
        private void nbPlanPurchaseSum_ValueChanged(object sender, EventArgs e) {
            var lBySumm = checkContractByQuantity(enumComboBoxContractBy.GetSelectedItem<ContractBy>() ?? ContractBy.Sum, cbContractType.GetSelectedItem<ContractType>() ?? ContractType.Sale);
            if (!lBySumm) {
                var contract = (MarketContract)EditObject;
                contract.PlanPurchaseSum = nbPlanPurchaseSum.Value;
            }
        }

        private void tsbCalcPlanSaleQty_Click(object sender, EventArgs e) {
            if (!CanModify) return;

            var contract = (MarketContract)EditObject;
            var lController = ((MarketContractController)_controller);
            // Both dates are passed as DateTime.MinValue. The dialog gets facts through the
            // controller's CalcFact, the same method the grid uses.
            using (var p = new Plan.MarketContractPlanSaleQtyCalcForm.MarketContractPlanSaleQtyCalcForm(DateTime.MinValue, DateTime.MinValue, contract, Enums.PlanParameter.SaleQty)) {
                p.CalcFact += lController.CalcFact;
                // A cancelled dialog returns before the redraw, and the contract is left
                // unchanged.
                if (p.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                foreach (var marketContractGoodse in contract.GoodsValue) {
                    // The dialog's entry under Guid.Empty is the goods total, which goes to
                    // SaleQty. Each member's entry goes to the contract's SaleQty plan for that
                    // goods and contractor.
                    marketContractGoodse.SaleQty = p[marketContractGoodse.IdGoodsGlobal, Guid.Empty].PlanValue;
                    var lMembers = contract.GetFullListOfMembers();
                    foreach (var marketContractMember in lMembers) {
                        var p2 = p[marketContractGoodse.IdGoodsGlobal, marketContractMember.IdContractorGlobal];
                        contract[marketContractGoodse.IdGoodsGlobal, marketContractMember.IdContractorGlobal, Enums.PlanParameter.SaleQty] = p2.PlanValue;
                    }
                }
            }
            dgvPlan.Invalidate();
        }

        private void bPurchaseBonusRefresh_Click(object sender, EventArgs e) {
            PurchaseBonusRefresh();
        }

    }
}
