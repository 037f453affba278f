/*
 * A grid row wrapper that adds an editable Selected flag to a contract goods record. The copy
 * constructor fills the base fields through CopyTo, and the flag starts as false. The Mnemocode
 * attribute matches the Mnemocode set on the binding dialog's grid.
 */
using System;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    [MetaData.Core.Mnemocode("SelectableGosContractGoods")]
    public class SelectableGosContractGoods : GOS_CONTRACT_GOODS
    {
        #region private fields

        private bool _selected;

        #endregion [private fields]

        public SelectableGosContractGoods()
        {}

        public SelectableGosContractGoods(GOS_CONTRACT_GOODS goods)
        {
            goods.CopyTo(this);
        }

        /// <summary>
        /// The column has an empty caption and ReadOnly is false, so the grid shows it as an
        /// editable checkbox.
        /// </summary>
        [MetaData.Core.MetaGe.GridAttribute(Caption = "", ReadOnly = false)]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
    }
}
