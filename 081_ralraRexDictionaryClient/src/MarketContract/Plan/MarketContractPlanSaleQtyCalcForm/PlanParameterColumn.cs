/*
 * Grid column that records the contractor id, and optionally a contractor group id, that its
 * values belong to. Its cells hold plan parameter objects and are edited through a custom control.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarketContract.Plan.MarketContractPlanSaleQtyCalcForm
{
    internal class PlanParameterColumn : DataGridViewTextBoxColumn
    {
        private readonly Guid _idContractorGlobal;
        private readonly Guid? _idContractorGroupGlobal;

        public Guid IdContractorGlobal { get { return _idContractorGlobal; } }
        public Guid? IdContractorGroupGlobal { get { return _idContractorGroupGlobal; } }

        public PlanParameterColumn(Guid idContractorGlobal, Guid? idContractorGroupGlobal = null)
        {
            _idContractorGlobal = idContractorGlobal;
            _idContractorGroupGlobal = idContractorGroupGlobal;
        }

        public bool IsGroup
        {
            get
            {
                // A group id counts only when it is set and is not Guid.Empty, so a null or an
                // empty group id both mean the column is for a single contractor.
                return IdContractorGroupGlobal != null && IdContractorGroupGlobal.Value != Guid.Empty;
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                // Each read returns a new left-aligned cell of the custom type.
                return new PlanParameterWithFactDataGridViewCell()
                {
                    Style =
                    {
                        Alignment = DataGridViewContentAlignment.MiddleLeft
                    }
                };
            }
        }
    }
}
