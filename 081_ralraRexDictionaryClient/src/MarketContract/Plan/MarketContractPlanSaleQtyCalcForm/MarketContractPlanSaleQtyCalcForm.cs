/*
 * Shows a goods-by-participant grid for one plan parameter over a period and lets the user set a
 * plan for each cell. LoadValues runs on form load. For each contract goods item and each column
 * (Guid.Empty for the whole contract, then every member) it asks CalcFact subscribers for the fact
 * and takes the starting plan from CurrentPlan. Calculate raises every fact by a percentage to
 * give the plan, and UpdateTotals replaces each row's contract plan with the sum of its members'
 * plans. Subscribe to CalcFact before the form is shown; with no subscriber every fact is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;

namespace ralraRex.Dictionary.Client.MarketContract.Plan.MarketContractPlanSaleQtyCalcForm
{
    /// <summary>
    /// Вычисление факта параметра плана по товару и участнику
    /// </summary>
    public delegate decimal CalcFactHandler(DateTime dateFrom, DateTime dateTo, MarketContract mc,
        PlanParameter planParameter, Guid idGoodsGlobal, Guid idContractorGlobal);

    /// <summary>
    /// Расчёт плана по параметру (количество продаж): строки - товары договора, столбцы - договор
    /// в целом (Guid.Empty) и его участники; в ячейке факт за период и план. План считается от
    /// факта с заданным приростом в процентах, его можно поправить в ячейке. План по договору в
    /// целом при наличии участников - сумма их планов.
    /// </summary>
    public class MarketContractPlanSaleQtyCalcForm : Form
    {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;
        private readonly MarketContract _contract;
        private readonly PlanParameter _planParameter;
        private readonly List<MarketContractGoods> _goods;
        private readonly List<Guid> _members;
        /// <summary>
        /// Keyed by goods id, then by contractor id, with Guid.Empty for the contract as a whole.
        /// The grid cells hold these same objects, so changing PlanValue here and invalidating the
        /// grid shows the new values.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, PlanParameterWithFact>> _values =
            new Dictionary<Guid, Dictionary<Guid, PlanParameterWithFact>>();

        private readonly DataGridView dgvPlan;
        private readonly ralraRexNumericBox nbPercent;

        public event CalcFactHandler CalcFact;

        public MarketContractPlanSaleQtyCalcForm(DateTime dateFrom, DateTime dateTo, MarketContract contract, PlanParameter planParameter)
        {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
            _contract = contract;
            _planParameter = planParameter;
            // The order of this list is the row order of the grid.
            _goods = contract.GoodsValue.ToList();
            var members = contract.GetFullListOfMembers();
            // Member order here matches the order in which member columns are added below.
            // LoadValues builds each row as Guid.Empty followed by _members, so a cell's value
            // lines up with its column.
            _members = members.Select(m => m.IdContractorGlobal).ToList();

            Text = "Расчёт плана";
            Width = 800;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;

            dgvPlan = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            dgvPlan.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Товар", ReadOnly = true, Width = 250 });
            // The column at index 1 is the contract total, keyed by Guid.Empty; member columns
            // follow from index 2.
            dgvPlan.Columns.Add(new PlanParameterColumn(Guid.Empty) { HeaderText = "Итого" });
            foreach (var m in members)
                dgvPlan.Columns.Add(new PlanParameterColumn(m.IdContractorGlobal, m.IdContractorGroupGlobal) { HeaderText = m.Name });
            // After any cell edit, the contract plans are summed again from the member plans.
            dgvPlan.CellEndEdit += (s, e) => UpdateTotals();

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(new Label { Text = "Прирост к факту, %", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            nbPercent = new ralraRexNumericBox { Width = 80 };
            top.Controls.Add(nbPercent);
            var bCalc = new Button { Text = "Рассчитать", AutoSize = true };
            bCalc.Click += (s, e) => Calculate(nbPercent.Value);
            top.Controls.Add(bCalc);

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            bottom.Controls.Add(bCancel);
            bottom.Controls.Add(bOk);
            AcceptButton = bOk;
            CancelButton = bCancel;

            // With docking, controls added later are docked first. Adding the Fill grid first lets
            // it take only the space left between the top and bottom panels.
            Controls.Add(dgvPlan);
            Controls.Add(top);
            Controls.Add(bottom);
        }

        /// <summary>
        /// Факт и план по товару и участнику (Guid.Empty - договор в целом)
        /// </summary>
        internal PlanParameterWithFact this[Guid idGoodsGlobal, Guid idContractorGlobal]
        {
            // Before LoadValues, or for an unknown goods or contractor, this returns a new object
            // with fact 0 and the current contract plan. That object is not stored, so changes
            // made to it are lost.
            get
            {
                Dictionary<Guid, PlanParameterWithFact> byGoods;
                PlanParameterWithFact value;
                if (_values.TryGetValue(idGoodsGlobal, out byGoods) && byGoods.TryGetValue(idContractorGlobal, out value))
                    return value;
                return new PlanParameterWithFact(0) { PlanValue = CurrentPlan(idGoodsGlobal, idContractorGlobal) };
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, by which time any CalcFact handlers added before ShowDialog
            // are already attached.
            LoadValues();
        }

        /// <summary>
        /// Факт каждой ячейки и текущий план договора
        /// </summary>
        internal void LoadValues()
        {
            // Clearing both collections lets LoadValues be called again to rebuild everything from
            // scratch.
            _values.Clear();
            dgvPlan.Rows.Clear();
            foreach (var g in _goods)
            {
                var byGoods = new Dictionary<Guid, PlanParameterWithFact>();
                foreach (var id in new[] { Guid.Empty }.Concat(_members))
                {
                    // Called once for each goods item times (members + 1). For 3 goods and 2
                    // members that is 9 calls.
                    decimal fact = CalcFact != null ? CalcFact(_dateFrom, _dateTo, _contract, _planParameter, g.IdGoodsGlobal, id) : 0;
                    // The starting plan is the value already stored in the contract, not one
                    // derived from the fact.
                    byGoods[id] = new PlanParameterWithFact(fact) { PlanValue = CurrentPlan(g.IdGoodsGlobal, id) };
                }
                _values[g.IdGoodsGlobal] = byGoods;

                var row = new List<object> { g.Name };
                // Cells are added in the same Guid.Empty-then-members order as the columns.
                row.AddRange(new[] { Guid.Empty }.Concat(_members).Select(id => (object)byGoods[id]));
                dgvPlan.Rows.Add(row.ToArray());
            }
        }

        /// <summary>
        /// План = факт с приростом percent %, округлённый до целого; итог по договору - сумма
        /// по участникам (если они есть)
        /// </summary>
        internal void Calculate(decimal percent)
        {
            foreach (var byGoods in _values.Values)
                foreach (var v in byGoods.Values)
                    v.PlanValue = Math.Round(v.FactValue * (100 + percent) / 100, 0, MidpointRounding.AwayFromZero);
            UpdateTotals();
        }

        private void UpdateTotals()
        {
            // With no members, the contract plan keeps its own value. Otherwise, member plans of
            // 41 and 28 give a contract plan of 69.
            if (_members.Count > 0)
                foreach (var byGoods in _values.Values)
                    byGoods[Guid.Empty].PlanValue = _members.Sum(id => byGoods[id].PlanValue);
            // The cells reference the changed objects, so a repaint is enough; nothing is rebound.
            dgvPlan.Invalidate();
        }

        private decimal CurrentPlan(Guid idGoodsGlobal, Guid idContractorGlobal)
        {
            // The contract-wide plan is the SaleQty of the matching contract goods, or 0 if that
            // goods item is not in the contract.
            if (idContractorGlobal == Guid.Empty)
            {
                var goods = _goods.FirstOrDefault(g => g.IdGoodsGlobal == idGoodsGlobal);
                return goods != null ? Convert.ToDecimal(goods.SaleQty) : 0;
            }
            // The per-member plan comes from the contract's goods/contractor/parameter indexer;
            // null is treated as 0.
            return Convert.ToDecimal(_contract[idGoodsGlobal, idContractorGlobal, _planParameter] ?? 0m);
        }
    }
}
